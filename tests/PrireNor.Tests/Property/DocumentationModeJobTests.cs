/*
 * Checks that clicking a shape in documentation mode opens the documentation form for that
 * element. The test switches the diagram into documentation mode and then calls DiagramFlowChart's
 * private OnElementClick handler by reflection with the task's shape. The Answer callback flattens
 * the text of every cell in the form's list before closing it.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Controls;
using Xunit;

namespace PrireNor.Tests.Property
{
    /// <summary>
    /// The documentation form in documentation mode.
    /// </summary>
    [Collection("Preferences")]
    public class DocumentationModeJobTests
    {
        [Fact]
        public void InDocumentationModeClickingAShapeShowsItsDocumentation()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                GraphicalElement start, task, end;
                DrawnProcess drawn = DrawnProcess.OrderProcess(host, out start, out task, out end);
                string[] shown = null;
                host.Answer = form =>
                {
                    ListView list = DrawnProcess.Child<ListView>(form, "documentationListView");
                    shown = list.Items.Cast<ListViewItem>().SelectMany(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)).ToArray();
                    return DialogResult.OK;
                };

                // The mode is set before the click, because the expected documentation form
                // depends on the click being handled in documentation mode.
                host.Diagram.ChangeMode(Modes.Documentation, ViewMode.Diagram);
                typeof(DiagramFlowChart).GetMethod("OnElementClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(host.Diagram, new object[] { drawn.ShapeOf(task) });

                // Every cell is searched rather than a fixed column, so the test only needs the
                // task's name to appear somewhere in the list.
                Assert.Contains("Check order", shown);
            }
        }
    }
}
