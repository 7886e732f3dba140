/*
 * Exercises the main window's document tab strip through a started ModelerHost and the
 * DrawnProcess helper, calling the window's non-public handlers by name instead of clicking. Tests
 * that need a dialog answered set host.Answer to a callback that receives the form and returns a
 * DialogResult. The four tests cover a new tab built from ticked processes, the rename rules and
 * their undo, the tab menu's Close and Remove, and reordering through a tab move.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TabControl = DevComponents.DotNetBar.TabControl;
using DevComponents.DotNetBar;
using Infragistics.Win.UltraWinToolbars;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.UI.Controls;
using PrireNor.PM.UI.Controls.Common;
using PrireNor.PM.UI.Controls.Editing;
using Xunit;

namespace PrireNor.Tests.Tabs
{
    /// <summary>
    /// The document tabs of the main window: add, rename, remove, close and reorder diagrams.
    /// </summary>
    [Collection("Preferences")]
    public class DiagramTabsTests
    {
        /// <summary>
        /// TabControl is the DevComponents control through the alias, not the WinForms one, and it
        /// is looked up by name.
        /// </summary>
        private static TabControl tabs(ModelerHost host)
        {
            return host.Get<TabControl>("tcDocuments");
        }

        private static List<string> tabTexts(ModelerHost host)
        {
            return tabs(host).Tabs.Cast<TabItem>().Select(t => t.Text).ToList();
        }

        /// <summary>
        /// The handler receives a fresh ButtonTool with a null sender, so the key alone picks the
        /// menu command.
        /// </summary>
        private static void toolClick(DrawnProcess drawn, string key)
        {
            drawn.Call("onContextMenuManagerToolClick", null, new ToolClickEventArgs(new ButtonTool(key)));
        }

        [Fact]
        public void TheNewDocumentTabAddsADiagramWithTheProcessesTickedInTheList()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                DrawnProcess drawn = new DrawnProcess(host);
                // A process is added first so that the dialog's list has an entry at index 0 to
                // tick.
                drawn.Call("OnAddProcess");
                string process = drawn.Project.ProcessDiagrams[0].Name;
                host.Answer = form =>
                {
                    // Hosted returns null when the form is not a ControlDialog holding this list,
                    // and the next line would then throw.
                    SelectionCheckList<BusinessProcessDiagram> list = DrawnProcess.Hosted<SelectionCheckList<BusinessProcessDiagram>>(form);
                    list.Controls.OfType<CheckedListBox>().First().SetItemChecked(0, true);
                    return DialogResult.OK;
                };

                drawn.Call("onNewDocumentTabMouseDown", host.Get<TabItem>("tiNewDocumentTab"), new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));

                // The new diagram is taken as the last one in the project's list.
                BusinessProcessDiagram added = drawn.Project.Diagrams[drawn.Project.Diagrams.Count - 1];
                // Only non-main pools are compared, so the diagram must hold exactly one such
                // pool, named after the ticked process.
                Assert.Equal(new[] { process }, added.Pools.Where(p => !p.MainPool).Select(p => p.Name));
                Assert.Same(added, host.Diagram.EditedDiagram);
            }
        }

        [Fact]
        public void ATabRenamesItsDiagramButRefusesEmptyDuplicateAndDefaultNames()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                DrawnProcess drawn = new DrawnProcess(host);
                // A second diagram is added, so the one being renamed is Diagrams[1], and
                // Diagrams[0]'s name serves as the duplicate.
                drawn.Call("OnAddingDiagram", new DiagramEventArgs());
                EditableTabItem tab = (EditableTabItem)tabs(host).SelectedTab;
                BusinessProcessDiagram diagram = host.Diagram.EditedDiagram;
                string first = drawn.Project.Diagrams[0].Name;

                // Empty, duplicate and "My Default Diagram" must each leave Diagrams[1] without
                // that name, and only "Orders" must stick.
                foreach (string name in new[] { "", first, "My Default Diagram", "Orders" })
                {
                    drawn.Call("OnDocumentTabDoubleClicked", tab);
                    tab.EditingLabel.Text = name;
                    // EndEdit is non-public on EditableLabelEdit, so it is invoked by reflection
                    // with true after the caption is set.
                    typeof(EditableLabelEdit).GetMethod("EndEdit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(tab.EditingLabel, new object[] { true });
                    host.Pump(50);
                    if (name != "Orders")
                    {
                        Assert.NotEqual(name, drawn.Project.Diagrams[1].Name);
                    }
                }

                Assert.Equal("Orders", drawn.Project.Diagrams[1].Name);
                Assert.Equal("Orders", tab.Text);
                // After one undo, Diagrams[1] must carry the name read from the diagram object
                // captured before any rename.
                host.Click("btnUndo");
                Assert.Equal(diagram.Name, drawn.Project.Diagrams[1].Name);
            }
        }

        [Fact]
        public void TheTabMenuRemovesADiagramAfterAskingAndClosesASubProcessTab()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                DrawnProcess drawn = new DrawnProcess(host);
                EmbeddedSubProcess sub = (EmbeddedSubProcess)drawn.Add("Sub-process", "Ship goods", 100, 100);
                drawn.Click(sub);
                // editSubProcess is private on DiagramFlowChart; Click has just made the
                // sub-process the chart's active element.
                typeof(DiagramFlowChart).GetMethod("editSubProcess", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(host.Diagram, null);
                host.Pump(100);
                Assert.Same(sub.Id, host.Diagram.EditedSubProcess.Id);
                Assert.Contains("Ship goods", tabTexts(host));

                toolClick(drawn, "Close");
                Assert.DoesNotContain("Ship goods", tabTexts(host));

                drawn.Call("OnAddingDiagram", new DiagramEventArgs());
                BusinessProcessDiagram second = host.Diagram.EditedDiagram;
                // The first Remove runs with no answer set and the diagram must stay; only after
                // Answer returns Yes must Remove take it out of both the project and the tabs.
                toolClick(drawn, "Remove");
                Assert.Contains(second, drawn.Project.Diagrams);

                host.Answer = form => DialogResult.Yes;
                toolClick(drawn, "Remove");
                Assert.DoesNotContain(second, drawn.Project.Diagrams);
                Assert.DoesNotContain(second.Name, tabTexts(host));
            }
        }

        [Fact]
        public void DraggingATabReordersTheProjectsDiagrams()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                DrawnProcess drawn = new DrawnProcess(host);
                drawn.Call("OnAddingDiagram", new DiagramEventArgs());
                List<string> names = drawn.Project.Diagrams.Cast<BusinessProcessDiagram>().Select(d => d.Name).ToList();
                TabStrip strip = tabs(host).TabStrip;
                TabItem moved = tabs(host).SelectedTab;

                // TabsCollection.Move is non-public; it puts the selected tab, the newly added
                // diagram, at index 0 before the window's OnDiagramMoved handler runs.
                typeof(TabsCollection).GetMethod("Move", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(strip.Tabs, new object[] { moved, 0 });
                drawn.Call("OnDiagramMoved");

                // With two diagrams, moving the second to the front must give the order names[1],
                // names[0].
                Assert.Equal(new[] { names[1], names[0] }, drawn.Project.Diagrams.Cast<BusinessProcessDiagram>().Select(d => d.Name));
            }
        }
    }
}
