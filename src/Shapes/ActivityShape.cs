using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

using Crainiate.ERM4;

using PrireNor.PM.UI.Shapes.Markers;
using PrireNor.PM.BPMN;


namespace PrireNor.PM.UI.Shapes
{
    /// <summary>
    /// Base for BPMN activity shapes. It owns the loop and compensation markers, the outer
    /// connection ports, and the centred layout of the activity markers.
    /// </summary>
    [Serializable()]
    public abstract class ActivityShape : FlowObjectShape, ISerializable
    {
        #region Private Attributes
        /// <summary>
        /// Stores the marker for repeample activities
        /// </summary>
        private LoopMarker loopMarker;
        /// <summary>
        /// Stores the compensation marker
        /// </summary>
        private CompensationMarker compensationMarker;
        #endregion

        #region Constructors
        public ActivityShape(Activity bpmnElement)
            : base(bpmnElement)
        { }
        public ActivityShape(GraphicalElementDescriptor bpmnElementType)
            : base(bpmnElementType)
        { }
        /// <summary>
        /// Deserialization constructor for Activity shape.
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Streaming Context</param>
        public ActivityShape(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The markers are not serialized: the ones OnConfigureElement adds are added again.
            this.Markers.Add(this.LoopMarker);
            this.Markers.Add(this.CompensationMarker);
        }
        /// <summary>
        /// Copy constructor for ActivityShape
        /// </summary>
        public ActivityShape(ActivityShape prototype)
            : base(prototype)
        {
            // The markers OnConfigureElement adds, which the base copy does not carry over.
            this.Markers.Add(this.LoopMarker);
            this.Markers.Add(this.CompensationMarker);
        }
        #endregion 

        #region Properties

    
        /// <summary>
        /// Returns if the Type is a subprocess
        /// </summary>
        public abstract bool IsSubProcess
        {
            get;
        }
        /// <summary>
        /// Gets the compensation marker for the Activity shape
        /// </summary>
        public virtual CompensationMarker CompensationMarker
        {
            get
            {
                
                // If the marker hasn't been created, create it
                if (this.compensationMarker == null)
                {
                    // Created lazily. The location is worked out once from the height at creation
                    // time and is refreshed in SetUpMarkers after resizes.
                    this.compensationMarker = new CompensationMarker();
                    this.compensationMarker.Location = new PointF(0, this.Height - this.compensationMarker.Height - 2);
                }
                // Reapplied on every read so the marker always follows the shape's current border
                // colour.
                this.compensationMarker.BorderColor = this.BorderColor;
                return this.compensationMarker;
            }
        }
        /// <summary>
        /// Gets the default size for ActivityShape
        /// </summary>
        public virtual SizeF DefaultSize
        {
            get
            {
                return new SizeF(90, 60);
            }
        }
        /// <summary>
        /// Validates if the Activity is compensation
        /// </summary>
        public virtual bool IsForCompensation
        {
            get
            {
                // An activity counts as compensation when any incoming connector is an event
                // connector with a Compensation trigger.
                foreach (ConnectingShape cs in this.InConnectors)
                {
                    if (cs is ConnectingEventShape)
                    {
                        ConnectingEventShape ces = (ConnectingEventShape)cs;
                        if (ces.BpmnEvent.Trigger.EventDetailType == EventDetailType.Compensation)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Gets the loop marker for the activity shape
        /// </summary>
        public virtual LoopMarker LoopMarker
        {
            get
            {
                // If the marker hasn't been created, create it
                if (this.loopMarker == null)
                {
                    this.loopMarker = new LoopMarker();
                    // Sits 4 px above the bottom edge, while the compensation marker sits 2 px
                    // above it.
                    this.loopMarker.Location = new PointF(0, this.Height - this.loopMarker.Height - 4);
                }
                this.loopMarker.BorderColor = this.BorderColor;
                return this.loopMarker;
            }
        }
        #endregion

        #region Overiden Methods
        /// <summary>
        /// Setup the Activity type markerer
        /// </summary>
        public override void SetUpMarkers()
        {
            // The base runs first so marker visibility is settled before the visible
            // ActivityMarkers are measured below.
            base.SetUpMarkers();
            Activity activity = this.BpmnElement as Activity;
            if (activity != null)
            {
                this.LoopMarker.LoopType = activity.LoopType;
                //Inicializate the compensation
                if (this.IsForCompensation)
                {
                    this.CompensationMarker.Visible = true;
                }
                else
                {
                    this.CompensationMarker.Visible = false;
                }
            }
            else
            {
                //If the activity shape is null, loop type shoud be none
                this.LoopMarker.LoopType = LoopType.None;
                this.CompensationMarker.Visible = false;
            }
            // Reorganize markers
            if (this.Markers != null)
            {
                List<BaseMarker> activitiesMarkers = new List<BaseMarker>();
                int visibleMarkersCnt = 0;
                float activitiesMarkersWidth = 0;
                foreach (BaseMarker bm in this.Markers)
                {
                    if (bm is ActivityMarker)
                    {
                        if (bm.Visible)
                        {
                            activitiesMarkers.Add(bm);
                            visibleMarkersCnt++;
                            activitiesMarkersWidth += bm.Width;
                        }
                    }
                }
                // Centres the visible markers with a 3 px gap between them. For example, two 12 px
                // markers on a 90 wide shape give 45 - (24+3)/2 = 31.5 as the first X. With no
                // visible markers the count term gives -1, which does not matter because nothing
                // is placed.
                float markerLocationX = this.Width / 2 - (activitiesMarkersWidth + (visibleMarkersCnt - 1) * 3) / 2;
                foreach (ActivityMarker am in activitiesMarkers)
                {
                    am.Location = new PointF(markerLocationX, am.Location.Y);
                    markerLocationX += am.Width + 3;
                }
                // Only Y is refreshed, to follow height changes. X keeps the value the centring
                // loop above set if the marker is an ActivityMarker.
                this.LoopMarker.Location = new PointF(this.LoopMarker.X, this.Height - this.LoopMarker.Height - 4);
                this.CompensationMarker.Location = new PointF(this.CompensationMarker.X, this.Height - this.CompensationMarker.Height - 2);
            }
        }
        /// <summary>
        /// Configure de element default properties
        /// </summary>
        protected override void OnConfigureElement()
        {
            // Execute the parent implementation
            base.OnConfigureElement();

            // Default border width
            this.BorderWidth = 2;

            // Set markers visible
            this.Markers.Add(this.LoopMarker);
            // The markers are added through the lazy getters, so these are the same instances that
            // SetUpMarkers updates later.
            this.Markers.Add(this.CompensationMarker);

            // Setup the external ports since all Activity shape have them
            this.Ports.Add("5", new Port(PortOrientation.Top, 10));
            // Ports are keyed "5" to "20", four per side at offsets 10, 30, 70 and 90. Saved
            // connections may refer to these keys, so renaming or reordering them can break
            // restoring.
            this.Ports.Add("6", new Port(PortOrientation.Top, 30));
            this.Ports.Add("7", new Port(PortOrientation.Top, 70));
            this.Ports.Add("8", new Port(PortOrientation.Top, 90));
            this.Ports.Add("9", new Port(PortOrientation.Bottom, 10));
            this.Ports.Add("10", new Port(PortOrientation.Bottom, 30));
            this.Ports.Add("11", new Port(PortOrientation.Bottom, 70));
            this.Ports.Add("12", new Port(PortOrientation.Bottom, 90));
            this.Ports.Add("13", new Port(PortOrientation.Left, 10));
            this.Ports.Add("14", new Port(PortOrientation.Left, 30));
            this.Ports.Add("15", new Port(PortOrientation.Left, 70));
            this.Ports.Add("16", new Port(PortOrientation.Left, 90));
            this.Ports.Add("17", new Port(PortOrientation.Right, 10));
            this.Ports.Add("18", new Port(PortOrientation.Right, 30));
            this.Ports.Add("19", new Port(PortOrientation.Right, 70));
            this.Ports.Add("20", new Port(PortOrientation.Right,90));
        }
        /// <summary>
        /// Paint a round rectable tasks
        /// </summary>
        protected override void UpdatePath()
        {
            GraphicsPath path = new GraphicsPath();
            // Corner radius fixed at 7 and bounds truncated to whole pixels.
            ShapeUtil.DrawRoundedRectangle(path, 0, 0, (int)this.Width, (int)this.Height, 7);
            this.SetPath(path);
        }
        /// <summary>
        /// Sets the object data with properties to be serialized
        /// </summary>
        /// <param name="info">Serialization Information</param>
        /// <param name="context">Streaming Context</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Activity shapes add no fields of their own to the stream. The markers are rebuilt
            // and not serialized.
            base.GetObjectData(info, context);
        }

        #endregion
    }
}
