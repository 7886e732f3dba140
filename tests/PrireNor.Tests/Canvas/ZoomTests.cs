using DevComponents.DotNetBar;
using Xunit;

namespace PrireNor.Tests.Canvas
{
    [Collection("Preferences")]
    public class ZoomTests
    {
        [Fact]
        public void ZoomButtonsAndComboScaleTheDrawing()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);
                ComboBoxItem combo = host.Get<ComboBoxItem>("cbZoomTo");

                host.Click("btnZoomIn");
                Assert.Equal(110f, process.Diagram.Zoom);
                Assert.Equal("110%", combo.ControlText);
                host.Click("btnZoomOut");
                host.Click("btnZoomOut");
                Assert.Equal(90f, process.Diagram.Zoom);

                combo.ControlText = "200%";
                host.Click("cbZoomTo");
                Assert.Equal(200f, process.Diagram.Zoom);

                // At 200 % the task's border is drawn twice as far from the origin.
                using (System.Drawing.Bitmap picture = process.Picture())
                {
                    System.Drawing.RectangleF task = process.Task1.Rectangle;
                    System.Drawing.Color border = picture.GetPixel((int)(task.X * 2 + task.Width), (int)(task.Bottom * 2) - 2);
                    Assert.Equal(process.Task1.BorderColor.ToArgb(), border.ToArgb());
                }
            }
        }
    }
}
