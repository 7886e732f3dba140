using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using PdfSharp.Pdf.IO;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.Documentation.Generation;
using PrireNor.PM.UI.Controls.Property.Wizards;
using Xunit;

namespace PrireNor.Tests.Documentation
{
    public class DocumentationGeneratorTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "doc-tests-" + Guid.NewGuid().ToString("N"));
        private readonly Project project = new Project { Name = "Orders" };
        private readonly Hashtable images = new Hashtable();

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

            Bitmap image = new Bitmap(300, 120);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.Clear(Color.White);
                graphics.DrawRectangle(Pens.Blue, 20, 20, 100, 60);
            }
            this.images.Add(diagram.Id.ToString(), image);
        }

        // Both diagrams, only the first task of each, with only its task type.
        private Dictionary<string, DocumentationSettings> firstTasksOnly()
        {
            Dictionary<string, DocumentationSettings> settings = new Dictionary<string, DocumentationSettings>();
            foreach (BusinessProcessDiagram diagram in this.project.Diagrams)
            {
                string task = diagram.Pools[0].ProcessRef.GraphicalElements[0].Id.Id.ToString();
                ProcessDocSettings process = new ProcessDocSettings();
                process.Elements.Add(task);
                process.Elements.Add(DocumentationElements.GetPropertyEntry(task, "TaskType"));
                DocumentationSettings diagramSettings = new DocumentationSettings { Element = diagram };
                diagramSettings.Settings.Add(process);
                settings.Add(diagram.Id.Id.ToString(), diagramSettings);
            }
            return settings;
        }

        private DocumentationGenerator generator(DocumentationGenerationType type, string path)
        {
            DocumentationGenerator result = new DocumentationGeneratorFactory().createDocumentationGenerator(type, null);
            result.ExportPath = path;
            return result;
        }

        [Fact]
        public void WordDocumentHoldsTheChosenElementsAndThePictures()
        {
            string path = Path.Combine(this.folder, "orders.doc");
            generator(DocumentationGenerationType.Word, path).generate(this.project, firstTasksOnly(), this.images, false);

            string rtf = File.ReadAllText(path);
            Assert.StartsWith(@"{\rtf1", rtf);
            Assert.Contains("Sales", rtf);
            Assert.Contains("Shipping", rtf);
            Assert.Contains("Check order", rtf);
            Assert.Contains("Pack goods", rtf);
            Assert.Contains("Task type", rtf, StringComparison.OrdinalIgnoreCase);
            Assert.DoesNotContain("Loop", rtf);
            Assert.Equal(2, rtf.Split(new[] { @"\pngblip" }, StringSplitOptions.None).Length - 1);
            // Only named in the description of the chosen task, never as an element of its own.
            Assert.DoesNotContain(@"\b\fs26 Archive", rtf);
        }

        [Fact]
        public void PdfOfTheWholeProjectHasATitlePageAndAPagePerDiagram()
        {
            string path = Path.Combine(this.folder, "orders.pdf");
            generator(DocumentationGenerationType.Pdf, path).generate(this.project, null, this.images, true);

            using (var document = PdfReader.Open(path, PdfDocumentOpenMode.Import))
            {
                Assert.Equal(3, document.PageCount);
            }
            if (File.Exists("/usr/bin/pdftotext"))
            {
                System.Diagnostics.Process process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftotext", string.Format("\"{0}\" -", path)) { UseShellExecute = false, RedirectStandardOutput = true });
                string text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                foreach (string name in new[] { "Orders", "Sales", "Shipping", "Check order", "Archive", "Label parcel", "Sequence flow" })
                {
                    Assert.Contains(name, text);
                }
            }
        }

        [Fact]
        public void HtmlIndexLinksOnePagePerDiagramWithItsPicture()
        {
            string site = Path.Combine(this.folder, "site");
            generator(DocumentationGenerationType.Html, site).generate(this.project, firstTasksOnly(), this.images, false);

            string index = File.ReadAllText(Path.Combine(site, "index.html"));
            Assert.Contains("<a href=\"diagram1.html\">Sales</a>", index);
            Assert.Contains("<a href=\"diagram2.html\">Shipping</a>", index);
            string page = File.ReadAllText(Path.Combine(site, "diagram2.html"));
            Assert.Contains("<img src=\"diagram2.png\"", page);
            Assert.Contains("<h2>Pack goods</h2>", page);
            Assert.DoesNotContain("<h2>Label parcel</h2>", page);
            Assert.True(File.Exists(Path.Combine(site, "diagram2.png")));
        }

        [Fact]
        public void WizardReturnsTheCheckedElementsAndFlagsTheChange()
        {
            using (FrmDocumentation wizard = new FrmDocumentation())
            {
                wizard.Project = this.project;
                wizard.DiagramCollection = this.project.Diagrams;
                wizard.SelectedDiagrams = new List<string> { this.project.Diagrams[1].Id.Id.ToString() };
                wizard.FileName = Path.Combine(this.folder, "orders.doc");
                wizard.Show();

                TreeView tree = (TreeView)wizard.Controls.Find("documentationTree", true)[0];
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
