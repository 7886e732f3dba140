/*
 * Builds a project of two diagrams, each with one main pool holding two tasks and a sequence flow,
 * and drives the documentation wizard on it. The second diagram is preselected, one tree node is
 * unchecked and OK is clicked. Each test instance creates a uniquely named temporary folder for
 * the output file and deletes it with its contents in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.UI.Controls.Property.Wizards;
using Xunit;

namespace PrireNor.Tests.Documentation
{
    public class DocumentationGeneratorTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "doc-tests-" + Guid.NewGuid().ToString("N"));
        private readonly Project project = new Project { Name = "Orders" };

        public DocumentationGeneratorTests()
        {
            Directory.CreateDirectory(this.folder);
            addDiagram("Sales", "Check order", "Archive");
            addDiagram("Shipping", "Pack goods", "Label parcel");
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        /// <summary>
        /// Elements are added as first task, second task, flow, so GraphicalElements[0] and [1] are
        /// the two tasks that the assertions pick out by index.
        /// </summary>
        private void addDiagram(string name, string first, string second)
        {
            BusinessProcessDiagram diagram = new BusinessProcessDiagram { Name = name };
            Pool pool = new Pool { Name = name + " pool", MainPool = true };
            Task a = new Task { Name = first, TaskType = TaskType.User };
            Task b = new Task { Name = second };
            SequenceFlow flow = new SequenceFlow { SourceRef = a, TargetRef = b };
            pool.ProcessRef.GraphicalElements.AddRange(new GraphicalElement[] { a, b, flow });
            diagram.Pools.Add(pool);
            this.project.Diagrams.Add(diagram);
        }

        [Fact]
        public void WizardReturnsTheCheckedElementsAndFlagsTheChange()
        {
            using (FrmDocumentation wizard = new FrmDocumentation())
            {
                wizard.Project = this.project;
                wizard.DiagramCollection = this.project.Diagrams;
                // Diagrams are keyed by the string form of Id.Id, the same key used to read
                // DocumentationSettings below.
                wizard.SelectedDiagrams = new List<string> { this.project.Diagrams[1].Id.Id.ToString() };
                wizard.FileName = Path.Combine(this.folder, "orders.doc");
                wizard.Show();

                TreeView tree = (TreeView)wizard.Controls.Find("documentationTree", true)[0];
                // The node reached through indexes [1][0][2] is unchecked. The assertions expect
                // this to remove the second task of the second diagram, compared on the part of
                // each entry before '/', while the first task stays chosen.
                TreeNode labelParcel = tree.Nodes[1].Nodes[0].Nodes[2];
                labelParcel.Checked = false;
                ((Button)wizard.Controls.Find("okButton", true)[0]).PerformClick();

                Assert.Equal(DialogResult.OK, wizard.DialogResult);
                Assert.True(this.project.ChangeDocumentationSettings);
                Assert.Equal(new[] { this.project.Diagrams[1].Id.Id.ToString() }, wizard.SelectedDiagrams);
                List<string> chosen = wizard.DocumentationSettings[this.project.Diagrams[1].Id.Id.ToString()].Settings[0].Elements;
                Assert.Contains(this.project.Diagrams[1].Pools[0].ProcessRef.GraphicalElements[0].Id.Id.ToString(), chosen);
                Assert.DoesNotContain(this.project.Diagrams[1].Pools[0].ProcessRef.GraphicalElements[1].Id.Id.ToString(), chosen.Select(entry => entry.Split('/')[0]));
            }
        }
    }
}
