/*
 * Checks that a PrintingForm built from a bitmap, a title and a project sets up its DevExpress
 * PrintingSystem from the project's preferences. The checked settings are margins, paper size,
 * orientation, page colour, scale factor, header and footer cells, footer font and every watermark
 * setting. The form is built and read directly, without the modeler host.
 */
using System.Drawing;
using System.Linq;
using System.Drawing.Printing;

using DevExpress.XtraPrinting;

using PrireNor.PM.BusinessEntities;
using PrireNor.PM.UI.Controls.Printing;

using Xunit;

namespace PrireNor.Tests.Printing
{
    public class PrintingFormTests
    {
        [Fact]
        public void FormStartsFromProjectPreferences()
        {
            Project project = new Project();
            // Top 50, Left 60, Right 70 and Bottom 80 map to System.Drawing.Printing.Margins(left,
            // right, top, bottom), which is (60, 70, 50, 80) in the assertion below.
            project.ProjectPreferences.Margins = new PrireNor.PM.BusinessEntities.Margins { Top = 50, Left = 60, Right = 70, Bottom = 80 };
            project.ProjectPreferences.Size = "A4";
            project.ProjectPreferences.Orientation = "Landscape";
            // The cells are separated by '|' and the last part is dropped. Here that leaves Left,
            // Title and [Page #].
            project.ProjectPreferences.Header = "Left|Title|[Page #]|";
            // By the same rule, "[Date Printed]||" gives two footer cells, the second of them
            // empty.
            project.ProjectPreferences.Footer = "[Date Printed]||";
            // Colours are stored as the decimal text of their ARGB integer and compared back as
            // ARGB values.
            project.ProjectPreferences.PageColor = Color.Azure.ToArgb().ToString();
            project.ProjectPreferences.ScaleFactor = 0.5f;
            project.ProjectPreferences.FontFooter = new Font("Arial", 14f, FontStyle.Italic);
            project.ProjectPreferences.Watermark = new PrireNor.PM.BusinessEntities.Watermark
            {
                Text = "Draft",
                ForeColor = Color.Blue.ToArgb().ToString(),
                TextDirection = "Vertical",
                ImageViewMode = "Zoom",
                ImageAlign = "TopLeft",
                PageRange = "2-3",
                TextTransparency = 120
            };
            using (Bitmap image = new Bitmap(100, 100))
            using (PrintingForm form = new PrintingForm(image, "Process", project))
            {
                PrintingSystem system = form.PrintingSystem;
                Assert.Equal(new System.Drawing.Printing.Margins(60, 70, 50, 80), system.PageSettings.Margins);
                Assert.Equal(PaperKind.A4, system.PageSettings.PaperKind);
                Assert.True(system.PageSettings.Landscape);
                Assert.Equal(Color.Azure.ToArgb(), system.Graph.PageBackColor.ToArgb());
                Assert.Equal(0.5f, system.Document.ScaleFactor);
                PageHeaderFooter headerFooter = system.Links[0].PageHeaderFooter;
                Assert.Equal(new[] { "Left", "Title", "[Page #]" }, headerFooter.Header.Content.Cast<string>());
                Assert.Equal(new[] { "[Date Printed]", "" }, headerFooter.Footer.Content.Cast<string>());
                Assert.Equal(14f, headerFooter.Footer.Font.Size);
                Assert.Equal("Draft", system.Watermark.Text);
                Assert.Equal(Color.Blue.ToArgb(), system.Watermark.ForeColor.ToArgb());
                Assert.Equal(DirectionMode.Vertical, system.Watermark.TextDirection);
                Assert.Equal(ImageViewMode.Zoom, system.Watermark.ImageViewMode);
                Assert.Equal(ContentAlignment.TopLeft, system.Watermark.ImageAlign);
                Assert.Equal(120, system.Watermark.TextTransparency);
                // With PageRange "2-3", page 1 falls outside the watermark's range and page 3
                // falls inside it.
                Assert.False(system.Watermark.IsInRange(1));
                Assert.True(system.Watermark.IsInRange(3));
            }
        }
    }
}
