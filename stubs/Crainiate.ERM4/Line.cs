// Stand-in for the Crainiate.ERM4 diagram component: a small replacement written from this program's calls.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

namespace Crainiate.ERM4
{
    /// <summary>
    /// A line between two origins. Points are absolute; the path is local to <see cref="Rectangle"/>.
    /// An origin that moves or docks makes the line route again.
    /// </summary>
    [Serializable]
    public class Line : Element, ISelectable
    {
        #region Fields
        private readonly Origin start;
        private readonly Origin end;
        private ArrayList points;
        private TextLabel label;
        private bool selected;
        private readonly Ports ports;
        #endregion

        #region Constructors
        /// <summary>Creates a free line from (0, 0) to (0, 0).</summary>
        public Line()
        {
            start = new Origin(this);
            end = new Origin(this);
            ports = new Ports(this);
        }

        /// <summary>Copies a prototype: end locations and markers, points, label and ports.</summary>
        public Line(Line prototype)
            : base(prototype)
        {
            start = new Origin(this, prototype.start);
            end = new Origin(this, prototype.end);
            ports = new Ports(this);
            Jump = prototype.Jump;
            Rounded = prototype.Rounded;
            if (prototype.points != null)
            {
                points = new ArrayList(prototype.points);
            }
            if (prototype.label != null)
            {
                Label = new TextLabel(prototype.label);
            }
            foreach (string key in prototype.ports.Keys)
            {
                ports.Add(key, (Port)prototype.ports[key].Clone());
            }
        }

        /// <summary>Restores a line written by <see cref="GetObjectData"/>.</summary>
        protected Line(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            start = new Origin(this);
            end = new Origin(this);
            ports = new Ports(this);
            start.Restore((PointF)info.GetValue("Line.Start", typeof(PointF)), (MarkerBase)info.GetValue("Line.StartMarker", typeof(MarkerBase)));
            end.Restore((PointF)info.GetValue("Line.End", typeof(PointF)), (MarkerBase)info.GetValue("Line.EndMarker", typeof(MarkerBase)));
            PointF[] stored = (PointF[])info.GetValue("Line.Points", typeof(PointF[]));
            if (stored != null)
            {
                points = new ArrayList(stored);
            }
            Jump = info.GetBoolean("Line.Jump");
            Rounded = info.GetBoolean("Line.Rounded");
            Label = (TextLabel)info.GetValue("Line.Label", typeof(TextLabel));
            ports.AddAll((string[])info.GetValue("Line.PortKeys", typeof(string[])), (Port[])info.GetValue("Line.Ports", typeof(Port[])));
        }
        #endregion

        #region Properties
        /// <summary>The start of the line.</summary>
        public Origin Start
        {
            get { return start; }
        }

        /// <summary>The end of the line.</summary>
        public Origin End
        {
            get { return end; }
        }

        /// <summary>The route as boxed absolute PointF values; null before the first route.</summary>
        public ArrayList Points
        {
            get { return points; }
        }

        /// <summary>The first point of the route, or the start location.</summary>
        public PointF FirstPoint
        {
            get { return points != null && points.Count > 0 ? (PointF)points[0] : start.Location; }
        }

        /// <summary>The last point of the route, or the end location.</summary>
        internal PointF LastPoint
        {
            get { return points != null && points.Count > 0 ? (PointF)points[points.Count - 1] : end.Location; }
        }

        /// <summary>Bounding box of the route.</summary>
        public override RectangleF Rectangle
        {
            get
            {
                PointF[] route = GetRoute();
                float minX = route[0].X, minY = route[0].Y, maxX = minX, maxY = minY;
                foreach (PointF p in route)
                {
                    minX = Math.Min(minX, p.X);
                    minY = Math.Min(minY, p.Y);
                    maxX = Math.Max(maxX, p.X);
                    maxY = Math.Max(maxY, p.Y);
                }
                return new RectangleF(minX, minY, maxX - minX, maxY - minY);
            }
        }

        /// <summary>Text drawn near the middle of the line.</summary>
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

        /// <summary>Ports on the line.</summary>
        public Ports Ports
        {
            get { return ports; }
        }

        /// <summary>Whether crossings are drawn as hops (kept; drawn as plain crossings).</summary>
        public bool Jump { get; set; }

        /// <summary>Whether bends are rounded.</summary>
        public bool Rounded { get; set; }

        /// <summary>Whether the line is selected.</summary>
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

        #region Routing
        /// <summary>The route, or the two end locations when there is none.</summary>
        internal PointF[] GetRoute()
        {
            if (points != null && points.Count > 1)
            {
                PointF[] route = new PointF[points.Count];
                points.CopyTo(route);
                return route;
            }
            return new PointF[] { start.Location, end.Location };
        }

        /// <summary>Replaces the route with a copy of the given points.</summary>
        protected void SetPoints(ArrayList points)
        {
            this.points = points == null ? null : new ArrayList(points);
            UpdateLinePath();
        }

        /// <summary>Straight route between the two ends.</summary>
        protected virtual ArrayList CalculatePoints()
        {
            ArrayList list = new ArrayList();
            list.Add(start.Location);
            list.Add(end.Location);
            return list;
        }

        /// <summary>Routes the line: sets the points from <see cref="CalculatePoints"/>.</summary>
        protected virtual void CalculateRoute()
        {
            SetPoints(CalculatePoints());
        }

        /// <summary>Drops repeated consecutive points.</summary>
        public virtual void RefinePoints()
        {
            if (points == null)
            {
                return;
            }
            for (int i = points.Count - 1; i > 0; i--)
            {
                if (((PointF)points[i]).Equals((PointF)points[i - 1]))
                {
                    points.RemoveAt(i);
                }
            }
        }

        /// <summary>Runs when an end moved, docked or undocked: routes again and redraws.</summary>
        protected virtual void OnOriginInvalid(object sender)
        {
            CalculateRoute();
            OnElementInvalid();
        }

        internal void RaiseOriginInvalid(Origin origin)
        {
            OnOriginInvalid(origin);
        }

        /// <summary>Runs after the selection changed.</summary>
        protected virtual void OnSelectedChanged()
        {
            OnElementInvalid();
        }

        /// <summary>Stores the local path of the current route.</summary>
        private void UpdateLinePath()
        {
            PointF[] route = GetRoute();
            RectangleF rect = Rectangle;
            GraphicsPath path = new GraphicsPath();
            for (int i = 0; i < route.Length; i++)
            {
                route[i] = new PointF(route[i].X - rect.X, route[i].Y - rect.Y);
            }
            path.AddLines(route);
            SetPath(path);
        }

        /// <summary>The local polyline, with rounded bends when <see cref="Rounded"/>.</summary>
        private GraphicsPath CreateDrawPath(PointF[] local)
        {
            GraphicsPath path = new GraphicsPath();
            if (!Rounded || local.Length < 3)
            {
                path.AddLines(local);
                return path;
            }
            PointF current = local[0];
            for (int i = 1; i < local.Length - 1; i++)
            {
                PointF corner = local[i];
                PointF before = Toward(corner, local[i - 1], 6);
                PointF after = Toward(corner, local[i + 1], 6);
                path.AddLine(current, before);
                path.AddBezier(before, corner, corner, after);
                current = after;
            }
            path.AddLine(current, local[local.Length - 1]);
            return path;
        }

        private static PointF Toward(PointF from, PointF to, float distance)
        {
            float dx = to.X - from.X;
            float dy = to.Y - from.Y;
            float length = (float)Math.Sqrt(dx * dx + dy * dy);
            if (length == 0)
            {
                return from;
            }
            distance = Math.Min(distance, length / 2);
            return new PointF(from.X + dx / length * distance, from.Y + dy / length * distance);
        }

        /// <summary>Point at a percentage of the route's length, absolute.</summary>
        internal PointF PointAtPercent(float percent)
        {
            PointF[] route = GetRoute();
            double total = 0;
            for (int i = 1; i < route.Length; i++)
            {
                total += Distance(route[i - 1], route[i]);
            }
            double target = total * percent / 100;
            for (int i = 1; i < route.Length; i++)
            {
                double d = Distance(route[i - 1], route[i]);
                if (target <= d && d > 0)
                {
                    float t = (float)(target / d);
                    return new PointF(route[i - 1].X + (route[i].X - route[i - 1].X) * t, route[i - 1].Y + (route[i].Y - route[i - 1].Y) * t);
                }
                target -= d;
            }
            return route[route.Length - 1];
        }

        private static double Distance(PointF a, PointF b)
        {
            return Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
        }
        #endregion

        #region Drawing and hit testing
        /// <summary>Whether a point in diagram coordinates lies within a few pixels of the line.</summary>
        public override bool Contains(PointF location)
        {
            PointF[] route = GetRoute();
            using (GraphicsPath path = new GraphicsPath())
            using (Pen pen = new Pen(Color.Black, BorderWidth + 6))
            {
                path.AddLines(route);
                return path.IsOutlineVisible(location, pen);
            }
        }

        /// <summary>An end (origin handle) or the body (move).</summary>
        public override Handle Handle(PointF location)
        {
            RectangleF s = new RectangleF(FirstPoint.X - 4, FirstPoint.Y - 4, 8, 8);
            RectangleF e = new RectangleF(LastPoint.X - 4, LastPoint.Y - 4, 8, 8);
            if (s.Contains(location) || e.Contains(location))
            {
                return new Handle(HandleType.Origin);
            }
            return new Handle(Contains(location) ? HandleType.MoveHandle : HandleType.None);
        }

        /// <summary>Draws the line, its end markers and its label.</summary>
        protected internal override void Render(Graphics graphics, IRender render)
        {
            RectangleF rect = Rectangle;
            PointF[] local = GetRoute();
            for (int i = 0; i < local.Length; i++)
            {
                local[i] = new PointF(local[i].X - rect.X, local[i].Y - rect.Y);
            }
            graphics.SmoothingMode = SmoothingMode;
            using (Pen pen = CreateBorderPen())
            using (GraphicsPath path = CreateDrawPath(local))
            {
                graphics.DrawPath(pen, path);
            }
            if (start.Marker != null && local.Length > 1)
            {
                start.Marker.Render(graphics, local[0], local[1], BorderWidth);
            }
            if (end.Marker != null && local.Length > 1)
            {
                end.Marker.Render(graphics, local[local.Length - 1], local[local.Length - 2], BorderWidth);
            }
            if (label != null && label.Visible && !string.IsNullOrEmpty(label.Text))
            {
                ILabelContainer container = this as ILabelContainer;
                PointF center = container != null ? container.GetLabelLocation() : MiddleOf(local);
                SizeF size = container != null ? container.GetLabelSize() : new SizeF(120, 40);
                label.Render(graphics, new RectangleF(center.X - size.Width / 2, center.Y - size.Height / 2, size.Width, size.Height), render);
            }
        }

        private static PointF MiddleOf(PointF[] local)
        {
            int i = local.Length / 2;
            return new PointF((local[i - 1].X + local[i].X) / 2, (local[i - 1].Y + local[i].Y) / 2);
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
        /// <summary>Writes ends, markers, points, label and ports.</summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Line.Start", start.Location);
            info.AddValue("Line.StartMarker", start.Marker, typeof(MarkerBase));
            info.AddValue("Line.End", end.Location);
            info.AddValue("Line.EndMarker", end.Marker, typeof(MarkerBase));
            info.AddValue("Line.Points", points == null ? null : (PointF[])points.ToArray(typeof(PointF)), typeof(PointF[]));
            info.AddValue("Line.Jump", Jump);
            info.AddValue("Line.Rounded", Rounded);
            info.AddValue("Line.Label", label, typeof(TextLabel));
            ports.AddTo<Port>(info, "Line.PortKeys", "Line.Ports");
        }

        /// <summary>Returns a copy of the line.</summary>
        public override object Clone()
        {
            return new Line(this);
        }
        #endregion
    }

    /// <summary>
    /// A line routed by its <see cref="Line.CalculateRoute"/> hook.
    /// </summary>
    [Serializable]
    public class Connector : Line
    {
        /// <summary>Creates a free connector.</summary>
        public Connector()
        {
        }

        /// <summary>Copies a prototype.</summary>
        public Connector(Connector prototype)
            : base(prototype)
        {
        }

        /// <summary>Restores a connector written by <see cref="Line.GetObjectData"/>.</summary>
        protected Connector(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>Routes the connector again and redraws it.</summary>
        public void Route()
        {
            CalculateRoute();
            OnElementInvalid();
        }

        /// <summary>Returns a copy of the connector.</summary>
        public override object Clone()
        {
            return new Connector(this);
        }
    }

    /// <summary>
    /// One end of a line: free at a location, or docked to a shape or to a port.
    /// </summary>
    [Serializable]
    public class Origin
    {
        #region Fields
        private readonly Line line;
        private PointF location;
        private Shape shape;
        private Port port;
        private MarkerBase marker;
        #endregion

        internal Origin(Line line)
        {
            this.line = line;
        }

        internal Origin(Line line, Origin prototype)
        {
            this.line = line;
            location = prototype.Location;
            if (prototype.marker != null)
            {
                marker = (MarkerBase)prototype.marker.Clone();
            }
        }

        internal void Restore(PointF location, MarkerBase marker)
        {
            this.location = location;
            this.marker = marker;
        }

        #region Properties
        /// <summary>
        /// Where the end is: the port's centre, the middle of the docked shape's side facing the other
        /// end, or the free location. Setting it undocks the end.
        /// </summary>
        public PointF Location
        {
            get
            {
                if (port != null)
                {
                    return port.Center;
                }
                if (shape != null)
                {
                    return SidePoint(shape.Rectangle, Side);
                }
                return location;
            }
            set
            {
                shape = null;
                port = null;
                location = value;
                line.RaiseOriginInvalid(this);
            }
        }

        /// <summary>The shape the end is docked to, or null. Setting it docks the end.</summary>
        public Shape Shape
        {
            get { return shape; }
            set
            {
                location = Location;
                shape = value;
                port = null;
                line.RaiseOriginInvalid(this);
            }
        }

        /// <summary>The port the end is docked to, or null. Setting it docks the end.</summary>
        public Port Port
        {
            get { return port; }
            set
            {
                location = Location;
                port = value;
                shape = null;
                line.RaiseOriginInvalid(this);
            }
        }

        /// <summary>Whether the end is docked to a shape or a port.</summary>
        public bool Docked
        {
            get { return shape != null || port != null; }
        }

        /// <summary>The port's parent when docked to a port, else the docked shape.</summary>
        public Element DockedElement
        {
            get { return port != null ? port.Parent : shape; }
        }

        /// <summary>Marker drawn at this end; null for none.</summary>
        public MarkerBase Marker
        {
            get { return marker; }
            set { marker = value; line.Invalidate(); }
        }

        /// <summary>The line this end belongs to.</summary>
        internal Line Line
        {
            get { return line; }
        }

        /// <summary>The other end of the line.</summary>
        internal Origin Opposite
        {
            get { return line.Start == this ? line.End : line.Start; }
        }

        /// <summary>Point the other end aims at: port centre, shape centre or location.</summary>
        internal PointF ReferencePoint
        {
            get
            {
                if (port != null)
                {
                    return port.Center;
                }
                if (shape != null)
                {
                    RectangleF r = shape.Rectangle;
                    return new PointF(r.X + r.Width / 2, r.Y + r.Height / 2);
                }
                return location;
            }
        }

        /// <summary>
        /// Direction in which the line leaves this end: the port's side, the docked shape's side that
        /// faces the other end, or for a free end the main axis toward the other end.
        /// </summary>
        internal PortOrientation Side
        {
            get
            {
                if (port != null)
                {
                    return port.Orientation;
                }
                PointF here = ReferencePoint;
                PointF there = Opposite.ReferencePoint;
                float dx = there.X - here.X;
                float dy = there.Y - here.Y;
                float w = 1;
                float h = 1;
                if (shape != null)
                {
                    w = Math.Max(shape.Width, 1);
                    h = Math.Max(shape.Height, 1);
                }
                if (Math.Abs(dx) / w >= Math.Abs(dy) / h)
                {
                    return dx >= 0 ? PortOrientation.Right : PortOrientation.Left;
                }
                return dy >= 0 ? PortOrientation.Bottom : PortOrientation.Top;
            }
        }
        #endregion

        internal bool IsDockedTo(Shape target)
        {
            return shape == target || (port != null && port.Parent == target);
        }

        internal static PointF SidePoint(RectangleF r, PortOrientation side)
        {
            switch (side)
            {
                case PortOrientation.Top:
                    return new PointF(r.X + r.Width / 2, r.Y);
                case PortOrientation.Bottom:
                    return new PointF(r.X + r.Width / 2, r.Bottom);
                case PortOrientation.Left:
                    return new PointF(r.X, r.Y + r.Height / 2);
                default:
                    return new PointF(r.Right, r.Y + r.Height / 2);
            }
        }
    }
}
