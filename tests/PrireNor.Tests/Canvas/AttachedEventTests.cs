using System.Drawing;
using System.Linq;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Shapes;
using Xunit;

namespace PrireNor.Tests.Canvas
{
    /// <summary>
    /// Attach event from a task's context menu, through DiagramFlowChart and the element manager.
    /// </summary>
    [Collection("Preferences")]
    public class AttachedEventTests
    {
        [Fact]
        public void AttachedTimerSitsOnTheBottomBorderAndItsFlowEndsBesideIt()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);

                process.ContextCommand(process.Task1, "AttachTimerEvent");

                TaskShape task = (TaskShape)process.Diagram[process.Task1.BpmnElement.Id];
                ConnectingEventShape attached = process.Diagram.Lines.Values.OfType<ConnectingEventShape>().Single();
                Assert.Same(task.BpmnElement, attached.BpmnEvent.Target);
                PointF start = attached.FirstPoint;
                Assert.Equal(task.Y + task.Height, start.Y);
                Assert.Equal(new PointF(start.X + 100, start.Y + 150), attached.End.Location);
            }
        }
    }
}
