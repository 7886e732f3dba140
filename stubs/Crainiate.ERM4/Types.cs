// Stand-in for the Crainiate.ERM4 diagram component: a small replacement written from this program's calls.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Crainiate.ERM4
{
    #region Interfaces
    /// <summary>Something holding lines, such as a diagram.</summary>
    public interface IContainer
    {
        /// <summary>The lines, by key.</summary>
        Elements Lines { get; }
    }

    /// <summary>An element that places its own label.</summary>
    public interface ILabelContainer
    {
        /// <summary>Where the label goes, relative to the element.</summary>
        PointF GetLabelLocation();

        /// <summary>Size of the label box.</summary>
        SizeF GetLabelSize();
    }

    /// <summary>A shape that can be expanded and contracted.</summary>
    public interface IExpandable
    {
        /// <summary>Whether the shape is expanded.</summary>
        bool Expanded { get; set; }

        /// <summary>Outline of the expand button.</summary>
        GraphicsPath Expander { get; }

        /// <summary>Whether the expand button is drawn.</summary>
        bool DrawExpand { get; set; }

        /// <summary>Size when contracted.</summary>
        SizeF ContractedSize { get; set; }

        /// <summary>Size when expanded.</summary>
        SizeF ExpandedSize { get; set; }
    }

    /// <summary>An element that can be selected.</summary>
    public interface ISelectable
    {
        /// <summary>Whether the element is selected.</summary>
        bool Selected { get; set; }
    }

    /// <summary>Draws a diagram.</summary>
    public interface IRender
    {
        /// <summary>Zoom factor (1 = 100 %).</summary>
        float ScaleFactor { get; }
    }

    /// <summary>The design-time drawings of a diagram (highlights, decoration, rubber band).</summary>
    public interface IRenderDesign
    {
    }
    #endregion

    #region Small types
    /// <summary>What a point of an element does when dragged.</summary>
    public enum HandleType
    {
        /// <summary>Nothing.</summary>
        None,
        /// <summary>Moves the element.</summary>
        MoveHandle,
        /// <summary>Starts a line from a port.</summary>
        Link,
        /// <summary>Moves a line end.</summary>
        Origin,
        /// <summary>Resizes from the top-left corner.</summary>
        ResizeNWHandle,
        /// <summary>Resizes from the top edge.</summary>
        ResizeNHandle,
        /// <summary>Resizes from the top-right corner.</summary>
        ResizeNEHandle,
        /// <summary>Resizes from the right edge.</summary>
        ResizeEHandle,
        /// <summary>Resizes from the bottom-right corner.</summary>
        ResizeSEHandle,
        /// <summary>Resizes from the bottom edge.</summary>
        ResizeSHandle,
        /// <summary>Resizes from the bottom-left corner.</summary>
        ResizeSWHandle,
        /// <summary>Resizes from the left edge.</summary>
        ResizeWHandle
    }

    /// <summary>A handle of an element.</summary>
    public class Handle
    {
        /// <summary>Creates a handle.</summary>
        public Handle(HandleType type)
        {
            Type = type;
        }

        /// <summary>What the handle does.</summary>
        public HandleType Type { get; private set; }
    }

    /// <summary>Distances from the diagram's edges that elements keep.</summary>
    public class Margin
    {
        /// <summary>No margin.</summary>
        public Margin()
        {
        }

        /// <summary>A margin on each side.</summary>
        public Margin(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        /// <summary>Left margin.</summary>
        public float Left { get; set; }

        /// <summary>Top margin.</summary>
        public float Top { get; set; }

        /// <summary>Right margin.</summary>
        public float Right { get; set; }

        /// <summary>Bottom margin.</summary>
        public float Bottom { get; set; }
    }

    /// <summary>Picture formats of <see cref="Diagram.Save(string, SaveFormat)"/>.</summary>
    public enum SaveFormat
    {
        /// <summary>PNG picture.</summary>
        Png,
        /// <summary>JPEG picture.</summary>
        Jpg,
        /// <summary>Bitmap picture.</summary>
        Bmp,
        /// <summary>Windows metafile.</summary>
        Metafile
    }
    #endregion

    #region Events
    /// <summary>Carries an element.</summary>
    public class ElementEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public ElementEventArgs(Element value)
        {
            Value = value;
        }

        /// <summary>The element.</summary>
        public Element Value { get; private set; }
    }

    /// <summary>Handles an element event.</summary>
    public delegate void ElementEventHandler(object sender, ElementEventArgs e);

    /// <summary>Carries the new location of a shape.</summary>
    public class LocationChangedEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public LocationChangedEventArgs(PointF location)
        {
            Location = location;
        }

        /// <summary>The new location.</summary>
        public PointF Location { get; private set; }
    }

    /// <summary>Handles a location change.</summary>
    public delegate void LocationChangedEventHandler(object sender, LocationChangedEventArgs e);

    /// <summary>Carries the new bounds of a shape.</summary>
    public class SizeChangedEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public SizeChangedEventArgs(RectangleF rectangle)
        {
            Rectangle = rectangle;
        }

        /// <summary>The new bounds.</summary>
        public RectangleF Rectangle { get; private set; }
    }

    /// <summary>Handles a size change.</summary>
    public delegate void SizeChangedEventHandler(object sender, SizeChangedEventArgs e);
    #endregion

    #region Markers
    /// <summary>Shape of a <see cref="Marker"/>.</summary>
    public enum MarkerStyle
    {
        /// <summary>A circle.</summary>
        Circle,
        /// <summary>A square.</summary>
        Rectangle,
        /// <summary>A diamond.</summary>
        Diamond
    }

    /// <summary>
    /// Something drawn at a line end, pointing along the last segment. Filled with BackColor when
    /// DrawBackground, else with white.
    /// </summary>
    [Serializable]
    public abstract class MarkerBase : ICloneable
    {
        /// <summary>Creates a filled 10 x 10 marker.</summary>
        protected MarkerBase()
        {
            BorderColor = Color.Black;
            BackColor = Color.Black;
            DrawBackground = true;
            Width = 10;
            Height = 10;
        }

        /// <summary>Outline colour.</summary>
        public Color BorderColor { get; set; }

        /// <summary>Fill colour.</summary>
        public Color BackColor { get; set; }

        /// <summary>Whether it is filled with BackColor (else white).</summary>
        public bool DrawBackground { get; set; }

        /// <summary>Length along the line.</summary>
        public float Width { get; set; }

        /// <summary>Extent across the line.</summary>
        public float Height { get; set; }

        /// <summary>Outline with the tip at (0, 0), pointing along +X.</summary>
        internal abstract GraphicsPath CreatePath();

        /// <summary>Draws the marker at a line end, pointing from the previous point to the end.</summary>
        internal void Render(Graphics graphics, PointF end, PointF previous, float lineWidth)
        {
            GraphicsState state = graphics.Save();
            graphics.TranslateTransform(end.X, end.Y);
            graphics.RotateTransform((float)(Math.Atan2(end.Y - previous.Y, end.X - previous.X) * 180 / Math.PI));
            using (GraphicsPath path = CreatePath())
            using (SolidBrush brush = new SolidBrush(DrawBackground ? BackColor : Color.White))
            using (Pen pen = new Pen(BorderColor, Math.Max(1, lineWidth)))
            {
                graphics.FillPath(brush, path);
                graphics.DrawPath(pen, path);
            }
            graphics.Restore(state);
        }

        /// <summary>Returns a copy.</summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>A circle, square or diamond at a line end.</summary>
    [Serializable]
    public class Marker : MarkerBase
    {
        /// <summary>Creates a filled circle.</summary>
        public Marker()
        {
            Style = MarkerStyle.Circle;
        }

        /// <summary>Shape of the marker.</summary>
        public MarkerStyle Style { get; set; }

        /// <summary>Whether it is centred on the end point (else it sits just before it).</summary>
        public bool Centered { get; set; }

        internal override GraphicsPath CreatePath()
        {
            float x = Centered ? -Width / 2 : -Width;
            RectangleF r = new RectangleF(x, -Height / 2, Width, Height);
            GraphicsPath path = new GraphicsPath();
            switch (Style)
            {
                case MarkerStyle.Rectangle:
                    path.AddRectangle(r);
                    break;
                case MarkerStyle.Diamond:
                    path.AddPolygon(new PointF[] { new PointF(r.Left, 0), new PointF(r.Left + r.Width / 2, r.Top), new PointF(r.Right, 0), new PointF(r.Left + r.Width / 2, r.Bottom) });
                    break;
                default:
                    path.AddEllipse(r);
                    break;
            }
            return path;
        }
    }

    /// <summary>An arrow head at a line end: filled, or open (white inside).</summary>
    [Serializable]
    public class Arrow : MarkerBase
    {
        /// <summary>A filled arrow.</summary>
        public Arrow()
            : this(true)
        {
        }

        /// <summary>A filled or open arrow.</summary>
        public Arrow(bool drawBackground)
        {
            DrawBackground = drawBackground;
        }

        internal override GraphicsPath CreatePath()
        {
            GraphicsPath path = new GraphicsPath();
            path.AddPolygon(new PointF[] { new PointF(0, 0), new PointF(-Width, -Height / 2), new PointF(-Width, Height / 2) });
            return path;
        }
    }
    #endregion
}
