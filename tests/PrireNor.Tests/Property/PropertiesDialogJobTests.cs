/*
 * Runs the properties and participants dialogs inside a started modeler. host.Answer receives each
 * opened form and returns the result that closes it. The F4 test renames a task and changes its
 * type, then expects the diagram and the shape to hold the same new element and Undo to bring the
 * old name back. The pool test adds a participant from the ribbon. It then calls the background
 * menu's private handler with the MainPoolProperties tool and picks that participant as the main
 * pool's name.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Controls;
using PrireNor.PM.UI.Controls.Property;
using PrireNor.PM.UI.Shapes;
using Xunit;

namespace PrireNor.Tests.Property
{
    /// <summary>
    /// The properties dialog from the canvas (F4, the background's pool menu) and the
    /// participants dialog from the ribbon.
    /// </summary>
    [Collection("Preferences")]
    public class PropertiesDialogJobTests
    {
        [Fact]
        public void F4EditsTheElementThroughTheElementManagerAndTheShapeFollows()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                GraphicalElement start, task, end;
                DrawnProcess drawn = DrawnProcess.OrderProcess(host, out start, out task, out end);
                // The handler runs while the dialog is open, so the edits are made on its hosted
                // ElementProperties before OK is returned.
                host.Answer = form =>
                {
                    ElementProperties properties = DrawnProcess.Hosted<ElementProperties>(form);
                    DrawnProcess.Child<ComboBox>(properties, "nameComboBox").Text = "Check the order";
                    ComboBox taskType = DrawnProcess.Child<ComboBox>(properties, "taskTypeComboBox");
                    // Items are matched by their ToString text; if no item reads User, IndexOf
                    // gives -1 and no task type is selected.
                    taskType.SelectedIndex = taskType.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf("User");
                    return DialogResult.OK;
                };

                drawn.Click(task);
                drawn.Press(Keys.F4);

                Task changed = (Task)drawn.Find(task);
                Assert.Equal("Check the order", changed.Name);
                Assert.Equal(TaskType.User, changed.TaskType);
                // Same checks object identity: the shape must point at the replaced element, not
                // at the one it held before the edit.
                Assert.Same(changed, ((BaseShape)drawn.ShapeOf(task)).BpmnElement);
                host.Click("btnUndo");
                // One Undo is expected to restore the name the drawn order process gave the task.
                Assert.Equal("Check order", drawn.Find(task).Name);
            }
        }

        [Fact]
        public void ThePoolMenuNamesTheDiagramsPoolAfterAParticipant()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                DrawnProcess drawn = new DrawnProcess(host);
                host.Answer = form =>
                {
                    ParticipantsList list = DrawnProcess.Hosted<ParticipantsList>(form);
                    DrawnProcess.Child<TextBox>(list, "nameTextBox").Text = "Customer";
                    DrawnProcess.Child<Button>(list, "addButton").PerformClick();
                    return DialogResult.OK;
                };
                host.Click("btnParticipants");
                Assert.Equal(new[] { "Customer" }, drawn.Project.Participants);

                // The background menu asks whether diagram data can be pasted; an empty clipboard
                // must not stop it.
                Clipboard.Clear();
                Assert.False(DiagramFlowChart.IsPasteDataPresent);
                host.Answer = form =>
                {
                    ComboBox name = DrawnProcess.Child<ComboBox>(DrawnProcess.Hosted<ElementProperties>(form), "nameComboBox");
                    name.SelectedIndex = name.Items.IndexOf("Customer");
                    return DialogResult.OK;
                };
                // The handler is private, so it is reached by reflection with a null sender; if it
                // is renamed, GetMethod returns null and the call throws.
                typeof(DiagramFlowChart).GetMethod("onMenuManagerToolClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(host.Diagram, new object[] { null, new ToolClickEventArgs(new ButtonTool("MainPoolProperties")) });
                // The host is pumped before the main pool is read, so the dialog's outcome has
                // time to reach the diagram.
                host.Pump(100);

                Assert.Equal("Customer", host.Diagram.EditedDiagram.GetMainPool().Name);
            }
        }
    }
}
