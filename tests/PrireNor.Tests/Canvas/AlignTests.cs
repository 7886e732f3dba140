/*
 * Checks two alignment toolbar commands on the process CanvasProcess.Draw puts on the canvas:
 * centring several selected shapes on one horizontal line, and the refusal to align a lone shape.
 */
using Xunit;

namespace PrireNor.Tests.Canvas
{
    [Collection("Preferences")]
    public class AlignTests
    {
        [Fact]
        public void AlignHorizontallyCentresTheSelectedShapesInTheModelButLeavesThePoolAlone()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                // Clears the selection left from drawing, so only the three shapes set next take
                // part.
                p.Chart.SelectElements(false);
                p.Start.Selected = true;
                p.Ship.Selected = true;
                p.Pool.Selected = true;

                p.Host.Click("btnAlignHorizontal");

                // Between the start event's top (135) and Ship's bottom (330).
                Assert.Equal(232.5f, p.Start.BpmnElement.GraphicalProperties.Y + p.Start.Height / 2);
                Assert.Equal(232.5f, p.Ship.BpmnElement.GraphicalProperties.Y + p.Ship.Height / 2);
                // The pool is selected too, yet its top stays at 50, where Draw put it.
                Assert.Equal(50, p.Pool.BpmnElement.GraphicalProperties.Y);
            }
        }

        [Fact]
        public void AligningASingleShapeOnlyTellsTheUser()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                // Clicks where the Check task was dropped, so that it alone is selected.
                p.Click(280, 150);

                p.Host.Click("btnAlignLeft");

                Assert.NotEmpty(p.Host.Dialogs);
                // Check keeps its X of 235, because a single selected shape only brings up a
                // dialog.
                Assert.Equal(235, p.Check.BpmnElement.GraphicalProperties.X);
            }
        }
    }
}
