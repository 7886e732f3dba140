/*
 * Checks that the pool's MoveToDiagram context command moves it into another diagram of the same
 * project. The test adds a second diagram through the form's non-public handler, selects the first
 * diagram's tab again, and answers OK to the dialog. It then compares both diagrams' pool lists
 * and looks the pool up on the chart.
 */
using System.Reflection;
using System.Windows.Forms;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI;
using Xunit;

namespace PrireNor.Tests.Canvas
{
    [Collection("Preferences")]
    public class MovePoolTests
    {
        [Fact]
        public void PoolMovesToTheDiagramPickedInTheDialog()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);
                BusinessProcessDiagram here = process.Diagram.EditedDiagram;
                typeof(FrmModeler).GetMethod("OnAddDiagram", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(host.Form, null);
                host.Pump(100);
                // The newly added diagram is taken as the last one in the project's list.
                BusinessProcessDiagram other = process.Diagram.Project.Diagrams[process.Diagram.Project.Diagrams.Count - 1];
                Assert.NotSame(here, other);
                Pool pool = (Pool)process.Pool.BpmnElement;
                // The first diagram's tab is selected again, so that the command runs on the chart
                // that holds the pool.
                ActivateDiagram(host, here);
                host.Answer = form => DialogResult.OK;

                process.ContextCommand(process.Pool, "MoveToDiagram");

                Assert.DoesNotContain(pool, here.Pools);
                Assert.Contains(pool, other.Pools);
                // The chart that showed the pool must no longer find it by its id.
                Assert.Null(process.Diagram[pool.Id]);
            }
        }

        /// <summary>
        /// Selects the tab whose chart edits the diagram itself rather than one of its
        /// sub-processes. If no tab matches, the selection is left unchanged.
        /// </summary>
        private static void ActivateDiagram(ModelerHost host, BusinessProcessDiagram diagram)
        {
            DevComponents.DotNetBar.TabControl tabs = host.Get<DevComponents.DotNetBar.TabControl>("tcDocuments");
            foreach (DevComponents.DotNetBar.TabItem tab in tabs.Tabs)
            {
                PrireNor.PM.UI.Controls.DiagramFlowChart chart = tab.AttachedControl as PrireNor.PM.UI.Controls.DiagramFlowChart;
                if (chart != null && chart.EditedDiagram == diagram && chart.EditedSubProcess == null)
                {
                    tabs.SelectedTab = tab;
                }
            }
            host.Pump(100);
        }
    }
}
