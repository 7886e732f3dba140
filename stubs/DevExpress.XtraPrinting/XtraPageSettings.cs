// Stand-in for the DevExpress XtraPrinting printing system: a small replacement written from this program's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace DevExpress.XtraPrinting
{
    /// <summary>
    /// Paper, orientation and margins of the printed pages (sizes in hundredths of an inch).
    /// </summary>
    public class XtraPageSettings
    {
        #region Instance Variables

        private static readonly Dictionary<PaperKind, Size> paperSizes = new Dictionary<PaperKind, Size>
        {
            { PaperKind.Letter, new Size(850, 1100) },
            { PaperKind.Legal, new Size(850, 1400) },
            { PaperKind.Executive, new Size(725, 1050) },
            { PaperKind.Tabloid, new Size(1100, 1700) },
            { PaperKind.A3, new Size(1169, 1654) },
            { PaperKind.A4, new Size(827, 1169) },
            { PaperKind.A5, new Size(583, 827) },
            { PaperKind.B5, new Size(717, 1012) },
        };

        private PaperKind paperKind = PaperKind.Letter;

        #endregion

        #region Constructors

        /// <summary>Creates Letter portrait settings with one-inch margins.</summary>
        public XtraPageSettings()
        {
            Margins = new Margins(100, 100, 100, 100);
        }

        #endregion

        #region Properties

        /// <summary>The paper kinds whose size is known.</summary>
        public static ICollection<PaperKind> PaperKinds
        {
            get { return paperSizes.Keys; }
        }

        /// <summary>Gets or sets the margins.</summary>
        public Margins Margins { get; set; }

        /// <summary>Gets or sets the paper kind; only the kinds of <see cref="PaperKinds"/> are accepted.</summary>
        public PaperKind PaperKind
        {
            get { return paperKind; }
            set
            {
                if (!paperSizes.ContainsKey(value))
                {
                    throw new ArgumentOutOfRangeException("value", value, "Unknown paper size.");
                }
                paperKind = value;
            }
        }

        /// <summary>Gets or sets whether the pages are printed across.</summary>
        public bool Landscape { get; set; }

        /// <summary>The page size with the orientation applied.</summary>
        public Size PageSize
        {
            get
            {
                Size size = paperSizes[paperKind];
                return Landscape ? new Size(size.Height, size.Width) : size;
            }
        }

        #endregion
    }
}
