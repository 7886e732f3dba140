/*
 * Checks that print settings changed in the preview dialog are stored in the project's preferences
 * and come back when the preview is opened again. The test drives the modeler through ModelerHost.
 * The callback set in host.Answer receives the PrintingForm that the preview button opens. It
 * edits that form's private controls, found by reflection, and cancels. The test then reads the
 * project preferences and opens the preview a second time to inspect the rebuilt PrintingSystem.
 */
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessLogic;
using PrireNor.PM.UI.Controls.Printing;
using Xunit;

namespace PrireNor.Tests.Printing
{
    [Collection("Preferences")]
    public class PrintPreviewTests
    {
        /// <summary>
        /// Reads a private instance field of PrintingForm by name and casts it to T. If the name
        /// does not match, GetField returns null and the GetValue call throws.
        /// </summary>
        private static T control<T>(Form form, string name)
        {
            return (T)typeof(PrintingForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void SettingsChangedInThePreviewAreStoredInTheProjectAndShownAtTheNextPreview()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                PrintTests.AddTask(host);
                host.Answer = form =>
                {
                    control<ComboBox>(form, "comboOrientation").SelectedItem = "Landscape";
                    control<NumericUpDown>(form, "numTop").Value = 30;
                    // Index 1 is the middle of the header cells, which is why the stored header
                    // below has empty cells on both sides.
                    control<TextBox[]>(form, "headerCells")[1].Text = "Orders";
                    control<TextBox>(form, "textWatermark").Text = "DRAFT";
                    // The dialog is cancelled, yet the assertions that follow expect the edits to
                    // be in the preferences already.
                    return DialogResult.Cancel;
                };

                host.Click("btnPrintPreviewStart");

                ProjectPreferences preferences = host.Get<ElementManager>("elementManager").Project.ProjectPreferences;
                Assert.Equal("Landscape", preferences.Orientation);
                Assert.Equal(30, preferences.Margins.Top);
                // Header cells are stored joined by '|' with a trailing '|': empty, "Orders",
                // empty gives "|Orders||".
                Assert.Equal("|Orders||", preferences.Header);
                Assert.Equal("DRAFT", preferences.Watermark.Text);

                // Captures the PrintingSystem of the second preview, so the test can check that it
                // was built from the stored preferences.
                PrintingSystem reopened = null;
                host.Answer = form =>
                {
                    reopened = ((PrintingForm)form).PrintingSystem;
                    return DialogResult.Cancel;
                };
                host.Click("btnPrintPreviewStart");

                Assert.True(reopened.PageSettings.Landscape);
                Assert.Equal(30, reopened.PageSettings.Margins.Top);
                Assert.Equal("Orders", reopened.Links[0].PageHeaderFooter.Header.Content[1]);
                Assert.Equal("DRAFT", reopened.Watermark.Text);
            }
        }
    }
}
