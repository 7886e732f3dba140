// Stand-in for Microsoft Visio reached through its automation (Microsoft.Office.Interop.Visio): a small replacement written from this program's calls.

using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Visio
{
    /// <summary>
    /// The pages of a drawing, numbered from 1.
    /// </summary>
    public class Pages : IEnumerable<Page>
    {
        #region Fields

        private readonly Document document;
        private readonly List<Page> pages = new List<Page>();

        #endregion

        #region Constructors

        internal Pages(Document document)
        {
            this.document = document;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the number of pages.
        /// </summary>
        public int Count
        {
            get { return this.pages.Count; }
        }

        /// <summary>
        /// Gets the page at a 1-based index.
        /// </summary>
        public Page this[int index]
        {
            get { return this.pages[index - 1]; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds an empty letter-size page named "Page-n".
        /// </summary>
        public Page Add()
        {
            Page page = new Page(this.document);
            page.Name = "Page-" + (this.pages.Count + 1);
            this.pages.Add(page);
            return page;
        }

        /// <summary>
        /// Enumerates the pages in order.
        /// </summary>
        public IEnumerator<Page> GetEnumerator()
        {
            return this.pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }

    /// <summary>
    /// A page of a drawing: its shapes, the connections between them and its page sheet.
    /// </summary>
    public class Page
    {
        #region Fields

        private readonly Document document;
        private readonly Shapes shapes = new Shapes();
        private readonly List<Connect> connects = new List<Connect>();
        private readonly Shape pageSheet;
        private int nextId = 1;

        #endregion

        #region Constructors

        internal Page(Document document)
        {
            this.document = document;
            this.pageSheet = new Shape(this, 0, null);
            this.pageSheet.Cells("PageWidth").ResultIU = 8.5;
            this.pageSheet.Cells("PageHeight").ResultIU = 11;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the page name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the shapes of the page.
        /// </summary>
        public Shapes Shapes
        {
            get { return this.shapes; }
        }

        /// <summary>
        /// Gets the sheet holding the page's cells (PageWidth, PageHeight, in inches).
        /// </summary>
        public Shape PageSheet
        {
            get { return this.pageSheet; }
        }

        internal IEnumerable<Connect> AllConnects
        {
            get { return this.connects; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Drops a copy of the master with its centre (pin) at x, y (inches from the bottom left)
        /// and the master's size; the master joins the drawing's own masters.
        /// </summary>
        public Shape Drop(Master master, double xPos, double yPos)
        {
            Master local = this.document.Masters.Find(master.Name);
            if (local == null)
            {
                local = new Master(master.Name, master.Width, master.Height);
                this.document.Masters.Add(local);
            }
            Shape shape = AddShape(this.nextId, local);
            shape.Cells("PinX").ResultIU = xPos;
            shape.Cells("PinY").ResultIU = yPos;
            shape.Cells("Width").ResultIU = master.Width;
            shape.Cells("Height").ResultIU = master.Height;
            return shape;
        }

        internal Shape AddShape(int id, Master master)
        {
            Shape shape = new Shape(this, id, master);
            this.nextId = System.Math.Max(this.nextId, id + 1);
            this.shapes.Add(shape);
            return shape;
        }

        internal void AddConnect(Connect connect)
        {
            this.connects.RemoveAll(c => c.FromCell == connect.FromCell);
            this.connects.Add(connect);
        }

        internal Connects ConnectsFrom(Shape shape)
        {
            return new Connects(this.connects.Where(c => c.FromSheet == shape).ToList());
        }

        #endregion
    }

    /// <summary>
    /// The shapes of a page.
    /// </summary>
    public class Shapes : IEnumerable<Shape>
    {
        private readonly List<Shape> shapes = new List<Shape>();

        /// <summary>
        /// Gets the number of shapes.
        /// </summary>
        public int Count
        {
            get { return this.shapes.Count; }
        }

        internal void Add(Shape shape)
        {
            this.shapes.Add(shape);
        }

        /// <summary>
        /// Enumerates the shapes in the order they were dropped.
        /// </summary>
        public IEnumerator<Shape> GetEnumerator()
        {
            return this.shapes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
