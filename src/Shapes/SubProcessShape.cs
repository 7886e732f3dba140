/*
 * Draws a BPMN subprocess as a shape that is shown either collapsed at a default size or expanded
 * at a remembered size. The BpmnElement setter and OnConfigureElement load the expanded flag and
 * size from the element's graphical properties. The Expanded setter swaps between the two sizes,
 * toggles AllowScale and refreshes the background image, and OnSizeChanged keeps the remembered
 * size current while the shape is expanded. Three markers are created lazily, recoloured on each
 * access, and placed and shown by SetUpMarkers. The GraphicalProperties getter writes the expanded
 * state back, and Render adds an outer border for transactions.
 */
using System;
using System.Drawing;
using Crainiate.ERM4;
using System.Drawing.Drawing2D;

using PrireNor.PM.BPMN;
using System.Windows.Forms;
using PrireNor.PM.UI.Shapes.Markers;
using System.Runtime.Serialization;

namespace PrireNor.PM.UI.Shapes
{
    /// <summary>
    /// SubProcess shape
    /// </summary>
    [Serializable()]
    public class SubProcessShape : ActivityShape, IExpandable
    {
        /// <summary>
        /// Set only through the BpmnElement setter, which accepts SubProcess values alone. It may
        /// stay null, and SetUpMarkers and Render check for that.
        /// </summary>
        private SubProcess bpnmElement;

        /// <summary>
        /// Written directly by OnConfigureElement and through the Expanded setter. Direct writes
        /// skip the size swap that the setter performs.
        /// </summary>
        private bool expanded = false;

        /// <summary>
        /// Size that expanding restores. It is captured when collapsing and updated on every resize
        /// while expanded.
        /// </summary>
        private SizeF expandedSize;
        /// <summary>
        /// Drawn into the background only while the shape is expanded.
        /// </summary>
        private System.Drawing.Image subProcessImage;
        private SubProcessMarker subProcessMarker;
        private AdHocMarker adHocMarker;
        private SubProcessTypeMarker subProcessTypeMarker;

        #region Constructor
        /// <summary>
        /// SubProcess constructor
        /// </summary>
        /// <param name="bpnmElement">The element</param>
        public SubProcessShape(SubProcess bpnmElement) :
        base(bpnmElement)
        {
        }

        /// <summary>
        /// SubProcess
        /// </summary>
        /// <param name="bpnmElementType">Type of the element</param>
        public SubProcessShape(GraphicalElementDescriptor bpnmElementType) :
        base(bpnmElementType)
        {
        }

        /// <summary>
        /// SubProcess
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Streaming context</param>
        public SubProcessShape(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// SubProcess
        /// </summary>
        /// <param name="prototype">Activity shape prototype</param>
        public SubProcessShape(SubProcessShape prototype)
            : base(prototype)
        {
            // The markers come from the lazy getters, so this copy gets its own marker objects,
            // which SetUpMarkers then places for the copy's current size.
            this.Markers.Add(this.SubProcessMarker);
            this.Markers.Add(this.AdHocMarker);
            this.Markers.Add(this.SubProcessTypeMarker);
            this.SetUpMarkers();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Adhoc marker
        /// </summary>
        public virtual AdHocMarker AdHocMarker
        {
            get
            {
                // Created on first access, positioned from the height at that moment. Later size
                // changes rely on SetUpMarkers to move it.
                if (adHocMarker == null)
                {
                    adHocMarker = new AdHocMarker();
                    // Sits 2 above the bottom edge. For example, a height of 60 with a marker
                    // height of 10 gives y = 48.
                    adHocMarker.Location = new PointF(0, this.Height - adHocMarker.Height - 2);
                }

                // Reapplied on every get, so the marker follows the shape's current border colour.
                adHocMarker.BorderColor = this.BorderColor;
                return adHocMarker;
            }
        }

        /// <summary>
        /// BPMN element
        /// </summary>
        public override GraphicalElement BpmnElement
        {
            get
            {
                return this.bpnmElement;
            }
            set
            {
                //SubProcess
                if (value is SubProcess)
                {
                    this.bpnmElement = (SubProcess)value;
                    // Loaded before Expanded is set, because the Expanded setter resizes to
                    // expandedSize when it switches to expanded. For example, an element stored
                    // expanded at 300x200 on a collapsed shape becomes 300x200. If the flag
                    // already matches, only the background image is refreshed.
                    this.expandedSize = this.bpnmElement.GraphicalProperties.ExpandedSize;
                    this.Expanded = this.bpnmElement.GraphicalProperties.Expanded;
                    // Run after the element is stored, because SetUpMarkers reads it to decide ad
                    // hoc visibility and the subprocess type.
                    this.SetUpMarkers();
                }
                else
                {
                    // Any value that is not a SubProcess, null included, is rejected, and the
                    // stored element is left unchanged.
                    throw new ArgumentException
                        ("The value for BpmnElement must be a valid BPMN.SubProcess element.",
                         "value");
                }
            }
        }

        public override bool IsSubProcess
        {
            get
            {
                return true;
            }
        }

        public override GraphicalProperties GraphicalProperties
        {
            get
            {
                // The current expanded flag and size are written onto the object returned by the
                // base before it is handed back, so what is saved matches the shape's live state.
                GraphicalProperties graphicalProperties = base.GraphicalProperties;
                graphicalProperties.Expanded = Expanded;
                graphicalProperties.ExpandedWidth = this.ExpandedSize.Width;
                graphicalProperties.ExpandedHeight = this.ExpandedSize.Height;
                return graphicalProperties;
            }
        }

        /// <summary>
        /// Minimum size
        /// </summary>
        public override SizeF MinimumSize
        {
            get
            {
                // Always 32x28. The setter ignores the assigned value and stores this same size in
                // the base.
                return new SizeF(32, 28);
            }
            set
            {
                base.MinimumSize = new SizeF(32, 28);
            }
        }

        /// <summary>
        /// Maximum size
        /// </summary>
        public override SizeF MaximumSize
        {
            get
            {
                // Always 1000x1000, and the setter likewise ignores the value it is given.
                return new SizeF(1000f, 1000f);
            }
            set
            {
                base.MaximumSize = new SizeF(1000f, 1000f);
            }
        }

        /// <summary>
        /// SUbprocess image
        /// </summary>
        public System.Drawing.Image SubProcessImage
        {
            get { return subProcessImage; }
            set
            {
                this.subProcessImage = value;
                // The background is rebuilt at once. A null image clears the background.
                this.UpdateBackgroundImage();
            }
        }

        /// <summary>
        /// SubProcess marker
        /// </summary>
        public virtual SubProcessMarker SubProcessMarker
        {
            get
            {
                if (subProcessMarker == null)
                {
                    subProcessMarker = new SubProcessMarker();
                    // Placed 8 left of the horizontal centre and 17 above the bottom. For example,
                    // 100x60 gives (42, 43).
                    subProcessMarker.Location = new PointF(this.Width / 2 - 8, this.Height - 17);
                }
                subProcessMarker.BorderColor = this.BorderColor;

                return subProcessMarker;
            }
        }

        /// <summary>
        /// Subprocess type marker
        /// </summary>
        public SubProcessTypeMarker SubProcessTypeMarker
        {
            get
            {
                if (subProcessTypeMarker == null)
                {
                    subProcessTypeMarker = new SubProcessTypeMarker();
                    // Placed 20 in from the right edge and 5 from the top. For example, a width of
                    // 100 gives (80, 5).
                    subProcessTypeMarker.Location = new PointF(this.Width - 20, 5);
                }
                subProcessTypeMarker.BorderColor = this.BorderColor;

                return subProcessTypeMarker;
            }
        }
        #endregion

        /// <summary>
        /// Recomputes all three marker positions from the current size, using the same formulas as
        /// the lazy getters, so it must be called again after a resize for the markers to follow.
        /// </summary>
        public override void SetUpMarkers()
        {
            #region Sup process Markers

            SubProcessMarker subprocessMarker = this.SubProcessMarker;

            //Subprocess marker
            subprocessMarker.Visible = !Expanded;
            // The subprocess marker shows only while the shape is collapsed.
            subprocessMarker.Location = new PointF(this.Width / 2 - 8, this.Height - 17);

            //process marker
            AdHocMarker adHockMarker = this.AdHocMarker;
            adHockMarker.Location = new PointF(0, this.Height - adHockMarker.Height - 2);

            //sub process type 
            SubProcessTypeMarker subProcessTypeMarker = this.SubProcessTypeMarker;
            subProcessTypeMarker.Location = new PointF(this.Width - 20, 5);

            if (bpnmElement != null)
            {
                EmbeddedSubProcess embeddedSubProcessesElement = bpnmElement as EmbeddedSubProcess;
                if (embeddedSubProcessesElement != null)
                {
                    // The ad hoc marker is shown only for embedded subprocesses flagged AdHoc.
                    // Other subprocess kinds, or a missing element, hide it.
                    adHockMarker.Visible = embeddedSubProcessesElement.AdHoc;
                }
                else
                {
                    //set not visible for others subprocess types
                    adHockMarker.Visible = false;
                }

                //set the subprocess type marker
                subProcessTypeMarker.SubProcessType = bpnmElement.SubProcessType;
            }
            else
            {
                // Without an element, the type marker keeps whatever type it last had, and only
                // the ad hoc marker is hidden.
                adHockMarker.Visible = false;

            }

            #endregion

            // The base runs after this class has configured its own markers.
            base.SetUpMarkers();
        }

        /// <summary>
        /// Configure the element of the subprocess shape
        /// </summary>
        protected override void OnConfigureElement()
        {
            if (this.Label == null)
            {
                // A label is created if missing so it can be hidden, which keeps the name from
                // being drawn on the shape.
                this.Label = new TextLabel();
            }
            //Hidden the label on the shape
            this.Label.Visible = false;            

            // The base runs before scaling is fixed and markers are added, so the settings below
            // override whatever it set for these.
            base.OnConfigureElement();

            // Scaling starts off and is enabled below only when the element is stored as expanded.
            this.AllowScale = false;
            this.KeepAspect = false;

            this.Markers.Add(this.SubProcessMarker);
            this.Markers.Add(this.AdHocMarker);
            this.Markers.Add(this.SubProcessTypeMarker);

            //Subprocess element:
            SubProcess sp = this.BpmnElement as SubProcess;
            if (sp != null)
            {
                // Read from ExpandedWidth and ExpandedHeight, whereas the BpmnElement setter reads
                // ExpandedSize.
                expandedSize = new SizeF(
                    sp.GraphicalProperties.ExpandedWidth,
                    sp.GraphicalProperties.ExpandedHeight);

                // The field is set directly, bypassing the Expanded setter, so no size swap or
                // image refresh happens here. The size is applied explicitly below.
                expanded = sp.GraphicalProperties.Expanded;
                AllowScale = expanded;

                //Set the size  expanded or contracted
                if (expanded)
                {
                    this.Size = expandedSize;
                }
                else
                {
                    // A collapsed shape takes the element's default size, not ContractedSize,
                    // which returns the shape's own DefaultSize.
                    this.Size = sp.DefaultGraphicalProperties.Size;
                }               
            }
        }

        /// <summary>
        /// Size changed
        /// </summary>
        /// <param name="rect">The rectangle</param>
        protected override void OnSizeChanged(RectangleF rect)
        {
            base.OnSizeChanged(rect);

            // Only resizes made while expanded are remembered, so collapsing and expanding again
            // restores the last expanded size. Resizes made while collapsed are not stored.
            if (expanded)
            {
                expandedSize = Size;
            }
            // The background bitmap is rebuilt for the new size.
            this.UpdateBackgroundImage();
        }

        /// <summary>
        /// Render the shape
        /// </summary>
        /// <param name="graphics">The graphical</param>
        /// <param name="render">The render</param>
        protected override void Render(Graphics graphics, IRender render)
        {
            base.Render(graphics, render);

            // A transaction gets a second rounded border 3 units outside the shape on every side,
            // with a corner radius of 7. For example, 100x60 gives a 106x66 outline at (-3, -3).
            if (bpnmElement != null && bpnmElement.IsATransaction)
            {
                //Adding GraphicsPath of the shape
                GraphicsPath path = new GraphicsPath();
                ShapeUtil.DrawRoundedRectangle(path, -3, -3,
                    (int)this.Width + 6, (int)this.Height + 6, 7);

                //Add render to the graphics
                graphics.DrawPath(new Pen(this.BorderColor, this.BorderWidth), path);
            }
        }

        /// <summary>
        /// Update the backgorund image
        /// </summary>
        protected virtual void UpdateBackgroundImage()
        {
            // A background is built only when the shape is expanded and has an image. Otherwise
            // any background is removed.
            if (expanded && subProcessImage != null)
            {
                // The bitmap uses the shape size truncated to whole pixels and is filled white
                // before the image is drawn.
                Bitmap bmp = new Bitmap((Int32)this.Width, (Int32)this.Height);
                Graphics graphics = Graphics.FromImage(bmp);

                //set the bacground color
                graphics.FillRectangle(new SolidBrush(Color.White), new Rectangle(new Point(0, 0), bmp.Size));

                // An image that fits is centred at its own size. For example, a 200x100 shape with
                // an 80x40 image draws it at (60, 30).
                if ((subProcessImage.Width <= this.Width) && subProcessImage.Height <= this.Height)
                {
                    Int32 x = ((Int32)this.Width - (Int32)subProcessImage.Width) / 2;
                    Int32 y = ((Int32)this.Height - (Int32)subProcessImage.Height) / 2;

                    //Add render to the graphics
                    graphics.DrawImage(subProcessImage, x, y);
                }
                else
                {
                    //Needs to resize
                    float scaleX = (float)this.Width / subProcessImage.Width;
                    // The smaller of the two ratios keeps the aspect ratio and makes both sides
                    // fit. For example, a 100x100 shape with a 200x50 image gives 0.5, so the
                    // image is drawn 100x25 at (0, 37.5).
                    float scaleY = (float)this.Height / subProcessImage.Height;
                    float scale = (scaleX < scaleY) ? scaleX : scaleY;
                    float x = (float)(this.Width - subProcessImage.Width * scale) / 2;
                    float y = (float)(this.Height - subProcessImage.Height * scale) / 2;


                    //Add render to the graphics
                    graphics.DrawImage(subProcessImage, x, y, subProcessImage.Width * scale, subProcessImage.Height * scale);
                }

                //Get bitmap
                this.Image = new Crainiate.ERM4.Image(new Bitmap(bmp, (Int32)this.Width, (Int32)this.Height));
            }
            else
            {
                //Clear background image
                this.Image = null;
            }
        }

        /// <summary>
        /// Valdiate if a element is a sub process
        /// </summary>
        /// <param name="bpnmElementType">The element</param>
        /// <returns>true if a elemnet is subprocess otherwhise false</returns>
        protected override bool ValidateBpmnElementType(GraphicalElementDescriptor bpnmElementType)
        {
            // All three levels must match, from flow object to activity to subprocess. Any other
            // descriptor is refused.
            if (bpnmElementType.Type == GraphicalElementType.FlowObject &&
                bpnmElementType.FlowObjectDescription.Type == FlowObjectType.Activity &&
                bpnmElementType.FlowObjectDescription.ActivityDescription.Type == ActivityType.SubProcess)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns serialization information
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context"> Streaming context</param>
        public override void GetObjectData(SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // No fields of this class are added, so the expanded flag, expanded size and image are
            // not written here.
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Clone the event subproces shape
        /// </summary>
        /// <returns>The shape</returns>
        public override object Clone()
        {
            // Cloning goes through the copy constructor, which gives the clone fresh markers.
            return new SubProcessShape(this);
        }

        #region IExpandable Members

        public SizeF ContractedSize
        {
            // Always the shape's DefaultSize. Assignments are ignored.
            get { return this.DefaultSize; }
            set
            {
                //Not need to assigne
            }
        }

        public bool DrawExpand
        {
            // Always false, and the setter ignores its value.
            get
            {
                //Not need that the subrprocess draw expander
                return false;
            }
            set
            {
                //Not need to assigned
            }
        }

        public bool Expanded
        {
            get
            {
                return expanded;
            }
            set
            {
                // Sizes change only on a real change. Expanding enables scaling and restores the
                // remembered size, while collapsing saves the current size first, then shrinks and
                // disables scaling.
                if (expanded != value)
                {
                    expanded = value;

                    if (expanded)
                    {
                        AllowScale = true;
                        this.Size = this.expandedSize;
                    }
                    else
                    {
                        // The size must be captured before the shrink, or it would be lost. For
                        // example, collapsing at 300x200 stores 300x200, and expanding later
                        // returns to 300x200.
                        this.expandedSize = this.Size;
                        this.Size = this.ContractedSize;
                        AllowScale = false;
                    }
                }
                // The background is refreshed even when the value did not change.
                this.UpdateBackgroundImage();
            }
        }

        public SizeF ExpandedSize
        {
            get
            {
                return expandedSize;
            }
            set
            {
                // Only the stored size changes. The shape is not resized, even while expanded.
                expandedSize = value;
            }
        }

        public GraphicsPath Expander
        {
            // Always null. No expander is drawn.
            get
            {
                //Not need to return because not draw expandaber on graphics
                return null;
            }
        }

        #endregion
    }
}
