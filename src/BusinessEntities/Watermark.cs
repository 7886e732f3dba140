using System;
using System.Drawing;

namespace PrireNor.PM.BusinessEntities
{
    /// <summary>
    /// Watermark of the printed pages, as chosen in the print preview.
    /// </summary>
    [Serializable]
    public class Watermark
    {
        #region Properties

        /// <summary>Gets or sets the font of the text.</summary>
        public Font Font { get; set; }

        /// <summary>Gets or sets the text colour: the ARGB integer as decimal text.</summary>
        public string ForeColor { get; set; }

        /// <summary>Gets or sets the image.</summary>
        public Image Image { get; set; }

        /// <summary>Gets or sets the image alignment, by name.</summary>
        public string ImageAlign { get; set; }

        /// <summary>Gets or sets whether the image is tiled.</summary>
        public bool ImageTiling { get; set; }

        /// <summary>Gets or sets the image transparency (0-255).</summary>
        public int ImageTransparency { get; set; }

        /// <summary>Gets or sets the image view mode, by name.</summary>
        public string ImageViewMode { get; set; }

        /// <summary>Gets or sets the pages that show the watermark (e.g. "1,3-5"; empty for all).</summary>
        public string PageRange { get; set; }

        /// <summary>Gets or sets the text.</summary>
        public string Text { get; set; }

        /// <summary>Gets or sets whether the watermark is drawn behind the page content.</summary>
        public bool ShowBehind { get; set; }

        /// <summary>Gets or sets the text direction, by name.</summary>
        public string TextDirection { get; set; }

        /// <summary>Gets or sets the text transparency (0-255).</summary>
        public int TextTransparency { get; set; }

        #endregion
    }
}
