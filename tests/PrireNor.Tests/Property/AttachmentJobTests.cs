/*
 * Covers three jobs driven through the modeler host: opening a task's attached file with Ctrl+T,
 * the attachments report, and the element-count list. For Ctrl+T, a File-typed definition and its
 * value are stored on the task directly. PATH is pointed at a browser from the stubs/Browser
 * directory, and the file named by PRIRENOR_BROWSER_LOG is then expected to hold exactly the
 * attached path. The report test checks that choosing a row selects that row's element on the
 * diagram.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PrireNor.PM.BPMN;
using PrireNor.PM.CustomProperties;
using PrireNor.PM.Resources;
using PrireNor.PM.UI.Controls.CustomProperties;
using PrireNor.PM.UI.Controls;
using PrireNor.PM.UI.Shapes;
using Xunit;

namespace PrireNor.Tests.Property
{
    /// <summary>
    /// Opening an attached file with Ctrl+T and the attachments report; and the element counts.
    /// </summary>
    [Collection("Preferences")]
    public class AttachmentJobTests
    {
        [Fact]
        public void CtrlTOpensTheAttachedFileAndTheReportJumpsToItsElement()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                GraphicalElement start, task, end;
                DrawnProcess drawn = DrawnProcess.OrderProcess(host, out start, out task, out end);
                string file = Path.Combine(host.SettingsPath, "spec.txt");
                File.WriteAllText(file, "spec");
                string log = Path.Combine(host.SettingsPath, "browser.log");
                string path = Environment.GetEnvironmentVariable("PATH");
                Environment.SetEnvironmentVariable("PRIRENOR_BROWSER_LOG", log);
                // The stub directory is put in front of the existing PATH with ':' as the
                // separator. Its location is resolved relative to the directory of the test
                // assembly.
                Environment.SetEnvironmentVariable("PATH", Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(AttachmentJobTests).Assembly.Location), "../../../../../stubs/Browser")) + ":" + path);
                try
                {
                    // Stored as Ctrl+T stores the file chosen in its file dialog (Mono's file
                    // dialog cannot be answered from a test).
                    AttachmentProperty property = new AttachmentProperty { Element = task, Project = drawn.Project };
                    CustomProperty definition = new CustomProperty { Id = Guid.NewGuid(), Name = "Attach file", CustomPropertyType = CustomPropertyType.File };
                    PrireNor.PM.CustomProperties.Element kind = new PrireNor.PM.CustomProperties.Element { ElementType = EnumStrings.GetElementType(task) };
                    kind.CustomProperties.Add(definition);
                    drawn.Project.CustomProperties.AddElement(kind);
                    // GetAttachedFile returns a value holding the full path, because spec.txt has
                    // just been written and exists.
                    AttachmentPropertyValue value = property.GetAttachedFile(file);
                    value.CustomPropertyId = definition.Id;
                    // Values are keyed by the Guid inside the task's Id, and the value's
                    // CustomPropertyId links it to the definition added above.
                    drawn.Project.CustomProperties.ElementCustomProperties.Add(task.Id.Id, new List<CustomPropertyValue> { value });

                    drawn.Click(task);
                    drawn.Press(Keys.Control | Keys.T);
                    // The browser runs on its own, so the log may appear late. The loop pumps
                    // messages up to 50 times for 100 ms each, about 5 seconds, and stops as soon
                    // as the file exists.
                    for (int i = 0; i < 50 && !File.Exists(log); i++)
                    {
                        host.Pump(100);
                    }
                    Assert.Equal(new[] { file }, File.ReadAllLines(log));
                }
                finally
                {
                    // Restoring PATH and clearing the log variable in finally keeps the stub out
                    // of later tests, even when an assertion fails.
                    Environment.SetEnvironmentVariable("PATH", path);
                    Environment.SetEnvironmentVariable("PRIRENOR_BROWSER_LOG", null);
                }

                // The end event is selected first, so a task selection after the report can only
                // come from choosing the report row.
                host.Diagram.SelectElement(end);
                host.Answer = form =>
                {
                    ListView list = DrawnProcess.Child<ListView>(DrawnProcess.Hosted<AttachmentsList>(form), "attachmentsListView");
                    // Only the task has an attachment, so the report has one row, and its second
                    // column holds the element name.
                    Assert.Equal(new[] { "Check order" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                    list.Items[0].Selected = true;
                    return DialogResult.OK;
                };
                host.Click("btnAttachments");
                // Choosing the row and answering OK leaves exactly one shape selected, and it is
                // the task.
                Assert.Equal(task.Id, host.Diagram.SelectedElements().Values.OfType<BaseShape>().Single().BpmnElement.Id);
            }
        }

        [Fact]
        public void ElementCountsCountTheDrawnElementsOfTheDiagram()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                GraphicalElement start, task, end;
                DrawnProcess.OrderProcess(host, out start, out task, out end);
                string[] rows = null;
                host.Answer = form =>
                {
                    ListView list = DrawnProcess.Hosted<CountingElementsControl>(form).Controls.OfType<ListView>().Single();
                    rows = list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + "=" + i.SubItems[2].Text).ToArray();
                    return DialogResult.OK;
                };

                host.Click("btnElementCount");

                // Pool rows are filtered out. The two sequence flows are the connections from
                // start to task and from task to end, and the rows are expected in this
                // alphabetical order.
                Assert.Equal(new[] { "EndEvent=1", "SequenceFlow=2", "StartEvent=1", "Task=1" }, rows.Where(r => !r.StartsWith("Pool=")));
            }
        }
    }
}
