using System;
using System.Drawing;
using System.Windows.Forms;
using Crainiate.ERM4;
using System.Runtime.Serialization;

namespace PrireNor.PM.UI.Shapes
{
    /// <summary>
    /// Connection point shown on a shape; it paints nothing in normal rendering and only a green
    /// ring while highlighted.
    /// </summary>
    [Serializable()]
    public class Port : Crainiate.ERM4.Port, ISerializable
    {
        private Pen pen;
        /// <summary>
        /// Creates a copy of the specified port.
        /// </summary>
        /// <param name="prototype"></param>
        public Port(Port prototype)
            : base((Port)prototype)
        {
            // Every constructor, including the copy and deserialization ones, calls this, so size,
            // pen and style always come from OnInitialize rather than from the prototype or the
            // stream.
            OnInitialize();
        }

        /// <summary>
        /// Creates a port with an orientation from the specified percent.
        /// </summary>
        /// <param name="percent"></param>
        public Port(float percent)
            : base(percent)
        {
            OnInitialize();
        }

        /// <summary>
        /// Creates a port from an orientation and a percent.
        /// </summary>
        /// <param name="orientation"></param>
        /// <param name="percent"></param>
        public Port(PortOrientation orientation, float percent)
            : base(orientation, percent)
        {
            OnInitialize();
        }

        /// <summary>
        /// Creates a Port with a specified orientation.
        /// </summary>
        /// <param name="orientation"></param>
        public Port(PortOrientation orientation)
            : base(orientation)
        {
            OnInitialize();
        }

        public Port(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            OnInitialize();
        }

        protected virtual void OnInitialize()
        {
            // Ports stay fixed to their parent, and their 5 by 5 size is also the size of the
            // highlight ellipse.
            this.AllowMove = false;
            this.Width = 5;
            this.Height = 5;
            this.pen = new Pen(Color.LightGreen, 3);
            this.Alignment = PortAlignment.Automatic;
            this.Style = PortStyle.Straight;
        }

        /// <summary>
        /// Left empty so that nothing, not even the default handles, is drawn outside highlighting.
        /// </summary>
        protected override void Render(Graphics graphics, IRender render)
        {
            //Override this method to avoid default painting and showing handlers.
        }

        protected override void RenderHighlight(Graphics graphics, IRender render, IRenderDesign renderDesign)
        {
            base.RenderHighlight(graphics, render, renderDesign);
            // The ellipse starts at Offset and spans Width by Height, so changing the size in
            // OnInitialize also changes the highlight ring.
            graphics.DrawEllipse(this.pen, (int)Offset.X, (int)Offset.Y, (int)this.Width, (int)this.Height);
        }

        #region ISerializable Members

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion

        public override object Clone()
        {
            // A copy goes through the copy constructor, which runs OnInitialize again and creates
            // a new pen.
            return new Port(this);
        }
    }
}
