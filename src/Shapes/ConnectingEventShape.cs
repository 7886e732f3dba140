using System;

using System.Drawing;
using System.Drawing.Drawing2D;

using System.Runtime.Serialization;
using Crainiate.ERM4;

using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Shapes.Markers;

namespace PrireNor.PM.UI.Shapes 
{
	/// <summary>
	/// Implements the graphic representation of an Intermediate Message Event <see cref="IntermediateMessageEvent"/>
	///  when it is located upon a message flow <see cref="MessageFlow"/>
	/// </summary>
	[Serializable()]
	public class ConnectingEventShape: ConnectingShape, ISerializable, ICloneable
	{
		#region Private Members
		private IntermediateEvent bpmnEvent;
		private EventDetailMarker eventDetailMarker;
		#endregion

		#region Constructors	
		/// <summary>
		/// Creates a new instance shape connecting event 
		/// </summary>
		/// <param name="bpmnConnectingObject">Instance of type <see cref="ConnectingObject"/> containing the bpmn values</param>
		public ConnectingEventShape(ConnectingObject bpmnConnectingObject) : base(bpmnConnectingObject)
		{
		}


		/// <summary>
		/// Creates a new connecting undentified event shape 
		/// </summary>
		/// <param name="bpmnConnectingObjectType">Enum <see cref="ConnectingObjectType"/> containing the connecting BPMN event </param>
		public ConnectingEventShape(ConnectingObjectType bpmnConnectingObjectType) : base(bpmnConnectingObjectType)
		{
		}


		/// <summary>
		/// Creates a new connecting undentified event shape
		/// </summary>
		/// <param name="info">An instance of type <see cref="SerializationInfo"/> that contains the serialized object data. </param>
		/// <param name="context">An instance of type <see cref="StreamingContext"/> that contains contextual information about the serialized object.</param>
		public ConnectingEventShape(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}

		/// <summary>
		/// Contructor by copy
		/// </summary>
		/// <param name="prototype">Instance of type <see cref="ConnectingShape"/> </param>
		public ConnectingEventShape(ConnectingShape prototype): base(prototype)
		{
		}
		#endregion
	
		#region Properties
		/// <summary>
		/// Gets or Sets the event contained in the BPMN extended element.
		/// </summary>
		public IntermediateEvent BpmnEvent 
		{
			get{return this.bpmnEvent;}
			set
			{
				bpmnEvent = value;
				// eventDetailMarker is created in OnConfigureElement, and value must not be null
				// because its graphical properties are read.
				eventDetailMarker.BpmnEvent = value;
				eventDetailMarker.BorderColor	= value.GraphicalProperties.BorderColor;
				eventDetailMarker.BackColor = value.GraphicalProperties.BackgroundColor;
			}
		}

		/// <summary>
		/// label inside the event detail marker
		/// </summary>
		public EventDetailMarker EventDetailMarker {
			get { return eventDetailMarker; }
		}
		#endregion

		#region class overrides
		/// <summary>
		/// extends <see cref="ConnectingShape.OnConfigureElement"/>
		/// </summary>
		protected override void OnConfigureElement()
		{
			// extends the original method
			base.OnConfigureElement();

			// Initialize Event Marker
			eventDetailMarker = new EventDetailMarker();
			// This 20 by 20 size matches the 10-unit offset used in Render to centre the marker on
			// the start point.
			eventDetailMarker.Size = new SizeF(20, 20);
		}
		

		protected override void Render(Graphics graphics, IRender render)
		{
			// Render connecting shape value
			base.Render(graphics, render);

			// Draw Content

			// Create an event market
			GraphicsPath marker = new GraphicsPath(FillMode.Winding); 
			// The event is drawn centred on the first point of the flow, in shape-local
			// coordinates.
			PointF markerCenter = new PointF(0, 0);
			PointF connectorFirstPoint = this.FirstPoint;
			markerCenter.X = connectorFirstPoint.X - Rectangle.X;
			markerCenter.Y = this.FirstPoint.Y - Rectangle.Y;

			// Sets the path to the border width
			marker.AddEllipse(markerCenter.X - 11, markerCenter.Y - 11, 22 , 22);
			// Because of the winding fill mode, the inner circle is filled as well and does not
			// become a hole.
			marker.AddEllipse(markerCenter.X - 8, markerCenter.Y - 8, 16 , 16);
			marker.CloseFigure();

			// Renders on canvas
			graphics.FillPath(eventDetailMarker.DefaultBrush, marker);
			graphics.DrawPath(eventDetailMarker.DefaultPen, marker);

			// renders the event and type
			eventDetailMarker.Location = new PointF(markerCenter.X - 10, markerCenter.Y - 10);
			eventDetailMarker.Render (graphics);
		}
		
		#endregion
		#region ISerializable implementation
		/// <summary>
		/// Adds nothing to the base data; the event and its marker are not serialized here.
		/// </summary>
		public override void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			// original serialitation method
			base.GetObjectData (info, context);
		}
		#endregion
		#region ICloneable implementation
		public override object Clone()
		{
			ConnectingEventShape clone = new ConnectingEventShape(this);
			// The copy constructor does not configure the element, so the clone gets its own marker.
			clone.eventDetailMarker = new EventDetailMarker();
			clone.eventDetailMarker.Size = eventDetailMarker.Size;
			if (bpmnEvent != null)
				clone.BpmnEvent = bpmnEvent;
			return clone;
		}
		#endregion
	}
}
