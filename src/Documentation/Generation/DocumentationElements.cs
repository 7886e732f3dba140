using System;
using System.Collections.Generic;

using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.Resources.General;
using PrireNor.PM.Resources.UI;

using DataObject = PrireNor.PM.BPMN.DataObject;

namespace PrireNor.PM.Documentation.Generation
{
    /// <summary>
    /// What the documentation says of the elements of a diagram: the elements of each process, their
    /// type, description and documented properties, and how a choice of elements and properties is
    /// kept in <see cref="ProcessDocSettings.Elements"/> (an element id, or "elementId/PropertyKey"
    /// for a chosen property of that element).
    /// </summary>
    public static class DocumentationElements
    {
        #region Constants

        private const char PropertySeparator = '/';

        // ShapeTypeStrings keys in the order of the enum values (the enums have aliases, so
        // their ToString is not reliable); DocumentationForm reads them too.
        internal static readonly string[] TaskTypeKeys = { "Task_None", "Task_Service", "Task_Receive", "Task_Send", "Task_User", "Task_Script", "Task_Manual", "Task_Reference", "Event_Error" };
        internal static readonly string[] LoopTypeKeys = { "NoneLoop", "StandardLoop", "MultiInstanceLoop" };
        internal static readonly string[] SubProcessTypeKeys = { "SubProcess_Embedded", "SubProcess_Reusable", "SubProcess_Reference" };
        internal static readonly string[] EventDetailKeys = { "Event_None", "Event_Message", "Event_Timer", "Event_Error", "Event_Cancel", "Event_Compensate", "Event_Conditional", "Event_Link", "Event_Signal", "Event_Terminate", "Event_Multiple" };
        internal static readonly string[] GatewayTypeKeys = { "Gateway_DataBased", "Gateway_Inclusive", "Gateway_Complex", "Gateway_Parallell" };
        internal static readonly string[] ExclusiveTypeKeys = { "Gateway_DataBased", "Gateway_EventBased" };

        #endregion

        #region Elements

        /// <summary>
        /// Gets the elements of a diagram, one list per process (pool): the pool, its lanes and
        /// milestones and the elements of its process, those of embedded sub-processes included.
        /// The diagram's groups join the last list.
        /// </summary>
        /// <param name="diagram">The diagram.</param>
        /// <returns>The lists, in drawing order.</returns>
        public static List<List<GraphicalElement>> GetProcesses(BusinessProcessDiagram diagram)
        {
            List<List<GraphicalElement>> processes = new List<List<GraphicalElement>>();
            foreach (Pool pool in diagram.Pools)
            {
                List<GraphicalElement> elements = new List<GraphicalElement>();
                elements.Add(pool);
                elements.AddRange(pool.Lanes.ConvertAll<GraphicalElement>(lane => lane));
                elements.AddRange(pool.Milestones.ConvertAll<GraphicalElement>(milestone => milestone));
                if (pool.ProcessRef != null)
                {
                    addElements(pool.ProcessRef.GraphicalElements, elements);
                }
                processes.Add(elements);
            }
            if (diagram.Groups.Count > 0)
            {
                if (processes.Count == 0)
                {
                    processes.Add(new List<GraphicalElement>());
                }
                processes[processes.Count - 1].AddRange(diagram.Groups.ConvertAll<GraphicalElement>(group => group));
            }
            return processes;
        }

        /// <summary>
        /// Gets the name an element is listed under: its name, or its type when it has none.
        /// </summary>
        public static string GetTitle(GraphicalElement element)
        {
            return string.IsNullOrEmpty(element.Name) ? GetTypeName(element) : element.Name;
        }

        /// <summary>
        /// Gets the type of an element in words.
        /// </summary>
        public static string GetTypeName(GraphicalElement element)
        {
            if (element is SubProcess) return "Sub-process";
            if (element is Task) return "Task";
            if (element is StartEvent) return "Start event";
            if (element is IntermediateEvent) return "Intermediate event";
            if (element is EndEvent) return "End event";
            if (element is Gateway) return "Gateway";
            if (element is Pool) return "Pool";
            if (element is Lane) return ShapeTypeStrings.Lane;
            if (element is Milestone) return "Milestone";
            if (element is Group) return ShapeTypeStrings.Group;
            if (element is Annotation) return "Annotation";
            if (element is DataObject) return "Data object";
            if (element is SequenceFlow) return "Sequence flow";
            if (element is MessageFlow) return "Message flow";
            if (element is Association) return "Association";
            return element.GetType().Name;
        }

        /// <summary>
        /// Writes the description of an element from the model: what it holds, joins or follows.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="diagram">The diagram holding it.</param>
        /// <returns>The description.</returns>
        public static string GetDescription(GraphicalElement element, BusinessProcessDiagram diagram)
        {
            Annotation annotation = element as Annotation;
            if (annotation != null)
            {
                return annotation.Text ?? string.Empty;
            }
            ConnectingObject connector = element as ConnectingObject;
            if (connector != null)
            {
                return string.Format("{0} from \"{1}\" to \"{2}\".", GetTypeName(element), title(connector.SourceRef), title(connector.TargetRef));
            }
            Pool pool = element as Pool;
            if (pool != null)
            {
                int count = pool.ProcessRef != null ? pool.ProcessRef.GraphicalElements.FindAll(e => !(e is ConnectingObject)).Count : 0;
                return string.Format("Pool \"{0}\" with {1} lane(s) and {2} element(s).", GetTitle(pool), pool.Lanes.Count, count);
            }
            if (element is Lane)
            {
                return string.Format("Holds: {0}.", titles(((Lane)element).GetElements()));
            }
            if (element is Milestone)
            {
                return string.Format("Holds: {0}.", titles(((Milestone)element).GetElements()));
            }
            if (element is Group)
            {
                return string.Format("Groups: {0}.", titles(((Group)element).GraphicalElements));
            }

            List<GraphicalElement> before = new List<GraphicalElement>();
            List<GraphicalElement> after = new List<GraphicalElement>();
            foreach (List<GraphicalElement> process in GetProcesses(diagram))
            {
                foreach (GraphicalElement other in process)
                {
                    ConnectingObject flow = other as ConnectingObject;
                    if (flow != null && flow.TargetRef == element && flow.SourceRef != null)
                    {
                        before.Add(flow.SourceRef);
                    }
                    if (flow != null && flow.SourceRef == element && flow.TargetRef != null)
                    {
                        after.Add(flow.TargetRef);
                    }
                }
            }
            string description = string.Format("{0} \"{1}\".", GetTypeName(element), GetTitle(element));
            if (before.Count > 0)
            {
                description += string.Format(" It follows {0}.", titles(before));
            }
            if (after.Count > 0)
            {
                description += string.Format(" It leads to {0}.", titles(after));
            }
            return description;
        }

        /// <summary>
        /// Gets the properties an element can show in the documentation, with their values.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="diagram">The diagram holding it.</param>
        /// <returns>The properties as (key, label, value).</returns>
        public static List<string[]> GetProperties(GraphicalElement element, BusinessProcessDiagram diagram)
        {
            List<string[]> properties = new List<string[]>();
            if (element is Task)
                add(properties, "TaskType", MenuStrings.TaskType, KeyText(TaskTypeKeys, (int)((Task)element).TaskType));
            if (element is Activity)
                add(properties, "LoopType", ShapeTypeStrings.LoopType, KeyText(LoopTypeKeys, (int)((Activity)element).LoopType));
            if (element is SubProcess)
            {
                add(properties, "SubProcessType", MenuStrings.SubProcessType, KeyText(SubProcessTypeKeys, (int)((SubProcess)element).SubProcessType));
                add(properties, "Transaction", MenuStrings.IsATransaction, ((SubProcess)element).IsATransaction ? "Yes" : "No");
            }
            if (element is StartEvent)
                add(properties, "Trigger", MenuStrings.Trigger, KeyText(EventDetailKeys, (int)((StartEvent)element).Trigger.EventDetailType));
            if (element is IntermediateEvent)
                add(properties, "Trigger", MenuStrings.Trigger, KeyText(EventDetailKeys, (int)((IntermediateEvent)element).Trigger.EventDetailType));
            if (element is EndEvent)
                add(properties, "Result", MenuStrings.Result, KeyText(EventDetailKeys, (int)((EndEvent)element).Result.EventDetailType));
            if (element is Gateway)
                add(properties, "GatewayType", MenuStrings.GatewayType, element is ExclusiveGateway
                    ? KeyText(ExclusiveTypeKeys, (int)((ExclusiveGateway)element).ExclusiveType)
                    : KeyText(GatewayTypeKeys, (int)((Gateway)element).GatewayType));
            if (element is DataObject)
                add(properties, "State", "State", ((DataObject)element).State);
            if (element is SequenceFlow)
                add(properties, "Condition", "Condition", ((SequenceFlow)element).ConditionType.ToString());
            if (element is ConnectingObject)
            {
                add(properties, "Source", "Source", title(((ConnectingObject)element).SourceRef));
                add(properties, "Target", "Target", title(((ConnectingObject)element).TargetRef));
            }
            if (element is FlowObject || element is Artifact && !(element is Group))
            {
                Lane lane = findLane(element, diagram);
                if (lane != null)
                    add(properties, "Lane", ShapeTypeStrings.Lane, GetTitle(lane));
            }
            return properties;
        }

        #endregion

        #region Choice of elements and properties

        /// <summary>
        /// Gets the entry that records a chosen property of an element.
        /// </summary>
        public static string GetPropertyEntry(string elementId, string propertyKey)
        {
            return elementId + PropertySeparator + propertyKey;
        }

        /// <summary>
        /// Reads the choice of one diagram: the chosen element ids, each with its chosen property keys.
        /// </summary>
        /// <param name="settings">The diagram's settings.</param>
        /// <returns>The chosen properties keyed by element id (lower-case Guid text).</returns>
        public static Dictionary<string, List<string>> ReadChoice(DocumentationSettings settings)
        {
            Dictionary<string, List<string>> choice = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
            foreach (ProcessDocSettings process in settings.Settings)
            {
                foreach (string entry in process.Elements)
                {
                    int separator = entry.IndexOf(PropertySeparator);
                    string id = separator < 0 ? entry : entry.Substring(0, separator);
                    if (!choice.ContainsKey(id))
                    {
                        choice.Add(id, new List<string>());
                    }
                    if (separator >= 0)
                    {
                        choice[id].Add(entry.Substring(separator + 1));
                    }
                }
            }
            return choice;
        }

        #endregion

        #region Private methods

        private static void addElements(List<GraphicalElement> source, List<GraphicalElement> target)
        {
            foreach (GraphicalElement element in source)
            {
                target.Add(element);
                EmbeddedSubProcess embedded = element as EmbeddedSubProcess;
                if (embedded != null)
                {
                    addElements(embedded.GraphicalElements, target);
                    target.AddRange(embedded.Groups.ConvertAll<GraphicalElement>(group => group));
                }
            }
        }

        private static Lane findLane(GraphicalElement element, BusinessProcessDiagram diagram)
        {
            foreach (Pool pool in diagram.Pools)
            {
                foreach (Lane lane in pool.Lanes)
                {
                    if (lane.GetElements().Contains(element))
                    {
                        return lane;
                    }
                }
            }
            return null;
        }

        private static string title(GraphicalElement element)
        {
            return element == null ? string.Empty : GetTitle(element);
        }

        private static string titles(List<GraphicalElement> elements)
        {
            return elements.Count == 0 ? "nothing" : "\"" + string.Join("\", \"", elements.ConvertAll(title).ToArray()) + "\"";
        }

        /// <summary>
        /// Gets the text of an enum value from its key table, or the value's number when the table has none.
        /// </summary>
        internal static string KeyText(string[] keys, int index)
        {
            return index >= 0 && index < keys.Length ? ShapeTypeStrings.ResourceManager.GetString(keys[index]) : index.ToString();
        }

        private static void add(List<string[]> properties, string key, string label, string value)
        {
            properties.Add(new string[] { key, label, value ?? string.Empty });
        }

        #endregion
    }
}
