// Stand-in for Microsoft Visio reached through its automation (Microsoft.Office.Interop.Visio): a small replacement written from this program's calls.

using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Visio
{
    /// <summary>
    /// A shape on a page (or a page sheet): its master, text and cells.
    /// </summary>
    public class Shape
    {
        #region Fields

        private readonly Page page;
        private readonly int id;
        private readonly Master master;
        private readonly Dictionary<string, Cell> cells = new Dictionary<string, Cell>();
        private string text = string.Empty;

        #endregion

        #region Constructors

        internal Shape(Page page, int id, Master master)
        {
            this.page = page;
            this.id = id;
            this.master = master;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the id, unique in the page.
        /// </summary>
        public int ID
        {
            get { return this.id; }
        }

        /// <summary>
        /// Gets the master the shape was dropped from; null for a shape drawn without one.
        /// </summary>
        public Master Master
        {
            get { return this.master; }
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public string Text
        {
            get { return this.text; }
            set { this.text = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets the connections that start on this shape (a connector glued to other shapes).
        /// </summary>
        public Connects Connects
        {
            get { return this.page.ConnectsFrom(this); }
        }

        internal IEnumerable<Cell> AllCells
        {
            get { return this.cells.Values; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a cell by name (PinX, PinY, Width, Height, BeginX, EndX, PageWidth, ...); a cell
        /// never set reads 0.
        /// </summary>
        public Cell Cells(string localeSpecificCellName)
        {
            Cell cell;
            if (!this.cells.TryGetValue(localeSpecificCellName, out cell))
            {
                cell = new Cell(this, localeSpecificCellName);
                this.cells[localeSpecificCellName] = cell;
            }
            return cell;
        }

        internal Page ContainingPage
        {
            get { return this.page; }
        }

        #endregion
    }

    /// <summary>
    /// A cell of a shape, holding a value in internal units (inches).
    /// </summary>
    public class Cell
    {
        #region Fields

        private readonly Shape shape;
        private readonly string name;

        #endregion

        #region Constructors

        internal Cell(Shape shape, string name)
        {
            this.shape = shape;
            this.name = name;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the cell name.
        /// </summary>
        public string Name
        {
            get { return this.name; }
        }

        /// <summary>
        /// Gets or sets the value in internal units.
        /// </summary>
        public double ResultIU { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Glues a connector end (BeginX or EndX) to another shape: the connection is recorded on
        /// the page, replacing the end's former one, and the end moves to the shape's pin.
        /// </summary>
        public void GlueTo(Cell cellObject)
        {
            if (this.name != "BeginX" && this.name != "EndX")
            {
                throw new ArgumentException("Only the BeginX and EndX cells of a connector can be glued.");
            }
            Shape target = cellObject.shape;
            string prefix = this.name.Substring(0, this.name.Length - 1);
            this.shape.Cells(prefix + "X").ResultIU = target.Cells("PinX").ResultIU;
            this.shape.Cells(prefix + "Y").ResultIU = target.Cells("PinY").ResultIU;
            this.shape.ContainingPage.AddConnect(new Connect(this, target));
        }

        internal Shape Shape
        {
            get { return this.shape; }
        }

        #endregion
    }

    /// <summary>
    /// A glue from a connector's cell to a shape.
    /// </summary>
    public class Connect
    {
        #region Fields

        private readonly Cell fromCell;
        private readonly Shape toSheet;

        #endregion

        #region Constructors

        internal Connect(Cell fromCell, Shape toSheet)
        {
            this.fromCell = fromCell;
            this.toSheet = toSheet;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the glued shape (the connector).
        /// </summary>
        public Shape FromSheet
        {
            get { return this.fromCell.Shape; }
        }

        /// <summary>
        /// Gets the glued cell of the connector (BeginX or EndX).
        /// </summary>
        public Cell FromCell
        {
            get { return this.fromCell; }
        }

        /// <summary>
        /// Gets the shape glued to.
        /// </summary>
        public Shape ToSheet
        {
            get { return this.toSheet; }
        }

        #endregion
    }

    /// <summary>
    /// A list of connections.
    /// </summary>
    public class Connects : IEnumerable<Connect>
    {
        private readonly List<Connect> connects;

        internal Connects(List<Connect> connects)
        {
            this.connects = connects;
        }

        /// <summary>
        /// Gets the number of connections.
        /// </summary>
        public int Count
        {
            get { return this.connects.Count; }
        }

        /// <summary>
        /// Enumerates the connections.
        /// </summary>
        public IEnumerator<Connect> GetEnumerator()
        {
            return this.connects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
