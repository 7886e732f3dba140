using PrireNor.PM.BPMN;

namespace PrireNor.PM.Resources
{
    /// <summary>
    /// Fixed names of the model's element kinds; they key the custom property definitions
    /// (<c>CustomProperties.Element.ElementType</c>), so they are not translated.
    /// </summary>
    public static class EnumStrings
    {
        #region Methods

        /// <summary>
        /// Gives the kind name of an element: Task, SubProcess, StartEvent, IntermediateEvent,
        /// EndEvent, Gateway, DataObject, Annotation, Group, Pool, Lane, Milestone, SequenceFlow,
        /// MessageFlow or Association.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>The kind name, or null for a null element.</returns>
        public static string GetElementType(GraphicalElement element)
        {
            if (element is Task)
                return "Task";
            if (element is SubProcess)
                return "SubProcess";
            if (element is Event)
                return ((Event)element).EventType + "Event";
            if (element is Gateway)
                return "Gateway";
            if (element is SequenceFlow)
                return "SequenceFlow";
            if (element is MessageFlow)
                return "MessageFlow";
            if (element is Association)
                return "Association";
            return element == null ? null : element.GetType().Name;
        }

        #endregion
    }
}
