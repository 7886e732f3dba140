// Stand-in for the Crainiate.ERM4 diagram component: a small replacement written from this program's calls.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Crainiate.ERM4
{
    /// <summary>
    /// Draws a diagram: background grid, shadows, elements in render-list order, selection handles,
    /// the design drawings, then <see cref="OnPostRender"/>.
    /// </summary>
    public class Render : IRender
    {
        internal const float GridSize = 20;

        /// <summary>Creates a render with a scale of 1.</summary>
        public Render()
        {
            ScaleFactor = 1;
            Elements = new RenderList();
        }

        /// <summary>Whether handles are drawn around selected elements.</summary>
        public bool DrawSelections { get; set; }

        /// <summary>Zoom factor of the current drawing (1 = 100 %).</summary>
        public float ScaleFactor { get; internal set; }

        /// <summary>The elements this render draws when printing.</summary>
        public RenderList Elements { get; private set; }

        /// <summary>Whether element shadows are drawn.</summary>
        internal bool DrawShadows { get; set; }

        /// <summary>Runs after everything else is drawn; the graphics hold the diagram transform.</summary>
        protected virtual void OnPostRender(Graphics graphics)
        {
        }

        /// <summary>Draws a diagram area in diagram coordinates (the caller sets zoom and scroll).</summary>
        internal void RenderDiagram(Graphics graphics, Diagram diagram, RenderList list, RenderDesign design, bool grid, RectangleF area)
        {
            if (grid)
            {
                RenderGrid(graphics, area);
            }
            if (DrawShadows)
            {
                foreach (Element element in list)
                {
                    if (element.Visible && element is SolidElement)
                    {
                        RenderElement(graphics, element, true);
                    }
                }
            }
            foreach (Element element in list)
            {
                if (element.Visible)
                {
                    RenderElement(graphics, element, false);
                }
            }
            if (DrawSelections)
            {
                foreach (Element element in list)
                {
                    ISelectable selectable = element as ISelectable;
                    if (element.Visible && selectable != null && selectable.Selected)
                    {
                        RenderSelection(graphics, element);
                    }
                }
            }
            if (design != null)
            {
                design.Draw(graphics, this);
            }
            OnPostRender(graphics);
        }

        /// <summary>Draws one element with the graphics origin at its rectangle.</summary>
        internal void RenderElement(Graphics graphics, Element element, bool shadow)
        {
            RectangleF r = element.Rectangle;
            GraphicsState state = graphics.Save();
            graphics.TranslateTransform(r.X, r.Y);
            if (shadow)
            {
                element.RenderShadow(graphics);
            }
            else
            {
                element.Render(graphics, this);
            }
            graphics.Restore(state);
        }

        private static void RenderGrid(Graphics graphics, RectangleF area)
        {
            using (Pen pen = new Pen(Color.FromArgb(40, Color.Gray)))
            {
                float startX = (float)Math.Floor(area.Left / GridSize) * GridSize;
                float startY = (float)Math.Floor(area.Top / GridSize) * GridSize;
                for (float x = startX; x <= area.Right; x += GridSize)
                {
                    graphics.DrawLine(pen, x, area.Top, x, area.Bottom);
                }
                for (float y = startY; y <= area.Bottom; y += GridSize)
                {
                    graphics.DrawLine(pen, area.Left, y, area.Right, y);
                }
            }
        }

        private static void RenderSelection(Graphics graphics, Element element)
        {
            PointF[] spots;
            Line line = element as Line;
            Shape shape = element as Shape;
            if (line != null)
            {
                spots = new PointF[] { line.FirstPoint, line.LastPoint };
            }
            else
            {
                RectangleF r = element.Rectangle;
                float cx = r.X + r.Width / 2;
                float cy = r.Y + r.Height / 2;
                spots = shape != null && !shape.AllowScale
                    ? new PointF[] { new PointF(r.Left, r.Top), new PointF(r.Right, r.Top), new PointF(r.Right, r.Bottom), new PointF(r.Left, r.Bottom) }
                    : new PointF[] { new PointF(r.Left, r.Top), new PointF(cx, r.Top), new PointF(r.Right, r.Top), new PointF(r.Right, cy), new PointF(r.Right, r.Bottom), new PointF(cx, r.Bottom), new PointF(r.Left, r.Bottom), new PointF(r.Left, cy) };
            }
            GraphicsPath handle = Component.Instance.DefaultHandlePath;
            RectangleF hb = handle.GetBounds();
            using (SolidBrush brush = new SolidBrush(Color.White))
            using (Pen pen = new Pen(Color.Black))
            {
                foreach (PointF spot in spots)
                {
                    GraphicsState state = graphics.Save();
                    graphics.TranslateTransform(spot.X - hb.X - hb.Width / 2, spot.Y - hb.Y - hb.Height / 2);
                    graphics.FillPath(brush, handle);
                    graphics.DrawPath(pen, handle);
                    graphics.Restore(state);
                }
            }
        }
    }

    /// <summary>
    /// Design-time drawings over a diagram: highlighted elements, a decoration outline and the
    /// rubber-band selection rectangle, all in diagram coordinates.
    /// </summary>
    public class RenderDesign : IRenderDesign
    {
        /// <summary>Creates empty design drawings.</summary>
        public RenderDesign()
        {
            Highlights = new RenderList();
        }

        /// <summary>Elements drawn highlighted.</summary>
        public RenderList Highlights { get; set; }

        /// <summary>An outline drawn dashed (e.g. a drop or resize preview); null for none.</summary>
        public GraphicsPath DecorationPath { get; set; }

        /// <summary>The rubber-band rectangle; empty when none.</summary>
        public RectangleF SelectionRectangle { get; internal set; }

        internal void Draw(Graphics graphics, Render render)
        {
            if (Highlights != null)
            {
                foreach (Element element in Highlights)
                {
                    RectangleF r = element.Rectangle;
                    GraphicsState state = graphics.Save();
                    graphics.TranslateTransform(r.X, r.Y);
                    element.RenderHighlight(graphics, render, this);
                    graphics.Restore(state);
                }
            }
            using (Pen pen = new Pen(Color.Gray))
            {
                pen.DashStyle = DashStyle.Dash;
                if (DecorationPath != null)
                {
                    graphics.DrawPath(pen, DecorationPath);
                }
                if (!SelectionRectangle.IsEmpty)
                {
                    RectangleF s = SelectionRectangle;
                    graphics.DrawRectangle(pen, s.X, s.Y, s.Width, s.Height);
                }
            }
        }
    }

    /// <summary>Settings shared by every diagram.</summary>
    public sealed class Component
    {
        private static readonly Component instance = new Component();

        private Component()
        {
            ClipExport = true;
            DefaultHandlePath = new GraphicsPath();
            DefaultHandlePath.AddRectangle(new RectangleF(0, 0, 6, 6));
            HighlightPen = new Pen(Color.FromArgb(128, Color.DarkGreen), 4);
        }

        /// <summary>The shared instance.</summary>
        public static Component Instance
        {
            get { return instance; }
        }

        /// <summary>Whether picture exports are cropped to the drawn elements (else the whole diagram size from (0, 0)).</summary>
        public bool ClipExport { get; set; }

        /// <summary>Outline of a selection handle, centred on each handle point.</summary>
        public GraphicsPath DefaultHandlePath { get; set; }

        /// <summary>Pen of highlighted outlines.</summary>
        public Pen HighlightPen { get; set; }
    }
}
