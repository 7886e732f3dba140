/*
 * Draws the PDF with a moving cursor. write first runs prepareFonts once per process, then creates
 * the document and fonts. It starts a title page and a fresh page for each diagram, then saves to
 * ExportPath. The fields document, graphics and y hold the current page and the vertical position
 * in points. They are shared by newPage, text and picture: ensureRoom calls newPage whenever the
 * next block would pass bottom. newPage disposes the previous page's graphics and resets y to the
 * top margin.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.Interfaces;

namespace PrireNor.PM.Documentation.Generation
{
    /// <summary>
    /// Writes the documentation as a PDF file with PDFsharp: a title, then one or more A4 pages per
    /// diagram with its picture and its elements.
    /// </summary>
    public class PdfDocumentationGenerator : DocumentationGenerator
    {
        #region Constants

        /// <summary>
        /// On Windows this family is read from the system fonts. LinuxFontResolver ignores the
        /// family name and picks a face from bold and italic alone.
        /// </summary>
        private const string FontFamily = "Arial";
        /// <summary>
        /// Margin in points on every side. For A4 (about 595 × 842 points) the text width is about
        /// 495 and bottom is about 792.
        /// </summary>
        private const double Margin = 50;

        #endregion

        #region Instance Variables

        /// <summary>
        /// Both static fields are shared by all instances, so global font setup happens once per
        /// process under the lock.
        /// </summary>
        private static readonly object fontLock = new object();
        private static bool fontsReady;

        private PdfDocument document;
        private XGraphics graphics;
        /// <summary>
        /// Top of the next thing to draw, in points from the top of the current page.
        /// </summary>
        private double y;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the generator.
        /// </summary>
        /// <param name="owner">The window holding the project.</param>
        public PdfDocumentationGenerator(IProjectManager owner)
            : base(owner)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the PDF file at <see cref="DocumentationGenerator.ExportPath"/>.
        /// </summary>
        protected override void write(Project project, List<DocumentedDiagram> diagrams)
        {
            // Must run before the first XFont is created, because PDFsharp's font settings are
            // global.
            prepareFonts();

            XFont titleFont = new XFont(FontFamily, 22, XFontStyleEx.Bold);
            XFont headingFont = new XFont(FontFamily, 16, XFontStyleEx.Bold);
            XFont elementFont = new XFont(FontFamily, 12, XFontStyleEx.Bold);
            XFont typeFont = new XFont(FontFamily, 9, XFontStyleEx.Italic);
            XFont textFont = new XFont(FontFamily, 10, XFontStyleEx.Regular);
            XFont labelFont = new XFont(FontFamily, 9, XFontStyleEx.Bold);
            XFont valueFont = new XFont(FontFamily, 9, XFontStyleEx.Regular);

            // Created before newPage, which adds its pages to this document.
            this.document = new PdfDocument();
            try
            {
                this.document.Info.Title = project.Name ?? string.Empty;
                newPage();
                text(project.Name, titleFont, 0);
                // The d format gives the short date of the current culture.
                text(string.Format("Process documentation, {0:d}", DateTime.Now), textFont, 0);

                foreach (DocumentedDiagram diagram in diagrams)
                {
                    newPage();
                    text(diagram.Title, headingFont, 0);
                    this.y += 6;
                    picture(diagram.Image);
                    foreach (DocumentedElement element in diagram.Elements)
                    {
                        // Keeps at least 60 points free, so an element title is not left alone at
                        // the page foot; longer text still breaks across pages inside text.
                        ensureRoom(60);
                        this.y += 8;
                        text(element.Title, elementFont, 0);
                        text(element.TypeName, typeFont, 0);
                        if (!string.IsNullOrEmpty(element.Description))
                        {
                            text(element.Description, textFont, 0);
                        }
                        foreach (string[] property in element.Properties)
                        {
                            // An indent of 18 moves property lines right and narrows their wrap
                            // width by the same 18 points.
                            text(property[0] + ": " + property[1], valueFont, 18);
                        }
                        picture(element.Image);
                    }
                }

                // The last page's graphics is closed and the field cleared before saving, so the
                // finally block does not dispose it twice; on an exception, finally disposes it
                // instead.
                this.graphics.Dispose();
                this.graphics = null;
                this.document.Save(this.ExportPath);
            }
            finally
            {
                if (this.graphics != null)
                {
                    this.graphics.Dispose();
                }
                this.document.Dispose();
                this.document = null;
            }
        }

        #endregion

        #region Private methods

        private static void prepareFonts()
        {
            lock (fontLock)
            {
                // Setup is skipped when a resolver was already set elsewhere; fontsReady is set
                // either way, so the check is made only once.
                if (!fontsReady && GlobalFontSettings.FontResolver == null)
                {
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    {
                        GlobalFontSettings.UseWindowsFontsUnderWindows = true;
                    }
                    else
                    {
                        GlobalFontSettings.FontResolver = new LinuxFontResolver();
                    }
                }
                fontsReady = true;
            }
        }

        private void newPage()
        {
            if (this.graphics != null)
            {
                this.graphics.Dispose();
            }
            // Every page, including the first, is A4 and drawing restarts at the top margin.
            PdfPage page = this.document.AddPage();
            page.Size = PageSize.A4;
            this.graphics = XGraphics.FromPdfPage(page);
            this.y = Margin;
        }

        private double bottom
        {
            get { return this.graphics.PageSize.Height - Margin; }
        }

        private double textWidth
        {
            get { return this.graphics.PageSize.Width - 2 * Margin; }
        }

        /// <summary>
        /// Example: at y = 760, a 40-point request gives 800 &gt; 792, so a new page starts at y =
        /// 50.
        /// </summary>
        private void ensureRoom(double height)
        {
            if (this.y + height > this.bottom)
            {
                newPage();
            }
        }

        private void text(string value, XFont font, double indent)
        {
            // Two points of spacing are added to the font height. Each wrapped line checks for
            // room on its own, so long text flows onto following pages.
            double lineHeight = font.GetHeight() + 2;
            foreach (string line in wrap(value ?? string.Empty, font, this.textWidth - indent))
            {
                ensureRoom(lineHeight);
                this.graphics.DrawString(line, font, XBrushes.Black, new XRect(Margin + indent, this.y, this.textWidth - indent, lineHeight), XStringFormats.TopLeft);
                this.y += lineHeight;
            }
        }

        /// <summary>
        /// Removes carriage returns and splits on line breaks, then fills each line greedily with
        /// space-separated words while the measured width fits. Example: if "aa bb" fits but "aa bb
        /// cc" does not, the result is "aa bb" and "cc". Empty paragraphs give empty lines, so
        /// blank lines keep their space.
        /// </summary>
        private List<string> wrap(string value, XFont font, double width)
        {
            List<string> lines = new List<string>();
            foreach (string paragraph in value.Replace("\r", string.Empty).Split('\n'))
            {
                string line = string.Empty;
                foreach (string word in paragraph.Split(' '))
                {
                    string candidate = line.Length == 0 ? word : line + " " + word;
                    // A word is always taken on an empty line, even if it is wider than the limit,
                    // so a very long word makes one overlong line instead of looping.
                    if (line.Length > 0 && this.graphics.MeasureString(candidate, font).Width > width)
                    {
                        lines.Add(line);
                        line = word;
                    }
                    else
                    {
                        line = candidate;
                    }
                }
                lines.Add(line);
            }
            return lines;
        }

        private void picture(Image image)
        {
            if (image == null)
            {
                return;
            }
            using (MemoryStream stream = new MemoryStream())
            {
                // The GDI+ image is converted to PNG in memory so PDFsharp can read it from the
                // rewound stream.
                image.Save(stream, ImageFormat.Png);
                stream.Position = 0;
                using (XImage picture = XImage.FromStream(stream))
                {
                    // 96 dpi pixels as points, shrunk to the text width and to a page.
                    double width = image.Width * 72.0 / 96.0;
                    double height = image.Height * 72.0 / 96.0;
                    // The scale never exceeds 1, so pictures are only shrunk. The height limit is
                    // the page minus both margins, so a picture always fits on a fresh page.
                    // Example: 1200 × 800 px gives 900 × 600 pt; 495 / 900 = 0.55 is smaller than
                    // 742 / 600, so the picture is drawn at 495 × 330.
                    double scale = Math.Min(1.0, Math.Min(this.textWidth / width, (this.bottom - Margin) / height));
                    width *= scale;
                    height *= scale;
                    ensureRoom(height);
                    // Centred horizontally within the text width.
                    this.graphics.DrawImage(picture, Margin + (this.textWidth - width) / 2, this.y, width, height);
                    // Leaves 10 points of space below the picture.
                    this.y += height + 10;
                }
            }
        }

        #endregion
    }
}
