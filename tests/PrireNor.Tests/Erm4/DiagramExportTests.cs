using System.Drawing;
using System.IO;
using Crainiate.ERM4;
using Xunit;

namespace PrireNor.Tests.Erm4
{
    /// <summary>
    /// A diagram saved as a picture draws its shapes and lines where they are.
    /// </summary>
    public class DiagramExportTests
    {
        [Fact]
        public void SavePngDrawsShapeBorderAndLineOnBackground()
        {
            bool oldClip = Component.Instance.ClipExport;
            try
            {
                // Unclipped export: the picture starts at diagram (0, 0), so pixels map one to one.
                Component.Instance.ClipExport = false;
                using (Diagram diagram = new Diagram())
                {
                    diagram.DiagramSize = new Size(300, 200);
                    Shape shape = new Shape();
                    shape.Location = new PointF(20, 20);
                    shape.Size = new SizeF(100, 60);
                    shape.BorderColor = Color.Red;
                    shape.BorderWidth = 3;
                    diagram.Shapes.Add("shape", shape);

                    Connector line = new Connector();
                    line.BorderColor = Color.Blue;
                    line.BorderWidth = 3;
                    line.Start.Location = new PointF(150, 150);
                    line.End.Location = new PointF(280, 150);
                    diagram.Lines.Add("line", line);

                    MemoryStream stream = new MemoryStream();
                    diagram.Save(stream, SaveFormat.Png);
                    stream.Position = 0;

                    using (Bitmap picture = new Bitmap(stream))
                    {
                        Assert.Equal(new Size(300, 200), picture.Size);
                        Assert.Equal(Color.Red.ToArgb(), picture.GetPixel(20, 50).ToArgb());
                        Assert.Equal(Color.Red.ToArgb(), picture.GetPixel(70, 80).ToArgb());
                        Assert.Equal(Color.Blue.ToArgb(), picture.GetPixel(200, 150).ToArgb());
                        Assert.Equal(Color.White.ToArgb(), picture.GetPixel(200, 60).ToArgb());
                        Assert.Equal(Color.White.ToArgb(), picture.GetPixel(70, 150).ToArgb());
                    }
                }
            }
            finally
            {
                Component.Instance.ClipExport = oldClip;
            }
        }
    }
}
