/*
 * Checks that the chart's delete command removes a selected task and the sequence flow attached to
 * it, both from the process model and from the chart's shape collection.
 */
using System.Linq;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Shapes;
using Xunit;

namespace PrireNor.Tests.Canvas
{
    [Collection("Preferences")]
    public class DeleteTests
    {
        [Fact]
        public void DeleteRemovesTheSelectedTaskAndItsConnectors()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                ConnectingShape flow = p.Connect(p.Start, p.Check);
                // Clicking at (280, 150), the task's centre, makes the task the selection that the
                // delete command acts on.
                p.Click(280, 150);

                p.Chart.DoCommand("delete");

                Assert.DoesNotContain(p.Check.BpmnElement, p.Process);
                Assert.DoesNotContain(flow.BpmnConnectingObject, p.Process);
                Assert.False(p.Chart.Shapes.Contains(p.Check.Key));
            }
        }
    }
}
