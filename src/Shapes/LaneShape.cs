/*
 * Draws a BPMN lane as a rectangle split into a 30-unit title strip on the left and a body to its
 * right, with the title text rotated into the strip. The shape holds its Lane element and,
 * optionally, the pool that contains it. When a pool is set, the container, the label location and
 * the growing minimum size are all taken relative to that pool. Text is read and written through
 * Label, and reading TextLabel hooks label invalidation to OnTextChanged.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

using Crainiate.ERM4;

using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Properties;

namespace PrireNor.PM.UI.Shapes
{
    [Serializable]
    public class LaneShape : SwimlaneShape, Crainiate.ERM4.ILabelContainer
    {
        #region Constants

        /// <summary>
        /// Width of the left title strip. GetPath, Render and GetLabelSize use it here, and
        /// DiagramRender uses it to outline the strip.
        /// </summary>
        public const int TEXT_WIDTH = 30;

        #endregion

        #region Fields

        /// <summary>
        /// Set only through the BpmnElement setter, which accepts nothing but a Lane.
        /// </summary>
        private Lane bpmnElement;
        /// <summary>
        /// When this is non-null, Container, GetLabelLocation and UpdateMinimumSize work relative
        /// to the pool.
        /// </summary>
        private PoolShape poolContainer;

        #endregion

        #region Constructors

        /// <summary>
        /// The label is hidden; Render draws the same text itself, rotated inside the title strip.
        /// </summary>
        public LaneShape(Lane bpmnElement)
            : base((Swimlane)bpmnElement)
        {
            this.Label.Visible = false;
            this.Label.Text = this.bpmnElement.Name;
        }

        public LaneShape(GraphicalElementDescriptor bpmnElementType)
            : base(bpmnElementType)
        {
        }

        /// <summary>
        /// Serialization constructor; all restored state is handled by the base class.
        /// </summary>
        public LaneShape(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Copy constructor used by Clone.
        /// </summary>
        public LaneShape(LaneShape prototype)
            : base(prototype) { }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the BPMN element.
        /// </summary>
        /// <value>The BPMN element.</value>
        public override GraphicalElement BpmnElement
        {
            get
            {
                return this.bpmnElement;
            }
            set
            {
                // Any value that is not a Lane, including null, raises ArgumentException, so the
                // field never holds another element type.
                if (value is Lane)
                {
                    this.bpmnElement = (Lane)value;
                }
                else
                {
                    throw new ArgumentException("The value for LaneShape.BpmnElement must be a valid BPMN.Lane element.", "value");
                }
            }
        }

        public override IContainer Container
        {
            get
            {
                // A lane inside a pool reports the pool's container, not its own.
                if (this.poolContainer != null)
                {
                    return this.poolContainer.Container;
                }

                return base.Container;
            }
        }

        public override SizeF MinimumSize
        {
            get
            {
                // Recomputed on every read, so the minimum size follows the lane's current
                // contents.
                this.UpdateMinimumSize();
                return base.MinimumSize;
            }
            set
            {
                // The assigned value is ignored; the minimum size is always recomputed from the
                // lane's contents.
                this.UpdateMinimumSize();                
            }
        }

        public override SizeF MaximumSize
        {
            get
            {
                // Fixed at 10000 by 10000 whatever value is assigned.
                return new SizeF(10000, 10000);
            }
            set
            {
                base.MaximumSize = new SizeF(10000, 10000);                
            }
        }

        /// <summary>
        /// Gets the text label displayed inside the element
        /// </summary>
        /// <value>The text label.</value>
        public override Crainiate.ERM4.TextLabel TextLabel
        {
            get
            {
                // Removing before adding keeps exactly one handler attached, however often
                // TextLabel is read.
                this.Label.LabelInvalid -= onLabelInvalid;
                this.Label.LabelInvalid += onLabelInvalid;

                // The cast assumes Label is a TextLabel; any other label type throws
                // InvalidCastException.
                return (Crainiate.ERM4.TextLabel)this.Label;
            }
        }

        /// <summary>
        /// Gets or sets the danamically rendered text displayed in the element
        /// </summary>
        /// <value>The text.</value>
        public override string Text
        {
            get
            {
                // With no label, reading gives an empty string and writing is silently dropped.
                if (this.Label!= null)
                {
                    return this.Label.Text;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                if (this.Label != null)
                {
                    this.Label.Text = value;
                }
            }
        }

        public PoolShape PoolContainer
        {
            get
            {
                return this.poolContainer;
            }
            set
            {
                this.poolContainer = value;
            }
        }

       
        #endregion

        #region Methods

        // Enabled lane dinamic expansion
        public void UpdateMinimumSize()
        {

            // Floor of 200 by 50. Only the height can grow below; the width always stays 200.
            SizeF minLaneSize = new SizeF(200, 50);

            if (this.bpmnElement != null && this.poolContainer != null)
            {
                // laneY is the lane's top in pool-offset terms. Example: pool Y 100 and lane Y 20
                // give laneY 120. An element whose bottom is 199 needs 199 + 1 - 120 = 80, which
                // is more than 50, so the minimum height becomes 80.
                float laneY = this.poolContainer.Y + this.bpmnElement.GraphicalProperties.Y;

                foreach (GraphicalElement currentElement in this.bpmnElement.GetElements())
                {
                    if (laneY + minLaneSize.Height < currentElement.GraphicalProperties.Bottom + 1)
                    {
                        minLaneSize.Height = currentElement.GraphicalProperties.Bottom + 1 - laneY;
                    }
                }

            }

            base.MinimumSize = minLaneSize;
        }

        /// <summary>
        /// Sets bold, size-10 formatting on the element's graphical properties, Label, TextLabel
        /// and OutLabel. Reading TextLabel here also attaches the invalidation handler. The lane
        /// name is copied into Text only when both the element and its name are non-null.
        /// </summary>
        protected override void OnConfigureElement()
        {
            base.OnConfigureElement();

            this.KeepAspect = false;
            this.AllowScale = true;
            this.BorderWidth = 1;
            this.DrawBackground = false;
            this.DrawShadow = false;
            this.BpmnElement.GraphicalProperties.Formatting.Bold = true;



            this.BpmnElement.GraphicalProperties.Formatting.SizeFont = 10;
            this.Label.FontSize = 10;
            this.Label.Bold = true;
            this.TextLabel.Bold = true;
            this.OutLabel.Bold = true;


            if (this.bpmnElement != null && this.bpmnElement.Name != null)
            {
                this.Text = this.bpmnElement.Name;
            }
        }

        /// <summary>/// Gets the path of the element/// </summary>/// <returns>The graphics path</returns>
        public override GraphicsPath GetPath()
        {
            // Two rectangles in local coordinates. For example, width 500 and height 120 give (0,
            // 0, 30, 120) for the strip and (30, 0, 470, 120) for the body.
            GraphicsPath graphicsPath = new GraphicsPath();

            graphicsPath.AddRectangle(new RectangleF(0, 0, Shapes.LaneShape.TEXT_WIDTH, this.Height));
            graphicsPath.AddRectangle(new RectangleF(Shapes.LaneShape.TEXT_WIDTH, 0, this.Width - Shapes.LaneShape.TEXT_WIDTH, this.Height));

            return graphicsPath;
        }

        protected override void UpdatePath()
        {
            GraphicsPath path = this.GetPath();

            this.SetPath(path);
        }

        protected override bool ValidateBpmnElementType(GraphicalElementDescriptor bpmnElementType)
        {
            // Only a Swimlane descriptor whose swimlane description is also Swimlane is accepted.
            if (bpmnElementType.Type == GraphicalElementType.Swimlane && bpmnElementType.SwimlaneDescription == SwimlaneType.Swimlane)
            {
                return true;
            }

            return false;
        }

        protected override void Render(Graphics graphics, IRender render)
        {
            base.Render(graphics, render);

            using (Brush brush = new SolidBrush(this.Label.Color))
            using (Pen pen = new Pen(brush, this.BorderWidth))
            {

                // Centred on both axes, so the title sits in the middle of the strip after
                // rotation.
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;

                // Width and height are swapped (Height by TEXT_WIDTH) because the text is laid out
                // before the 270-degree turn, which stands the long side upright along the lane.
                RectangleF rectLabel = new RectangleF(0, 0, this.Height , Shapes.LaneShape.TEXT_WIDTH);

                // With Height 120 and scale 1, offset is (OffsetX + 60, OffsetY + 15), the centre
                // of the unrotated 120 by 30 box. offsetTarget is (OffsetX + 15, OffsetY + 60),
                // the centre of the upright 30 by 120 strip. Translating to the first point,
                // rotating, then translating to the second moves one centre onto the other.
                PointF offset = new PointF(graphics.Transform.OffsetX + rectLabel.Width * render.ScaleFactor / 2, graphics.Transform.OffsetY + rectLabel.Height * render.ScaleFactor / 2); //point of rotation                
                PointF offsetTarget = new PointF(graphics.Transform.OffsetX + rectLabel.Height * render.ScaleFactor / 2, graphics.Transform.OffsetY + rectLabel.Width * render.ScaleFactor / 2); //final point

                // A copy is kept so the original transform can be restored after the rotation.
                Matrix origMatrix = graphics.Transform.Clone(); // Store a copy of the old transform

                graphics.TranslateTransform(-offset.X, -offset.Y, MatrixOrder.Append); // Add new translate to current transform
                graphics.RotateTransform(270, MatrixOrder.Append); // Add new rotate to transform
                graphics.TranslateTransform(offsetTarget.X, offsetTarget.Y, MatrixOrder.Append); // Add new translate to transform

                graphics.DrawString(this.Text, this.Label.Font, brush, rectLabel, sf);

                // Reset to transform to state before we changed it
                graphics.Transform = origMatrix;

                pen.Dispose();
                brush.Dispose();

            }
        }

        /// <summary>
        /// Draws the lane with its rotated title, for the pool that holds it.
        /// </summary>
        internal void InternalRender(Graphics graphics, IRender render)
        {
            // Gives code in the same assembly access to the protected Render.
            this.Render(graphics, render);
        }

        private void onLabelInvalid(object sender, EventArgs e)
        {
            // A change to the label is reported as a text change on the shape.
            this.OnTextChanged();
        }

        /// <summary>
        /// Adds no state beyond what the base class writes.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        public override object Clone()
        {
            // Goes through the copy constructor, so the clone is built from this shape as its
            // prototype.
            return new LaneShape(this);
        }

        public override PointF GetLabelLocation()
        {
            // One unit inside the pool's top-left corner, or (1, 1) without a pool. DiagramRender
            // adds the lane's X and Y to this point.
            if (this.poolContainer != null)
            {
                return new PointF(this.poolContainer.X + 1, this.poolContainer.Y + 1);
            }
            return new PointF(1, 1);
        }

        public override SizeF GetLabelSize()
        {
            // The strip less one unit per side; for example, height 120 gives 28 by 118.
            return new SizeF(TEXT_WIDTH - 2, this.Height - 2);
        }

        #endregion
    }
}
