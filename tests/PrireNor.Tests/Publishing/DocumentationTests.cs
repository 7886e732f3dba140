/*
 * Runs the ribbon's Word and PDF documentation jobs on a TwoDiagrams project. Its Wizard callback
 * sets up each DocumentationWizard before OK, and its FilePath answers file dialogs. The checks
 * read the written files: the Word output is RTF with an embedded PNG and only the first diagram's
 * task. The quick run reuses the last choice without a wizard but writes to a newly chosen file.
 * The whole-project PDF has three pages, and a path in a missing folder produces a message that
 * names it.
 */
using System.IO;
using PdfSharp.Pdf.IO;
using PrireNor.PM.UI.Controls.Property.Wizards;
using Xunit;

namespace PrireNor.Tests.Publishing
{
    /// <summary>
    /// Word and PDF documentation from the ribbon on a project of two diagrams: through the
    /// wizard, of the whole project, and the quick re-run with the last settings.
    /// </summary>
    [Collection("Preferences")]
    public class DocumentationTests
    {
        // The wizard with Diagram 2 left out.
        private static void firstDiagramOnly(DocumentationWizard wizard)
        {
            // Unchecks the second node of the tree; FileName comes from the wizard's Tag, so the
            // test must set Tag before calling this.
            TwoDiagrams.Tree(wizard).Nodes[1].Checked = false;
            ((FrmDocumentation)wizard).FileName = wizard.Tag as string;
        }

        [Fact]
        public void WordWizardWritesTheChosenDiagramWithItsPicture()
        {
            using (TwoDiagrams project = TwoDiagrams.Start())
            {
                string file = Path.Combine(project.Folder, "orders.doc");
                project.Wizard = wizard => { wizard.Tag = file; firstDiagramOnly(wizard); };

                project.Host.Click("btnExportWord");

                string rtf = File.ReadAllText(file);
                Assert.StartsWith(@"{\rtf1", rtf);
                Assert.Contains("Check order", rtf);
                // \pngblip marks a PNG picture embedded in RTF, which shows the diagram's picture
                // was written.
                Assert.Contains(@"\pngblip", rtf);
                Assert.DoesNotContain("Ship goods", rtf);
                // The chosen path is kept in the project's preferences as WordPath.
                Assert.Equal(file, project.Project.ProjectPreferences.WordPath);
            }
        }

        [Fact]
        public void QuickWordDocumentationRepeatsTheLastChoice()
        {
            using (TwoDiagrams project = TwoDiagrams.Start())
            {
                string file = Path.Combine(project.Folder, "orders.doc");
                project.Wizard = wizard => { wizard.Tag = file; firstDiagramOnly(wizard); };
                project.Host.Click("btnExportWord");
                File.Delete(file);
                // If the wizard opens now the test fails, which shows the quick run skips it.
                project.Wizard = wizard => Assert.True(false, "The quick run opened the wizard.");
                // The save dialog offers the last file; another name is chosen in it.
                string other = Path.Combine(project.Folder, "orders-again.doc");
                project.FilePath = other;

                project.Host.Click("btnQuickDocWord");

                // The first file was deleted above, so its absence shows the quick run wrote only
                // to the name given in the save dialog.
                Assert.False(File.Exists(file));
                string rtf = File.ReadAllText(other);
                Assert.Contains("Check order", rtf);
                Assert.DoesNotContain("Ship goods", rtf);
            }
        }

        [Fact]
        public void WholeProjectPdfHasATitlePageAndBothDiagrams()
        {
            using (TwoDiagrams project = TwoDiagrams.Start())
            {
                project.FilePath = Path.Combine(project.Folder, "orders.pdf");

                project.Host.Click("btnAllDocPdf");

                using (var document = PdfReader.Open(project.FilePath, PdfDocumentOpenMode.Import))
                {
                    // Three pages: a title page plus one page for each of the two diagrams.
                    Assert.Equal(3, document.PageCount);
                }
            }
        }

        [Fact]
        public void AnUnwritableDocumentIsReportedToTheUser()
        {
            using (TwoDiagrams project = TwoDiagrams.Start())
            {
                project.Wizard = wizard => ((FrmDocumentation)wizard).FileName = Path.Combine(project.Folder, "missing", "orders.pdf");

                project.Host.Click("btnExportPDF");

                // Messages collects message-box texts in TwoDiagrams' answer, so the error must
                // mention the missing folder.
                Assert.Contains(project.Messages, text => text.Contains("missing"));
            }
        }
    }
}
