/*
 * Checks the ribbon's fill colour picker on a single selected task. The chosen colour must reach
 * both the model element and the shape, and must show in a rendered bitmap. The restore button
 * must bring back the colour read before the change.
 */
using System.Drawing;
using DevComponents.DotNetBar;
using Xunit;

namespace PrireNor.Tests.Canvas
{
    [Collection("Preferences")]
    public class FillColorTests
    {
        [Fact]
        public void FillColourIsDrawnKeptAndRestored()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);
                // This is read before any change, so that the restore step has a value to be
                // compared with.
                Color original = process.Task1.BpmnElement.GraphicalProperties.BackgroundColor;
                process.Diagram.SelectElements(false);
                process.Task1.Selected = true;

                host.Get<ColorPickerDropDown>("cpddColor2").SelectedColor = Color.Red;
                host.Click("cpddColor2");

                // Colours are compared by ARGB value, because Color equality also compares names,
                // and Color.Red would not equal an unnamed colour with the same channels.
                Assert.Equal(Color.Red.ToArgb(), process.Task1.BpmnElement.GraphicalProperties.BackgroundColor.ToArgb());
                // The shape reports the colour it draws, so a later move or resize keeps it.
                Assert.Equal(Color.Red.ToArgb(), process.Task1.GraphicalProperties.BackgroundColor.ToArgb());
                using (Bitmap picture = process.Picture())
                {
                    // A pixel 6 points in from the task's top-left corner lies inside its fill.
                    // The check accepts any strongly red pixel rather than one exact value.
                    Color inside = picture.GetPixel((int)process.Task1.X + 6, (int)process.Task1.Y + 6);
                    Assert.True(inside.R > 200 && inside.G < 150, inside.ToString());
                }

                host.Click("btnRestoreColor2");

                Assert.Equal(original.ToArgb(), process.Task1.BpmnElement.GraphicalProperties.BackgroundColor.ToArgb());
                Assert.Equal(original.ToArgb(), process.Task1.BackColor.ToArgb());
            }
        }
    }
}
