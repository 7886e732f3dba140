// Stand-in for the Crainiate.ERM4 diagram component: a small replacement written from this program's calls.
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace Crainiate.ERM4
{
    /// <summary>Side of its parent a port sits on.</summary>
    public enum PortOrientation
    {
        /// <summary>Top side.</summary>
        Top,
        /// <summary>Right side.</summary>
        Right,
        /// <summary>Bottom side.</summary>
        Bottom,
        /// <summary>Left side.</summary>
        Left
    }

    /// <summary>How a port is aligned to its parent's outline.</summary>
    public enum PortAlignment
    {
        /// <summary>Placed by orientation and percent.</summary>
        Automatic
    }

    /// <summary>How lines leave a port.</summary>
    public enum PortStyle
    {
        /// <summary>Straight out of the port's side.</summary>
        Straight
    }

    /// <summary>
    /// A connection point on a side of a shape (at a percent of that side) or along a line (at a
    /// percent of its length). It follows its parent.
    /// </summary>
    [Serializable]
    public class Port : Element, ISelectable
    {
        #region Fields
        private PortOrientation orientation;
        private float percent;
        private float width;
        private float height;
        #endregion

        #region Constructors
        /// <summary>Copies a prototype.</summary>
        public Port(Port prototype)
            : base(prototype)
        {
            orientation = prototype.orientation;
            percent = prototype.percent;
            width = prototype.width;
            height = prototype.height;
            AllowMove = prototype.AllowMove;
            Alignment = prototype.Alignment;
            Style = prototype.Style;
        }

        /// <summary>A port at a percent of the top side (or of a line's length).</summary>
        public Port(float percent)
            : this(PortOrientation.Top, percent)
        {
        }

        /// <summary>A port in the middle of a side.</summary>
        public Port(PortOrientation orientation)
            : this(orientation, 50)
        {
        }

        /// <summary>A port at a percent (0-100) of a side.</summary>
        public Port(PortOrientation orientation, float percent)
        {
            this.orientation = orientation;
            this.percent = percent;
            width = 8;
            height = 8;
        }

        /// <summary>Restores a port written by <see cref="GetObjectData"/>.</summary>
        protected Port(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            orientation = (PortOrientation)info.GetValue("Port.Orientation", typeof(PortOrientation));
            percent = info.GetSingle("Port.Percent");
            width = info.GetSingle("Port.Width");
            height = info.GetSingle("Port.Height");
            AllowMove = info.GetBoolean("Port.AllowMove");
        }
        #endregion

        #region Properties
        /// <summary>The shape or line owning the port.</summary>
        public Element Parent { get; internal set; }

        /// <summary>Side the port sits on.</summary>
        public PortOrientation Orientation
        {
            get { return orientation; }
        }

        /// <summary>Position along the side (or line), 0-100.</summary>
        public float Percent
        {
            get { return percent; }
        }

        /// <summary>Whether the user may slide the port.</summary>
        public bool AllowMove { get; set; }

        /// <summary>Width of the port.</summary>
        public float Width
        {
            get { return width; }
            set { width = value; }
        }

        /// <summary>Height of the port.</summary>
        public float Height
        {
            get { return height; }
            set { height = value; }
        }

        /// <summary>Alignment to the outline.</summary>
        public PortAlignment Alignment { get; set; }

        /// <summary>How lines leave the port.</summary>
        public PortStyle Style { get; set; }

        /// <summary>Whether the port is selected (as a docking target).</summary>
        public bool Selected { get; set; }

        /// <summary>Top-left corner of the port relative to its parent's rectangle.</summary>
        public PointF Offset
        {
            get
            {
                PointF c = Center;
                RectangleF parent = Parent == null ? RectangleF.Empty : Parent.Rectangle;
                return new PointF(c.X - parent.X - width / 2, c.Y - parent.Y - height / 2);
            }
        }

        /// <summary>Centre of the port in diagram coordinates.</summary>
        internal PointF Center
        {
            get
            {
                Line line = Parent as Line;
                if (line != null)
                {
                    return line.PointAtPercent(percent);
                }
                RectangleF r = Parent == null ? RectangleF.Empty : Parent.Rectangle;
                switch (orientation)
                {
                    case PortOrientation.Top:
                        return new PointF(r.X + r.Width * percent / 100, r.Y);
                    case PortOrientation.Bottom:
                        return new PointF(r.X + r.Width * percent / 100, r.Bottom);
                    case PortOrientation.Left:
                        return new PointF(r.X, r.Y + r.Height * percent / 100);
                    default:
                        return new PointF(r.Right, r.Y + r.Height * percent / 100);
                }
            }
        }

        /// <summary>Absolute bounds of the port.</summary>
        public override RectangleF Rectangle
        {
            get
            {
                PointF c = Center;
                return new RectangleF(c.X - width / 2, c.Y - height / 2, width, height);
            }
        }
        #endregion

        #region Drawing
        /// <summary>Draws a small square at <see cref="Offset"/>; the graphics origin is the parent's.</summary>
        protected internal override void Render(Graphics graphics, IRender render)
        {
            using (Pen pen = CreateBorderPen())
            {
                PointF o = Offset;
                graphics.DrawRectangle(pen, o.X, o.Y, width, height);
            }
        }

        /// <summary>Draws nothing; subclasses draw the highlight at <see cref="Offset"/>.</summary>
        protected internal override void RenderHighlight(Graphics graphics, IRender render, IRenderDesign renderDesign)
        {
        }

        /// <summary>Whether a point in diagram coordinates lies on the port.</summary>
        public override bool Contains(PointF location)
        {
            return Rectangle.Contains(location);
        }

        /// <summary>A link handle on the port, else none.</summary>
        public override Handle Handle(PointF location)
        {
            return new Handle(Contains(location) ? HandleType.Link : HandleType.None);
        }
        #endregion

        #region ISerializable and ICloneable
        /// <summary>Writes orientation, percent and size.</summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Port.Orientation", orientation);
            info.AddValue("Port.Percent", percent);
            info.AddValue("Port.Width", width);
            info.AddValue("Port.Height", height);
            info.AddValue("Port.AllowMove", AllowMove);
        }

        /// <summary>Returns a copy of the port.</summary>
        public override object Clone()
        {
            return new Port(this);
        }
        #endregion
    }
}
