/*
 * Builds an RTF document in memory from a project and its documented diagrams, then writes it to
 * the export path. write sets the font table and the A4 page, adds the project title and date,
 * then for each diagram a page-breaking title and its picture, followed by each element's title,
 * type, optional description, properties and picture. paragraph and picture each append one
 * self-contained group, and every piece of text passes through escape first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.Interfaces;

namespace PrireNor.PM.Documentation.Generation
{
    /// <summary>
    /// Writes the documentation as a Word document: an RTF body (which Word and LibreOffice open
    /// whatever its extension) with the pictures inline as PNG.
    /// </summary>
    public class WordDocumentationGenerator : DocumentationGenerator
    {
        #region Constants

        // A4 with 2 cm margins, in twips.
        private const int PageWidth = 11906;
        private const int PageHeight = 16838;
        private const int Margin = 1134;
        private const int TextWidth = PageWidth - 2 * Margin;
        /// <summary>
        /// Worked: TextWidth = 11906 - 2268 = 9638 twips; TextHeight = 16838 - 2268 - 1500 = 13070
        /// twips.
        /// </summary>
        private const int TextHeight = PageHeight - 2 * Margin - 1500;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the generator.
        /// </summary>
        /// <param name="owner">The window holding the project.</param>
        public WordDocumentationGenerator(IProjectManager owner)
            : base(owner)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the RTF document at <see cref="DocumentationGenerator.ExportPath"/>.
        /// </summary>
        protected override void write(Project project, List<DocumentedDiagram> diagrams)
        {
            StringBuilder rtf = new StringBuilder();
            rtf.Append(@"{\rtf1\ansi\ansicpg1252\deff0\uc1{\fonttbl{\f0\fswiss\fcharset0 Arial;}}");
            rtf.AppendFormat(@"\paperw{0}\paperh{1}\margl{2}\margr{2}\margt{2}\margb{2}\f0\fs22", PageWidth, PageHeight, Margin);
            rtf.AppendLine();
            paragraph(rtf, @"\sa240\b\fs40", project.Name);
            paragraph(rtf, @"\sa240\fs22", string.Format("Process documentation, {0:d}", DateTime.Now));

            foreach (DocumentedDiagram diagram in diagrams)
            {
                // \pagebb starts each diagram on a new page.
                paragraph(rtf, @"\pagebb\sa200\b\fs32", diagram.Title);
                picture(rtf, diagram.Image);
                foreach (DocumentedElement element in diagram.Elements)
                {
                    // \keepn keeps the title and the type line on the same page as the paragraph
                    // that follows them.
                    paragraph(rtf, @"\keepn\sb200\sa40\b\fs26", element.Title);
                    paragraph(rtf, @"\keepn\sa60\i\fs20", element.TypeName);
                    if (!string.IsNullOrEmpty(element.Description))
                    {
                        paragraph(rtf, @"\sa80\fs22", element.Description);
                    }
                    foreach (string[] property in element.Properties)
                    {
                        // Each property array must hold at least two entries: it is shown as an
                        // indented line with a bold "name:" followed by the value.
                        rtf.Append(@"{\pard\li360\sa40\fs20{\b ");
                        rtf.Append(escape(property[0]));
                        rtf.Append(@":} ");
                        rtf.Append(escape(property[1]));
                        rtf.AppendLine(@"\par}");
                    }
                    picture(rtf, element.Image);
                }
            }
            rtf.AppendLine("}");

            File.WriteAllText(this.ExportPath, rtf.ToString(), Encoding.ASCII);
        }

        #endregion

        #region Private methods

        private static void paragraph(StringBuilder rtf, string format, string text)
        {
            rtf.Append(@"{\pard");
            rtf.Append(format);
            rtf.Append(' ');
            rtf.Append(escape(text));
            rtf.AppendLine(@"\par}");
        }

        private static void picture(StringBuilder rtf, Image image)
        {
            // A diagram or element without an image adds nothing to the document.
            if (image == null)
            {
                return;
            }
            byte[] png;
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                png = stream.ToArray();
            }

            // Shown at 96 dpi (15 twips a pixel), shrunk to the text area.
            double scale = Math.Min(1.0, Math.Min((double)TextWidth / (image.Width * 15), (double)TextHeight / (image.Height * 15)));
            // Worked: a 1000×800 px image gives 15000×12000 twips; scale = min(1, 0.6425, 1.089) =
            // 0.6425, so it is drawn at 9638×7710. The cap of 1.0 means small images are never
            // enlarged.
            int width = (int)(image.Width * 15 * scale);
            int height = (int)(image.Height * 15 * scale);

            // picw/pich carry the pixel size and picwgoal/pichgoal the displayed size in twips.
            // The doubled braces are literal braces in AppendFormat.
            rtf.AppendFormat(@"{{\pard\qc\sa200{{\pict\pngblip\picw{0}\pich{1}\picwgoal{2}\pichgoal{3}", image.Width, image.Height, width, height);
            rtf.AppendLine();
            // The PNG bytes are written as hex, with a line break after every 64 bytes; RTF
            // readers skip line breaks inside picture data.
            for (int i = 0; i < png.Length; i++)
            {
                rtf.Append(png[i].ToString("x2"));
                if (i % 64 == 63)
                {
                    rtf.AppendLine();
                }
            }
            rtf.AppendLine(@"}\par}");
        }

        private static string escape(string text)
        {
            StringBuilder result = new StringBuilder();
            foreach (char c in text ?? string.Empty)
            {
                // Backslash and braces are RTF syntax, so they are escaped with a backslash.
                if (c == '\\' || c == '{' || c == '}')
                {
                    result.Append('\\').Append(c);
                }
                else if (c == '\n')
                {
                    // \n becomes a line break within the paragraph, and \r is dropped, so CRLF
                    // gives one break.
                    result.Append(@"\line ");
                }
                else if (c == '\r')
                {
                }
                else if (c > 127)
                {
                    result.Append(@"\u").Append((int)(short)c).Append('?');
                }
                else
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }

        #endregion
    }
}
