// Stand-in for the DevExpress XtraPrinting printing system: a small replacement written from this program's calls.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Drawing;

namespace DevExpress.XtraPrinting
{
    /// <summary>
    /// One printed item: an image laid out on pages, with its header, footer and the images they show.
    /// </summary>
    public class Link
    {
        #region Constructors

        /// <summary>Creates a link printing an image.</summary>
        public Link(Image image)
        {
            Image = image;
            PageHeaderFooter = new PageHeaderFooter();
            Images = new Collection<Image>();
        }

        #endregion

        #region Properties

        /// <summary>Gets or sets the printed image.</summary>
        public Image Image { get; set; }

        /// <summary>The header and footer of the link's pages.</summary>
        public PageHeaderFooter PageHeaderFooter { get; private set; }

        /// <summary>The images a header or footer cell shows with "[Image N]"; each Tag holds the file extension.</summary>
        public Collection<Image> Images { get; private set; }

        #endregion
    }

    /// <summary>The header and the footer of the pages.</summary>
    public class PageHeaderFooter
    {
        /// <summary>Creates an empty header and footer.</summary>
        public PageHeaderFooter()
        {
            Header = new PageArea();
            Footer = new PageArea();
        }

        /// <summary>The header.</summary>
        public PageArea Header { get; private set; }

        /// <summary>The footer.</summary>
        public PageArea Footer { get; private set; }
    }

    /// <summary>
    /// A header or footer: up to three cells (left, centre, right). A cell may hold "[Page #]",
    /// "[Pages #]", "[Date Printed]", "[Time Printed]" and "[Image N]" (an image of <see cref="Link.Images"/>).
    /// </summary>
    public class PageArea
    {
        /// <summary>Creates an empty area.</summary>
        public PageArea()
        {
            Content = new StringCollection();
            Font = new Font("Tahoma", 10f);
        }

        /// <summary>The cells: left, centre, right.</summary>
        public StringCollection Content { get; private set; }

        /// <summary>Gets or sets the text font.</summary>
        public Font Font { get; set; }
    }
}
