/*
 * Checks layout rules for lanes and milestones inside a pool. The tests cover dragging a lane
 * border, dragging one lane's label onto another lane, deleting a lane, and dropping milestones.
 * Lane and milestone positions are asserted relative to the pool, while shape positions follow
 * their lane.
 */
using System.Linq;
using DevComponents.DotNetBar;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Shapes;
using Xunit;

namespace PrireNor.Tests.Canvas
{
    [Collection("Preferences")]
    public class LaneAndMilestoneTests
    {
        [Fact]
        public void DraggingALaneBorderResizesItAndMovesTheLaneBelowWithItsShapes()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                Lane warehouse = (Lane)p.Warehouse.BpmnElement;

                // The Sales lane ends 200 below the pool top (50).
                p.Drag(400, 250, 400, 280);

                Assert.Equal(230, ((Lane)p.Sales.BpmnElement).GraphicalProperties.Height);
                Assert.Equal(230, warehouse.GraphicalProperties.Y);
                Assert.Equal(330, p.Pool.BpmnElement.GraphicalProperties.Height);
                Assert.Equal(300, p.Ship.BpmnElement.GraphicalProperties.Y);
            }
        }

        [Fact]
        public void DraggingALaneLabelOntoAnotherLaneSwapsThemWithTheirShapes()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                Lane warehouse = (Lane)p.Warehouse.BpmnElement;

                // Lane labels are the 30 wide strip after the pool's 50 wide name band.
                p.Drag(105, 300, 105, 100);

                Pool pool = (Pool)p.Pool.BpmnElement;
                Assert.Same(warehouse, pool.Lanes[0]);
                Assert.Equal(new[] { 0f, 100f }, pool.Lanes.Select(l => l.GraphicalProperties.Y));
                Assert.Equal(70, p.Ship.BpmnElement.GraphicalProperties.Y);
                Assert.Equal(220, p.Check.BpmnElement.GraphicalProperties.Y);
            }
        }

        [Fact]
        public void ADeletedLaneLeavesThePoolAndTheLaneBelowMovesUp()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                Lane warehouse = (Lane)p.Warehouse.BpmnElement;
                // Any form shown during the delete is answered No, so no modal dialog waits for
                // input.
                p.Host.Answer = form => System.Windows.Forms.DialogResult.No;

                p.Click(105, 150);
                Assert.Same(p.Sales, p.Chart.ActiveElement);
                p.Chart.DoCommand("delete");

                Pool pool = (Pool)p.Pool.BpmnElement;
                Assert.Same(warehouse, pool.Lanes.Single());
                // With Sales gone, Warehouse moves up to 0 and the pool shrinks to Warehouse's
                // height of 100.
                Assert.Equal(0, warehouse.GraphicalProperties.Y);
                Assert.Equal(100, pool.GraphicalProperties.Height);
                // The lane must leave the pool shape's lane list as well as the model's.
                Assert.Single(p.Pool.Lanes);
            }
        }

        [Fact]
        public void MilestonesDroppedInAPoolLineUpAndWidenIt()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                // The pool's caption in another font, from the ribbon.
                p.Click(60, 150);
                ComboBoxItem font = p.Host.Get<ComboBoxItem>("cbFont2");
                font.Expanded = true;
                font.ControlText = "Courier New";
                font.Expanded = false;

                // Both milestones are dropped at Y 100. The first is expected at X 50 rather than
                // at its drop point, and the second at 600.
                p.Drop("Milestone", 300, 100);
                p.Drop("Milestone", 600, 100);

                Pool pool = (Pool)p.Pool.BpmnElement;
                Assert.Equal(new[] { 50f, 600f }, pool.Milestones.Select(m => m.GraphicalProperties.X));
                // The pool widens to end where the last milestone ends. Each lane then spans the
                // pool width less the 50 wide name band.
                Assert.Equal(600 + pool.Milestones[1].GraphicalProperties.Width, pool.GraphicalProperties.Width);
                Assert.Equal(2, p.Pool.Milestones.Count);
                Assert.All(pool.Lanes, l => Assert.Equal(pool.GraphicalProperties.Width - 50, l.GraphicalProperties.Width));
                Assert.Equal("Courier New", pool.GraphicalProperties.Formatting.FontName);
                // Milestones keep the chart's default name font, not the Courier New set on the
                // pool's caption before they were dropped.
                Assert.All(pool.Milestones, m => Assert.Equal(p.Chart.DefaultNameFont, m.GraphicalProperties.Formatting.FontName));

                // The first milestone's resize band lies in the second's header; a press there is on the first.
                MilestoneShape first = p.Pool.Milestones[0];
                // Milestone coordinates are relative to the pool, so the pool's X and Y are added
                // to turn them into chart coordinates.
                p.Mouse("OnMouseDown", p.Pool.X + first.X + first.Width + 5, p.Pool.Y + first.Y + 10);
                Assert.Same(first, p.Chart.ActiveElement);
            }
        }
    }
}
