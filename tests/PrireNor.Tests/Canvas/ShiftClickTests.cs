/*
 * Checks that a click with Shift held adds a shape to the selection, and that a second Shift click
 * on it removes it again.
 */
using Xunit;

namespace PrireNor.Tests.Canvas
{
    [Collection("Preferences")]
    public class ShiftClickTests
    {
        [Fact]
        public void ShiftClickAddsAShapeToTheSelectionAndTakesItOutAgain()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                p.Click(150, 150);
                CanvasProcess.HoldShift(true);
                try
                {
                    p.Click(280, 150);
                    Assert.True(p.Start.Selected && p.Check.Selected);

                    p.Click(150, 150);
                    Assert.False(p.Start.Selected);
                    Assert.True(p.Check.Selected);
                }
                finally
                {
                    CanvasProcess.HoldShift(false);
                }
            }
        }
    }
}
