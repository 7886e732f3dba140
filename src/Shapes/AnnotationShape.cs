using System;
using Crainiate.ERM4;
using PrireNor.PM.BPMN;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.Serialization;

namespace PrireNor.PM.UI.Shapes
{
    /// <summary>
    /// Text annotation drawn as a left bracket, an open square bracket, around free text. Its size
    /// is limited to between 20 and 250 pixels on each side.
    /// </summary>
    [Serializable()]
    class AnnotationShape : ArtifactShape, ISerializable, ICloneable
    {
        /// <summary>
        /// BPMN Element Representation
        /// </summary>
        private Annotation bpmnElement;

        /// <summary>
        /// Inicializes the graphical control indicating the specific bpmn element attached to the control.
        /// </summary>
        /// <param name="bpmnElement">BPMN Element that represents the BPMN element of the control</param>
        public AnnotationShape(Annotation bpmnElement)
            : base(bpmnElement)
        {
        }

        /// <summary>
        /// Inicializes the graphical control indicating the specific graphical element description 
        /// type of the Annotation.
        /// </summary>
        /// <param name="bpmnElementType">Flow descriptor of the bpmn element</param>
        public AnnotationShape(GraphicalElementDescriptor bpmnElementType)
            : base(bpmnElementType)
        {
        }

        /// <summary>
        /// Initializes a new instance of the AnnotationShape class from serialized data.
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        public AnnotationShape(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the AnnotationShape class from a prototype.
        /// </summary>
        /// <param name="prototype">Object to clone from</param>
        public AnnotationShape(AnnotationShape prototype)
            : base(prototype)
        {
        }

        /// <summary>
        /// Gets or sets the graphical element associated with Shape object.
        /// </summary>
        public override GraphicalElement BpmnElement
        {
            get
            {
                return this.bpmnElement;
            }

            set
            {
                if (value is Annotation)
                    this.bpmnElement = value as Annotation;
                else
                    throw new ArgumentException("The value for AnnotationShape.BpmnElement must be a valid BPMN.Annotation element.", "value");
            }
        }

        public override SizeF MinimumSize
        {
            get
            {
                // The limits are fixed. Values assigned to MinimumSize or MaximumSize are ignored.
                return new SizeF(20, 20);
            }
            set
            {
                base.MinimumSize = new SizeF(20, 20);
            }
        }

        public override SizeF MaximumSize
        {
            get
            {
                return new SizeF(250, 250);
            }
            set
            {
                base.MaximumSize = new SizeF(250, 250);
            }
        }

        /// <summary>
        /// Configures the Annotation shape control appearance defaults.
        /// </summary>
        protected override void OnConfigureElement()
        {
            base.OnConfigureElement();

            this.AllowScale = true;
            this.KeepAspect = false;
            // No border width, so the base draws no box around the rectangle path: only the
            // bracket that Render adds is seen, whatever border colour the shape is given.
            this.BorderWidth = 0f;
            this.BorderStyle = DashStyle.Solid;

            // This reads through the overridden BpmnElement, so it is null until an Annotation has
            // been assigned. In that case the text is left as it is.
            Annotation annotation = this.BpmnElement as Annotation;
            if (annotation != null && annotation.Text != null)
                this.Text = annotation.Text;
        }

        protected override void UpdatePath()
        {
            GraphicsPath annotationPath = new GraphicsPath();
            // The hit and selection path is the full rectangle, even though only the bracket is
            // drawn.
            annotationPath.AddRectangle(new RectangleF(0f, 0f, this.Width, this.Height));
            this.SetPath(annotationPath);
        }

        protected override bool ValidateBpmnElementType(GraphicalElementDescriptor bpnmElementType)
        {
            if (bpnmElementType.Type == GraphicalElementType.Artifact
                && bpnmElementType.ArtifactDescription == ArtifactType.Annotation)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        protected override void Render(System.Drawing.Graphics graphics, Crainiate.ERM4.IRender render)
        {
            base.Render(graphics, render);

            GraphicsPath bracketPath = new GraphicsPath();
            // Each bracket arm spans one third of the width, truncated to whole pixels. A width of
            // 100 gives 33.
            int bracketWidth = (int)(this.Width / 3f);

            bracketPath.AddLine(0, 0, bracketWidth, 0);
            // Each segment is closed as its own figure, so DrawPath draws three separate strokes
            // and never joins them into a filled outline.
            bracketPath.CloseFigure();
            bracketPath.AddLine(0, (int)this.Height, bracketWidth, (int)this.Height);
            bracketPath.CloseFigure();
            bracketPath.AddLine(0, 0, 0, (int)this.Height);
            bracketPath.CloseFigure();

            using (Pen p = new Pen(Color.FromArgb(102, 102, 102), 1f))
            {
                graphics.DrawPath(p, bracketPath);
            }
        }

        /// <summary>
        /// Implements the ISerializable interface and returns the data needed to serialize the 
        /// AnnotationShape instance.
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Creates a clone of the current instance.
        /// </summary>
        /// <returns>A new AnnotationShape copied from this instance</returns>
        public override object Clone()
        {
            return new AnnotationShape(this);
        }
    }
}
