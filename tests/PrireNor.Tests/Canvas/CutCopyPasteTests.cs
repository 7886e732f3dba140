/*
 * Drives the copy, cut and paste toolbar buttons and the canvas background menu on a drawn
 * process. It checks what is added to the pool's process, where pasted shapes land and what ends
 * up selected. menuItem reaches the diagram's popup menu through private fields by reflection.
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
    public class CutCopyPasteTests
    {
        /// <summary>
        /// Binding flags for the private fields that menuItem reads.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        [Fact]
        public void CopyThenPasteAddsACopyOfTheSelectionTwentyPointsOffAndSelectsIt()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                // Adds a flow from Start to Check, so the copy includes a connector.
                p.Connect(p.Start, p.Check);
                // The drag from (120, 100) to (350, 200) over the background selects the three
                // elements the asserts count.
                p.Drag(120, 100, 350, 200);
                int before = p.Process.Count();

                p.Host.Click("btnCopy");
                p.Host.Click("btnPaste");

                // Three more graphical elements: two shapes and their flow.
                Assert.Equal(before + 3, p.Process.Count());
                Assert.Equal(3, p.Chart.SelectedElements().Count);
                BaseShape copy = p.Chart.SelectedShapes().Values.OfType<TaskShape>().Single();
                Assert.NotSame(p.Check, copy);
                // Offset by 20 on each axis. For example, Check at (235, Y) gives a copy at (255,
                // Y + 20).
                Assert.Equal(new PointF(p.Check.X + 20, p.Check.Y + 20), copy.BpmnElement.GraphicalProperties.Location);
                // The copied flow comes selected along with its copied task.
                Assert.True(copy.InConnectors.Single().Selected);
            }
        }

        [Fact]
        public void CutRemovesTheSelectionAndPasteBringsItBackWhereItWas()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                // PointF is a value type, so the place before the cut is kept.
                PointF place = p.Check.Location;
                p.Click(280, 150);

                p.Host.Click("btnCut");
                // Cutting removes the element from the process, and the chart's indexer gives null
                // for its id.
                Assert.DoesNotContain(p.Check.BpmnElement, p.Process);
                Assert.Null(p.Chart[p.Check.BpmnElement.Id]);

                p.Host.Click("btnPaste");
                BaseShape pasted = (BaseShape)p.Chart.SelectedShapes().Values.Cast<object>().Single();
                Assert.Contains(pasted.BpmnElement, p.Process);
                // The toolbar paste after a cut puts the shape back at its old place, with no
                // offset.
                Assert.Equal(place, pasted.Location);
            }
        }

        [Fact]
        public void PasteFromTheBackgroundMenuPutsTheCopyAtTheClickedPoint()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                p.Click(280, 150);
                p.Host.Click("btnCopy");

                // A right-button press and release on empty canvas at (700, 400) opens the
                // background menu. Its Paste uses that point.
                p.Mouse("OnMouseDown", 700, 400, 1, MouseButtons.Right);
                p.Mouse("OnMouseUp", 700, 400, 1, MouseButtons.Right);
                menuItem(p.Chart, "Paste").PerformClick();

                BaseShape pasted = (BaseShape)p.Chart.SelectedShapes().Values.Cast<object>().Single();
                Assert.NotSame(p.Check, pasted);
                // The copy lands at the clicked point, not 20 off as a toolbar paste after a copy
                // puts it.
                Assert.Equal(new PointF(700, 400), pasted.BpmnElement.GraphicalProperties.Location);
            }
        }

        /// <summary>An item of the context menu the diagram shows last.</summary>
        private static ToolStripItem menuItem(DiagramFlowChart chart, string key)
        {
            // The menu is reached through the chart's menuManager, then the field of type
            // UltraToolbarsManager, then its popupMenu.
            object manager = typeof(DiagramFlowChart).GetField("menuManager", Any).GetValue(chart);
            object toolbars = manager.GetType().GetFields(Any).Single(f => f.FieldType.Name == "UltraToolbarsManager").GetValue(manager);
            ContextMenuStrip menu = (ContextMenuStrip)toolbars.GetType().GetField("popupMenu", Any).GetValue(toolbars);
            // The menu is closed first, and its items can still be clicked with PerformClick.
            menu.Close();
            // Single: the key must name exactly one item.
            return menu.Items.Cast<ToolStripItem>().Single(i => i.Name == key);
        }
    }
}
