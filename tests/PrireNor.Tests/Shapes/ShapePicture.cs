/*
 * Turns model elements into shapes and shapes into bitmaps for pixel tests. Create works
 * model-first: the element factory makes a new element of the kind's type, the position goes on
 * it, and ShapeFactory wraps it in a shape. Draw turns off the component-wide ClipExport flag and
 * fills a new Diagram of the given size, putting lines in Lines and everything else in Shapes. It
 * saves that diagram as PNG into memory and decodes the result into a Bitmap, restoring the flag
 * in finally even when drawing fails.
 */
using System.Drawing;
using System.IO;
using Crainiate.ERM4;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessLogic;
using PrireNor.PM.UI.Shapes;

namespace PrireNor.Tests.Shapes
{
    /// <summary>
    /// Test helper: builds shapes through ShapeFactory and draws a Diagram holding them into a
    /// picture through its PNG export, unclipped, so picture pixels are diagram coordinates.
    /// </summary>
    internal static class ShapePicture
    {
        public static BaseShape Create(GraphicalElement kind, float x, float y)
        {
            ElementFactory factory = ElementFactory.GetElementFactory();
            // The passed kind only serves GetElementType, and the position is set on the element
            // the factory creates from it.
            GraphicalElement element = factory.Create(factory.GetElementType(kind));
            element.GraphicalProperties.X = x;
            element.GraphicalProperties.Y = y;
            return ShapeFactory.Default.Create(element);
        }

        public static Bitmap Draw(Size size, params Element[] elements)
        {
            // Component.Instance is shared, so the old value is kept and put back, and one test's
            // drawing does not change the flag for the next.
            bool clip = Component.Instance.ClipExport;
            try
            {
                Component.Instance.ClipExport = false;
                using (Diagram diagram = new Diagram())
                {
                    diagram.DiagramSize = size;
                    int i = 0;
                    foreach (Element element in elements)
                    {
                        if (element is Line)
                        {
                            // The i++ inside the key gives each element a distinct key; three
                            // elements get e0, e1 and e2.
                            diagram.Lines.Add("e" + i++, (Line)element);
                        }
                        else
                        {
                            diagram.Shapes.Add("e" + i++, (Shape)element);
                        }
                    }
                    // The stream is left open because a Bitmap built from a stream needs that
                    // stream for its whole lifetime.
                    MemoryStream stream = new MemoryStream();
                    diagram.Save(stream, SaveFormat.Png);
                    stream.Position = 0;
                    return new Bitmap(stream);
                }
            }
            finally
            {
                Component.Instance.ClipExport = clip;
            }
        }

        /// <summary>Whether the pixel is close to the colour.</summary>
        public static bool Near(Color pixel, Color colour)
        {
            // Each colour channel must differ by less than 60, and alpha is ignored; for example
            // (200, 30, 30) is near (255, 0, 0) because 55, 30 and 30 are all under 60.
            return System.Math.Abs(pixel.R - colour.R) < 60 && System.Math.Abs(pixel.G - colour.G) < 60 && System.Math.Abs(pixel.B - colour.B) < 60;
        }

        /// <summary>How many pixels of the area are darker than light grey.</summary>
        public static int Ink(Bitmap picture, Rectangle area)
        {
            int count = 0;
            // The area is clamped to the bitmap, so a rectangle that reaches past the picture, for
            // example with a negative X, counts only the pixels inside it.
            for (int x = System.Math.Max(0, area.Left); x < System.Math.Min(picture.Width, area.Right); x++)
            {
                for (int y = System.Math.Max(0, area.Top); y < System.Math.Min(picture.Height, area.Bottom); y++)
                {
                    Color c = picture.GetPixel(x, y);
                    // A channel sum below 300 counts as ink: (99, 99, 99) sums to 297 and counts,
                    // while (100, 100, 100) sums to 300 and does not.
                    if (c.R + c.G + c.B < 300)
                    {
                        count++;
                    }
                }
            }
            return count;
        }
    }
}
