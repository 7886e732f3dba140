// Stand-in for Microsoft Visio reached through its automation (Microsoft.Office.Interop.Visio): a small replacement written from this program's calls.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Visio
{
    /// <summary>
    /// The open documents of Visio.
    /// </summary>
    public class Documents
    {
        #region Fields

        private const string BuiltInStencilPrefix = "Microsoft.Office.Interop.Visio.Stencils.";

        private readonly List<Document> open = new List<Document>();

        #endregion

        #region Methods

        /// <summary>
        /// Creates a new drawing with one empty page. The template is not read: every drawing
        /// starts blank.
        /// </summary>
        public Document Add(string templateName)
        {
            Document document = new Document(this, false);
            document.Pages.Add();
            this.open.Add(document);
            return document;
        }

        /// <summary>
        /// Opens a drawing saved by <see cref="Document.SaveAs"/>.
        /// </summary>
        public Document Open(string fileName)
        {
            return OpenEx(fileName, 0);
        }

        /// <summary>
        /// Opens a drawing or a stencil with <see cref="VisOpenSaveArgs"/> flags. A bare file name
        /// that is not found on disk is looked up among the stencils Visio ships.
        /// </summary>
        public Document OpenEx(string fileName, short flags)
        {
            XDocument xml;
            if (File.Exists(fileName))
            {
                xml = XDocument.Load(fileName);
            }
            else
            {
                Assembly assembly = typeof(Documents).Assembly;
                string resource = assembly.GetManifestResourceNames().FirstOrDefault(name =>
                    string.Equals(name, BuiltInStencilPrefix + Path.GetFileName(fileName), StringComparison.OrdinalIgnoreCase));
                if (resource == null)
                {
                    throw new FileNotFoundException("Visio cannot find the file.", fileName);
                }
                using (Stream stream = assembly.GetManifestResourceStream(resource))
                {
                    xml = XDocument.Load(stream);
                }
            }
            Document document = new Document(this, (flags & (short)VisOpenSaveArgs.visOpenRO) != 0);
            document.Read(xml.Root);
            this.open.Add(document);
            return document;
        }

        internal void Remove(Document document)
        {
            this.open.Remove(document);
        }

        internal void CloseAll()
        {
            this.open.Clear();
        }

        #endregion
    }

    /// <summary>
    /// A drawing (its pages) or a stencil (its masters). Saved as a plain XML file.
    /// </summary>
    public class Document
    {
        #region Fields

        private readonly Documents owner;
        private readonly bool readOnly;
        private readonly Pages pages;
        private readonly Masters masters = new Masters();

        #endregion

        #region Constructors

        internal Document(Documents owner, bool readOnly)
        {
            this.owner = owner;
            this.readOnly = readOnly;
            this.pages = new Pages(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the pages of a drawing.
        /// </summary>
        public Pages Pages
        {
            get { return this.pages; }
        }

        /// <summary>
        /// Gets the masters: those of a stencil, or those a drawing's shapes were dropped from.
        /// </summary>
        public Masters Masters
        {
            get { return this.masters; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the document to the file: masters, then each page with its size, shapes
        /// (master, text, cells) and connections.
        /// </summary>
        public void SaveAs(string fileName)
        {
            if (this.readOnly)
            {
                throw new InvalidOperationException("The document is read-only.");
            }
            XElement root = new XElement("VisioDocument",
                new XElement("Masters", this.masters.Select(m => new XElement("Master",
                    new XAttribute("Name", m.Name), new XAttribute("Width", m.Width), new XAttribute("Height", m.Height)))),
                new XElement("Pages", this.pages.Select(writePage)));
            new XDocument(root).Save(fileName);
        }

        /// <summary>
        /// Closes the document without saving.
        /// </summary>
        public void Close()
        {
            this.owner.Remove(this);
        }

        internal void Read(XElement root)
        {
            foreach (XElement master in root.Elements("Masters").Elements("Master"))
            {
                this.masters.Add(new Master((string)master.Attribute("Name"), (double?)master.Attribute("Width") ?? 1, (double?)master.Attribute("Height") ?? 1));
            }
            foreach (XElement pageElement in root.Elements("Pages").Elements("Page"))
            {
                Page page = this.pages.Add();
                page.Name = (string)pageElement.Attribute("Name");
                readCells(pageElement.Element("PageSheet"), page.PageSheet);
                Dictionary<int, Shape> shapes = new Dictionary<int, Shape>();
                foreach (XElement shapeElement in pageElement.Elements("Shapes").Elements("Shape"))
                {
                    string masterName = (string)shapeElement.Attribute("Master");
                    Shape shape = page.AddShape((int)shapeElement.Attribute("ID"), masterName != null ? this.masters.Find(masterName) : null);
                    shape.Text = (string)shapeElement.Attribute("Text") ?? string.Empty;
                    readCells(shapeElement, shape);
                    shapes[shape.ID] = shape;
                }
                foreach (XElement connect in pageElement.Elements("Connects").Elements("Connect"))
                {
                    Shape from = shapes[(int)connect.Attribute("FromSheet")];
                    Shape to = shapes[(int)connect.Attribute("ToSheet")];
                    page.AddConnect(new Connect(from.Cells((string)connect.Attribute("FromCell")), to));
                }
            }
        }

        private static XElement writePage(Page page)
        {
            return new XElement("Page", new XAttribute("Name", page.Name ?? string.Empty),
                new XElement("PageSheet", writeCells(page.PageSheet)),
                new XElement("Shapes", page.Shapes.Select(shape => new XElement("Shape",
                    new XAttribute("ID", shape.ID),
                    shape.Master != null ? new XAttribute("Master", shape.Master.Name) : null,
                    new XAttribute("Text", shape.Text ?? string.Empty),
                    writeCells(shape)))),
                new XElement("Connects", page.AllConnects.Select(connect => new XElement("Connect",
                    new XAttribute("FromSheet", connect.FromSheet.ID),
                    new XAttribute("FromCell", connect.FromCell.Name),
                    new XAttribute("ToSheet", connect.ToSheet.ID)))));
        }

        private static IEnumerable<XElement> writeCells(Shape shape)
        {
            return shape.AllCells.Select(cell => new XElement("Cell", new XAttribute("N", cell.Name),
                new XAttribute("V", cell.ResultIU.ToString("R", CultureInfo.InvariantCulture))));
        }

        private static void readCells(XElement element, Shape shape)
        {
            if (element != null)
            {
                foreach (XElement cell in element.Elements("Cell"))
                {
                    shape.Cells((string)cell.Attribute("N")).ResultIU = double.Parse((string)cell.Attribute("V"), CultureInfo.InvariantCulture);
                }
            }
        }

        #endregion
    }
}
