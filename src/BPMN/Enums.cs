namespace PrireNor.PM.BPMN
{
    #region Element kinds

    /// <summary>
    /// Top-level kind of a graphical element.
    /// </summary>
    public enum GraphicalElementType
    {
        /// <summary>Activities, events and gateways.</summary>
        FlowObject,
        /// <summary>Data objects, groups and annotations.</summary>
        Artifact,
        /// <summary>Pools, lanes and milestones.</summary>
        Swimlane,
        /// <summary>Sequence flows, message flows and associations.</summary>
        ConnectingObjects,
        /// <summary>Same as <see cref="ConnectingObjects"/>.</summary>
        Connector = ConnectingObjects
    }

    /// <summary>
    /// Kind of a flow object.
    /// </summary>
    public enum FlowObjectType
    {
        /// <summary>Task or sub-process.</summary>
        Activity,
        /// <summary>Start, intermediate or end event.</summary>
        Event,
        /// <summary>Gateway.</summary>
        Gateway
    }

    /// <summary>
    /// Kind of an activity.
    /// </summary>
    public enum ActivityType
    {
        /// <summary>Atomic activity.</summary>
        Task,
        /// <summary>Compound activity.</summary>
        SubProcess,
        /// <summary>Same as <see cref="Task"/>.</summary>
        Atomic = Task
    }

    /// <summary>
    /// Kind of an artifact.
    /// </summary>
    public enum ArtifactType
    {
        /// <summary>Data object.</summary>
        DataObject,
        /// <summary>Group.</summary>
        Group,
        /// <summary>Text annotation.</summary>
        Annotation
    }

    /// <summary>
    /// Kind of a swimlane.
    /// </summary>
    public enum SwimlaneType
    {
        /// <summary>Pool.</summary>
        Pool,
        /// <summary>Lane of a pool.</summary>
        Lane,
        /// <summary>Milestone of a pool.</summary>
        Milestone,
        /// <summary>Same as <see cref="Lane"/>.</summary>
        Swimlane = Lane,
        /// <summary>Same as <see cref="Milestone"/>.</summary>
        MileStome = Milestone
    }

    /// <summary>
    /// Kind of a connecting object.
    /// </summary>
    public enum ConnectingObjectType
    {
        /// <summary>Sequence flow.</summary>
        SequenceFlow,
        /// <summary>Message flow.</summary>
        MessageFlow,
        /// <summary>Association.</summary>
        Association,
        /// <summary>Flow that leaves an event attached to an activity boundary.</summary>
        AttachedElement,
        /// <summary>No connecting object.</summary>
        None,
        /// <summary>Same as <see cref="SequenceFlow"/>.</summary>
        Sequence = SequenceFlow,
        /// <summary>Same as <see cref="Association"/>.</summary>
        AssociationFlow = Association
    }

    #endregion

    #region Flow object details

    /// <summary>
    /// Kind of an event.
    /// </summary>
    public enum EventType
    {
        /// <summary>Start event.</summary>
        Start,
        /// <summary>Intermediate event.</summary>
        Intermediate,
        /// <summary>End event.</summary>
        End
    }

    /// <summary>
    /// Trigger or result of an event.
    /// </summary>
    public enum EventDetailType
    {
        /// <summary>No trigger.</summary>
        None,
        /// <summary>Message.</summary>
        Message,
        /// <summary>Timer.</summary>
        Timer,
        /// <summary>Error.</summary>
        Error,
        /// <summary>Cancel.</summary>
        Cancel,
        /// <summary>Compensation.</summary>
        Compensate,
        /// <summary>Condition.</summary>
        Conditional,
        /// <summary>Link.</summary>
        Link,
        /// <summary>Signal.</summary>
        Signal,
        /// <summary>Terminate.</summary>
        Terminate,
        /// <summary>More than one trigger.</summary>
        Multiple,
        /// <summary>Same as <see cref="Compensate"/>.</summary>
        Compensation = Compensate
    }

    /// <summary>
    /// Kind of a gateway.
    /// </summary>
    public enum GatewayType
    {
        /// <summary>Exclusive (XOR).</summary>
        Exclusive,
        /// <summary>Inclusive (OR).</summary>
        Inclusive,
        /// <summary>Complex.</summary>
        Complex,
        /// <summary>Parallel (AND).</summary>
        Parallel
    }

    /// <summary>
    /// Kind of an exclusive gateway.
    /// </summary>
    public enum ExclusiveType
    {
        /// <summary>Decides on data.</summary>
        DataBased,
        /// <summary>Decides on the event that occurs first.</summary>
        EventBased
    }

    /// <summary>
    /// Kind of a task.
    /// </summary>
    public enum TaskType
    {
        /// <summary>Plain task.</summary>
        None,
        /// <summary>Service task.</summary>
        Service,
        /// <summary>Receive task.</summary>
        Receive,
        /// <summary>Send task.</summary>
        Send,
        /// <summary>User task.</summary>
        User,
        /// <summary>Script task.</summary>
        Script,
        /// <summary>Manual task.</summary>
        Manual,
        /// <summary>Task that refers to another task.</summary>
        Reference,
        /// <summary>Task that handles an error caught on an activity boundary.</summary>
        ErrorTask,
        /// <summary>Same as <see cref="None"/>.</summary>
        NotSpecified = None
    }

    /// <summary>
    /// Loop of an activity.
    /// </summary>
    public enum LoopType
    {
        /// <summary>No loop.</summary>
        None,
        /// <summary>Standard loop.</summary>
        Standard,
        /// <summary>Multi-instance loop.</summary>
        MultiInstance
    }

    /// <summary>
    /// Kind of a sub-process.
    /// </summary>
    public enum SubProcessType
    {
        /// <summary>Contents kept inside the sub-process.</summary>
        Embedded,
        /// <summary>Runs the process of another diagram.</summary>
        Reusable,
        /// <summary>Refers to another sub-process.</summary>
        Reference,
        /// <summary>Same as <see cref="Reference"/>.</summary>
        Transactional = Reference
    }

    /// <summary>
    /// Condition of a sequence flow.
    /// </summary>
    public enum ConditionType
    {
        /// <summary>Unconditional flow.</summary>
        None,
        /// <summary>Flow taken when its condition holds.</summary>
        Conditional,
        /// <summary>Flow taken when no other condition holds.</summary>
        Default
    }

    /// <summary>
    /// Kind of an action attached to an element.
    /// </summary>
    public enum ActionType
    {
        /// <summary>Opens a file.</summary>
        File,
        /// <summary>Shows a text.</summary>
        Text,
        /// <summary>Shows an image.</summary>
        Image,
        /// <summary>Opens a link.</summary>
        Link,
        /// <summary>Opens a window of the activity.</summary>
        ActivityActionOpenWindow
    }

    #endregion
}
