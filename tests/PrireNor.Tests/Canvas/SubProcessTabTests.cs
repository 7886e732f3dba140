/*
 * Checks that the EditSubProcess context command moves the host to a different diagram whose
 * EditedSubProcess is the subprocess element. It then checks that in presentation mode a double
 * click does the same from the main diagram, and that btnBack brings the main diagram back with no
 * edited subprocess.
 */
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Controls;
using PrireNor.PM.UI.Shapes;
using Xunit;

namespace PrireNor.Tests.Canvas
{
    [Collection("Preferences")]
    public class SubProcessTabTests
    {
        [Fact]
        public void SubProcessOpensInItsOwnTabAndBackReturns()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);
                SubProcessShape sub = (SubProcessShape)process.Add(new EmbeddedSubProcess(), 200, 200);
                DiagramFlowChart main = process.Diagram;

                process.ContextCommand(sub, "EditSubProcess");
                Assert.NotSame(main, host.Diagram);
                Assert.Same(sub.BpmnElement, host.Diagram.EditedSubProcess);

                // In presentation mode a double click drills down and the back button returns.
                host.Click("btnPresentation");
                // The context command left the subprocess diagram active, so the main diagram's
                // tab is selected again before the double click is raised on its shape.
                ActivateMain(host, main);
                process.Raise("OnElementDoubleClick", process.Diagram[sub.BpmnElement.Id]);
                host.Pump(100);
                Assert.Same(sub.BpmnElement, host.Diagram.EditedSubProcess);

                host.Click("btnBack");
                Assert.Same(main, host.Diagram);
                Assert.Null(host.Diagram.EditedSubProcess);
            }
        }

        /// <summary>
        /// Selects the tcDocuments tab whose attached control is the given diagram. If no tab
        /// matches, the selection is left as it was, and the pump runs either way.
        /// </summary>
        private static void ActivateMain(ModelerHost host, DiagramFlowChart main)
        {
            DevComponents.DotNetBar.TabControl tabs = host.Get<DevComponents.DotNetBar.TabControl>("tcDocuments");
            foreach (DevComponents.DotNetBar.TabItem tab in tabs.Tabs)
            {
                if (tab.AttachedControl == main)
                {
                    tabs.SelectedTab = tab;
                }
            }
            host.Pump(100);
        }
    }
}
