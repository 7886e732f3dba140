using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using System.Drawing;
using System.Drawing.Drawing2D;

using System.Windows.Forms;
using System.Runtime.Serialization;

using Crainiate.ERM4;
using PrireNor.PM.BPMN;
using PrireNor.PM.Util;
using PrireNor.PM.Routing;
using PrireNor.PM.UI.Logic;
using PrireNor.PM.BusinessLogic;
using Runtime = PrireNor.PM.UI.Logic.Runtime;


namespace PrireNor.PM.UI.Shapes 
{
	/// <summary>
	/// extends a line and applys business rules.
	/// </summary>
	[Serializable()]
	public class ConnectingShape: Crainiate.ERM4.Connector, ISerializable, ICloneable, ILabelContainer
	{
		#region Private Members
		/// <summary>
		/// Null when the shape was built from a ConnectingObject; the BpmnConnectingObjectType
		/// getter derives the type from the element in that case.
		/// </summary>
		private ConnectingObjectType bpmnConnectingObjectType;
		private ConnectingObject bpmnConnectingObject;
		private IRouter router;
		private bool selectedChanging = false;
		/// <summary>
		/// Copy of the rendered path kept for hit testing in Contains; it stays null until SetPath
		/// has run once.
		/// </summary>
		private GraphicsPath linePath = null;
		#endregion
		#region Serialization Key

		private static readonly string BpmnConnectingObjectTypeKey = "BpmnConnectingObjectType";
		#endregion
		#region Constructors

		/// <summary>
		/// Creates a new BPMN CONNECTING SHAPE instance
		/// </summary>
		/// <param name="bpmnConnectingObject">An instance of type <see cref="ConnectingObject"/> that contains
		/// the values to configure with the ConnectingShape specialization. </param>
		public ConnectingShape(ConnectingObject bpmnConnectingObject)
		{
			// saves the BPMN element
			this.bpmnConnectingObject = bpmnConnectingObject;

			// configure the current connectin object
			OnConfigureElement();

			// Set Connecting objects
			this.Start.Location	= new PointF(bpmnConnectingObject.GraphicalProperties.X, 
					bpmnConnectingObject.GraphicalProperties.Y);

			// If exist more than 1 point
			if (this.bpmnConnectingObject.Points.Count>1)
			{				
				// With two or more stored points, the first and last become the ends and replace
				// the location taken from GraphicalProperties.
				this.Start.Location	= this.bpmnConnectingObject.Points[0];
				this.End.Location	= this.bpmnConnectingObject.Points[bpmnConnectingObject.Points.Count-1];
				
				// Adds route points 
				SetRoutePoints(new ArrayList(this.bpmnConnectingObject.Points));
			}
			else
			{
				// Default
				this.End.Location	= new PointF(bpmnConnectingObject.GraphicalProperties.X + 50, 
					bpmnConnectingObject.GraphicalProperties.Y + 40);
			}
		}

		/// <summary>
		/// Creates a new BPMN CONNECTING SHAPE instance
		/// </summary>
		/// <param name="bpmnConnectingObjectType">An instance of type <see cref="ConnectingObjectType"/> that contains
		/// the values to configure with the ConnectingShape specialization. </param>
		public ConnectingShape(ConnectingObjectType bpmnConnectingObjectType)
		{
			// create new BPMN CONNECTING OBJECT

			this.bpmnConnectingObjectType = bpmnConnectingObjectType;
			// The element factory builds the matching BPMN element, so OnConfigureElement below
			// always sees a non-null element of the requested type.
			bpmnConnectingObject = ElementFactory.GetElementFactory().Create(bpmnConnectingObjectType);
			
			//configure the current connectin object
			OnConfigureElement();
		}

		/// <summary>
		/// Creates a new CONNECTING SHAPE instance
		/// </summary>
		/// <param name="info">An instance of type <see cref="SerializationInfo"/> that contains the serialized object data. </param>
		/// <param name="context">An instance of type <see cref="StreamingContext"/> that contains contextual information about the serialized object.</param>
		public ConnectingShape(SerializationInfo info, StreamingContext context): base(info, context)
		{
			// load connecting shape type
			this.bpmnConnectingObjectType = (ConnectingObjectType) info.GetValue(BpmnConnectingObjectTypeKey, typeof(ConnectingObjectType));

			// create a router object
			router = Runtime.CreateRouter(this);
		}


		/// <summary>
		/// Contructor by copy, implements the shallow property copy
		/// </summary>
		/// <param name="prototype"> Instance of type <see cref="ConnectingShape"/> </param>
		public ConnectingShape(ConnectingShape prototype): base(prototype)
		{
			// The copy shares the prototype's element and keeps its type, so it is styled alike.
			this.bpmnConnectingObject = prototype.bpmnConnectingObject;
			this.bpmnConnectingObjectType = prototype.bpmnConnectingObjectType;

			// Asign the new label
			this.Label = new TextLabel(prototype.Label);
			// The copied label needs its own handler, otherwise TextChanged would never fire for
			// the clone.
			this.Label.LabelInvalid += new EventHandler(this.onLabelInvalid);

			// create a router object
			router = Runtime.CreateRouter(this);

			// verify points
			if (prototype.Points != null)
			{
				// The point list is cloned so that moving a route point on the copy leaves the
				// prototype's route unchanged.
				SetRoutePoints((ArrayList)prototype.Points.Clone());
			}
		}
		#endregion 

		#region Events
		private EventHandler labelInvalidEvent;
		/// <summary>
		/// Raised whenever the label reports itself invalid; the sender is this shape, not the
		/// label.
		/// </summary>
		public event System.EventHandler TextChanged
		{
			add
			{
				//synchronize  for multi-threading that requires locking  
				lock(this)	
				{
					this.labelInvalidEvent	+= value;
				}
			}
			remove
			{
				lock(this)	
				{
					this.labelInvalidEvent	-= value;
				}
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// When an element is present, its runtime type wins over the stored value, and the stored
		/// field is overwritten to match, so the setter only matters while no element is attached.
		/// </summary>
		public ConnectingObjectType BpmnConnectingObjectType
		{
			get
			{
				if (this.bpmnConnectingObject != null)
				{
					if (this.bpmnConnectingObject is SequenceFlow)
						this.bpmnConnectingObjectType = ConnectingObjectType.SequenceFlow;
					else if (this.bpmnConnectingObject is Association)
						this.bpmnConnectingObjectType = ConnectingObjectType.Association;
					else if (this.bpmnConnectingObject is MessageFlow)
						this.bpmnConnectingObjectType = ConnectingObjectType.MessageFlow;
				}
				
				return bpmnConnectingObjectType;
			}
			set{bpmnConnectingObjectType = value;}
		}
		
		public ConnectingObject BpmnConnectingObject
		{
			get{return bpmnConnectingObject;}
			set{bpmnConnectingObject = value;}
		}
		
		public GraphicalProperties GraphicalProperties
		{
			get
			{
				GraphicalProperties graphicalProperties = new GraphicalProperties();
				
				// Location is only set when a route exists; otherwise it keeps the default of a
				// new GraphicalProperties.
				if (Points != null)
					graphicalProperties.Location = FirstPoint;

				graphicalProperties.BorderColor		= BorderColor;
				// Background is given the border colour, so connectors always report a single
				// colour.
				graphicalProperties.BackgroundColor = BorderColor;

				return graphicalProperties;
			}
		}
		
		public bool IsConditional
		{
			get
			{
				// Only sequence flows can be conditional, and one leaving a gateway reports false
				// even when its condition type is Conditional.
				if (bpmnConnectingObject != null && bpmnConnectingObject.ConnectingObjectType == ConnectingObjectType.SequenceFlow)
				{
					// if source is a gateway then cannot be declared as conditional
					if (bpmnConnectingObject.SourceRef is Gateway) return false;
				
					return ((SequenceFlow)bpmnConnectingObject).ConditionType == ConditionType.Conditional;
				}
				else
					return false;
			}
		}
		
		public bool IsDefault
		{
			// Unlike IsConditional, a default flow is reported whatever its source is.
			get{return bpmnConnectingObject != null && 
						  bpmnConnectingObject.ConnectingObjectType == ConnectingObjectType.SequenceFlow && 
						  ((SequenceFlow)bpmnConnectingObject).ConditionType == ConditionType.Default;}
		}

		/// <summary>
		/// Gets a List<PointF> of all point in this connecting shape
		/// </summary>
		public List<PointF> PointsList{
			get{
				// A new list is returned on every call, so changing it never alters the route.
				List<PointF> myList = new List<PointF>();
				if (this.Points != null) {
					foreach (PointF pointAux in this.Points) {
						myList.Add(pointAux);
					}
				}
				return myList;
			}
		}

		#endregion
	
		#region Protected Methods
		protected override ArrayList CalculatePoints()
		{
			if (this.router == null)
				this.router = Runtime.CreateRouter(this);

			// The router has to see the current container before routing, because the shapes it
			// routes around live there.
			this.router.Container = Container;
			this.router.CalculateRoute();
			return this.router.SolutionArray;
		}
		
		protected override void CalculateRoute()
		{
			// While OnSelectedChanged restyles the line, rerouting is suppressed so the existing
			// route points survive selection.
			if (!this.selectedChanging)
			{
				ArrayList solutionPoints = CalculatePoints();

				// Adjust Custom Points
				this.SetPoints((ArrayList) solutionPoints.Clone());

				// Complete route points
				if(this.Points.Count < solutionPoints.Count) {
					this.Points.Clear();
					foreach (PointF pAux in solutionPoints)
						this.Points.Add(pAux);
				}
			}
		}
		
		/// <summary>
		/// Configures the shape from the BPMN connecting object
		/// </summary>
		protected virtual void OnConfigureElement()
		{
			// A fresh label is created every time, so any earlier label and its handler are
			// dropped.
			this.Label = new TextLabel(string.Empty);

			if (this.bpmnConnectingObject != null && this.bpmnConnectingObject.Name != null)
				Label.Text = this.bpmnConnectingObject.Name;

			Label.LabelInvalid += new EventHandler(this.onLabelInvalid);
			// Jump, Rounded and the single right-hand port apply to every connector type; only the
			// markers and dash style below depend on the type.
			this.Jump = true;
			this.Rounded = true;
			SmoothingMode = SmoothingMode.Default;
			this.Ports.Add("1", new Port ( PortOrientation.Right, 50f));
			
			// Depends on connecting object BPMN type
			switch (BpmnConnectingObjectType)
			{
				case ConnectingObjectType.SequenceFlow:
					this.End.Marker = new Arrow();
					break;
				
				// Message flows get a hollow circle at the start and an unfilled arrow at the end.
				case ConnectingObjectType.MessageFlow:
					this.BorderStyle = DashStyle.Dash;
					Marker	startMarker = new Marker();
					startMarker.Style			= MarkerStyle.Circle;
					startMarker.Centered		= true;
					startMarker.DrawBackground	= false;
					this.Start.Marker			= startMarker;
					this.End.Marker				= new Arrow(false);
					break;
				
				// Associations get no end marker here; OnOriginInvalid adds or removes one
				// depending on the docked shapes.
				case ConnectingObjectType.Association:
					this.BorderWidth			= 2;
					this.BorderStyle			= DashStyle.Dot;
					break;
			}

			// create a router object
			this.router = Runtime.CreateRouter(this);

			// Configure graphical property for label
			this.Label.Alignment = bpmnConnectingObject.GraphicalProperties.Formatting.Alignment;
			// Any failure to apply the font name is swallowed, and the label keeps its current
			// font.
			try
			{
				this.Label.FontName = bpmnConnectingObject.GraphicalProperties.Formatting.FontName;
			}
			catch
			{
			}
			this.Label.FontSize = bpmnConnectingObject.GraphicalProperties.Formatting.SizeFont;
			this.Label.Bold = bpmnConnectingObject.GraphicalProperties.Formatting.Bold;
			this.Label.Color	= bpmnConnectingObject.GraphicalProperties.Formatting.ColorFont;
			this.Label.Italic	= bpmnConnectingObject.GraphicalProperties.Formatting.Italic;
			this.Label.Strikeout= bpmnConnectingObject.GraphicalProperties.Formatting.Strikeout;
			this.Label.Underline= bpmnConnectingObject.GraphicalProperties.Formatting.Underline;

			// Check if border color is 0, then default black
			Color	borderColor = ((GraphicalElement)BpmnConnectingObject).GraphicalProperties.BorderColor;

			// An ARGB of 0 (fully transparent black) stands for "not set" and becomes black.
			if (borderColor.ToArgb()==0)
				borderColor	= Color.Black;
	
			BorderColor	= borderColor;

			//NOTE: source or target markers of mesageFlow are usualy null.
			if (this.Start != null && this.Start.Marker!=null)
			{
				this.Start.Marker.BorderColor	= borderColor;
				this.Start.Marker.BackColor	= borderColor;
			}

			if (this.End != null  && this.End.Marker!=null)
			{
				this.End.Marker.BorderColor	= borderColor;
				this.End.Marker.BackColor	= borderColor;
			}
		}
		
		protected override void OnElementInvalid() 
		{
			// avoid invalids when selecting, recalculating the route will destroy the connecting lines
			// definition
			if (!selectedChanging)
				base.OnElementInvalid();
		}

		protected override void OnOriginInvalid(object sender)
		{
			base.OnOriginInvalid (sender);

			// Associations are the only type whose end arrow depends on what is docked at each
			// end.
			if (this.BpmnConnectingObjectType == ConnectingObjectType.Association)
			{
				bool activityToDataObject = false;

				if (this.Start.DockedElement is BaseShape && this.End.DockedElement is BaseShape)
				{
					// The arrow is shown only between an activity and a data object, in either
					// direction.
					if ((this.Start.DockedElement is ActivityShape && this.End.DockedElement is DataObjectShape) || (this.Start.DockedElement is DataObjectShape && this.End.DockedElement is ActivityShape))
						activityToDataObject = true;
				}
				if (activityToDataObject)
				{
					if (this.End.Marker == null)
						this.End.Marker = new Arrow(false);
				}
				else
				{
					if (this.End.Marker != null)
						this.End.Marker = null;
				}
			}
		}
		
		protected override void OnSelectedChanged()
		{
			// Set before any styling so that the property changes below do not trigger rerouting
			// through CalculateRoute or OnElementInvalid; it is cleared after the base call.
			selectedChanging = true;
			//NOTE: an empty border color stands for the default color of the connecting object, so black is used.
			//end point marker for message flow is null, need to check this before grabbing color of marker
			Color borderColor = this.BorderColor;

			if (borderColor.ToArgb() == 0)
			{
				borderColor = Color.Black;
			}

			if (this.Selected) 
			{	
				// Changes graphical aspects when select connecting line
				this.BorderColor = borderColor;

				// Selection adds one unit of width: associations go from 2 to 3 and the other
				// types from 1 to 2.
				if (BpmnConnectingObjectType == ConnectingObjectType.Association)
					this.BorderWidth = 3;
				else
					this.BorderWidth = 2;

				if (this.Start!= null  && this.Start.Marker!=null)
				{
					this.Start.Marker.BorderColor = borderColor;
					this.Start.Marker.BackColor = borderColor;
				}

				if (this.End!= null  && this.End.Marker!=null)
				{
					this.End.Marker.BorderColor = borderColor;
					this.End.Marker.BackColor = borderColor;
				}
				
			}
			else 
			{
				this.BorderColor = borderColor;

				// These widths must match the ones set in OnConfigureElement, or deselecting would
				// change how the line looked before.
				if (BpmnConnectingObjectType == ConnectingObjectType.Association)
					this.BorderWidth = 2;
				else
					this.BorderWidth = 1;

				//NOTE: source ot target markers of mesageFlow are usualy null.
				if (this.Start.Marker!=null)
				{
					this.Start.Marker.BorderColor = borderColor;
					this.Start.Marker.BackColor = borderColor;
				}

				if (this.End.Marker!=null)
				{
					this.End.Marker.BorderColor = borderColor;
					this.End.Marker.BackColor = borderColor;
				}
			}

			// original method
			base.OnSelectedChanged();

			selectedChanging = false;
		}
		
		protected override void Render(Graphics graphics, IRender render)
		{
			// render the line
			base.Render(graphics, render);

			// draw default/conditional indicator
			if (IsDefault)
				renderDefaultIndicator(graphics);
			else if (IsConditional)
				renderConditionalIndicator(graphics);
		}
		#endregion

		#region ConnectingShape implementation
		/// <summary>
		/// It verify if the location given belong to this connecting object
		/// </summary>
		/// <param name="location">Indicates the mouse loion</param>
		/// <returns>Yes or No if the location belong to this connecting shape</returns>
		public override bool Contains(PointF location)
		{
			// method extended because connectors enlarges the size of the registered area
			// by 20 pixels in all directions, restricting the area to near the line.

			float selectRange = this.BorderWidth + 20;
			RectangleF  extendedRect = this.Rectangle;
			extendedRect.Inflate(selectRange, selectRange);

			// Hit testing is limited to the inflated bounds, except that very thin or very short
			// bounds are always tested against the outline.
			if ((linePath != null && extendedRect.Contains(location)) || (extendedRect.Height <= selectRange || extendedRect.Width <= selectRange) )
			{			
				// The path is in shape-local coordinates, so the point is moved by the rectangle
				// origin before testing.
				location.X = location.X - Rectangle.X;
				location.Y = location.Y - Rectangle.Y;

				// The outline is widened to the select range, so a 1-wide line is hit within about
				// 21 units on either side.
				if (linePath.IsOutlineVisible(location, new Pen(Color.Black, selectRange)))
					return true;		
			}

			return false;
		}

		//NOTE: sets the container and recalculates the route
		internal void InternalSetContainer(IContainer container)
		{
			//set the container
			base.SetContainer(container);
			// Routing straight after attaching means the new container's shapes are taken into
			// account at once.
			CalculateRoute();
		}

		/// <summary>
		/// extends <see cref="Crainiate.ERM4.Connector.RefinePoints"/>
		/// </summary>
		public override void RefinePoints()
		{
			// Use the intermediate points calculation
			BaseRouter.RefinePoints(this.Points);
		}

		/// <summary>
		/// extends <see cref="Crainiate.ERM4.BaseShape.SetPath"/>
		/// </summary>
		/// <param name="path"></param>
		public override void SetPath (GraphicsPath path)
		{
			// for internal use
			base.SetPath(path);

			//use clone because the ERM code will dispose of the line path when the element returns to the collection
			linePath = GetPath();
		}
		
		/// <summary>
		/// Use the router object to create and insert the route points
		/// </summary>
		/// <param name="routePoints"><see cref="ArrayList"/> with the points</param>
		public void SetRoutePoints(ArrayList routePoints)
		{
			// Lists with fewer than two points are ignored, so a single point never replaces the
			// current route.
			if (routePoints == null || routePoints.Count < 2)
				return;

			// just set the points
			this.SetPoints(routePoints);
		}
		#endregion
	
		#region Helper Methods
		
		void onLabelInvalid(object sender,EventArgs e)
		{
			if(labelInvalidEvent != null)
				labelInvalidEvent(this, EventArgs.Empty);
		}
		
		void renderDefaultIndicator(Graphics graphics)
		{
			if (this.Points.Count > 1)
			{
				PointF startingPoint = (PointF) this.Points[0];
				PointF nextPoint = (PointF) this.Points[1];

				using (Pen pen = new Pen(this.BorderColor, this.BorderWidth))
				{
					// The transform is saved first because the points are absolute and the
					// graphics are shape-local; it is restored after drawing.
					Matrix matrix = graphics.Transform;
					graphics.TranslateTransform(-this.Rectangle.X, -this.Rectangle.Y);

					// Only the first segment decides where the slash goes; a segment that is not
					// exactly horizontal is treated as vertical.
					if (startingPoint.Y == nextPoint.Y)
					{
						// horizontal line
						if (startingPoint.X < nextPoint.X)
							graphics.DrawLine(pen, startingPoint.X + 5, startingPoint.Y - 5, startingPoint.X + 15, startingPoint.Y + 5);
						else
							graphics.DrawLine(pen, startingPoint.X - 15, startingPoint.Y - 5, startingPoint.X - 5,  startingPoint.Y + 5);
					}
					else
					{
                        // vertical line
						if (startingPoint.Y < nextPoint.Y)
							graphics.DrawLine(pen, startingPoint.X - 5, startingPoint.Y + 15, startingPoint.X + 5, startingPoint.Y + 5);
						else
							graphics.DrawLine(pen, startingPoint.X - 5, startingPoint.Y - 5, startingPoint.X + 5, startingPoint.Y - 15);
					}
					graphics.Transform = matrix;
				}

			}

		}
	
		void renderConditionalIndicator(Graphics graphics)
		{
			if (this.Points.Count > 1) {
				PointF startingPoint = (PointF)this.Points[0];
				PointF nextPoint = (PointF)this.Points[1];
				using (Pen pen = new Pen(this.BorderColor, this.BorderWidth)) {
					Matrix matrix = graphics.Transform;
					graphics.TranslateTransform(-this.Rectangle.X, -this.Rectangle.Y);
					System.Drawing.Drawing2D.GraphicsPath shape = new System.Drawing.Drawing2D.GraphicsPath();
					// A diamond 16 long and 8 wide is built at the origin pointing along the first
					// segment, then moved to the start point.
					if (startingPoint.Y == nextPoint.Y) {
						// horizontal line
						if (startingPoint.X < nextPoint.X) {
							shape.AddLine(0, 0, 8, -4);
							shape.AddLine(16, 0, 8, 4);
						} else {
							shape.AddLine(0, 0, -8, -4);
							shape.AddLine(-16, 0, -8, 4);
						}
					} else {
						// vertical line
						if (startingPoint.Y < nextPoint.Y) {
							shape.AddLine(0, 0, -4, 8);
							shape.AddLine(0, 16, 4, 8);
						} else {
							shape.AddLine(0, 0, -4, -8);
							shape.AddLine(0, -16, 4, -8);
						}
					}
					shape.CloseFigure();
					System.Drawing.Drawing2D.Matrix tMatrix = new System.Drawing.Drawing2D.Matrix();
					tMatrix.Translate(startingPoint.X, startingPoint.Y);
					shape.Transform(tMatrix);

					// The white fill is drawn after the outline and covers the inner half of the
					// pen stroke.
					graphics.DrawPath(pen, shape);
					graphics.FillPath(new SolidBrush(Color.White), shape);

					graphics.Transform = matrix;
				}
			}
		}
		#endregion
		#region ISerializable implementation
		/// <summary>
		/// Only the connector type is added here; the BPMN element itself is not written by this
		/// method.
		/// </summary>
		public override void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			// save connecting object element type
			info.AddValue(BpmnConnectingObjectTypeKey, bpmnConnectingObjectType);

			// original serialitation method
			base.GetObjectData (info, context);
		}
		#endregion
		#region ICloneable implementation
		public override object Clone()
		{
			return new ConnectingShape(this);
		}
		#endregion
		#region ILabelContainer implementation
		public System.Drawing.PointF GetLabelLocation()
		{
			// calcualte font point
			if (this.Points!=null && this.Points.Count>1)
			{
				// get the point of the middle of the connectin shape
				int middleIndex		= this.Points.Count/2;
				// The label sits at the midpoint of the middle segment; with 4 points, middleIndex
				// is 2 and the segment runs from point 1 to point 2.
				PointF connectionFontPoint	= (PointF) this.Points[middleIndex-1];
				PointF connectionEndPoint	= (PointF) this.Points[middleIndex];
				PointF fontPointAux = new PointF(0.0f,0.0f);

				// calcualte font point
				fontPointAux.X = connectionFontPoint.X + (connectionEndPoint.X - connectionFontPoint.X) /2;
				fontPointAux.Y = connectionFontPoint.Y + (connectionEndPoint.Y - connectionFontPoint.Y) /2 ;

				// adjust to the rectangle corrdenates
				fontPointAux.X = fontPointAux.X - Rectangle.X;
				fontPointAux.Y = fontPointAux.Y - Rectangle.Y;
	
				return fontPointAux;
			}
			else
			{
				// if no points to calculate font point, then return current connecting label offset
				return this.Label.Offset;
			}
		}

		public System.Drawing.SizeF GetLabelSize()
		{
			// The size is fixed at 120 by 40 whatever the text is.
			return new SizeF(120, 40);
		}
		#endregion
	}
}
