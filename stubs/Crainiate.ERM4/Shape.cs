// Stand-in for the Crainiate.ERM4 diagram component: a small replacement written from this program's calls.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

namespace Crainiate.ERM4
{
    /// <summary>
    /// An element with a location and a size: fill (BackColor to GradientColor), image, label and border.
    /// </summary>
    [Serializable]
    public abstract class SolidElement : Element
    {
        #region Fields
        private float x;
        private float y;
        private float width = 100;
        private float height = 60;
        private Color backColor = Color.White;
        private Color gradientColor = Color.White;
        private LinearGradientMode gradientMode = LinearGradientMode.ForwardDiagonal;
        private bool drawBackground = true;
        private bool clip = true;
        private Image image;
        private TextLabel label;
        #endregion

        #region Constructors
        /// <summary>Creates a 100 x 60 element at (0, 0).</summary>
        protected SolidElement()
        {
        }

        /// <summary>Copies geometry, colours, image and label of a prototype.</summary>
        protected SolidElement(SolidElement prototype)
            : base(prototype)
        {
            x = prototype.x;
            y = prototype.y;
            width = prototype.width;
            height = prototype.height;
            backColor = prototype.backColor;
            gradientColor = prototype.gradientColor;
            gradientMode = prototype.gradientMode;
            drawBackground = prototype.drawBackground;
            clip = prototype.clip;
            image = prototype.image;
            if (prototype.label != null)
            {
                Label = new TextLabel(prototype.label);
            }
        }

        /// <summary>Restores an element written by <see cref="GetObjectData"/>.</summary>
        protected SolidElement(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            x = info.GetSingle("Solid.X");
            y = info.GetSingle("Solid.Y");
            width = info.GetSingle("Solid.Width");
            height = info.GetSingle("Solid.Height");
            backColor = (Color)info.GetValue("Solid.BackColor", typeof(Color));
            gradientColor = (Color)info.GetValue("Solid.GradientColor", typeof(Color));
            gradientMode = (LinearGradientMode)info.GetValue("Solid.GradientMode", typeof(LinearGradientMode));
            drawBackground = info.GetBoolean("Solid.DrawBackground");
            clip = info.GetBoolean("Solid.Clip");
            image = (Image)info.GetValue("Solid.Image", typeof(Image));
            Label = (TextLabel)info.GetValue("Solid.Label", typeof(TextLabel));
        }
        #endregion

        #region Geometry
        /// <summary>Left edge in diagram coordinates.</summary>
        public float X
        {
            get { return x; }
            set { Location = new PointF(value, y); }
        }

        /// <summary>Top edge in diagram coordinates.</summary>
        public float Y
        {
            get { return y; }
            set { Location = new PointF(x, value); }
        }

        /// <summary>Width; the size rules of the element apply.</summary>
        public float Width
        {
            get { return width; }
            set { Size = new SizeF(value, height); }
        }

        /// <summary>Height; the size rules of the element apply.</summary>
        public float Height
        {
            get { return height; }
            set { Size = new SizeF(width, value); }
        }

        /// <summary>Top-left corner in diagram coordinates.</summary>
        public PointF Location
        {
            get { return new PointF(x, y); }
            set
            {
                float dx = value.X - x;
                float dy = value.Y - y;
                if (dx == 0 && dy == 0)
                {
                    return;
                }
                x = value.X;
                y = value.Y;
                OnLocationChanged(dx, dy);
                OnElementInvalid();
            }
        }

        /// <summary>Size, clamped to the element's minimum and maximum sizes.</summary>
        public SizeF Size
        {
            get { return new SizeF(width, height); }
            set
            {
                SizeF size = ClampSize(value);
                if (size.Width == width && size.Height == height)
                {
                    return;
                }
                width = size.Width;
                height = size.Height;
                OnSizeChanged(Rectangle);
                OnElementInvalid();
            }
        }

        /// <summary>Absolute bounds.</summary>
        public override RectangleF Rectangle
        {
            get { return new RectangleF(x, y, width, height); }
        }

        /// <summary>Applies the size rules.</summary>
        internal virtual SizeF ClampSize(SizeF size)
        {
            return size;
        }

        /// <summary>Runs after the element moved by (dx, dy).</summary>
        internal virtual void OnLocationChanged(float dx, float dy)
        {
        }

        /// <summary>Runs after every size change.</summary>
        protected virtual void OnSizeChanged(RectangleF rect)
        {
        }

        /// <summary>A rectangle of the current size, used while no path was set.</summary>
        internal override GraphicsPath CreateDefaultPath()
        {
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(new RectangleF(0, 0, width, height));
            return path;
        }
        #endregion

        #region Appearance
        /// <summary>Start colour of the fill.</summary>
        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; OnElementInvalid(); }
        }

        /// <summary>End colour of the fill: the element's background colour.</summary>
        public Color GradientColor
        {
            get { return gradientColor; }
            set { gradientColor = value; OnElementInvalid(); }
        }

        /// <summary>Direction of the fill gradient.</summary>
        public LinearGradientMode GradientMode
        {
            get { return gradientMode; }
            set { gradientMode = value; OnElementInvalid(); }
        }

        /// <summary>Whether the outline is filled.</summary>
        public bool DrawBackground
        {
            get { return drawBackground; }
            set { drawBackground = value; OnElementInvalid(); }
        }

        /// <summary>Whether image and label are clipped to the outline.</summary>
        public bool Clip
        {
            get { return clip; }
            set { clip = value; OnElementInvalid(); }
        }

        /// <summary>Image drawn inside the element, scaled to its size; null for none.</summary>
        public Image Image
        {
            get { return image; }
            set { image = value; OnElementInvalid(); }
        }

        /// <summary>Text drawn inside the element.</summary>
        public TextLabel Label
        {
            get { return label; }
            set
            {
                if (label != null)
                {
                    label.Owner = null;
                }
                label = value;
                if (label != null)
                {
                    label.Owner = this;
                }
                OnElementInvalid();
            }
        }

        /// <summary>Top-left corner of the label box, relative to the element.</summary>
        public virtual PointF GetLabelLocation()
        {
            return new PointF(0, 0);
        }

        /// <summary>Size of the label box.</summary>
        public virtual SizeF GetLabelSize()
        {
            return new SizeF(width, height);
        }
        #endregion

        #region Drawing
        /// <summary>Fills the outline, then draws the image, the label and the border.</summary>
        protected internal override void Render(Graphics graphics, IRender render)
        {
            GraphicsPath path = InternalPath ?? CreateDefaultPath();
            graphics.SmoothingMode = SmoothingMode;
            RectangleF bounds = new RectangleF(0, 0, width, height);

            if (drawBackground)
            {
                using (Brush brush = CreateFillBrush(bounds))
                {
                    graphics.FillPath(brush, path);
                }
            }

            Region oldClip = graphics.Clip;
            if (clip)
            {
                graphics.SetClip(path, CombineMode.Intersect);
            }
            if (image != null && image.Bitmap != null)
            {
                graphics.DrawImage(image.Bitmap, bounds);
            }
            if (label != null && label.Visible)
            {
                label.Render(graphics, new RectangleF(GetLabelLocation(), GetLabelSize()), render);
            }
            graphics.Clip = oldClip;

            if (BorderWidth > 0)
            {
                using (Pen pen = CreateBorderPen())
                {
                    graphics.DrawPath(pen, path);
                }
            }
        }

        private Brush CreateFillBrush(RectangleF bounds)
        {
            Color from = Color.FromArgb(Opacity * backColor.A / 255, backColor);
            Color to = Color.FromArgb(Opacity * gradientColor.A / 255, gradientColor);
            if (bounds.Width < 1 || bounds.Height < 1 || from == to)
            {
                return new SolidBrush(to);
            }
            return new LinearGradientBrush(bounds, from, to, gradientMode);
        }
        #endregion

        #region ISerializable
        /// <summary>Writes geometry, colours, image and label.</summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Solid.X", x);
            info.AddValue("Solid.Y", y);
            info.AddValue("Solid.Width", width);
            info.AddValue("Solid.Height", height);
            info.AddValue("Solid.BackColor", backColor);
            info.AddValue("Solid.GradientColor", gradientColor);
            info.AddValue("Solid.GradientMode", gradientMode);
            info.AddValue("Solid.DrawBackground", drawBackground);
            info.AddValue("Solid.Clip", clip);
            info.AddValue("Solid.Image", image, typeof(Image));
            info.AddValue("Solid.Label", label, typeof(TextLabel));
        }
        #endregion
    }

    /// <summary>
    /// A selectable solid element with size rules and ports; moving it re-routes the lines docked to it.
    /// </summary>
    [Serializable]
    public class Shape : SolidElement, ISelectable, ILabelContainer, IDeserializationCallback
    {
        #region Fields
        private SizeF minimumSize = new SizeF(0, 0);
        private SizeF maximumSize = new SizeF(100000, 100000);
        private bool allowScale = true;
        private bool selected;
        private readonly Ports ports;
        #endregion

        #region Constructors
        /// <summary>Creates a 100 x 60 rectangle.</summary>
        public Shape()
        {
            ports = new Ports(this);
            AllowMove = true;
        }

        /// <summary>Copies a prototype, its ports included.</summary>
        public Shape(Shape prototype)
            : base(prototype)
        {
            ports = new Ports(this);
            minimumSize = prototype.minimumSize;
            maximumSize = prototype.maximumSize;
            allowScale = prototype.allowScale;
            KeepAspect = prototype.KeepAspect;
            AllowMove = prototype.AllowMove;
            foreach (string key in prototype.Ports.Keys)
            {
                ports.Add(key, (Port)prototype.Ports[key].Clone());
            }
        }

        /// <summary>Restores a shape written by <see cref="GetObjectData"/>.</summary>
        protected Shape(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ports = new Ports(this);
            minimumSize = (SizeF)info.GetValue("Shape.MinimumSize", typeof(SizeF));
            maximumSize = (SizeF)info.GetValue("Shape.MaximumSize", typeof(SizeF));
            allowScale = info.GetBoolean("Shape.AllowScale");
            KeepAspect = info.GetBoolean("Shape.KeepAspect");
            AllowMove = info.GetBoolean("Shape.AllowMove");
            // The ports refer back to the shape, so the formatter fills them in only after this
            // constructor: they are added in OnDeserialization.
            pendingPortKeys = (string[])info.GetValue("Shape.PortKeys", typeof(string[]));
            pendingPorts = (Port[])info.GetValue("Shape.Ports", typeof(Port[]));
        }

        [NonSerialized] private string[] pendingPortKeys;
        [NonSerialized] private Port[] pendingPorts;

        /// <summary>Adds the ports read by the deserialization constructor, now complete.</summary>
        public virtual void OnDeserialization(object sender)
        {
            ports.AddAll(pendingPortKeys, pendingPorts);
            pendingPorts = null;
            pendingPortKeys = null;
        }
        #endregion

        #region Events
        /// <summary>Raised after the shape moved.</summary>
        [field: NonSerialized]
        public event LocationChangedEventHandler LocationChanged;

        /// <summary>Raised after the shape was resized.</summary>
        [field: NonSerialized]
        public event SizeChangedEventHandler SizeChanged;
        #endregion

        #region Properties
        /// <summary>Smallest size the shape may take.</summary>
        public virtual SizeF MinimumSize
        {
            get { return minimumSize; }
            set { minimumSize = value; }
        }

        /// <summary>Largest size the shape may take.</summary>
        public virtual SizeF MaximumSize
        {
            get { return maximumSize; }
            set { maximumSize = value; }
        }

        /// <summary>Whether the user may resize the shape.</summary>
        public virtual bool AllowScale
        {
            get { return allowScale; }
            set { allowScale = value; }
        }

        /// <summary>Whether resizing keeps the aspect ratio.</summary>
        public bool KeepAspect { get; set; }

        /// <summary>Whether the user may move the shape.</summary>
        public bool AllowMove { get; set; }

        /// <summary>The shape's connection points.</summary>
        public Ports Ports
        {
            get { return ports; }
        }

        /// <summary>Centre in diagram coordinates.</summary>
        public PointF Center
        {
            get { return new PointF(X + Width / 2, Y + Height / 2); }
        }

        /// <summary>Whether the shape is selected.</summary>
        public bool Selected
        {
            get { return selected; }
            set
            {
                if (selected != value)
                {
                    selected = value;
                    OnSelectedChanged();
                }
            }
        }
        #endregion

        #region Behaviour
        /// <summary>Runs after the selection changed.</summary>
        protected virtual void OnSelectedChanged()
        {
            OnElementInvalid();
        }

        internal override SizeF ClampSize(SizeF size)
        {
            SizeF min = MinimumSize;
            SizeF max = MaximumSize;
            return new SizeF(Math.Min(Math.Max(size.Width, min.Width), max.Width),
                Math.Min(Math.Max(size.Height, min.Height), max.Height));
        }

        /// <summary>Raises <see cref="SizeChanged"/> and re-routes the docked lines.</summary>
        protected override void OnSizeChanged(RectangleF rect)
        {
            base.OnSizeChanged(rect);
            if (SizeChanged != null)
            {
                SizeChanged(this, new SizeChangedEventArgs(rect));
            }
            RerouteDockedLines();
        }

        internal override void OnLocationChanged(float dx, float dy)
        {
            if (LocationChanged != null)
            {
                LocationChanged(this, new LocationChangedEventArgs(Location));
            }
            RerouteDockedLines();
        }

        /// <summary>Lets every line of the container that is docked to this shape or its ports follow it.</summary>
        internal void RerouteDockedLines()
        {
            IContainer container = Container;
            if (container == null || container.Lines == null)
            {
                return;
            }
            foreach (Line line in container.Lines.Values)
            {
                if (line.Start.IsDockedTo(this))
                {
                    line.RaiseOriginInvalid(line.Start);
                }
                if (line.End.IsDockedTo(this))
                {
                    line.RaiseOriginInvalid(line.End);
                }
            }
        }

        /// <summary>Whether a point in diagram coordinates lies on the outline, within the resize grip.</summary>
        internal bool OutlineContains(PointF location)
        {
            RectangleF rect = Rectangle;
            GraphicsPath p = GetPath() ?? CreateDefaultPath();
            using (Pen pen = new Pen(Color.Black, Math.Max(BorderWidth, 1) + 7))
            {
                return p.IsOutlineVisible(new PointF(location.X - rect.X, location.Y - rect.Y), pen);
            }
        }

        /// <summary>
        /// Port (link), border (resize) or body (move) under a point in diagram coordinates; on a
        /// selected shape the resize handles come before the ports.
        /// </summary>
        public override Handle Handle(PointF location)
        {
            Handle border = BorderHandle(location);
            if (Selected && border != null)
            {
                return border;
            }
            foreach (Port port in ports.Values)
            {
                RectangleF portRect = port.Rectangle;
                portRect.Inflate(3, 3);
                if (portRect.Contains(location))
                {
                    return new Handle(HandleType.Link);
                }
            }
            if (border != null)
            {
                return border;
            }
            return new Handle(Contains(location) ? HandleType.MoveHandle : HandleType.None);
        }

        /// <summary>The resize handle under a point, or null.</summary>
        private Handle BorderHandle(PointF location)
        {
            RectangleF r = Rectangle;
            const float grip = 4;
            RectangleF outer = r;
            outer.Inflate(grip, grip);
            if (!outer.Contains(location))
            {
                return null;
            }
            if (AllowScale)
            {
                bool left = Math.Abs(location.X - r.Left) <= grip;
                bool right = Math.Abs(location.X - r.Right) <= grip;
                bool top = Math.Abs(location.Y - r.Top) <= grip;
                bool bottom = Math.Abs(location.Y - r.Bottom) <= grip;
                if (top && left) return new Handle(HandleType.ResizeNWHandle);
                if (top && right) return new Handle(HandleType.ResizeNEHandle);
                if (bottom && left) return new Handle(HandleType.ResizeSWHandle);
                if (bottom && right) return new Handle(HandleType.ResizeSEHandle);
                if (top) return new Handle(HandleType.ResizeNHandle);
                if (bottom) return new Handle(HandleType.ResizeSHandle);
                if (left) return new Handle(HandleType.ResizeWHandle);
                if (right) return new Handle(HandleType.ResizeEHandle);
            }
            return null;
        }

        /// <summary>Draws the solid element, then its ports (in shape-local coordinates).</summary>
        protected internal override void Render(Graphics graphics, IRender render)
        {
            base.Render(graphics, render);
            foreach (Port port in ports.Values)
            {
                if (port.Visible)
                {
                    port.Render(graphics, render);
                }
            }
        }

        internal override void OnContainerChanged()
        {
            foreach (Port port in ports.Values)
            {
                port.SetContainerInternal(Container, Layer);
            }
        }
        #endregion

        #region ISerializable and ICloneable
        /// <summary>Writes size rules and ports.</summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Shape.MinimumSize", minimumSize);
            info.AddValue("Shape.MaximumSize", maximumSize);
            info.AddValue("Shape.AllowScale", allowScale);
            info.AddValue("Shape.KeepAspect", KeepAspect);
            info.AddValue("Shape.AllowMove", AllowMove);
            ports.AddTo<Port>(info, "Shape.PortKeys", "Shape.Ports");
        }

        /// <summary>Returns a copy of the shape.</summary>
        public override object Clone()
        {
            return new Shape(this);
        }
        #endregion
    }

    /// <summary>
    /// A shape holding keyed child elements; children keep diagram coordinates, move with the
    /// shape and are drawn at their offset from it.
    /// </summary>
    [Serializable]
    public class ComplexShape : Shape
    {
        private readonly Elements children = new Elements();

        /// <summary>Creates an empty complex shape.</summary>
        public ComplexShape()
        {
        }

        /// <summary>Copies a prototype, its children included.</summary>
        public ComplexShape(ComplexShape prototype)
            : base(prototype)
        {
            foreach (string key in prototype.children.Keys)
            {
                children.Add(key, (Element)prototype.children[key].Clone());
            }
        }

        /// <summary>Restores a shape written by <see cref="GetObjectData"/>.</summary>
        protected ComplexShape(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            pendingChildKeys = (string[])info.GetValue("Complex.ChildKeys", typeof(string[]));
            pendingChildren = (Element[])info.GetValue("Complex.Children", typeof(Element[]));
        }

        [NonSerialized] private string[] pendingChildKeys;
        [NonSerialized] private Element[] pendingChildren;

        /// <summary>Adds the ports and the children read by the deserialization constructor.</summary>
        public override void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);
            children.AddAll(pendingChildKeys, pendingChildren);
            pendingChildren = null;
            pendingChildKeys = null;
        }

        /// <summary>The child elements, by key.</summary>
        public Elements Children
        {
            get { return children; }
        }

        internal override void OnLocationChanged(float dx, float dy)
        {
            foreach (Element child in children.Values)
            {
                SolidElement solid = child as SolidElement;
                if (solid != null)
                {
                    solid.Location = new PointF(solid.X + dx, solid.Y + dy);
                }
            }
            base.OnLocationChanged(dx, dy);
        }

        /// <summary>Draws the shape, then each visible child at its offset.</summary>
        protected internal override void Render(Graphics graphics, IRender render)
        {
            base.Render(graphics, render);
            foreach (Element child in children.Values)
            {
                if (child.Visible)
                {
                    RectangleF r = child.Rectangle;
                    GraphicsState state = graphics.Save();
                    graphics.TranslateTransform(r.X - X, r.Y - Y);
                    child.Render(graphics, render);
                    graphics.Restore(state);
                }
            }
        }

        /// <summary>Writes the children.</summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            children.AddTo<Element>(info, "Complex.ChildKeys", "Complex.Children");
        }

        /// <summary>Returns a copy of the shape.</summary>
        public override object Clone()
        {
            return new ComplexShape(this);
        }
    }
}
