/*
 * Checks in-place renaming of a task and of lanes, started by a double click or by F2, and checks
 * that the new name reaches the model. The helpers open the label editor, replace its text and
 * stop the edit.
 */
using System.Windows.Forms;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Shapes;
using Xunit;

namespace PrireNor.Tests.Canvas
{
    [Collection("Preferences")]
    public class RenameTests
    {
        /// <summary>
        /// Requires the label editor to be open, writes the text into the chart's first child
        /// control, and ends the edit so that the name is committed.
        /// </summary>
        private static void type(CanvasProcess p, string text)
        {
            Assert.True(p.Chart.IsLabelEditing);
            p.Chart.Controls[0].Text = text;
            p.Chart.StopEdit();
        }

        /// <summary>
        /// A plain click selects what lies under the point first. Then down, double-click and up
        /// follow in the order Windows Forms raises them for a second click.
        /// </summary>
        private static void doubleClick(CanvasProcess p, float x, float y)
        {
            p.Click(x, y);
            p.Mouse("OnMouseDown", x, y, 2);
            p.Mouse("OnMouseDoubleClick", x, y, 2);
            p.Mouse("OnMouseUp", x, y, 2);
        }

        [Fact]
        public void ADoubleClickedTaskIsRenamedInTheModel()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                doubleClick(p, 280, 150);
                type(p, "Check order");

                Assert.Equal("Check order", ((FlowObject)p.Check.BpmnElement).Name);
                Assert.Equal("Check order", p.Check.Text);
            }
        }

        [Fact]
        public void F2RenamesTheLaneWhoseLabelWasClicked()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                // X 105 is in the lane label strip and Y 300 lies in Warehouse, so F2 has to
                // rename that lane.
                p.Click(105, 300);
                p.Invoke("OnKeyDown", new KeyEventArgs(Keys.F2));
                type(p, "Warehouse");

                Assert.Equal("Warehouse", ((Lane)p.Warehouse.BpmnElement).Name);
            }
        }

        [Fact]
        public void ADoubleClickedLaneLabelRenamesTheLane()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                doubleClick(p, 105, 150);
                type(p, "Sales");

                Assert.Equal("Sales", ((Lane)p.Sales.BpmnElement).Name);
            }
        }
    }
}
