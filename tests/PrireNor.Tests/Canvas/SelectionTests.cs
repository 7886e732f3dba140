/*
 * Checks that a rubber band drawn from (120, 100) to (350, 200) inside the pool selects the start
 * event and Check, which it encloses, but neither the gateway nor the pool itself.
 */
using Xunit;

namespace PrireNor.Tests.Canvas
{
    [Collection("Preferences")]
    public class SelectionTests
    {
        [Fact]
        public void ARubberBandInsideAPoolSelectsWhatItEncloses()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                p.Drag(120, 100, 350, 200);

                Assert.True(p.Start.Selected);
                Assert.True(p.Check.Selected);
                Assert.False(p.Gateway.Selected);
                Assert.False(p.Pool.Selected);
            }
        }
    }
}
