using System;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Shapes.Markers;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using Crainiate.ERM4;

namespace PrireNor.PM.UI.Shapes
{
	/// <summary>
	/// Summary description for GatewayShape.
	/// </summary>
	[Serializable]
	public class GatewayShape : FlowObjectShape, ISerializable, ICloneable
	{
		#region Fields

		/// <summary>
		/// Stays null until a Gateway is assigned through BpmnElement; the Gateway constructor
		/// passes the element only to the base class.
		/// </summary>
		private PrireNor.PM.BPMN.Gateway bpmnElement = null;
		private GatewayMarker gatewayMarker = null;

		#endregion
		#region Constructors
		/// <summary>
		/// Inicializates an instance of Shape
		/// </summary>
		/// <param name="bpmnElement">The bpmnElement.</param>
		public GatewayShape(PrireNor.PM.BPMN.Gateway bpmnElement)
			: base(bpmnElement)
		{
		}

		/// <summary>
		/// Shape constructor.
		/// </summary>
		/// <param name="bpmnElementType">Type of the bpmn element.</param>
		public GatewayShape(GraphicalElementDescriptor bpmnElementType)
			: base(bpmnElementType)
		{
		}

		/// <summary>
		/// Constructor for Deserialization. 
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		public GatewayShape(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GatewayShape"/> class.
		/// </summary>
		/// <param name="prototype">The prototype.</param>
		public GatewayShape(GatewayShape prototype)
			: base(prototype)
		{
			this.Markers.Add(this.GatewayMarker);
			this.SetUpMarkers();
		}
		#endregion
		#region Shape Members

		/// <summary>
		/// Gets or sets a value indicating whether [allow scale].
		/// </summary>
		/// <value><c>true</c> if [allow scale]; otherwise, <c>false</c>.</value>
		public override bool AllowScale
		{
			// Gateways keep a fixed size, so scaling is always reported as off.
			get
			{
				return false;
			}
			// Ignored on purpose, so callers cannot switch scaling back on.
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the BPMN element.
		/// </summary>
		/// <value>The BPMN element.</value>
		public override GraphicalElement BpmnElement
		{
			get
			{
				return bpmnElement;
			}
			set
			{
				// Any other element type is refused, so this shape only ever holds a Gateway or
				// null.
				if (value is PrireNor.PM.BPMN.Gateway)
				{
					bpmnElement = value as PrireNor.PM.BPMN.Gateway;
					// The marker is re-synchronised each time the element changes, so it always
					// draws the current gateway kind.
					SetUpMarkers();
				}
				else
				{
					throw new ArgumentException("The value for BpmnElement must be a valid BPMN.Gateway element.", "value");
				}
			}
		}

		/// <summary>
		/// Gateway shape marker.
		/// </summary>
		public virtual GatewayMarker GatewayMarker
		{
			// Created lazily and then re-synchronised on every read, so it follows later size or
			// colour changes of the shape.
			get
			{
				if (this.gatewayMarker == null)
				{
					this.gatewayMarker = new GatewayMarker();
				}
				
				
				this.gatewayMarker.Size = this.Size;
				this.gatewayMarker.BorderColor = this.BorderColor;
				// The marker is filled with the shape's gradient colour, not its back colour.
				this.gatewayMarker.BackColor = this.GradientColor;

				if (bpmnElement != null)
				{
					// Syncronize bpmnElement
					this.gatewayMarker.BpmnGateway = bpmnElement;
				}
				return this.gatewayMarker;
			}
		}

		/// <summary>
		/// Stablish the shape's markers.
		/// </summary>
		public override void SetUpMarkers()
		{
			if (bpmnElement != null)
			{
				// Syncronize bpmnElement
				this.GatewayMarker.BpmnGateway = bpmnElement;
			}

			base.SetUpMarkers();
		}

		#region Graphics & TemplateMethods
		/// <summary>
		/// OnConfigureElement is called from the base classes constructors to allow derived classes to default sizes locations and tyes
		/// </summary>
		protected override void OnConfigureElement()
		{
			// Hide Label
			if (base.Label == null)
			{
				base.Label = new TextLabel();
			}
			this.Label.Visible = false;

			// Call base
			base.OnConfigureElement();
			
			if (bpmnElement != null)
			{
				this.Size = this.BpmnElement.DefaultGraphicalProperties.Size;
			}		

			// Minimum and maximum are pinned to the current size, so the diamond cannot be resized
			// by the user.
			this.MinimumSize = this.Size;
			this.MaximumSize = this.Size;

			this.BorderWidth = 2;
			// The marker is added once, here, during configuration; later reads of GatewayMarker
			// return the same instance, so no duplicate is added.
			this.Markers.Add(this.GatewayMarker);
		}

		/// <summary>
		/// Creates the gateway shape path.
		/// </summary>
		protected override void UpdatePath()
		{
			// Diamond through the midpoints of the bounds. For example, 40 by 30 gives the points
			// (0,15), (20,0), (40,15), (20,30). Integer division rounds odd sizes down.
			GraphicsPath path = new GraphicsPath();
			path.AddLine(0, this.Height / 2, this.Width / 2, 0);
			path.AddLine(this.Width / 2, 0, this.Width, this.Height / 2);
			path.AddLine(this.Width, this.Height / 2, this.Width / 2, this.Height);
			path.AddLine(this.Width / 2, this.Height, 0, this.Height / 2);
			path.CloseFigure();
			this.SetPath(path);
		}

		#endregion
		#endregion

		#region Other Members

		/// <summary>
		/// Validates the bpmn element type.
		/// </summary>
		/// <param name="bpnmElementType">Type of the bpnm element.</param>
		/// <returns></returns>
		protected override bool ValidateBpmnElementType(GraphicalElementDescriptor bpnmElementType)
		{
			// Validate if can draw this element
			if (bpnmElementType.Type == GraphicalElementType.FlowObject
					&& bpnmElementType.FlowObjectDescription.Type == FlowObjectType.Gateway)
			{
				return true;
			}
			return false;
		}

		#endregion

		#region ISerializable Members

		/// <summary>
		/// Implementation of ISerializable
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The shape adds no state of its own to serialization.
			base.GetObjectData(info, context);
		}
		#endregion

		#region ICloneable Members

		/// <summary>
		/// Implement the IClonable interface.
		/// </summary>
		/// <returns>A copy of this element.</returns>
		public override object Clone()
		{
			// The copy is built through the prototype constructor, which passes it to the base
			// class.
			return new GatewayShape(this);
		}

		#endregion
	}
}
