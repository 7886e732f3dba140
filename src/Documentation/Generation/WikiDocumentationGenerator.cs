/*
 * Publishes to a wiki in two phases. First, write saves each diagram's page text as title.wiki and
 * its pictures as PNG files in a temporary folder. It also collects the unique page titles and
 * picture names. Then it logs in, gets one edit token, uploads every picture and edits every page.
 * The cookies field carries the login session through every call, so login must come before the
 * token request and all uploads and edits. call posts a form or a multipart body and turns API
 * errors into exceptions. escape and cleanTitle keep user text from becoming markup or invalid
 * titles.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.Interfaces;

namespace PrireNor.PM.Documentation.Generation
{
    /// <summary>
    /// Publishes the documentation to a MediaWiki wiki: one page per diagram, titled by the diagram,
    /// showing its picture and its elements with their properties in wiki markup. The pages and
    /// pictures are written to a temporary folder, then sent through the wiki's action API
    /// (<c>&lt;Server&gt;/api.php</c>) after logging in with the user's credentials.
    /// </summary>
    public class WikiDocumentationGenerator : DocumentationGenerator
    {
        #region Constants

        /// <summary>
        /// Characters that cleanTitle replaces with a hyphen in page titles and in picture names
        /// built from element titles.
        /// </summary>
        private const string InvalidTitleCharacters = "#<>[]|{}/\\:";

        #endregion

        #region Instance Variables

        /// <summary>
        /// Created anew in each write and given to every request, so the session cookies set during
        /// login are sent with later calls.
        /// </summary>
        private CookieContainer cookies;
        private Uri api;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the generator; its export path is a new temporary folder, removed after the upload.
        /// </summary>
        /// <param name="owner">The window holding the project.</param>
        public WikiDocumentationGenerator(IProjectManager owner)
            : base(owner)
        {
            // The folder name is unique per instance: "N" formats the GUID as 32 hex digits
            // without hyphens.
            this.ExportPath = Path.Combine(Path.GetTempPath(), "PrireNorWiki" + Guid.NewGuid().ToString("N"));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the pages and pictures, logs in and uploads the pictures, then the pages.
        /// </summary>
        protected override void write(Project project, List<DocumentedDiagram> diagrams)
        {
            Uri server = WebPublishing.GetServerUri(this.Server);
            this.api = server.AbsolutePath.EndsWith(".php/", StringComparison.OrdinalIgnoreCase) ? new Uri(server.GetLeftPart(UriPartial.Path).TrimEnd('/')) : new Uri(server, "api.php");
            this.cookies = new CookieContainer();
            try
            {
                Directory.CreateDirectory(this.ExportPath);
                List<string> pages = new List<string>();
                List<string> pictures = new List<string>();
                // Case-insensitive, so diagrams titled "Order" and "order" become pages "Order"
                // and "order (2)".
                HashSet<string> titles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (DocumentedDiagram diagram in diagrams)
                {
                    string title = uniqueTitle(diagram.Title, titles);
                    pages.Add(title);
                    // writePage also saves the diagram's pictures and appends their names to
                    // pictures, so both lists are complete before any network call.
                    File.WriteAllText(Path.Combine(this.ExportPath, title + ".wiki"), writePage(project, diagram, title, pictures), Encoding.UTF8);
                }

                login();
                // One CSRF token is taken after login and reused for every upload and edit.
                string token = call(parameters("action", "query", "meta", "tokens"), null).SelectSingleNode("query/tokens/@csrftoken").Value;
                foreach (string picture in pictures)
                {
                    // ignorewarnings lets warnings, such as a file of that name already existing,
                    // not stop the upload.
                    NameValueCollection upload = parameters("action", "upload", "filename", picture, "ignorewarnings", "1", "token", token);
                    check(call(upload, File.ReadAllBytes(Path.Combine(this.ExportPath, picture))), "upload");
                }
                // Pages are edited after all pictures are uploaded, so their File links point to
                // files already on the wiki.
                foreach (string title in pages)
                {
                    string text = File.ReadAllText(Path.Combine(this.ExportPath, title + ".wiki"), Encoding.UTF8);
                    check(call(parameters("action", "edit", "title", title, "text", text, "token", token), null), "edit");
                }
            }
            finally
            {
                if (Directory.Exists(this.ExportPath))
                {
                    Directory.Delete(this.ExportPath, true);
                }
            }
        }

        #endregion

        #region Private methods

        private string writePage(Project project, DocumentedDiagram diagram, string title, List<string> pictures)
        {
            StringBuilder text = new StringBuilder();
            text.AppendFormat("Diagram of the project ''{0}''.\n\n", escape(project.Name));
            // The diagram picture is named after the page title, which uniqueTitle has already
            // made unique.
            picture(text, diagram.Image, title + ".png", pictures);
            foreach (DocumentedElement element in diagram.Elements)
            {
                text.AppendFormat("== {0} ==\n''{1}''\n\n", escape(element.Title), escape(element.TypeName));
                if (!string.IsNullOrEmpty(element.Description))
                {
                    text.AppendFormat("{0}\n\n", escape(element.Description));
                }
                if (element.Properties.Count > 0)
                {
                    // Table syntax: each property adds a row with "|-", a header cell with the
                    // name and a data cell with the value.
                    text.Append("{| class=\"wikitable\"\n");
                    foreach (string[] property in element.Properties)
                    {
                        text.AppendFormat("|-\n! {0}\n| {1}\n", escape(property[0]), escape(property[1]));
                    }
                    text.Append("|}\n\n");
                }
                if (element.Image != null)
                {
                    // For example, element "Check stock" on page "Order" gives "Order - Check
                    // stock.png"; picture makes repeated names unique.
                    picture(text, element.Image, string.Format("{0} - {1}.png", title, cleanTitle(element.Title)), pictures);
                }
            }
            return text.ToString();
        }

        private void picture(StringBuilder text, Image image, string fileName, List<string> pictures)
        {
            if (image == null)
            {
                return;
            }
            string name = fileName;
            // Appends a number before ".png" until the name is new: a second "A.png" becomes "A
            // (2).png", then "A (3).png". The list spans the whole write, so names are unique
            // across all pages; the check is case-sensitive.
            for (int i = 2; pictures.Contains(name); i++)
            {
                name = string.Format("{0} ({1}).png", fileName.Substring(0, fileName.Length - 4), i);
            }
            // The picture is saved before its name is recorded, so listed names always have a
            // file.
            image.Save(Path.Combine(this.ExportPath, name), ImageFormat.Png);
            pictures.Add(name);
            text.AppendFormat("[[File:{0}]]\n\n", name);
        }

        private void login()
        {
            // Logging in takes two calls: the first gets a login token, the second sends it with
            // the user name and password. The cookies carry the session between them.
            string loginToken = call(parameters("action", "query", "meta", "tokens", "type", "login"), null).SelectSingleNode("query/tokens/@logintoken").Value;
            XmlNode result = call(parameters("action", "login", "lgname", this.User ?? string.Empty, "lgpassword", this.Password ?? string.Empty, "lgtoken", loginToken), null).SelectSingleNode("login/@result");
            // A missing result or any value other than "Success" is reported as wrong credentials.
            if (result == null || result.Value != "Success")
            {
                throw WebPublishing.WrongCredentials(this.api, this.User);
            }
        }

        private static void check(XmlElement answer, string action)
        {
            // Every accepted action has a result attribute of "Success" on the element named after
            // the action, such as upload or edit.
            XmlNode result = answer.SelectSingleNode(action + "/@result");
            if (result == null || result.Value != "Success")
            {
                throw new InvalidOperationException(string.Format("The wiki did not accept the {0} ({1}).", action, result != null ? result.Value : answer.OuterXml));
            }
        }

        /// <summary>
        /// Posts to the API (multipart when a file is sent) and returns the root of its XML answer;
        /// an API error is thrown.
        /// </summary>
        private XmlElement call(NameValueCollection fields, byte[] file)
        {
            // Sets the format on the caller's collection, so every answer is XML for XmlDocument
            // to read.
            fields["format"] = "xml";
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(this.api);
            request.Method = "POST";
            request.CookieContainer = this.cookies;
            byte[] body;
            if (file == null)
            {
                request.ContentType = "application/x-www-form-urlencoded";
                StringBuilder form = new StringBuilder();
                foreach (string key in fields.AllKeys)
                {
                    // Values are percent-encoded and keys are not, for example title=Order%20flow;
                    // the keys here are fixed ASCII names.
                    form.AppendFormat("{0}{1}={2}", form.Length > 0 ? "&" : string.Empty, key, Uri.EscapeDataString(fields[key]));
                }
                body = Encoding.UTF8.GetBytes(form.ToString());
            }
            else
            {
                // A random boundary keeps the separator from appearing inside the PNG bytes.
                string boundary = "----PrireNor" + Guid.NewGuid().ToString("N");
                request.ContentType = "multipart/form-data; boundary=" + boundary;
                using (MemoryStream stream = new MemoryStream())
                {
                    foreach (string key in fields.AllKeys)
                    {
                        // In multipart form, field values are written as raw UTF-8 text without
                        // percent-encoding.
                        writeText(stream, string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n", boundary, key, fields[key]));
                    }
                    // The file part always carries the name picture.png; the name used on the wiki
                    // comes from the filename field.
                    writeText(stream, string.Format("--{0}\r\nContent-Disposition: form-data; name=\"file\"; filename=\"picture.png\"\r\nContent-Type: image/png\r\n\r\n", boundary));
                    stream.Write(file, 0, file.Length);
                    writeText(stream, string.Format("\r\n--{0}--\r\n", boundary));
                    body = stream.ToArray();
                }
            }

            XmlDocument answer = new XmlDocument();
            // Send also returns error answers; CheckStatus throws on any status of 300 or more
            // before the body is parsed.
            using (HttpWebResponse response = WebPublishing.Send(request, body))
            {
                WebPublishing.CheckStatus(response);
                using (Stream stream = response.GetResponseStream())
                {
                    answer.Load(stream);
                }
            }
            // An error element under the root becomes an exception even when the HTTP status was
            // OK; its info attribute is preferred as the message.
            XmlNode error = answer.DocumentElement.SelectSingleNode("error");
            if (error != null)
            {
                throw new InvalidOperationException(string.Format("The wiki refused the request: {0}", error.Attributes["info"] != null ? error.Attributes["info"].Value : error.OuterXml));
            }
            return answer.DocumentElement;
        }

        private static void writeText(Stream stream, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Takes alternating names and values. A later duplicate name replaces the earlier value,
        /// and an odd count fails at pairs[i + 1].
        /// </summary>
        private static NameValueCollection parameters(params string[] pairs)
        {
            NameValueCollection result = new NameValueCollection();
            for (int i = 0; i < pairs.Length; i += 2)
            {
                result[pairs[i]] = pairs[i + 1];
            }
            return result;
        }

        /// <summary>
        /// HashSet.Add returns false for a title already used, so "Order" is tried, then "Order
        /// (2)", "Order (3)" until one is new.
        /// </summary>
        private static string uniqueTitle(string text, HashSet<string> titles)
        {
            string title = cleanTitle(text);
            string result = title;
            for (int i = 2; !titles.Add(result); i++)
            {
                result = string.Format("{0} ({1})", title, i);
            }
            return result;
        }

        /// <summary>
        /// Replaces forbidden and control characters with a hyphen and trims the result; for
        /// example, "A/B" becomes "A-B". An empty or null result becomes "Diagram".
        /// </summary>
        private static string cleanTitle(string text)
        {
            StringBuilder result = new StringBuilder();
            foreach (char c in text ?? string.Empty)
            {
                result.Append(InvalidTitleCharacters.IndexOf(c) >= 0 || char.IsControl(c) ? '-' : c);
            }
            string title = result.ToString().Trim();
            return title.Length > 0 ? title : "Diagram";
        }

        /// <summary>
        /// Makes text show as written: markup characters become entities, line breaks &lt;br /&gt;.
        /// </summary>
        private static string escape(string text)
        {
            StringBuilder result = new StringBuilder();
            // Windows line breaks are reduced to a single newline first, so each one gives exactly
            // one break tag.
            foreach (char c in (text ?? string.Empty).Replace("\r\n", "\n"))
            {
                if (c == '\n')
                {
                    // A break tag keeps a multi-line value inside a single heading, paragraph or
                    // table cell.
                    result.Append("<br />");
                }
                else if ("&<>[]{}|'=~_".IndexOf(c) >= 0 || (result.Length == 0 && "*#:;- ".IndexOf(c) >= 0))
                {
                    // Markup characters are always written as numeric entities. List and indent
                    // characters and the space are encoded only at the very start of the text, for
                    // example "-x" becomes "&#45;x".
                    result.AppendFormat("&#{0};", (int)c);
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
