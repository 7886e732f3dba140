using System;
using System.Drawing;

namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// Position, size, colours, font and expanded state of a graphical element. Location, Size,
    /// Right and Bottom are views of X, Y, Width and Height; ExpandedSize is a view of
    /// ExpandedWidth and ExpandedHeight.
    /// </summary>
    [Serializable]
    public class GraphicalProperties
    {
        #region Fields

        private float x;
        private float y;
        private float width;
        private float height;
        private Color borderColor = Color.Black;
        private Color backgroundColor = Color.White;
        private Formatting formatting = new Formatting();
        private bool expanded;
        private float expandedWidth;
        private float expandedHeight;

        #endregion

        #region Geometry

        /// <summary>Gets or sets the left edge.</summary>
        public float X
        {
            get { return this.x; }
            set { this.x = value; }
        }

        /// <summary>Gets or sets the top edge.</summary>
        public float Y
        {
            get { return this.y; }
            set { this.y = value; }
        }

        /// <summary>Gets or sets the width.</summary>
        public float Width
        {
            get { return this.width; }
            set { this.width = value; }
        }

        /// <summary>Gets or sets the height.</summary>
        public float Height
        {
            get { return this.height; }
            set { this.height = value; }
        }

        /// <summary>Gets or sets X and Y together.</summary>
        public PointF Location
        {
            get { return new PointF(this.x, this.y); }
            set
            {
                this.x = value.X;
                this.y = value.Y;
            }
        }

        /// <summary>Gets or sets Width and Height together.</summary>
        public SizeF Size
        {
            get { return new SizeF(this.width, this.height); }
            set
            {
                this.width = value.Width;
                this.height = value.Height;
            }
        }

        /// <summary>Gets X + Width.</summary>
        public float Right
        {
            get { return this.x + this.width; }
        }

        /// <summary>Gets Y + Height.</summary>
        public float Bottom
        {
            get { return this.y + this.height; }
        }

        #endregion

        #region Expanded state

        /// <summary>Gets or sets whether a sub-process shows its contents.</summary>
        public bool Expanded
        {
            get { return this.expanded; }
            set { this.expanded = value; }
        }

        /// <summary>Gets or sets the width when expanded.</summary>
        public float ExpandedWidth
        {
            get { return this.expandedWidth; }
            set { this.expandedWidth = value; }
        }

        /// <summary>Gets or sets the height when expanded.</summary>
        public float ExpandedHeight
        {
            get { return this.expandedHeight; }
            set { this.expandedHeight = value; }
        }

        /// <summary>Gets or sets ExpandedWidth and ExpandedHeight together.</summary>
        public SizeF ExpandedSize
        {
            get { return new SizeF(this.expandedWidth, this.expandedHeight); }
            set
            {
                this.expandedWidth = value.Width;
                this.expandedHeight = value.Height;
            }
        }

        #endregion

        #region Appearance

        /// <summary>Gets or sets the border colour.</summary>
        public Color BorderColor
        {
            get { return this.borderColor; }
            set { this.borderColor = value; }
        }

        /// <summary>Gets or sets the fill colour.</summary>
        public Color BackgroundColor
        {
            get { return this.backgroundColor; }
            set { this.backgroundColor = value; }
        }

        /// <summary>Gets or sets the text formatting; never null after construction.</summary>
        public Formatting Formatting
        {
            get { return this.formatting; }
            set { this.formatting = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies every value of source into this instance; the formatting is copied, not shared.
        /// </summary>
        public void CopyValues(GraphicalProperties source)
        {
            this.x = source.x;
            this.y = source.y;
            this.width = source.width;
            this.height = source.height;
            this.borderColor = source.borderColor;
            this.backgroundColor = source.backgroundColor;
            this.formatting = source.formatting != null ? new Formatting(source.formatting) : null;
            this.expanded = source.expanded;
            this.expandedWidth = source.expandedWidth;
            this.expandedHeight = source.expandedHeight;
        }

        #endregion
    }
}
