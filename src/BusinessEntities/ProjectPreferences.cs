using System;
using System.Drawing;

namespace PrireNor.PM.BusinessEntities
{
    /// <summary>
    /// Settings kept with a project: the last export paths and the page settings of the print
    /// preview.
    /// </summary>
    [Serializable]
    public class ProjectPreferences
    {
        #region Properties

        /// <summary>Gets or sets the folder of the last HTML export.</summary>
        public string HtmlPath { get; set; }

        /// <summary>Gets or sets the file of the last Word export.</summary>
        public string WordPath { get; set; }

        /// <summary>Gets or sets the file of the last PDF export.</summary>
        public string PdfPath { get; set; }

        /// <summary>Gets or sets the page margins.</summary>
        public Margins Margins { get; set; }

        /// <summary>Gets or sets the paper kind, by name.</summary>
        public string Size { get; set; }

        /// <summary>Gets or sets the page colour: the ARGB integer as decimal text.</summary>
        public string PageColor { get; set; }

        /// <summary>Gets or sets "Landscape" or "Portrait".</summary>
        public string Orientation { get; set; }

        /// <summary>Gets or sets the header cells, each followed by "|".</summary>
        public string Header { get; set; }

        /// <summary>Gets or sets the footer cells, each followed by "|".</summary>
        public string Footer { get; set; }

        /// <summary>Gets or sets the header font.</summary>
        public Font FontHeader { get; set; }

        /// <summary>Gets or sets the footer font.</summary>
        public Font FontFooter { get; set; }

        /// <summary>Gets or sets the number of pages the diagram is fitted to in width (0: no fitting).</summary>
        public int AutoFitToPagesWidth { get; set; }

        /// <summary>Gets or sets the print scale.</summary>
        public float ScaleFactor { get; set; }

        /// <summary>Gets or sets the watermark.</summary>
        public Watermark Watermark { get; set; }

        #endregion
    }
}
