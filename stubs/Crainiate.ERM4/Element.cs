// Stand-in for the Crainiate.ERM4 diagram component: a small replacement written from this program's calls.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

namespace Crainiate.ERM4
{
    /// <summary>
    /// Base of every diagram element: key, container, layer and z-order, border pen, opacity,
    /// outline path in element-local coordinates, drawing, hit testing, serialization and cloning.
    /// </summary>
    [Serializable]
    public abstract class Element : ISerializable, ICloneable
    {
        #region Fields
        private GraphicsPath path;
        [NonSerialized] private IContainer container;
        [NonSerialized] private Layer layer;
        private Color borderColor = Color.Black;
        private float borderWidth = 1;
        private DashStyle borderStyle = DashStyle.Solid;
        private byte opacity = 255;
        private bool visible = true;
        private bool drawShadow = true;
        private SmoothingMode smoothingMode = SmoothingMode.AntiAlias;
        #endregion

        #region Constructors
        /// <summary>Creates an element with a black 1-pixel border.</summary>
        protected Element()
        {
        }

        /// <summary>Creates a copy of the style and outline of a prototype.</summary>
        protected Element(Element prototype)
        {
            borderColor = prototype.borderColor;
            borderWidth = prototype.borderWidth;
            borderStyle = prototype.borderStyle;
            opacity = prototype.opacity;
            visible = prototype.visible;
            drawShadow = prototype.drawShadow;
            smoothingMode = prototype.smoothingMode;
            Tooltip = prototype.Tooltip;
            path = prototype.path == null ? null : (GraphicsPath)prototype.path.Clone();
        }

        /// <summary>Restores an element written by <see cref="GetObjectData"/>.</summary>
        protected Element(SerializationInfo info, StreamingContext context)
        {
            Key = info.GetString("Element.Key");
            borderColor = (Color)info.GetValue("Element.BorderColor", typeof(Color));
            borderWidth = info.GetSingle("Element.BorderWidth");
            borderStyle = (DashStyle)info.GetValue("Element.BorderStyle", typeof(DashStyle));
            opacity = info.GetByte("Element.Opacity");
            visible = info.GetBoolean("Element.Visible");
            drawShadow = info.GetBoolean("Element.DrawShadow");
            smoothingMode = (SmoothingMode)info.GetValue("Element.SmoothingMode", typeof(SmoothingMode));
            Tooltip = info.GetString("Element.Tooltip");
            PointF[] points = (PointF[])info.GetValue("Element.PathPoints", typeof(PointF[]));
            byte[] types = (byte[])info.GetValue("Element.PathTypes", typeof(byte[]));
            if (points != null && points.Length > 0)
            {
                path = new GraphicsPath(points, types);
            }
        }
        #endregion

        #region Events
        /// <summary>Raised whenever the element asks to be redrawn.</summary>
        [field: NonSerialized]
        public event EventHandler ElementInvalid;
        #endregion

        #region Properties
        /// <summary>The key under which the element is held by its collection.</summary>
        public string Key { get; internal set; }

        /// <summary>The diagram (or other container) holding the element; null until it is added.</summary>
        public virtual IContainer Container
        {
            get { return container; }
        }

        /// <summary>The layer the element was added on.</summary>
        public Layer Layer
        {
            get { return layer; }
        }

        /// <summary>Position in its layer: 0 is the topmost element, larger values are drawn first.</summary>
        public int ZOrder { get; internal set; }

        /// <summary>Absolute bounds of the element in diagram coordinates.</summary>
        public abstract RectangleF Rectangle { get; }

        /// <summary>Colour of the outline.</summary>
        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; OnElementInvalid(); }
        }

        /// <summary>Width of the outline.</summary>
        public float BorderWidth
        {
            get { return borderWidth; }
            set { borderWidth = value; OnElementInvalid(); }
        }

        /// <summary>Dash style of the outline.</summary>
        public DashStyle BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; OnElementInvalid(); }
        }

        /// <summary>Alpha (0-255) applied to the fill.</summary>
        public byte Opacity
        {
            get { return opacity; }
            set { opacity = value; OnElementInvalid(); }
        }

        /// <summary>Whether the element is drawn and hit.</summary>
        public virtual bool Visible
        {
            get { return visible; }
            set { visible = value; OnElementInvalid(); }
        }

        /// <summary>Whether a shadow is drawn when the render draws shadows.</summary>
        public bool DrawShadow
        {
            get { return drawShadow; }
            set { drawShadow = value; }
        }

        /// <summary>Smoothing used when the element is drawn.</summary>
        public SmoothingMode SmoothingMode
        {
            get { return smoothingMode; }
            set { smoothingMode = value; }
        }

        /// <summary>Tooltip text shown over the element.</summary>
        public string Tooltip { get; set; }

        /// <summary>The drag proxy standing for this element while the mouse moves or resizes it.</summary>
        public Element UpdateElement { get; internal set; }

        /// <summary>The stored outline, or null (no copy).</summary>
        internal GraphicsPath InternalPath
        {
            get { return path; }
        }
        #endregion

        #region Path and hit testing
        /// <summary>Returns a copy of the outline, in element-local coordinates.</summary>
        public virtual GraphicsPath GetPath()
        {
            GraphicsPath p = path ?? CreateDefaultPath();
            return p == null ? null : (GraphicsPath)p.Clone();
        }

        /// <summary>Stores the outline, in element-local coordinates.</summary>
        public virtual void SetPath(GraphicsPath path)
        {
            this.path = path;
            OnElementInvalid();
        }

        /// <summary>Outline used while no path was set.</summary>
        internal virtual GraphicsPath CreateDefaultPath()
        {
            return null;
        }

        /// <summary>Whether a point in diagram coordinates lies on the element.</summary>
        public virtual bool Contains(PointF location)
        {
            RectangleF rect = Rectangle;
            GraphicsPath p = path ?? CreateDefaultPath();
            if (p == null)
            {
                return rect.Contains(location);
            }
            PointF local = new PointF(location.X - rect.X, location.Y - rect.Y);
            if (p.IsVisible(local))
            {
                return true;
            }
            using (Pen pen = new Pen(Color.Black, Math.Max(borderWidth, 1) + 2))
            {
                return p.IsOutlineVisible(local, pen);
            }
        }

        /// <summary>Returns the handle under a point in diagram coordinates.</summary>
        public virtual Handle Handle(PointF location)
        {
            return new Handle(Contains(location) ? HandleType.MoveHandle : HandleType.None);
        }
        #endregion

        #region Drawing
        /// <summary>Draws the element; the graphics origin is at <see cref="Rectangle"/>.Location.</summary>
        protected internal virtual void Render(Graphics graphics, IRender render)
        {
        }

        /// <summary>Draws the element as highlighted, e.g. as a docking target.</summary>
        protected internal virtual void RenderHighlight(Graphics graphics, IRender render, IRenderDesign renderDesign)
        {
            GraphicsPath p = path ?? CreateDefaultPath();
            if (p != null && Component.Instance.HighlightPen != null)
            {
                graphics.DrawPath(Component.Instance.HighlightPen, p);
            }
        }

        /// <summary>Draws the shadow of the element, offset down and right.</summary>
        internal virtual void RenderShadow(Graphics graphics)
        {
            GraphicsPath p = path ?? CreateDefaultPath();
            if (p != null && drawShadow)
            {
                GraphicsState state = graphics.Save();
                graphics.TranslateTransform(4, 4);
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(48, Color.Black)))
                {
                    graphics.FillPath(brush, p);
                }
                graphics.Restore(state);
            }
        }

        /// <summary>Pen of the outline.</summary>
        internal Pen CreateBorderPen()
        {
            Pen pen = new Pen(borderColor, borderWidth);
            pen.DashStyle = borderStyle;
            return pen;
        }

        /// <summary>Asks for a redraw.</summary>
        public void Invalidate()
        {
            OnElementInvalid();
        }

        /// <summary>Raises <see cref="ElementInvalid"/> and lets the diagram repaint.</summary>
        protected virtual void OnElementInvalid()
        {
            if (ElementInvalid != null)
            {
                ElementInvalid(this, EventArgs.Empty);
            }
            Diagram diagram = container as Diagram;
            if (diagram != null)
            {
                diagram.RaiseElementInvalid(this);
            }
        }
        #endregion

        #region Container
        /// <summary>Sets the container holding the element.</summary>
        protected void SetContainer(IContainer container)
        {
            this.container = container;
            OnContainerChanged();
        }

        internal void SetContainerInternal(IContainer container, Layer layer)
        {
            this.layer = layer;
            SetContainer(container);
        }

        /// <summary>Runs after the container changed.</summary>
        internal virtual void OnContainerChanged()
        {
        }
        #endregion

        #region ISerializable and ICloneable
        /// <summary>Writes the element's own values.</summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Element.Key", Key);
            info.AddValue("Element.BorderColor", borderColor);
            info.AddValue("Element.BorderWidth", borderWidth);
            info.AddValue("Element.BorderStyle", borderStyle);
            info.AddValue("Element.Opacity", opacity);
            info.AddValue("Element.Visible", visible);
            info.AddValue("Element.DrawShadow", drawShadow);
            info.AddValue("Element.SmoothingMode", smoothingMode);
            info.AddValue("Element.Tooltip", Tooltip);
            bool hasPath = path != null && path.PointCount > 0;
            info.AddValue("Element.PathPoints", hasPath ? path.PathPoints : null, typeof(PointF[]));
            info.AddValue("Element.PathTypes", hasPath ? path.PathTypes : null, typeof(byte[]));
        }

        /// <summary>Returns a copy of the element.</summary>
        public abstract object Clone();
        #endregion
    }
}
