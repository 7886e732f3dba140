// Stand-in for the DevExpress XtraPrinting printing system: a small replacement written from this program's calls.
using System;
using System.Drawing;

namespace DevExpress.XtraPrinting
{
    /// <summary>How a watermark image fills the page.</summary>
    public enum ImageViewMode
    {
        /// <summary>Natural size, aligned and clipped to the page.</summary>
        Clip,
        /// <summary>Stretched over the page.</summary>
        Stretch,
        /// <summary>As large as the page allows, keeping its proportions.</summary>
        Zoom
    }

    /// <summary>Direction of the watermark text.</summary>
    public enum DirectionMode
    {
        /// <summary>Left to right.</summary>
        Horizontal,
        /// <summary>Bottom left to top right.</summary>
        ForwardDiagonal,
        /// <summary>Top left to bottom right.</summary>
        BackwardDiagonal,
        /// <summary>Bottom to top.</summary>
        Vertical
    }

    /// <summary>
    /// Text and image drawn over or behind the pages of a range.
    /// </summary>
    public class Watermark
    {
        #region Constructors

        /// <summary>Creates an empty watermark (no text, no image).</summary>
        public Watermark()
        {
            Font = new Font("Verdana", 72f);
            ForeColor = Color.Red;
            ImageAlign = ContentAlignment.MiddleCenter;
            ImageViewMode = ImageViewMode.Clip;
            PageRange = string.Empty;
            Text = string.Empty;
            ShowBehind = true;
            TextDirection = DirectionMode.ForwardDiagonal;
            TextTransparency = 50;
        }

        #endregion

        #region Properties

        /// <summary>Gets or sets the text font.</summary>
        public Font Font { get; set; }

        /// <summary>Gets or sets the text colour.</summary>
        public Color ForeColor { get; set; }

        /// <summary>Gets or sets the image (null: none).</summary>
        public Image Image { get; set; }

        /// <summary>Gets or sets where the image sits on the page.</summary>
        public ContentAlignment ImageAlign { get; set; }

        /// <summary>Gets or sets whether the image is repeated over the page (Clip mode).</summary>
        public bool ImageTiling { get; set; }

        /// <summary>Gets or sets the image transparency, 0 (opaque) to 255.</summary>
        public int ImageTransparency { get; set; }

        /// <summary>Gets or sets how the image fills the page.</summary>
        public ImageViewMode ImageViewMode { get; set; }

        /// <summary>Gets or sets the pages showing the watermark, e.g. "1,3-5" (empty: all).</summary>
        public string PageRange { get; set; }

        /// <summary>Gets or sets the text (empty: none).</summary>
        public string Text { get; set; }

        /// <summary>Gets or sets whether the watermark is drawn behind the content.</summary>
        public bool ShowBehind { get; set; }

        /// <summary>Gets or sets the text direction.</summary>
        public DirectionMode TextDirection { get; set; }

        /// <summary>Gets or sets the text transparency, 0 (opaque) to 255.</summary>
        public int TextTransparency { get; set; }

        #endregion

        #region Methods

        /// <summary>Whether the page (numbered from 1) is in <see cref="PageRange"/>.</summary>
        public bool IsInRange(int pageNumber)
        {
            if (string.IsNullOrEmpty(PageRange) || PageRange.Trim().Length == 0)
            {
                return true;
            }
            foreach (string part in PageRange.Split(','))
            {
                string[] bounds = part.Split('-');
                int from, to;
                if (int.TryParse(bounds[0].Trim(), out from))
                {
                    to = from;
                    if (bounds.Length > 1 && !int.TryParse(bounds[1].Trim(), out to))
                    {
                        continue;
                    }
                    if (pageNumber >= from && pageNumber <= to)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion
    }
}
