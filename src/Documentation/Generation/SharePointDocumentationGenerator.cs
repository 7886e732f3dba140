using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.Interfaces;

namespace PrireNor.PM.Documentation.Generation
{
    /// <summary>
    /// Publishes the HTML documentation to a SharePoint document library: the pages and pictures are
    /// written to a temporary folder, then each is sent by HTTP PUT to
    /// <c>&lt;Server&gt;/&lt;DocLibrary&gt;/&lt;file&gt;</c> with the user's credentials (HTTP Basic).
    /// </summary>
    public class SharePointDocumentationGenerator : HtmlDocumentationGenerator
    {
        #region Constructors

        /// <summary>
        /// Creates the generator; its export path is a new temporary folder, removed after the upload.
        /// </summary>
        /// <param name="owner">The window holding the project.</param>
        public SharePointDocumentationGenerator(IProjectManager owner)
            : base(owner)
        {
            this.ExportPath = Path.Combine(Path.GetTempPath(), "PrireNorSharePoint" + Guid.NewGuid().ToString("N"));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the site and uploads its files, the index last.
        /// </summary>
        protected override void write(Project project, List<DocumentedDiagram> diagrams)
        {
            Uri library = getLibraryUri();
            try
            {
                base.write(project, diagrams);
                IEnumerable<string> files = Directory.GetFiles(this.ExportPath)
                    .OrderBy(file => Path.GetFileName(file) == "index.html")
                    .ThenBy(file => file, StringComparer.Ordinal);
                foreach (string file in files)
                {
                    upload(library, file);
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

        private Uri getLibraryUri()
        {
            Uri server = WebPublishing.GetServerUri(this.Server);
            string[] segments = (this.DocLibrary ?? string.Empty).Split(new char[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
            if (segments.Length == 0)
            {
                throw new InvalidOperationException("No SharePoint document library is set.");
            }
            return new Uri(server, string.Join("/", segments.Select(segment => Uri.EscapeDataString(segment.Trim()))) + "/");
        }

        private void upload(Uri library, string file)
        {
            string name = Path.GetFileName(file);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(library, Uri.EscapeDataString(name)));
            request.Method = "PUT";
            request.ContentType = name.EndsWith(".html", StringComparison.OrdinalIgnoreCase) ? "text/html; charset=utf-8" : "image/png";
            request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(this.User + ":" + this.Password));
            using (HttpWebResponse response = WebPublishing.Send(request, File.ReadAllBytes(file)))
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw WebPublishing.WrongCredentials(library, this.User);
                }
                WebPublishing.CheckStatus(response);
            }
        }

        #endregion
    }
}
