/*
 * Builds a small static web site in the export folder. write numbers the diagrams from 1 and has
 * writeDiagram save each one's page and PNG pictures. It adds a link per diagram to the index text
 * and saves index.html last. begin writes the shared page head with the embedded style, and encode
 * turns every piece of project text into HTML text. The folder, the page names and the picture
 * names are the only state the pages share. Each page links back to index.html, and index.html
 * links to every page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;

using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.Interfaces;

namespace PrireNor.PM.Documentation.Generation
{
    /// <summary>
    /// Writes the documentation as a small web site in the export folder: index.html links one
    /// page per diagram, which shows the diagram's picture (a PNG file beside it) and its elements.
    /// </summary>
    public class HtmlDocumentationGenerator : DocumentationGenerator
    {
        #region Constants

        /// <summary>
        /// Embedded in each page's style element by begin, so the site needs no separate stylesheet
        /// file; the type class is used for the element type line.
        /// </summary>
        private const string Style =
            "body{font-family:Arial,sans-serif;margin:2em;color:#222}" +
            "h1,h2{color:#2b4c7e}img{max-width:100%;border:1px solid #ccc}" +
            "table{border-collapse:collapse;margin:.3em 0 1em 1.5em}td{border:1px solid #ddd;padding:2px 8px}" +
            ".type{font-style:italic;color:#666}";

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the generator.
        /// </summary>
        /// <param name="owner">The window holding the project.</param>
        public HtmlDocumentationGenerator(IProjectManager owner)
            : base(owner)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the site in the folder <see cref="DocumentationGenerator.ExportPath"/>.
        /// </summary>
        protected override void write(Project project, List<DocumentedDiagram> diagrams)
        {
            // Every page and picture is written into this folder, so it must exist before writing
            // starts; the call does nothing if the folder already exists.
            Directory.CreateDirectory(this.ExportPath);

            StringBuilder index = new StringBuilder();
            begin(index, project.Name);
            index.AppendFormat("<h1>{0}</h1>\n<ul>\n", encode(project.Name));
            for (int i = 0; i < diagrams.Count; i++)
            {
                // Diagram numbers start at 1: the third diagram (i = 2) gets diagram3.html, and
                // writeDiagram names its pictures diagram3.png, diagram3_1.png and so on.
                string page = string.Format("diagram{0}.html", i + 1);
                index.AppendFormat("<li><a href=\"{0}\">{1}</a></li>\n", page, encode(diagrams[i].Title));
                writeDiagram(project, diagrams[i], i + 1, page);
            }
            index.Append("</ul>\n</body>\n</html>\n");
            // The index is saved only after every diagram page has been written, so an exception
            // in writeDiagram leaves no index.html.
            File.WriteAllText(Path.Combine(this.ExportPath, "index.html"), index.ToString(), Encoding.UTF8);
        }

        #endregion

        #region Private methods

        private void writeDiagram(Project project, DocumentedDiagram diagram, int number, string page)
        {
            StringBuilder html = new StringBuilder();
            begin(html, diagram.Title);
            html.AppendFormat("<p><a href=\"index.html\">{0}</a></p>\n<h1>{1}</h1>\n", encode(project.Name), encode(diagram.Title));
            // The diagram picture is saved as diagramN.png; picture adds no img tag when the image
            // is null.
            picture(html, diagram.Image, string.Format("diagram{0}.png", number), diagram.Title);

            // Counts only the elements that have a picture, so names stay gapless: if elements 1
            // and 3 of diagram 2 have images, they become diagram2_1.png and diagram2_2.png.
            int pictures = 0;
            foreach (DocumentedElement element in diagram.Elements)
            {
                html.AppendFormat("<h2>{0}</h2>\n<p class=\"type\">{1}</p>\n", encode(element.Title), encode(element.TypeName));
                if (!string.IsNullOrEmpty(element.Description))
                {
                    html.AppendFormat("<p>{0}</p>\n", encode(element.Description));
                }
                if (element.Properties.Count > 0)
                {
                    html.Append("<table>\n");
                    foreach (string[] property in element.Properties)
                    {
                        // Each property is a name at index 0 and a value at index 1, both encoded.
                        html.AppendFormat("<tr><td><b>{0}</b></td><td>{1}</td></tr>\n", encode(property[0]), encode(property[1]));
                    }
                    html.Append("</table>\n");
                }
                if (element.Image != null)
                {
                    pictures++;
                    picture(html, element.Image, string.Format("diagram{0}_{1}.png", number, pictures), element.Title);
                }
            }
            html.Append("</body>\n</html>\n");
            File.WriteAllText(Path.Combine(this.ExportPath, page), html.ToString(), Encoding.UTF8);
        }

        private void picture(StringBuilder html, Image image, string fileName, string title)
        {
            if (image != null)
            {
                // The file is saved before the img tag is added, so a failed save adds no tag.
                image.Save(Path.Combine(this.ExportPath, fileName), ImageFormat.Png);
                // The src needs no encoding because the name is built from digits only; the alt
                // text comes from the user and is encoded.
                html.AppendFormat("<p><img src=\"{0}\" alt=\"{1}\"></p>\n", fileName, encode(title));
            }
        }

        private static void begin(StringBuilder html, string title)
        {
            html.Append("<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\">\n");
            html.AppendFormat("<title>{0}</title>\n<style>{1}</style>\n</head>\n<body>\n", encode(title), Style);
        }

        private static string encode(string text)
        {
            // Null becomes an empty string. WebUtility.HtmlEncode escapes the markup characters
            // and quotes, so the result fits in element text and in quoted attribute values.
            return WebUtility.HtmlEncode(text ?? string.Empty);
        }

        #endregion
    }
}
