/*
 * Translates in both directions between model element classes and the kind strings that stencil
 * mappings use. KindOf gives the kind of an element for export, Create builds a new element of a
 * kind through the element factory for import, and IsConnector separates kinds drawn as glued
 * connectors from shapes. Create parses most kinds as enum member names, so a kind string that
 * KindOf produces or that a mapping holds is built only if it matches those names.
 */
using System;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessLogic;

namespace PrireNor.PM.Visio
{
    /// <summary>
    /// The element kinds a stencil master can stand for, in the order an import tries them when
    /// several kinds share a master; and the passage between a kind and a model element.
    /// </summary>
    internal static class VisioElementKind
    {
        #region Constants

        /// <summary>
        /// Every kind, with the master the Visio Basic Flowchart stencil maps it to by default.
        /// </summary>
        internal static readonly string[,] Defaults =
        {
            { "Pool", "Pool" },
            { "Lane", "Lane" },
            { "Milestone", "Separator" },
            { "Task", "Process" },
            { "SubProcess", "Predefined process" },
            { "StartEvent", "Start/End" },
            { "IntermediateEvent", "On-page reference" },
            { "EndEvent", "Terminator" },
            { "ExclusiveGateway", "Decision" },
            { "EventBasedGateway", "Decision" },
            { "InclusiveGateway", "Decision" },
            { "ComplexGateway", "Decision" },
            { "ParallelGateway", "Decision" },
            { "DataObject", "Document" },
            { "Annotation", "Annotation" },
            { "Group", "Group" },
            { "SequenceFlow", "Dynamic connector" },
            { "MessageFlow", "Message connector" },
            { "Association", "Association connector" }
        };

        #endregion

        #region Methods

        /// <summary>
        /// Gets the kind of a model element; null for an element no kind stands for.
        /// </summary>
        public static string KindOf(GraphicalElement element)
        {
            // For these types the kind is the exact class name, except that a ReferenceTask counts
            // as Task; a subclass of one of them gives its own class name.
            if (element is Pool || element is Lane || element is Milestone || element is Task || element is StartEvent || element is IntermediateEvent
                || element is EndEvent || element is DataObject || element is Annotation || element is Group
                || element is SequenceFlow || element is MessageFlow || element is Association)
            {
                return element.GetType() == typeof(ReferenceTask) ? "Task" : element.GetType().Name;
            }
            // Subprocesses and event-based gateways are tested after the class-name check and get
            // fixed kind names, whatever their exact class.
            if (element is SubProcess)
            {
                return "SubProcess";
            }
            if (element is EventBasedGateway)
            {
                return "EventBasedGateway";
            }
            Gateway gateway = element as Gateway;
            // Other gateways are named after their GatewayType value with Gateway appended, and
            // Create strips that suffix to parse the value back. An element of none of these types
            // gives null.
            return gateway != null ? gateway.GatewayType + "Gateway" : null;
        }

        /// <summary>
        /// Tells whether the kind is a connecting object (drawn as a connector glued to shapes).
        /// </summary>
        public static bool IsConnector(string kind)
        {
            return kind == "SequenceFlow" || kind == "MessageFlow" || kind == "Association";
        }

        /// <summary>
        /// Builds a new element of the kind with the element factory.
        /// </summary>
        public static GraphicalElement Create(string kind)
        {
            // Most kinds fill in a descriptor and share the factory call at the end; connector
            // kinds return at once through the factory's connecting-object overload.
            ElementFactory factory = ElementFactory.GetElementFactory();
            GraphicalElementDescriptor descriptor = new GraphicalElementDescriptor();
            FlowObjectDescriptor flowObject = descriptor.FlowObjectDescription;
            switch (kind)
            {
                case "Pool":
                case "Lane":
                case "Milestone":
                    descriptor.Type = GraphicalElementType.Swimlane;
                    // The kind is parsed as the SwimlaneType member of the same name, so a
                    // spelling that matches no member makes Enum.Parse throw.
                    descriptor.SwimlaneDescription = (SwimlaneType)Enum.Parse(typeof(SwimlaneType), kind);
                    break;
                case "DataObject":
                case "Annotation":
                case "Group":
                    descriptor.Type = GraphicalElementType.Artifact;
                    descriptor.ArtifactDescription = (ArtifactType)Enum.Parse(typeof(ArtifactType), kind);
                    break;
                case "SequenceFlow":
                case "MessageFlow":
                case "Association":
                    return factory.Create((ConnectingObjectType)Enum.Parse(typeof(ConnectingObjectType), kind));
                case "Task":
                case "SubProcess":
                    descriptor.Type = GraphicalElementType.FlowObject;
                    flowObject.Type = FlowObjectType.Activity;
                    flowObject.ActivityDescription.Type = kind == "Task" ? ActivityType.Task : ActivityType.SubProcess;
                    break;
                case "StartEvent":
                case "IntermediateEvent":
                case "EndEvent":
                    descriptor.Type = GraphicalElementType.FlowObject;
                    flowObject.Type = FlowObjectType.Event;
                    // The Event suffix is cut off before parsing, so StartEvent parses Start as
                    // the EventType.
                    flowObject.EventDescription.Type = (EventType)Enum.Parse(typeof(EventType), kind.Substring(0, kind.Length - "Event".Length));
                    break;
                case "EventBasedGateway":
                    descriptor.Type = GraphicalElementType.FlowObject;
                    flowObject.Type = FlowObjectType.Gateway;
                    // This kind sets ExclusiveType to EventBased and does not set a gateway type
                    // here.
                    flowObject.GatewayDescription.ExclusiveType = ExclusiveType.EventBased;
                    break;
                default:
                    // Any remaining kind must end in Gateway, otherwise it throws, and so does
                    // null. The part before the suffix is parsed as a GatewayType member, and
                    // Enum.Parse throws when it names none.
                    if (kind == null || !kind.EndsWith("Gateway", StringComparison.Ordinal))
                    {
                        throw new ArgumentException("Unknown element kind " + kind + ".", "kind");
                    }
                    descriptor.Type = GraphicalElementType.FlowObject;
                    flowObject.Type = FlowObjectType.Gateway;
                    flowObject.GatewayDescription.Type = (GatewayType)Enum.Parse(typeof(GatewayType), kind.Substring(0, kind.Length - "Gateway".Length));
                    break;
            }
            return factory.Create(descriptor);
        }

        #endregion
    }
}
