/*
 * Attaches intermediate events to tasks through context menu commands. The first test checks where
 * the attached event's flow is drawn. The second checks which shapes the start of that flow may be
 * dragged onto. Both tests build the process with ProcessOnCanvas.Draw on a started host. The
 * second also drives the same window through CanvasProcess.Of, so it can drop shapes and drag with
 * the canvas's own mouse handlers.
 */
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

                // Looks the task up again by its element id rather than through process.Task1. The
                // assertions then read whatever shape the diagram holds for it after the command.
                TaskShape task = (TaskShape)process.Diagram[process.Task1.BpmnElement.Id];
                // Single: the command must have added exactly one attached event line to the
                // diagram.
                ConnectingEventShape attached = process.Diagram.Lines.Values.OfType<ConnectingEventShape>().Single();
                Assert.Same(task.BpmnElement, attached.BpmnEvent.Target);
                PointF start = attached.FirstPoint;
                // The flow starts on the task's bottom border, at Y plus Height.
                Assert.Equal(task.Y + task.Height, start.Y);
                // The end lies 100 to the right of the start and 150 below it. For example, a
                // start at (300, 200) gives an end at (400, 350).
                Assert.Equal(new PointF(start.X + 100, start.Y + 150), attached.End.Location);
            }
        }

        [Fact]
        public void AnAttachedErrorEventMovesToAnotherTaskButACancelEventOnlyToATransaction()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);
                CanvasProcess canvas = CanvasProcess.Of(host);
                // Beside the pool: an error event's own task is put outside any pool, and a flow keeps to one pool.
                BaseShape check = canvas.Drop("Task", 805, 70);
                BaseShape ship = canvas.Drop("Task", 805, 220);
                SubProcessShape transaction = (SubProcessShape)process.Add(new EmbeddedSubProcess(), 200, 200);
                // The sub-process is made a transaction first. The cancel event is then attached
                // to the shape the diagram now holds for its id.
                process.ContextCommand(transaction, "IsATransaction");
                process.ContextCommand(process.Diagram[transaction.BpmnElement.Id], "AttachCancelEvent");
                process.ContextCommand(check, "AttachErrorEvent");
                ConnectingEventShape[] attached = process.Diagram.Lines.Values.OfType<ConnectingEventShape>().ToArray();
                // Both attached events are in Lines, so they are told apart by the detail type of
                // their trigger.
                ConnectingEventShape cancel = attached.Single(a => a.BpmnEvent.Trigger.EventDetailType == EventDetailType.Cancel);
                ConnectingEventShape error = attached.Single(a => a.BpmnEvent.Trigger.EventDetailType == EventDetailType.Error);

                // Each drag takes the start of the flow to the centre of another shape.
                moveStart(canvas, error, ship);
                moveStart(canvas, cancel, process.Task2);

                // The error event follows onto the other task. The cancel event does not dock on
                // Task2, which is a plain task and not a transaction.
                Assert.Same(ship, error.Start.DockedElement);
                Assert.NotSame(process.Task2, cancel.Start.DockedElement);
            }
        }

        /// <summary>Drags the start of the attached event's flow with the mouse onto a shape.</summary>
        private static void moveStart(CanvasProcess canvas, ConnectingEventShape attached, BaseShape target)
        {
            // Only the attached event is selected, so the press at its first point grabs the start
            // of that line.
            canvas.Chart.SelectElements(false);
            attached.Selected = true;
            // Drag goes from FirstPoint to the target's Center in four mouse moves.
            canvas.Drag(attached.FirstPoint.X, attached.FirstPoint.Y, target.Center.X, target.Center.Y);
        }
    }
}
