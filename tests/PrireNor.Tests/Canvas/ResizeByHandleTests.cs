using System.Drawing;
using Xunit;

namespace PrireNor.Tests.Canvas
{
    [Collection("Preferences")]
    public class ResizeByHandleTests
    {
        [Fact]
        public void TheCornerHandleOfASelectedTaskResizesItThoughItStandsOutsideTheRoundedCorner()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                p.Click(280, 150);

                p.Drag(326, 181, 346, 201);

                Assert.True(p.Check.Selected);
                Assert.Equal(new SizeF(110, 80), p.Check.BpmnElement.GraphicalProperties.Size);
            }
        }
    }
}
