/*
 * Runs the whole modeler with a drawn order process plus an embedded sub-process. It drives find
 * and replace through the form's own text boxes and buttons, then checks the editor's selection,
 * the names and one undo. Pump lets queued window messages run, so that the selection and the
 * opened sub-process are in place before each check.
 */
using System.Linq;
using System.Windows.Forms;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Controls.Common;
using PrireNor.PM.UI.Shapes;
using Xunit;

namespace PrireNor.Tests.Validation
{
    /// <summary>
    /// Find and replace from the ribbon, across a diagram and an embedded sub-process.
    /// </summary>
    [Collection("Preferences")]
    public class FindReplaceJobTests
    {
        [Fact]
        public void FindShowsEachElementAndReplaceAllIsUndone()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                GraphicalElement start, task, end;
                DrawnProcess drawn = DrawnProcess.OrderProcess(host, out start, out task, out end);
                EmbeddedSubProcess sub = (EmbeddedSubProcess)drawn.Add("Sub-process", "Ship goods", 250, 250);
                // Passing sub as the last argument places the task inside the sub-process rather
                // than in the main diagram.
                GraphicalElement pack = drawn.Add("Task", "Pack order", 50, 50, sub);

                host.Click("btnReplace");
                FindReplaceForm form = FindReplaceForm.Instance;
                Assert.True(form.Visible);
                // Lower-case "order" matches "Check order" and "Pack order" but not "Order
                // received", which the assertions below confirm stays unchanged.
                DrawnProcess.Child<TextBox>(form, "txtFind").Text = "order";
                DrawnProcess.Child<TextBox>(form, "txtReplace").Text = "parcel";

                DrawnProcess.Child<Button>(form, "btnFindNext").PerformClick();
                host.Pump(100);
                Assert.Equal(task.Id, host.Diagram.SelectedElements().Values.OfType<BaseShape>().Single().BpmnElement.Id);
                DrawnProcess.Child<Button>(form, "btnFindNext").PerformClick();
                host.Pump(100);
                // Finding an element inside a sub-process makes the editor open that sub-process
                // before selecting the element.
                Assert.Equal(sub.Id, host.Diagram.EditedSubProcess.Id);
                Assert.Equal(pack.Id, host.Diagram.SelectedElements().Values.OfType<BaseShape>().Single().BpmnElement.Id);

                DrawnProcess.Child<Button>(form, "btnReplaceAll").PerformClick();
                host.Pump(100);
                Assert.Equal("Check parcel", drawn.Find(task).Name);
                Assert.Equal("Pack parcel", drawn.Find(pack).Name);
                Assert.Equal("Order received", drawn.Find(start).Name);

                // A single undo brings back both names, so Replace All is recorded as one step.
                host.Click("btnUndo");
                Assert.Equal("Check order", drawn.Find(task).Name);
                Assert.Equal("Pack order", drawn.Find(pack).Name);
                form.Hide();
            }
        }
    }
}
