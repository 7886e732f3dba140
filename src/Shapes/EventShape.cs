/*
 * Draws a BPMN event as a fixed-size circle, with a second inner circle for intermediate events
 * and an icon marker for the event detail. The event kind (start, intermediate or end) comes from
 * the bound Event element when there is one, otherwise from the element-type descriptor. That kind
 * drives the border width and the outline. Configuration sizes the shape from the event's default
 * graphical properties, pins the minimum and maximum to that size and adds the detail marker,
 * which SetUpMarkers later points at the current event.
 */
using System;
using Crainiate.ERM4;
using System.Drawing;
using System.Drawing.Drawing2D;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Shapes.Markers;
using System.Runtime.Serialization;

namespace PrireNor.PM.UI.Shapes
{
    [Serializable]
    public class EventShape : FlowObjectShape, ISerializable, ICloneable
    {
        /// <summary>
        /// Typed backing field for BpmnElement; the setter only ever stores Event instances here.
        /// </summary>
        private Event bpmnElement;
        /// <summary>
        /// Icon marker, created during configuration or by the prototype constructor and also added
        /// to Markers.
        /// </summary>
        private EventDetailMarker eventDetailMarker;

        #region Constructors

        public EventShape(Event bpmnElement)
            : base(bpmnElement)
        {
        }

        public EventShape(GraphicalElementDescriptor bpmnElementType)
            : base(bpmnElementType)
        {
        }

        public EventShape(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public EventShape(EventShape prototype)
            : base(prototype)
        {
            // A clone builds and registers its own marker rather than sharing the prototype's.
            eventDetailMarker = createEventDetailMarker();
            this.Markers.Add(eventDetailMarker);
        }

        #endregion

        #region Properties

        public override GraphicalElement BpmnElement
        {
            get
            {
                return bpmnElement;
            }
            set
            {
                // Anything that is not an Event throws ArgumentException, and so does null, since
                // is yields false for null.
                if (value is Event)
                {
                    bpmnElement = value as Event;
                }
                else
                {
                    throw new ArgumentException("The value for BpmnElement must be a valid BPMN.Event element.", "value");
                }
            }
        }

        /// <summary>
        /// Scaling is always off, and the setter ignores its value.
        /// </summary>
        public override bool AllowScale
        {
            get
            {
                return false;
            }
            set
            {
            }
        }        

        public virtual EventType EventType
        {
            get
            {
                return this.getEventType();
            }
        }

        public EventDetailMarker EventDetailMarker
        {
            get
            {
                return eventDetailMarker;
            }
        }

        #endregion

        #region Public methods

        public override void SetUpMarkers()
        {
            base.SetUpMarkers();

            // Special considerations for EventDetailMarker
            if (eventDetailMarker != null)
            {
                // Keeps the marker's event in step with bpmnElement after the base setup.
                eventDetailMarker.BpmnEvent = bpmnElement;
            }
        }

        #endregion

        #region Configuration

        protected override void OnConfigureElement()
        {
            // Default Label to not visible
            if (Label == null)
            {
                Label = new TextLabel();
            }
            Label.Visible = false;

            base.OnConfigureElement();

            if (bpmnElement != null)
            {
                this.Size = bpmnElement.DefaultGraphicalProperties.Size;
            }

            this.KeepAspect = true;        
   
            // Equal minimum and maximum sizes keep the event at its default size.
            this.MinimumSize = this.Size;
            this.MaximumSize = this.Size;
            
            // Start and intermediate events get a 2.0 border and end events 3.0; any other
            // EventType value leaves the border unchanged.
            switch (EventType)
            {
                case EventType.Start:
                case EventType.Intermediate:
                    this.BorderWidth = 2.0f;
                    break;
                case EventType.End:
                    this.BorderWidth = 3.0f;
                    break;
            }

            // Create EventDetail (icon) marker            
            eventDetailMarker = createEventDetailMarker();
            this.Markers.Add(eventDetailMarker);
        }

        protected override void UpdatePath()
        {
            GraphicsPath path = new GraphicsPath();
            // Winding fill keeps the inner ellipse filled instead of cutting it out, as alternate
            // fill would.
            path.FillMode = FillMode.Winding;

            // Example: a width of 36 gives an inset of 3 (10%, truncated), so an intermediate
            // event of 36 by 36 adds an inner ellipse at (3,3) of 30 by 30.
            int offsetDiameter = (int)(this.Width * 0.10f);
                                  
            path.AddEllipse(0f, 0f, this.Width, this.Height);

            if (this.EventType == EventType.Intermediate)
            {
                path.AddEllipse(offsetDiameter, offsetDiameter, this.Width - (2 * offsetDiameter), this.Height - (2 * offsetDiameter));
            }
            
            path.CloseFigure();

            this.SetPath(path);
        }

        protected override bool ValidateBpmnElementType(GraphicalElementDescriptor bpnmElementType)
        {
            // Accepts only descriptors of flow objects whose flow-object type is Event.
            if (bpnmElementType.Type == GraphicalElementType.FlowObject
                && bpnmElementType.FlowObjectDescription.Type == FlowObjectType.Event)
            {
                return true;
            }
            return false;
        }        

        #endregion

        #region Private methods

        private EventType getEventType()
        {
            // Start is the fallback when neither the element nor the descriptor says intermediate
            // or end. For example, no element and a descriptor of type End gives End.
            EventType type = EventType.Start;
            
            // If there are a BPMN element use it as reference
            if (bpmnElement != null)
            {
                if (bpmnElement is IntermediateEvent)
                {
                    type = EventType.Intermediate;
                }
                else if (bpmnElement is EndEvent)
                {
                    type = EventType.End;
                }
            }
            // Otherwise take into account BpmnElementType
            else
            {
                if (BpmnElementType.FlowObjectDescription.EventDescription.Type == EventType.Intermediate)
                {
                    type = EventType.Intermediate;
                }
                else if (BpmnElementType.FlowObjectDescription.EventDescription.Type == EventType.End)
                {
                    type = EventType.End;
                }            
            }

            return type;
        }

        private EventDetailMarker createEventDetailMarker()
        {
            EventDetailMarker marker = new EventDetailMarker();
            marker.Size = this.Size;
            marker.BorderColor = this.BorderColor;
            // The marker's fill uses the shape's gradient colour.
            marker.BackColor = this.GradientColor;

            // Without an event the marker stays unbound until SetUpMarkers assigns bpmnElement to
            // it.
            if (bpmnElement != null)
            {
                marker.BpmnEvent = bpmnElement;
                marker.EventShape = this;
            }           

            return marker;
        }

        #endregion

        #region ISerializable implementation

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion

        #region ICloneable implementation

        public override object Clone()
        {
            // Cloning goes through the prototype constructor, so the copy gets a new detail
            // marker.
            return new EventShape(this);
        }

        #endregion
    }
}
