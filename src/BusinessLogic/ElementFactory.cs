/*
 * Turns a GraphicalElementDescriptor into a new BPMN element with preset size, border and fill,
 * and turns an element back into a descriptor of the same kind. Create dispatches first on the
 * descriptor's Type and then on the kind-specific description, handing flow objects to
 * createFlowObject and createActivity. Each shape and connector it builds passes through
 * setDefaults, which fills both the default and the current graphical properties. SetEventDetails
 * and GetElementType share getEventDetails, which picks the trigger or result collection by event
 * kind, so the detail written on creation is the one read back. The instance is handed out through
 * GetElementFactory.
 */
using System.Drawing;
using PrireNor.PM.BPMN;

namespace PrireNor.PM.BusinessLogic
{
    /// <summary>
    /// Builds model elements with their BPMN default size, colours and formatting, and describes
    /// an element back as a <see cref="GraphicalElementDescriptor"/>.
    /// </summary>
    public class ElementFactory
    {
        #region Defaults

        /// <summary>
        /// Default shape sizes, in the same units as GraphicalProperties.Size. An activity starts
        /// at TaskSize, and a sub-process also gets ExpandedSubProcessSize for its expanded view.
        /// </summary>
        private static readonly SizeF TaskSize = new SizeF(90, 60);
        private static readonly SizeF ExpandedSubProcessSize = new SizeF(300, 200);
        private static readonly SizeF EventSize = new SizeF(30, 30);
        private static readonly SizeF GatewaySize = new SizeF(40, 40);
        private static readonly SizeF DataObjectSize = new SizeF(40, 50);
        private static readonly SizeF AnnotationSize = new SizeF(100, 50);
        private static readonly SizeF GroupSize = new SizeF(200, 150);
        private static readonly SizeF PoolSize = new SizeF(600, 200);
        private static readonly SizeF LaneSize = new SizeF(600, 100);
        private static readonly SizeF MilestoneSize = new SizeF(150, 200);

        /// <summary>
        /// Default fills by flow-object kind. In the calls below, artifacts and swimlanes are given
        /// white and connectors black.
        /// </summary>
        private static readonly Color ActivityColor = Color.FromArgb(255, 255, 225);
        private static readonly Color StartEventColor = Color.FromArgb(220, 255, 220);
        private static readonly Color IntermediateEventColor = Color.FromArgb(255, 255, 225);
        private static readonly Color EndEventColor = Color.FromArgb(255, 225, 225);
        private static readonly Color GatewayColor = Color.FromArgb(255, 255, 225);

        #endregion

        #region Singleton

        /// <summary>
        /// Created on the first call to GetElementFactory. The private constructor keeps code
        /// outside the class from making further instances.
        /// </summary>
        private static ElementFactory elementFactory;

        private ElementFactory()
        {
        }

        /// <summary>
        /// Gets the single factory.
        /// </summary>
        public static ElementFactory GetElementFactory()
        {
            if (elementFactory == null)
            {
                elementFactory = new ElementFactory();
            }
            return elementFactory;
        }

        #endregion

        #region Create

        /// <summary>
        /// Creates the element the descriptor names, with its default graphical properties.
        /// Returns null for a descriptor naming no element kind.
        /// </summary>
        public GraphicalElement Create(GraphicalElementDescriptor descriptor)
        {
            // Stays null when the descriptor's Type, or its kind-specific description, matches
            // none of the cases. An example is an Artifact descriptor whose ArtifactDescription is
            // not one of the three listed, so callers must test for null, as AddElement and
            // ChangeElementType do.
            GraphicalElement element = null;
            switch (descriptor.Type)
            {
                case GraphicalElementType.FlowObject:
                    element = createFlowObject(descriptor.FlowObjectDescription);
                    break;

                case GraphicalElementType.Artifact:
                    switch (descriptor.ArtifactDescription)
                    {
                        case ArtifactType.DataObject:
                            // Artifacts and swimlanes all get a white fill and a black border
                            // through setDefaults.
                            element = setDefaults(new DataObject(), DataObjectSize, Color.White);
                            break;
                        case ArtifactType.Group:
                            element = setDefaults(new Group(), GroupSize, Color.White);
                            break;
                        case ArtifactType.Annotation:
                            element = setDefaults(new Annotation(), AnnotationSize, Color.White);
                            break;
                    }
                    break;

                case GraphicalElementType.Swimlane:
                    switch (descriptor.SwimlaneDescription)
                    {
                        case SwimlaneType.Pool:
                            element = setDefaults(new Pool(), PoolSize, Color.White);
                            break;
                        case SwimlaneType.Lane:
                            element = setDefaults(new Lane(), LaneSize, Color.White);
                            break;
                        case SwimlaneType.Milestone:
                            element = setDefaults(new Milestone(), MilestoneSize, Color.White);
                            break;
                    }
                    break;

                case GraphicalElementType.ConnectingObjects:
                    // Connectors go through the other Create overload, which throws instead of
                    // returning null for None or any unlisted kind.
                    element = Create(descriptor.ConnectingObjectDescription);
                    break;
            }
            return element;
        }

        /// <summary>
        /// Creates a connecting object of the given kind; an attached-element line is a sequence
        /// flow. Throws for None.
        /// </summary>
        public ConnectingObject Create(ConnectingObjectType connectingObjectType)
        {
            ConnectingObject connector;
            switch (connectingObjectType)
            {
                case ConnectingObjectType.SequenceFlow:
                // An attached-element line has no class of its own: it is built as a SequenceFlow,
                // the same as a plain sequence flow.
                case ConnectingObjectType.AttachedElement:
                    connector = new SequenceFlow();
                    break;
                case ConnectingObjectType.MessageFlow:
                    connector = new MessageFlow();
                    break;
                case ConnectingObjectType.Association:
                    connector = new Association();
                    break;
                default:
                    throw new System.ArgumentException("No connecting object of type " + connectingObjectType + ".", "connectingObjectType");
            }
            // Connectors get an empty size and black colours, because their shape comes from
            // SourceRef, TargetRef and Points, which the caller sets.
            setDefaults(connector, SizeF.Empty, Color.Black);
            return connector;
        }

        #endregion

        #region Describe

        /// <summary>
        /// Describes the element so that <see cref="Create(GraphicalElementDescriptor)"/> builds
        /// the same kind again. Null for a null element.
        /// </summary>
        public GraphicalElementDescriptor GetElementType(GraphicalElement element)
        {
            if (element == null)
            {
                return null;
            }

            // Filled from the element's runtime type, with the specific classes tested inside
            // their base-class branch. An element that matches no inner test keeps the
            // descriptor's initial sub-values. For example, an Activity that is neither a Task nor
            // a SubProcess leaves ActivityDescription untouched.
            GraphicalElementDescriptor descriptor = new GraphicalElementDescriptor();
            if (element is FlowObject)
            {
                descriptor.Type = GraphicalElementType.FlowObject;
                // The nested descriptions are changed in place through the descriptor's own
                // properties, so they must already exist when a GraphicalElementDescriptor is
                // constructed.
                FlowObjectDescriptor flowObject = descriptor.FlowObjectDescription;
                if (element is Activity)
                {
                    flowObject.Type = FlowObjectType.Activity;
                    if (element is Task)
                    {
                        flowObject.ActivityDescription.Type = ActivityType.Task;
                        flowObject.ActivityDescription.TaskType = ((Task)element).TaskType;
                    }
                    else if (element is SubProcess)
                    {
                        flowObject.ActivityDescription.Type = ActivityType.SubProcess;
                        flowObject.ActivityDescription.SubProcessType = ((SubProcess)element).SubProcessType;
                    }
                }
                else if (element is Event)
                {
                    flowObject.Type = FlowObjectType.Event;
                    flowObject.EventDescription.Type = ((Event)element).EventType;
                    // The detail kind is read back from the collection that getEventDetails picks:
                    // Trigger for start and intermediate events, Result for end events.
                    // SetEventDetails fills that same collection.
                    flowObject.EventDescription.EventDetailType = getEventDetails((Event)element).EventDetailType;
                }
                else if (element is Gateway)
                {
                    flowObject.Type = FlowObjectType.Gateway;
                    flowObject.GatewayDescription.Type = ((Gateway)element).GatewayType;
                    // Only an exclusive gateway carries ExclusiveType; createFlowObject uses it to
                    // choose between EventBasedGateway and DataBasedGateway.
                    if (element is ExclusiveGateway)
                    {
                        flowObject.GatewayDescription.ExclusiveType = ((ExclusiveGateway)element).ExclusiveType;
                    }
                }
            }
            else if (element is Artifact)
            {
                descriptor.Type = GraphicalElementType.Artifact;
                if (element is DataObject)
                {
                    descriptor.ArtifactDescription = ArtifactType.DataObject;
                }
                else if (element is Group)
                {
                    descriptor.ArtifactDescription = ArtifactType.Group;
                }
                else if (element is Annotation)
                {
                    descriptor.ArtifactDescription = ArtifactType.Annotation;
                }
            }
            else if (element is Swimlane)
            {
                descriptor.Type = GraphicalElementType.Swimlane;
                if (element is Pool)
                {
                    descriptor.SwimlaneDescription = SwimlaneType.Pool;
                }
                else if (element is Lane)
                {
                    descriptor.SwimlaneDescription = SwimlaneType.Lane;
                }
                else if (element is Milestone)
                {
                    descriptor.SwimlaneDescription = SwimlaneType.Milestone;
                }
            }
            else if (element is ConnectingObject)
            {
                descriptor.Type = GraphicalElementType.ConnectingObjects;
                descriptor.ConnectingObjectDescription = ((ConnectingObject)element).ConnectingObjectType;
            }
            return descriptor;
        }

        #endregion

        #region Event details

        /// <summary>
        /// Replaces the triggers (start and intermediate) or results (end) of the event with one
        /// detail of the given kind; None leaves them empty, Multiple puts a message and a signal.
        /// </summary>
        public void SetEventDetails(Event evt, EventDetailType eventDetailType)
        {
            // Clearing first makes each call a replacement. Calling it twice with Message leaves
            // one MessageEventDetail, not two.
            EventDetailCollection details = getEventDetails(evt);
            details.Clear();
            switch (eventDetailType)
            {
                case EventDetailType.None:
                    break;
                case EventDetailType.Message:
                    details.Add(new MessageEventDetail());
                    break;
                case EventDetailType.Signal:
                    details.Add(new SignalEventDetail());
                    break;
                case EventDetailType.Link:
                    details.Add(new LinkEventDetail());
                    break;
                // Multiple is stored as exactly two details, a message and a signal.
                case EventDetailType.Multiple:
                    details.Add(new MessageEventDetail());
                    details.Add(new SignalEventDetail());
                    break;
                default:
                    // Any other kind gets a generic EventDetail tagged with that kind, not a class
                    // of its own.
                    details.Add(new EventDetail(eventDetailType));
                    break;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns null for any FlowObjectType other than Activity, Event or Gateway, and Create
        /// passes that null on.
        /// </summary>
        private GraphicalElement createFlowObject(FlowObjectDescriptor description)
        {
            switch (description.Type)
            {
                case FlowObjectType.Activity:
                    return createActivity(description.ActivityDescription);

                case FlowObjectType.Event:
                    Event evt;
                    Color color;
                    switch (description.EventDescription.Type)
                    {
                        case EventType.Intermediate:
                            evt = new IntermediateEvent();
                            color = IntermediateEventColor;
                            break;
                        case EventType.End:
                            evt = new EndEvent();
                            color = EndEventColor;
                            break;
                        // Any event type other than Intermediate or End, including an unset one,
                        // becomes a StartEvent with the start colour.
                        default:
                            evt = new StartEvent();
                            color = StartEventColor;
                            break;
                    }
                    // getEventDetails works on the event object itself, so the event must be built
                    // before this call. An unexpected Event subclass cannot reach it, because only
                    // the three classes above are created.
                    SetEventDetails(evt, description.EventDescription.EventDetailType);
                    return setDefaults(evt, EventSize, color);

                case FlowObjectType.Gateway:
                    Gateway gateway;
                    // A non-exclusive gateway is built straight from its GatewayType. Exclusive
                    // splits further: EventBased gives an EventBasedGateway, and any other
                    // ExclusiveType gives a DataBasedGateway with its marker shown.
                    if (description.GatewayDescription.Type != GatewayType.Exclusive)
                    {
                        gateway = new Gateway(description.GatewayDescription.Type);
                    }
                    else if (description.GatewayDescription.ExclusiveType == ExclusiveType.EventBased)
                    {
                        gateway = new EventBasedGateway();
                    }
                    else
                    {
                        gateway = new DataBasedGateway() { MarkerVisible = true };
                    }
                    return setDefaults(gateway, GatewaySize, GatewayColor);
            }
            return null;
        }

        private GraphicalElement createActivity(ActivityDescriptor description)
        {
            if (description.Type == ActivityType.Task)
            {
                // Reference tasks get their own class. Every TaskType is still copied onto the
                // task so that GetElementType can read it back.
                Task task = description.TaskType == TaskType.Reference ? new ReferenceTask() : new Task();
                task.TaskType = description.TaskType;
                return setDefaults(task, TaskSize, ActivityColor);
            }

            SubProcess subProcess;
            switch (description.SubProcessType)
            {
                case SubProcessType.Reusable:
                    subProcess = new ReusableSubProcess();
                    break;
                case SubProcessType.Reference:
                    subProcess = new ReferenceSubProcess();
                    break;
                // Any SubProcessType other than Reusable or Reference yields an
                // EmbeddedSubProcess.
                default:
                    subProcess = new EmbeddedSubProcess();
                    break;
            }
            // setDefaults has already copied the defaults into the current properties, so
            // ExpandedSize must be set on both objects. Setting it only on the defaults would
            // leave the current ExpandedSize unset.
            setDefaults(subProcess, TaskSize, ActivityColor);
            subProcess.DefaultGraphicalProperties.ExpandedSize = ExpandedSubProcessSize;
            subProcess.GraphicalProperties.ExpandedSize = ExpandedSubProcessSize;
            return subProcess;
        }

        private static GraphicalElement setDefaults(GraphicalElement element, SizeF size, Color backgroundColor)
        {
            // The defaults are built first and then copied by CopyValues into a second
            // GraphicalProperties object. This keeps DefaultGraphicalProperties and
            // GraphicalProperties as separate objects, so later edits to the current properties do
            // not reach the defaults. The element is returned so the calls in Create can assign it
            // directly.
            GraphicalProperties defaults = new GraphicalProperties();
            defaults.Size = size;
            defaults.BorderColor = Color.Black;
            defaults.BackgroundColor = backgroundColor;
            element.DefaultGraphicalProperties = defaults;

            GraphicalProperties properties = new GraphicalProperties();
            properties.CopyValues(defaults);
            element.GraphicalProperties = properties;
            return element;
        }

        /// <summary>
        /// Intermediate and start events keep their details in Trigger, end events in Result. Any
        /// other Event subclass reaches the StartEvent cast, which throws InvalidCastException.
        /// </summary>
        private static EventDetailCollection getEventDetails(Event evt)
        {
            if (evt is IntermediateEvent)
            {
                return ((IntermediateEvent)evt).Trigger;
            }
            if (evt is EndEvent)
            {
                return ((EndEvent)evt).Result;
            }
            return ((StartEvent)evt).Trigger;
        }

        #endregion
    }
}
