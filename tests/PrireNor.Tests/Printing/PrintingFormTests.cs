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
        private static Project preferred(string orientation, int autoFit)
        {
            Project project = new Project();
            project.ProjectPreferences.Margins = new PrireNor.PM.BusinessEntities.Margins { Top = 50, Left = 60, Right = 70, Bottom = 80 };
            project.ProjectPreferences.Size = "Letter";
            project.ProjectPreferences.Orientation = orientation;
            project.ProjectPreferences.Header = "Left|Title|[Page #]|";
            project.ProjectPreferences.Footer = "[Date Printed]||";
            project.ProjectPreferences.AutoFitToPagesWidth = autoFit;
            project.ProjectPreferences.ScaleFactor = 1f;
            return project;
        }

        [Fact]
        public void WideImageIsFittedToPageWidthBetweenHeaderAndFooterInsideMargins()
        {
            using (Bitmap image = new Bitmap(3000, 300))
            using (PrintingForm form = new PrintingForm(image, "Process", preferred("Portrait", 1)))
            {
                Page page = Assert.Single(form.PrintingSystem.Pages);
                Assert.Equal(new Size(850, 1100), page.Size);
                Assert.Equal(page.ContentBounds.Width, page.ImageBounds.Width, 1);
                Assert.Equal(new RectangleF(0, 0, 3000, 300), page.ImageSource);
                Assert.True(form.PrintingSystem.Document.ScaleFactor < 1f);
                Assert.Equal(new Point(60, 50), page.HeaderBounds.Location);
                Assert.True(page.HeaderBounds.Height > 0 && page.HeaderBounds.Bottom == page.ContentBounds.Top);
                Assert.Equal(page.Size.Height - 80, page.FooterBounds.Bottom);
                Assert.Equal(page.Size.Width - 60 - 70, page.FooterBounds.Width);
            }
        }

        [Fact]
        public void LandscapeSwapsPageSizeAndImageAtScaleSpansPages()
        {
            // 2000 px at 96 dpi is 2083 hundredths of an inch: three columns of 970 on landscape Letter.
            using (Bitmap image = new Bitmap(2000, 200))
            {
                image.SetResolution(96, 96);
                using (PrintingForm form = new PrintingForm(image, "Process", preferred("Landscape", 0)))
                {
                    Assert.Equal(3, form.PrintingSystem.Pages.Count);
                    Assert.Equal(new Size(1100, 850), form.PrintingSystem.Pages[0].Size);
                    Assert.Equal(1100 - 60 - 70, form.PrintingSystem.Pages[2].ContentBounds.Width);
                    Assert.Equal(2083.33f - 2 * 970, form.PrintingSystem.Pages[2].ImageBounds.Width, 1);
                }
            }
        }

        [Fact]
        public void FormStartsFromProjectPreferences()
        {
            Project project = preferred("Landscape", 0);
            project.ProjectPreferences.Size = "A4";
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
                Assert.False(system.Watermark.IsInRange(1));
                Assert.True(system.Watermark.IsInRange(3));
            }
        }
    }
}
