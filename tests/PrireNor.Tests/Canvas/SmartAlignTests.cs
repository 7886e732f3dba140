/*
 * Checks smart alignment while dragging the start event. With it on, the event snaps to the centre
 * line of the task it flows into. With it off, the event stays where it is dropped.
 */
using Xunit;

namespace PrireNor.Tests.Canvas
{
    [Collection("Preferences")]
    public class SmartAlignTests
    {
        [Fact]
        public void AnEventMovedNearTheLineOfItsNextTaskSnapsOntoIt()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                p.Connect(p.Start, p.Check);
                p.Click(150, 150);

                // Dragging 20 left and 10 down would centre the event at Y 160, but snapping pulls
                // it back to 150, Check's centre line. X becomes 115, which centres the 30 wide
                // event at 130.
                p.Drag(150, 150, 130, 160);

                Assert.Equal(150, p.Start.BpmnElement.GraphicalProperties.Y + p.Start.Height / 2);
                Assert.Equal(115, p.Start.BpmnElement.GraphicalProperties.X);
                // No alignment highlight may remain after the drop.
                Assert.Empty(p.Chart.RenderDesign.Highlights);
            }
        }

        [Fact]
        public void WithSmartAlignUncheckedTheEventStaysWhereItIsDropped()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                p.Connect(p.Start, p.Check);
                p.Host.Get<DevComponents.DotNetBar.CheckBoxItem>("chkSmartAlign").Checked = false;
                p.Host.Click("chkSmartAlign");
                p.Click(150, 150);

                p.Drag(150, 150, 130, 160);

                // Without snapping, the event's centre keeps the dropped Y of 160.
                Assert.Equal(160, p.Start.BpmnElement.GraphicalProperties.Y + p.Start.Height / 2);
            }
        }
    }
}
