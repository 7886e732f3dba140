using System;
using System.Drawing;

namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// Font and alignment of an element's text. A new instance holds the default formatting.
    /// </summary>
    [Serializable]
    public class Formatting : ICloneable
    {
        #region Fields

        private string fontName = "Arial";
        private float sizeFont = 8f;
        private Color colorFont = Color.Black;
        private bool bold;
        private bool italic;
        private bool underline;
        private bool strikeout;
        private StringAlignment alignment = StringAlignment.Center;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the default formatting.
        /// </summary>
        public Formatting()
        {
        }

        /// <summary>
        /// Creates a copy of source.
        /// </summary>
        public Formatting(Formatting source)
        {
            this.fontName = source.fontName;
            this.sizeFont = source.sizeFont;
            this.colorFont = source.colorFont;
            this.bold = source.bold;
            this.italic = source.italic;
            this.underline = source.underline;
            this.strikeout = source.strikeout;
            this.alignment = source.alignment;
        }

        #endregion

        #region Properties

        /// <summary>Gets or sets the font family name.</summary>
        public string FontName
        {
            get { return this.fontName; }
            set { this.fontName = value; }
        }

        /// <summary>Gets or sets the font size in points.</summary>
        public float SizeFont
        {
            get { return this.sizeFont; }
            set { this.sizeFont = value; }
        }

        /// <summary>Gets or sets the text colour.</summary>
        public Color ColorFont
        {
            get { return this.colorFont; }
            set { this.colorFont = value; }
        }

        /// <summary>Gets or sets bold text.</summary>
        public bool Bold
        {
            get { return this.bold; }
            set { this.bold = value; }
        }

        /// <summary>Gets or sets italic text.</summary>
        public bool Italic
        {
            get { return this.italic; }
            set { this.italic = value; }
        }

        /// <summary>Gets or sets underlined text.</summary>
        public bool Underline
        {
            get { return this.underline; }
            set { this.underline = value; }
        }

        /// <summary>Gets or sets struck-out text.</summary>
        public bool Strikeout
        {
            get { return this.strikeout; }
            set { this.strikeout = value; }
        }

        /// <summary>Gets or sets the horizontal alignment.</summary>
        public StringAlignment Alignment
        {
            get { return this.alignment; }
            set { this.alignment = value; }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Returns a copy.
        /// </summary>
        public object Clone()
        {
            return new Formatting(this);
        }

        #endregion
    }
}
