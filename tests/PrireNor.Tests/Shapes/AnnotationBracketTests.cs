/*
 * Draws one annotation on a bitmap with ShapePicture and samples pixels around its rectangle. The
 * left edge at mid-height, and the top edge a sixth of the way across, must be near the bracket's
 * grey. The right edge, and the top edge at four fifths of the width, must be pure white, so no
 * box outline is drawn.
 */
using System.Drawing;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Shapes;
using Xunit;

namespace PrireNor.Tests.Shapes
{
    /// <summary>
    /// A text annotation draws only its "[" bracket, not a box, even with a black border colour
    /// (as black-and-white mode gives every shape).
    /// </summary>
    public class AnnotationBracketTests
    {
        [Fact]
        public void AnnotationDrawsOnlyItsBracket()
        {
            BaseShape note = ShapePicture.Create(new Annotation(), 40, 40);
            note.BorderColor = Color.Black;
            RectangleF r = note.Rectangle;
            int middle = (int)(r.Y + r.Height / 2);
            using (Bitmap picture = ShapePicture.Draw(new Size(300, 200), note))
            {
                Assert.True(ShapePicture.Near(picture.GetPixel((int)r.X, middle), Color.FromArgb(102, 102, 102)));
                Assert.True(ShapePicture.Near(picture.GetPixel((int)(r.X + r.Width / 6), (int)r.Y), Color.FromArgb(102, 102, 102)));
                // Four pixels across the right edge are checked, from two left of it to one right,
                // so a line drawn a pixel off still fails the test.
                for (int x = (int)r.Right - 2; x <= (int)r.Right + 1; x++)
                {
                    Assert.Equal(Color.White.ToArgb(), picture.GetPixel(x, middle).ToArgb());
                }
                for (int y = (int)r.Y - 1; y <= (int)r.Y + 1; y++)
                {
                    Assert.Equal(Color.White.ToArgb(), picture.GetPixel((int)(r.X + r.Width * 0.8f), y).ToArgb());
                }
            }
        }
    }
}
