// Stand-in for the Crainiate.ERM4 diagram component: a small replacement written from this program's calls.
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace Crainiate.ERM4
{
    /// <summary>
    /// Prints a diagram on one page, scaled down to fit the margins when needed.
    /// </summary>
    public class PrintDocument : System.Drawing.Printing.PrintDocument
    {
        private Diagram diagram;

        /// <summary>Creates a document printing a diagram.</summary>
        public PrintDocument(Diagram diagram)
        {
            Render = new Render();
            DrawBackground = true;
            Diagram = diagram;
        }

        /// <summary>The printed diagram; setting it refills <see cref="Render"/>.Elements in z-order.</summary>
        public Diagram Diagram
        {
            get { return diagram; }
            set
            {
                diagram = value;
                FillElements();
            }
        }

        /// <summary>Whether the diagram's background colour is printed.</summary>
        public bool DrawBackground { get; set; }

        /// <summary>Whether shadows are printed.</summary>
        public bool DrawShadows { get; set; }

        /// <summary>Whether only the area of the elements is printed (else the whole diagram size).</summary>
        public bool Clip { get; set; }

        /// <summary>The render drawing the page; its Elements are printed in their order.</summary>
        public Render Render { get; private set; }

        private void FillElements()
        {
            Render.Elements.Clear();
            if (diagram != null)
            {
                Render.Elements.AddRange(diagram.Shapes.Values);
                Render.Elements.AddRange(diagram.Lines.Values);
                Render.Elements.Sort();
            }
        }

        /// <summary>Prints the diagram on the page.</summary>
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            e.HasMorePages = false;
            if (diagram == null)
            {
                return;
            }
            if (Render.Elements.Count == 0)
            {
                FillElements();
            }
            RectangleF area = new RectangleF(0, 0, diagram.DiagramSize.Width, diagram.DiagramSize.Height);
            if (Clip)
            {
                area = Render.Elements.GetBounds();
                area.Inflate(10, 10);
            }
            if (area.Width <= 0 || area.Height <= 0)
            {
                return;
            }
            Rectangle page = e.MarginBounds;
            float scale = Math.Min(1, Math.Min(page.Width / area.Width, page.Height / area.Height));
            Graphics graphics = e.Graphics;
            // Points scaled to hundredths of an inch: Mono places text and images in points on a printer.
            graphics.PageUnit = GraphicsUnit.Point;
            graphics.ScaleTransform(0.72f, 0.72f);
            graphics.TranslateTransform(page.X, page.Y);
            graphics.ScaleTransform(scale, scale);
            graphics.TranslateTransform(-area.X, -area.Y);
            if (DrawBackground)
            {
                using (SolidBrush brush = new SolidBrush(diagram.BackColor))
                {
                    graphics.FillRectangle(brush, area);
                }
            }
            Render.ScaleFactor = scale;
            Render.DrawShadows = DrawShadows;
            Render.RenderDiagram(graphics, diagram, Render.Elements, null, false, area);
        }
    }
}
