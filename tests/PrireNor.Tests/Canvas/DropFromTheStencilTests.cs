/*
 * Checks what stencil drops leave behind in a drawn process. A task lands centred on the drop
 * point, lanes stack inside a growing pool, an event splits an existing flow, and a connector
 * starts at the drop point. Each test builds its own process and disposes it at the end of its
 * using block.
 */
using System.Drawing;
using System.Linq;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Shapes;
using Xunit;

namespace PrireNor.Tests.Canvas
{
    [Collection("Preferences")]
    public class DropFromTheStencilTests
    {
        [Fact]
        public void ATaskDroppedInAPoolLandsAtTheDropPointInItsProcess()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                GraphicalProperties task = p.Check.BpmnElement.GraphicalProperties;
                // The model stores the top-left corner and the size, so the centre is X plus half
                // the width and Y plus half the height. It must equal the drop point (280, 150).
                Assert.Equal(new PointF(280, 150), new PointF(task.X + task.Width / 2, task.Y + task.Height / 2));
                Assert.Equal(new PointF(280, 150), p.Check.Center);
                Assert.Contains(p.Check.BpmnElement, p.Process);
                Assert.True(p.Ship.Selected);
            }
        }

        [Fact]
        public void LanesDroppedInAPoolStackAndThePoolGrows()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                Pool pool = (Pool)p.Pool.BpmnElement;
                // Lane Y values are relative to the pool. The second lane starts at 200, where the
                // first ends, and its height of 100 brings the pool to the 300 asserted next.
                Assert.Equal(new[] { 0f, 200f }, pool.Lanes.Select(l => l.GraphicalProperties.Y));
                Assert.Equal(300, pool.GraphicalProperties.Height);
                Assert.Equal(300, p.Pool.Height);
                // The Warehouse shape starts at X 50 inside the pool and is 550 wide.
                Assert.Equal(new RectangleF(50, 200, 550, 100), new RectangleF(p.Warehouse.Location, p.Warehouse.Size));
            }
        }

        [Fact]
        public void AnEventDroppedOnAFlowIsInsertedIntoIt()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                ConnectingShape flow = p.Connect(p.Gateway, p.End);

                // Dropping at the flow's own Y puts the event on the line. The original flow is
                // retargeted to the event, and the event's single outgoing flow docks on End.
                BaseShape inserted = p.Drop("Intermediate event", 492, flow.FirstPoint.Y);

                Assert.Same(inserted.BpmnElement, ((ConnectingObject)flow.BpmnConnectingObject).TargetRef);
                Assert.Same(p.End, inserted.OutConnectors.Single().End.DockedElement);
            }
        }

        [Fact]
        public void AConnectorDroppedFromTheStencilStartsAtTheDropPoint()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                int before = p.Chart.Lines.Count;
                p.Drop("Sequence flow", 200, 250);

                // Single fails if the drop produced no sequence flow, or more than one, across the
                // processes of all pools.
                ConnectingObject flow = p.Model.Pools.SelectMany(pool => pool.ProcessRef.GraphicalElements).OfType<SequenceFlow>().Single();
                Assert.Equal(before + 1, p.Chart.Lines.Count);
                Assert.Equal(new PointF(200, 250), flow.Points.First());
                // The new flow ends 50 to the right of and 40 below the drop point, at (250, 290).
                Assert.Equal(new PointF(250, 290), flow.Points.Last());
            }
        }
    }
}
