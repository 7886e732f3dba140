// Stand-in for the Crainiate.ERM4 diagram component: a small replacement written from this program's calls.
using System;
using System.Drawing;

namespace Crainiate.ERM4
{
    /// <summary>
    /// Text of an element: font parts, alignment and colour. A text change raises <see cref="LabelInvalid"/>;
    /// every change redraws the owner.
    /// </summary>
    [Serializable]
    public class TextLabel
    {
        #region Fields
        private string text = string.Empty;
        private bool visible = true;
        private string fontName = "Arial";
        private float fontSize = 8.25f;
        private bool bold;
        private bool italic;
        private bool strikeout;
        private bool underline;
        private Color color = Color.Black;
        private StringAlignment alignment = StringAlignment.Center;
        private StringAlignment lineAlignment = StringAlignment.Center;
        private PointF offset;
        private SizeF size;
        [NonSerialized] private Font font;
        [NonSerialized] private Element owner;
        #endregion

        #region Constructors
        /// <summary>Creates an empty label.</summary>
        public TextLabel()
        {
        }

        /// <summary>Creates a label with a text.</summary>
        public TextLabel(string text)
        {
            this.text = text;
        }

        /// <summary>Copies a prototype (without its handlers).</summary>
        public TextLabel(TextLabel prototype)
        {
            text = prototype.text;
            visible = prototype.visible;
            fontName = prototype.fontName;
            fontSize = prototype.fontSize;
            bold = prototype.bold;
            italic = prototype.italic;
            strikeout = prototype.strikeout;
            underline = prototype.underline;
            color = prototype.color;
            alignment = prototype.alignment;
            lineAlignment = prototype.lineAlignment;
            offset = prototype.offset;
            size = prototype.size;
        }
        #endregion

        /// <summary>Raised whenever the text changes.</summary>
        [field: NonSerialized]
        public event EventHandler LabelInvalid;

        #region Properties
        /// <summary>The text.</summary>
        public string Text
        {
            get { return text; }
            set { text = value; OnLabelInvalid(); }
        }

        /// <summary>Whether the label is drawn.</summary>
        public bool Visible
        {
            get { return visible; }
            set { visible = value; RedrawOwner(); }
        }

        /// <summary>Font family name; an unknown family throws ArgumentException.</summary>
        public string FontName
        {
            get { return fontName; }
            set
            {
                using (new FontFamily(value))
                {
                }
                fontName = value;
                ResetFont();
            }
        }

        /// <summary>Font size in points.</summary>
        public float FontSize
        {
            get { return fontSize; }
            set { fontSize = value > 0 ? value : fontSize; ResetFont(); }
        }

        /// <summary>Bold text.</summary>
        public bool Bold
        {
            get { return bold; }
            set { bold = value; ResetFont(); }
        }

        /// <summary>Italic text.</summary>
        public bool Italic
        {
            get { return italic; }
            set { italic = value; ResetFont(); }
        }

        /// <summary>Struck-out text.</summary>
        public bool Strikeout
        {
            get { return strikeout; }
            set { strikeout = value; ResetFont(); }
        }

        /// <summary>Underlined text.</summary>
        public bool Underline
        {
            get { return underline; }
            set { underline = value; ResetFont(); }
        }

        /// <summary>The font built from name, size and styles.</summary>
        public Font Font
        {
            get
            {
                if (font == null)
                {
                    FontStyle style = FontStyle.Regular;
                    if (bold) style |= FontStyle.Bold;
                    if (italic) style |= FontStyle.Italic;
                    if (strikeout) style |= FontStyle.Strikeout;
                    if (underline) style |= FontStyle.Underline;
                    font = new Font(fontName, fontSize, style);
                }
                return font;
            }
        }

        /// <summary>Text colour.</summary>
        public Color Color
        {
            get { return color; }
            set { color = value; RedrawOwner(); }
        }

        /// <summary>Horizontal alignment in the layout box.</summary>
        public StringAlignment Alignment
        {
            get { return alignment; }
            set { alignment = value; RedrawOwner(); }
        }

        /// <summary>Vertical alignment in the layout box.</summary>
        public StringAlignment LineAlignment
        {
            get { return lineAlignment; }
            set { lineAlignment = value; RedrawOwner(); }
        }

        /// <summary>Offset of the label from its owner.</summary>
        public PointF Offset
        {
            get { return offset; }
        }

        /// <summary>Size of the label box.</summary>
        public SizeF Size
        {
            set { size = value; RedrawOwner(); }
        }

        /// <summary>The element whose label this is.</summary>
        internal Element Owner
        {
            get { return owner; }
            set { owner = value; }
        }
        #endregion

        #region Methods
        /// <summary>Draws the text in a layout box with the label's alignment.</summary>
        public void Render(Graphics graphics, RectangleF layout, IRender render)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            using (StringFormat format = new StringFormat())
            using (SolidBrush brush = new SolidBrush(color))
            {
                format.Alignment = alignment;
                format.LineAlignment = lineAlignment;
                format.Trimming = StringTrimming.Word;
                graphics.DrawString(text, Font, brush, layout, format);
            }
        }

        private void ResetFont()
        {
            if (font != null)
            {
                font.Dispose();
                font = null;
            }
            RedrawOwner();
        }

        private void OnLabelInvalid()
        {
            if (LabelInvalid != null)
            {
                LabelInvalid(this, EventArgs.Empty);
            }
            RedrawOwner();
        }

        private void RedrawOwner()
        {
            if (owner != null)
            {
                owner.Invalidate();
            }
        }
        #endregion
    }

    /// <summary>A picture drawn inside a solid element, scaled to its size.</summary>
    [Serializable]
    public class Image
    {
        private readonly System.Drawing.Image bitmap;

        /// <summary>Wraps a picture.</summary>
        public Image(System.Drawing.Image bitmap)
        {
            this.bitmap = bitmap;
        }

        /// <summary>The picture.</summary>
        internal System.Drawing.Image Bitmap
        {
            get { return bitmap; }
        }
    }
}
