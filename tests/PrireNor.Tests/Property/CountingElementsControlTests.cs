using System.Windows.Forms;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.UI.Controls;
using Xunit;

namespace PrireNor.Tests.Property
{
    public class CountingElementsControlTests
    {
        [Fact]
        public void CountsEachKindOfEachDiagramIncludingSubProcessContents()
        {
            EmbeddedSubProcess subProcess = new EmbeddedSubProcess();
            subProcess.GraphicalElements.Add(new Task());
            Project project = ModelBuilder.ProjectWith(new StartEvent(), new Task(), new Task(), subProcess, new SequenceFlow());
            project.Diagrams.Add(new BusinessProcessDiagram { Name = "Empty" });

            using (CountingElementsControl control = new CountingElementsControl())
            {
                control.Project = project;
                ListView view = (ListView)control.Controls.Find("countListView", true)[0];

                string rows = "";
                foreach (ListViewItem item in view.Items)
                    rows += item.SubItems[0].Text + ":" + item.SubItems[1].Text + "=" + item.SubItems[2].Text + ";";
                Assert.Equal("Orders:Lane=1;Orders:Pool=1;Orders:SequenceFlow=1;Orders:StartEvent=1;Orders:SubProcess=1;Orders:Task=3;", rows);
            }
        }
    }
}
