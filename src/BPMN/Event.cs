using System;

namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// Something that happens in a process; the subclass tells when.
    /// </summary>
    [Serializable]
    public abstract class Event : FlowObject
    {
        /// <summary>Gets the event kind, given by the class.</summary>
        public abstract EventType EventType { get; }
    }

    /// <summary>
    /// Event that starts a process.
    /// </summary>
    [Serializable]
    public class StartEvent : Event
    {
        private EventDetailCollection trigger = new EventDetailCollection();

        /// <summary>Gets <see cref="BPMN.EventType.Start"/>.</summary>
        public override EventType EventType
        {
            get { return EventType.Start; }
        }

        /// <summary>Gets or sets the triggers; empty for a plain start.</summary>
        public EventDetailCollection Trigger
        {
            get { return this.trigger; }
            set { this.trigger = value; }
        }
    }

    /// <summary>
    /// Event in the middle of a process, free or attached to an activity boundary.
    /// </summary>
    [Serializable]
    public class IntermediateEvent : Event
    {
        private EventDetailCollection trigger = new EventDetailCollection();
        private Activity target;
        private bool isThrow;

        /// <summary>Gets <see cref="BPMN.EventType.Intermediate"/>.</summary>
        public override EventType EventType
        {
            get { return EventType.Intermediate; }
        }

        /// <summary>Gets or sets the triggers; empty for a plain intermediate event.</summary>
        public EventDetailCollection Trigger
        {
            get { return this.trigger; }
            set { this.trigger = value; }
        }

        /// <summary>Gets or sets the activity the event is attached to; null when free.</summary>
        public Activity Target
        {
            get { return this.target; }
            set { this.target = value; }
        }

        /// <summary>Gets whether the event sits on an activity boundary.</summary>
        public bool IsAttached
        {
            get { return this.target != null; }
        }

        /// <summary>Gets or sets whether a multiple event throws rather than catches.</summary>
        public bool IsThrow
        {
            get { return this.isThrow; }
            set { this.isThrow = value; }
        }
    }

    /// <summary>
    /// Event that ends a process path.
    /// </summary>
    [Serializable]
    public class EndEvent : Event
    {
        private EventDetailCollection result = new EventDetailCollection();

        /// <summary>Gets <see cref="BPMN.EventType.End"/>.</summary>
        public override EventType EventType
        {
            get { return EventType.End; }
        }

        /// <summary>Gets or sets the results; empty for a plain end.</summary>
        public EventDetailCollection Result
        {
            get { return this.result; }
            set { this.result = value; }
        }
    }
}
