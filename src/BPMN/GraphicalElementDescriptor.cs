using System;

namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// Describes which kind of element to create or was created. Only the parts that belong to
    /// <see cref="Type"/> matter; a new descriptor already holds every nested description.
    /// </summary>
    [Serializable]
    public class GraphicalElementDescriptor
    {
        #region Fields

        private GraphicalElementType type;
        private FlowObjectDescriptor flowObjectDescription = new FlowObjectDescriptor();
        private ArtifactType artifactDescription;
        private SwimlaneType swimlaneDescription;
        private ConnectingObjectType connectingObjectDescription;

        #endregion

        #region Properties

        /// <summary>Gets or sets the top-level kind.</summary>
        public GraphicalElementType Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        /// <summary>Gets or sets the flow object description.</summary>
        public FlowObjectDescriptor FlowObjectDescription
        {
            get { return this.flowObjectDescription; }
            set { this.flowObjectDescription = value; }
        }

        /// <summary>Gets or sets the artifact kind.</summary>
        public ArtifactType ArtifactDescription
        {
            get { return this.artifactDescription; }
            set { this.artifactDescription = value; }
        }

        /// <summary>Gets or sets the swimlane kind.</summary>
        public SwimlaneType SwimlaneDescription
        {
            get { return this.swimlaneDescription; }
            set { this.swimlaneDescription = value; }
        }

        /// <summary>Gets or sets the connecting object kind.</summary>
        public ConnectingObjectType ConnectingObjectDescription
        {
            get { return this.connectingObjectDescription; }
            set { this.connectingObjectDescription = value; }
        }

        #endregion
    }

    /// <summary>
    /// Describes a flow object.
    /// </summary>
    [Serializable]
    public class FlowObjectDescriptor
    {
        private FlowObjectType type;
        private ActivityDescriptor activityDescription = new ActivityDescriptor();
        private EventDescriptor eventDescription = new EventDescriptor();
        private GatewayDescriptor gatewayDescription = new GatewayDescriptor();

        /// <summary>Gets or sets the flow object kind.</summary>
        public FlowObjectType Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        /// <summary>Gets or sets the activity description.</summary>
        public ActivityDescriptor ActivityDescription
        {
            get { return this.activityDescription; }
            set { this.activityDescription = value; }
        }

        /// <summary>Gets or sets the event description.</summary>
        public EventDescriptor EventDescription
        {
            get { return this.eventDescription; }
            set { this.eventDescription = value; }
        }

        /// <summary>Gets or sets the gateway description.</summary>
        public GatewayDescriptor GatewayDescription
        {
            get { return this.gatewayDescription; }
            set { this.gatewayDescription = value; }
        }
    }

    /// <summary>
    /// Describes an activity.
    /// </summary>
    [Serializable]
    public class ActivityDescriptor
    {
        private ActivityType type;
        private TaskType taskType;
        private SubProcessType subProcessType;

        /// <summary>Gets or sets the activity kind.</summary>
        public ActivityType Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        /// <summary>Gets or sets the task kind (tasks only).</summary>
        public TaskType TaskType
        {
            get { return this.taskType; }
            set { this.taskType = value; }
        }

        /// <summary>Gets or sets the sub-process kind (sub-processes only).</summary>
        public SubProcessType SubProcessType
        {
            get { return this.subProcessType; }
            set { this.subProcessType = value; }
        }
    }

    /// <summary>
    /// Describes an event.
    /// </summary>
    [Serializable]
    public class EventDescriptor
    {
        private EventType type;
        private EventDetailType eventDetailType;

        /// <summary>Gets or sets the event kind.</summary>
        public EventType Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        /// <summary>Gets or sets the trigger or result.</summary>
        public EventDetailType EventDetailType
        {
            get { return this.eventDetailType; }
            set { this.eventDetailType = value; }
        }
    }

    /// <summary>
    /// Describes a gateway.
    /// </summary>
    [Serializable]
    public class GatewayDescriptor
    {
        private GatewayType type;
        private ExclusiveType exclusiveType;

        /// <summary>Gets or sets the gateway kind.</summary>
        public GatewayType Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        /// <summary>Gets or sets the exclusive kind (exclusive gateways only).</summary>
        public ExclusiveType ExclusiveType
        {
            get { return this.exclusiveType; }
            set { this.exclusiveType = value; }
        }
    }
}
