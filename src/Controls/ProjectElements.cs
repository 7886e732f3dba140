using System.Collections.Generic;

using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.CustomProperties;
using PrireNor.PM.Resources;

namespace PrireNor.PM.UI.Controls
{
    /// <summary>
    /// Walks the elements of a diagram and reads the attachments of an element, for the
    /// attachments list, the element count and the documentation form.
    /// </summary>
    internal static class ProjectElements
    {
        #region Methods

        /// <summary>
        /// Gives every element of a diagram once: pools with their lanes and milestones, the
        /// elements of their processes and of the embedded sub-processes inside, and the groups.
        /// </summary>
        internal static List<GraphicalElement> GetElements(BusinessProcessDiagram diagram)
        {
            List<GraphicalElement> result = new List<GraphicalElement>();
            HashSet<Object> seen = new HashSet<Object>();
            foreach (Pool pool in diagram.Pools)
            {
                add(pool, result, seen);
                foreach (Lane lane in pool.Lanes)
                    add(lane, result, seen);
                foreach (Milestone milestone in pool.Milestones)
                    add(milestone, result, seen);
                if (pool.ProcessRef != null)
                    addAll(pool.ProcessRef.GraphicalElements, result, seen);
            }
            foreach (Group group in diagram.Groups)
                add(group, result, seen);
            return result;
        }

        /// <summary>
        /// Gives the attached files of an element: its stored values that are attachments (or
        /// belong to a file property of its kind) and name a file.
        /// </summary>
        internal static List<CustomPropertyValue> GetAttachments(Project project, GraphicalElement element)
        {
            List<CustomPropertyValue> result = new List<CustomPropertyValue>();
            List<CustomPropertyValue> values = project.CustomProperties.ElementCustomProperties[element.Id.Id] as List<CustomPropertyValue>;
            if (values == null)
                return result;

            PrireNor.PM.CustomProperties.Element definitions = project.CustomProperties.GetElement(EnumStrings.GetElementType(element));
            foreach (CustomPropertyValue value in values)
            {
                if (!string.IsNullOrEmpty(value.Content) &&
                    (value is AttachmentPropertyValue || isFileProperty(definitions, value)))
                {
                    result.Add(value);
                }
            }
            return result;
        }

        private static bool isFileProperty(PrireNor.PM.CustomProperties.Element definitions, CustomPropertyValue value)
        {
            if (definitions != null)
            {
                foreach (CustomProperty property in definitions.CustomProperties)
                {
                    if (property.Id == value.CustomPropertyId && property.CustomPropertyType == CustomPropertyType.File)
                        return true;
                }
            }
            return false;
        }

        private static void addAll(List<GraphicalElement> elements, List<GraphicalElement> result, HashSet<Object> seen)
        {
            foreach (GraphicalElement element in elements)
            {
                add(element, result, seen);
                EmbeddedSubProcess subProcess = element as EmbeddedSubProcess;
                if (subProcess != null)
                {
                    addAll(subProcess.GraphicalElements, result, seen);
                    foreach (Group group in subProcess.Groups)
                        add(group, result, seen);
                }
            }
        }

        private static void add(GraphicalElement element, List<GraphicalElement> result, HashSet<Object> seen)
        {
            if (element != null && seen.Add(element.Id))
                result.Add(element);
        }

        #endregion
    }
}
