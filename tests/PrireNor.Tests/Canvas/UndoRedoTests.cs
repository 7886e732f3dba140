/*
 * Sets a task's type to User through its context command, then undoes and redoes that change
 * twice. The first round uses the ribbon buttons and the second uses Ctrl+Z and Ctrl+Y passed to
 * the form's command-key handler. After each step both the element's TaskType and its marker are
 * checked. At the end the diagram must still have four lines.
 */
using System.Reflection;
using System.Windows.Forms;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Shapes;
using Xunit;

namespace PrireNor.Tests.Canvas
{
    [Collection("Preferences")]
    public class UndoRedoTests
    {
        [Fact]
        public void UndoAndRedoFromTheRibbonAndTheKeys()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);
                object id = process.Task1.BpmnElement.Id;
                process.ContextCommand(process.Task1, "TaskUser");

                host.Click("btnUndo");
                Assert.Equal(TaskType.None, type(process, id));
                host.Click("btnRedo");
                Assert.Equal(TaskType.User, type(process, id));

                press(host, Keys.Control | Keys.Z);
                Assert.Equal(TaskType.None, type(process, id));
                press(host, Keys.Control | Keys.Y);
                Assert.Equal(TaskType.User, type(process, id));
                Assert.Equal(4, process.Diagram.Lines.Count);
            }
        }

        /// <summary>
        /// Looks the shape up again by id on every call instead of keeping a reference. It asserts
        /// that a User TaskTypeMarker is present exactly when the element's TaskType is User, then
        /// returns the type.
        /// </summary>
        private static TaskType type(ProcessOnCanvas process, object id)
        {
            TaskShape shape = (TaskShape)process.Diagram[(PrireNor.PM.BPMN.Object)id];
            Assert.Equal(TaskType.User == ((Task)shape.BpmnElement).TaskType, shape.Markers.Exists(m => m is PrireNor.PM.UI.Shapes.Markers.TaskTypeMarker && ((PrireNor.PM.UI.Shapes.Markers.TaskTypeMarker)m).TaskType == TaskType.User));
            return ((Task)shape.BpmnElement).TaskType;
        }

        private static void press(ModelerHost host, Keys keys)
        {
            process(host.Diagram, keys);
            host.Pump(100);
        }

        /// <summary>
        /// Builds a WM_KEYDOWN message carrying only the key-code part of keys, so Control+Z sends
        /// Z. It then invokes Control.ProcessCmdKey on the focused control's form through
        /// reflection, passing the full keys with modifiers. Because the call is virtual, the
        /// form's own override runs.
        /// </summary>
        private static void process(Control focused, Keys keys)
        {
            focused.Focus();
            Message message = Message.Create(focused.Handle, 0x100, (System.IntPtr)(int)(keys & Keys.KeyCode), System.IntPtr.Zero);
            MethodInfo method = typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance);
            method.Invoke(focused.FindForm(), new object[] { message, keys });
        }
    }
}
