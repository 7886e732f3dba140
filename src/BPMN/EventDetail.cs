using System;
using System.Collections.Generic;

namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// One trigger or result of an event.
    /// </summary>
    [Serializable]
    public class EventDetail
    {
        private EventDetailType eventDetailType;

        /// <summary>
        /// Creates a detail of the given kind.
        /// </summary>
        public EventDetail(EventDetailType eventDetailType)
        {
            this.eventDetailType = eventDetailType;
        }

        /// <summary>Gets the kind.</summary>
        public EventDetailType EventDetailType
        {
            get { return this.eventDetailType; }
        }
    }

    /// <summary>
    /// Message trigger or result.
    /// </summary>
    [Serializable]
    public class MessageEventDetail : EventDetail
    {
        private bool isThrow;

        /// <summary>Creates a catching message detail.</summary>
        public MessageEventDetail()
            : base(EventDetailType.Message)
        {
        }

        /// <summary>Gets or sets whether the message is sent rather than received.</summary>
        public bool IsThrow
        {
            get { return this.isThrow; }
            set { this.isThrow = value; }
        }
    }

    /// <summary>
    /// Signal trigger or result.
    /// </summary>
    [Serializable]
    public class SignalEventDetail : EventDetail
    {
        private bool isThrow;

        /// <summary>Creates a catching signal detail.</summary>
        public SignalEventDetail()
            : base(EventDetailType.Signal)
        {
        }

        /// <summary>Gets or sets whether the signal is sent rather than received.</summary>
        public bool IsThrow
        {
            get { return this.isThrow; }
            set { this.isThrow = value; }
        }
    }

    /// <summary>
    /// Link trigger or result; link events with the same name belong together.
    /// </summary>
    [Serializable]
    public class LinkEventDetail : EventDetail
    {
        private string name;

        /// <summary>Creates a link detail.</summary>
        public LinkEventDetail()
            : base(EventDetailType.Link)
        {
        }

        /// <summary>Gets or sets the link name.</summary>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
    }

    /// <summary>
    /// Triggers or results of an event.
    /// </summary>
    [Serializable]
    public class EventDetailCollection : List<EventDetail>
    {
        /// <summary>
        /// Gets None when empty, the kind of the only detail, or Multiple when there are several.
        /// </summary>
        public EventDetailType EventDetailType
        {
            get
            {
                if (this.Count == 0)
                {
                    return EventDetailType.None;
                }
                if (this.Count == 1)
                {
                    return this[0].EventDetailType;
                }
                return EventDetailType.Multiple;
            }
        }
    }
}
