/*
 * Checks moving and resizing through mouse drags and arrow keys, asserting on the model's
 * graphical properties. Arrow keys are sent through the chart's non-public ProcessCmdKey by
 * reflection. One test opens a new process diagram to check that a dragged task is held inside its
 * pool.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PrireNor.PM.UI.Controls;
using PrireNor.PM.UI.Shapes;
using Xunit;

namespace PrireNor.Tests.Canvas
{
    [Collection("Preferences")]
    public class MoveAndResizeTests
    {
        /// <summary>
        /// Invokes the chart's protected key handler with an empty Message. The returned bool
        /// reports whether the key was handled.
        /// </summary>
        private static bool press(CanvasProcess p, Keys key)
        {
            MethodInfo method = typeof(DiagramFlowChart).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance);
            return (bool)method.Invoke(p.Chart, new object[] { new Message(), key });
        }

        [Fact]
        public void DraggingATaskMovesItInTheModelAndItsConnectorFollows()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                ConnectingShape flow = p.Connect(p.Start, p.Check);
                p.Click(280, 150);

                // Moving the pointer 40 to the right moves Check from X 235 to 275, and its Y
                // stays at 120.
                p.Drag(280, 150, 320, 150);

                Assert.Equal(new PointF(275, 120), p.Check.BpmnElement.GraphicalProperties.Location);
                // The incoming flow ends on the task's left edge, so its last X follows the task
                // to 275.
                Assert.Equal(275, flow.LastPoint().X);
            }
        }

        [Fact]
        public void ArrowKeysNudgeTheSelectionButNotPastTheDiagramEdge()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                p.Click(280, 150);
                // One Right press moves Check 5 points, from 235 to 240.
                Assert.True(press(p, Keys.Right));
                Assert.Equal(240, p.Check.BpmnElement.GraphicalProperties.X);

                // At the largest diagram, 2 short of its right edge.
                BaseShape edge = p.Drop("Task", 6000 - 47, 150);
                Assert.Equal(6000, p.Chart.DiagramSize.Width);
                Assert.True(press(p, Keys.Right));
                Assert.Equal(6000 - 92, edge.BpmnElement.GraphicalProperties.X);
            }
        }

        [Fact]
        public void InAProcessDiagramADraggedTaskStopsAtThePoolsEdges()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                // OnAddProcess creates a diagram with a pool, and Single requires that pool to be
                // the only pool shape on the chart.
                new DrawnProcess(host).Call("OnAddProcess");
                CanvasProcess p = CanvasProcess.Of(host);
                PoolShape pool = p.Chart.Shapes.Values.OfType<PoolShape>().Single();
                BaseShape task = p.Drop("Task", pool.X + 200, pool.Y + 100);
                p.Click(task.Center.X, task.Center.Y);

                // A drag of 3000 both ways goes far beyond the pool, so the task must stop at the
                // pool's bottom-right corner.
                p.Drag(task.Center.X, task.Center.Y, task.Center.X + 3000, task.Center.Y + 3000);

                // The margins stand one point inside the diagram size.
                Assert.Equal(new PointF(pool.X + pool.Width + 1, pool.Y + pool.Height + 1), new PointF(task.X + task.Width, task.Y + task.Height));
            }
        }

        [Fact]
        public void DraggingACornerOfASelectedTaskResizesItInTheModel()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                p.Click(280, 150);

                // Dragging the bottom-right handle at (322, 177) by 20 each way grows the 90 by 60
                // task to 110 by 80.
                p.Drag(322, 177, 342, 197);

                Assert.Equal(new SizeF(110, 80), p.Check.BpmnElement.GraphicalProperties.Size);
            }
        }
    }
}
