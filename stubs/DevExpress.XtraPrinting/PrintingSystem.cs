// Stand-in for the DevExpress XtraPrinting printing system: a small replacement written from this program's calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Text.RegularExpressions;

namespace DevExpress.XtraPrinting
{
    /// <summary>The page colour of the document.</summary>
    public class BrickGraphics
    {
        /// <summary>Gets or sets the colour the pages are filled with.</summary>
        public Color PageBackColor { get; set; } = Color.White;
    }

    /// <summary>The scale of the printed content.</summary>
    public class Document
    {
        /// <summary>Gets or sets the number of pages the content spans in width (0: use <see cref="ScaleFactor"/>).</summary>
        public int AutoFitToPagesWidth { get; set; }

        /// <summary>Gets or sets the scale (1: natural size); set by the layout when fitting to pages.</summary>
        public float ScaleFactor { get; set; } = 1f;
    }

    /// <summary>The links of a printing system.</summary>
    public class LinkCollection : Collection<Link>
    {
    }

    /// <summary>
    /// One laid-out page, in hundredths of an inch from the page's top left corner.
    /// </summary>
    public class Page
    {
        /// <summary>The link printed on the page.</summary>
        public Link Link { get; internal set; }

        /// <summary>The page size, orientation applied.</summary>
        public Size Size { get; internal set; }

        /// <summary>The header band, inside the margins.</summary>
        public Rectangle HeaderBounds { get; internal set; }

        /// <summary>The footer band, inside the margins.</summary>
        public Rectangle FooterBounds { get; internal set; }

        /// <summary>The area between header and footer.</summary>
        public Rectangle ContentBounds { get; internal set; }

        /// <summary>Where the part of the image is drawn.</summary>
        public RectangleF ImageBounds { get; internal set; }

        /// <summary>The part of the image (in pixels) the page shows.</summary>
        public RectangleF ImageSource { get; internal set; }
    }

    /// <summary>
    /// Lays links out on pages with header, footer and watermark, draws the pages and prints them.
    /// </summary>
    public class PrintingSystem : IDisposable
    {
        #region Instance Variables

        private const int BandGap = 10;
        private static readonly Regex imageTag = new Regex(@"^\[Image (\d+)\]$");
        private readonly List<Page> pages = new List<Page>();

        #endregion

        #region Constructors

        /// <summary>Creates an empty printing system.</summary>
        public PrintingSystem()
        {
            PageSettings = new XtraPageSettings();
            Graph = new BrickGraphics();
            Document = new Document();
            Watermark = new Watermark();
            Links = new LinkCollection();
        }

        #endregion

        #region Properties

        /// <summary>Paper, orientation and margins.</summary>
        public XtraPageSettings PageSettings { get; private set; }

        /// <summary>The page colour.</summary>
        public BrickGraphics Graph { get; private set; }

        /// <summary>The scale.</summary>
        public Document Document { get; private set; }

        /// <summary>The watermark.</summary>
        public Watermark Watermark { get; private set; }

        /// <summary>The printed links.</summary>
        public LinkCollection Links { get; private set; }

        /// <summary>The pages of the last <see cref="CreateDocument"/>.</summary>
        public IList<Page> Pages
        {
            get { return pages.AsReadOnly(); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Lays every link out on pages: the image at its scale (or fitted to
        /// <see cref="DevExpress.XtraPrinting.Document.AutoFitToPagesWidth"/> pages in width), cut into
        /// page-sized parts between header and footer.
        /// </summary>
        public void CreateDocument()
        {
            pages.Clear();
            Size size = PageSettings.PageSize;
            Margins margins = PageSettings.Margins;
            Rectangle usable = new Rectangle(margins.Left, margins.Top, size.Width - margins.Left - margins.Right, size.Height - margins.Top - margins.Bottom);
            foreach (Link link in Links)
            {
                int headerHeight = bandHeight(link.PageHeaderFooter.Header, link);
                int footerHeight = bandHeight(link.PageHeaderFooter.Footer, link);
                Rectangle content = new Rectangle(usable.X, usable.Y + headerHeight, usable.Width, usable.Height - headerHeight - footerHeight);
                if (content.Width <= 0 || content.Height <= 0)
                {
                    throw new ArgumentException("The margins, header and footer leave no room on the page.");
                }
                Page template = new Page
                {
                    Link = link,
                    Size = size,
                    HeaderBounds = new Rectangle(usable.X, usable.Y, usable.Width, headerHeight),
                    FooterBounds = new Rectangle(usable.X, usable.Bottom - footerHeight, usable.Width, footerHeight),
                    ContentBounds = content
                };
                if (link.Image == null)
                {
                    pages.Add(template);
                    continue;
                }
                float dpiX = link.Image.HorizontalResolution > 0 ? link.Image.HorizontalResolution : 96f;
                float dpiY = link.Image.VerticalResolution > 0 ? link.Image.VerticalResolution : 96f;
                SizeF natural = new SizeF(link.Image.Width * 100f / dpiX, link.Image.Height * 100f / dpiY);
                if (Document.AutoFitToPagesWidth > 0)
                {
                    Document.ScaleFactor = Document.AutoFitToPagesWidth * content.Width / natural.Width;
                }
                float scale = Document.ScaleFactor > 0 ? Document.ScaleFactor : 1f;
                SizeF scaled = new SizeF(natural.Width * scale, natural.Height * scale);
                int columns = Math.Max(1, (int)Math.Ceiling(scaled.Width / content.Width - 0.001));
                int rows = Math.Max(1, (int)Math.Ceiling(scaled.Height / content.Height - 0.001));
                float pixelsPerUnitX = dpiX / 100f / scale;
                float pixelsPerUnitY = dpiY / 100f / scale;
                for (int row = 0; row < rows; row++)
                {
                    for (int column = 0; column < columns; column++)
                    {
                        float width = Math.Min(content.Width, scaled.Width - column * content.Width);
                        float height = Math.Min(content.Height, scaled.Height - row * content.Height);
                        pages.Add(new Page
                        {
                            Link = link,
                            Size = size,
                            HeaderBounds = template.HeaderBounds,
                            FooterBounds = template.FooterBounds,
                            ContentBounds = content,
                            ImageBounds = new RectangleF(content.X, content.Y, width, height),
                            ImageSource = new RectangleF(column * content.Width * pixelsPerUnitX, row * content.Height * pixelsPerUnitY, width * pixelsPerUnitX, height * pixelsPerUnitY)
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Draws a page of <see cref="Pages"/> on graphics whose unit is a hundredth of an inch, origin at
        /// the page's top left corner.
        /// </summary>
        public void DrawPage(Graphics graphics, int index)
        {
            Page page = pages[index];
            using (SolidBrush brush = new SolidBrush(Graph.PageBackColor))
            {
                graphics.FillRectangle(brush, 0, 0, page.Size.Width, page.Size.Height);
            }
            bool watermark = Watermark.IsInRange(index + 1);
            if (watermark && Watermark.ShowBehind)
            {
                drawWatermark(graphics, page);
            }
            if (page.Link.Image != null)
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(page.Link.Image, page.ImageBounds, page.ImageSource, GraphicsUnit.Pixel);
            }
            drawBand(graphics, page.Link.PageHeaderFooter.Header, page.Link, page.HeaderBounds, 0, index);
            drawBand(graphics, page.Link.PageHeaderFooter.Footer, page.Link, page.FooterBounds, BandGap, index);
            if (watermark && !Watermark.ShowBehind)
            {
                drawWatermark(graphics, page);
            }
        }

        /// <summary>Lays the links out and prints every page on a printer.</summary>
        public void Print(PrinterSettings printerSettings, string documentName)
        {
            CreateDocument();
            using (System.Drawing.Printing.PrintDocument document = new System.Drawing.Printing.PrintDocument())
            {
                document.PrinterSettings = printerSettings;
                document.DocumentName = documentName;
                document.DefaultPageSettings.Landscape = PageSettings.Landscape;
                document.DefaultPageSettings.Margins = (Margins)PageSettings.Margins.Clone();
                Size size = PageSettings.Landscape
                    ? new Size(PageSettings.PageSize.Height, PageSettings.PageSize.Width)
                    : PageSettings.PageSize;
                PaperSize paper = new PaperSize(PageSettings.PaperKind.ToString(), size.Width, size.Height);
                foreach (PaperSize known in printerSettings.PaperSizes)
                {
                    if (known.Kind == PageSettings.PaperKind)
                    {
                        paper = known;
                        break;
                    }
                }
                document.DefaultPageSettings.PaperSize = paper;
                int next = 0;
                document.PrintPage += delegate(object sender, PrintPageEventArgs e)
                {
                    // Points scaled to hundredths of an inch: Mono places text and images in points on a printer.
                    e.Graphics.PageUnit = GraphicsUnit.Point;
                    e.Graphics.ScaleTransform(0.72f, 0.72f);
                    e.Graphics.TranslateTransform(-e.PageSettings.HardMarginX, -e.PageSettings.HardMarginY);
                    DrawPage(e.Graphics, next++);
                    e.HasMorePages = next < pages.Count;
                };
                if (pages.Count > 0)
                {
                    document.Print();
                }
            }
        }

        /// <summary>Drops the laid-out pages.</summary>
        public void Dispose()
        {
            pages.Clear();
        }

        private static Font worldFont(Font font)
        {
            return new Font(font.FontFamily, font.SizeInPoints * 100f / 72f, font.Style, GraphicsUnit.World);
        }

        private static Image cellImage(string cell, Link link)
        {
            Match match = imageTag.Match(cell ?? string.Empty);
            int index;
            if (match.Success && int.TryParse(match.Groups[1].Value, out index) && index < link.Images.Count)
            {
                return link.Images[index];
            }
            return null;
        }

        private static SizeF imageSize(Image image)
        {
            return new SizeF(image.Width * 100f / (image.HorizontalResolution > 0 ? image.HorizontalResolution : 96f),
                             image.Height * 100f / (image.VerticalResolution > 0 ? image.VerticalResolution : 96f));
        }

        private static int bandHeight(PageArea area, Link link)
        {
            float height = 0;
            foreach (string cell in area.Content)
            {
                if (string.IsNullOrEmpty(cell))
                {
                    continue;
                }
                Image image = cellImage(cell, link);
                height = Math.Max(height, image != null ? imageSize(image).Height : area.Font.GetHeight(100f));
            }
            return height > 0 ? (int)Math.Ceiling(height) + BandGap : 0;
        }

        private string cellText(string cell, int index)
        {
            DateTime now = DateTime.Now;
            // Only these four placeholders are filled in by this stub; others that the real
            // library fills in, such as "[User Name]", stay in the printed cell as typed text.
            return cell.Replace("[Page #]", (index + 1).ToString())
                       .Replace("[Pages #]", pages.Count.ToString())
                       .Replace("[Date Printed]", now.ToShortDateString())
                       .Replace("[Time Printed]", now.ToShortTimeString());
        }

        private void drawBand(Graphics graphics, PageArea area, Link link, Rectangle band, int gapAbove, int index)
        {
            if (band.Height <= 0)
            {
                return;
            }
            RectangleF bounds = new RectangleF(band.X, band.Y + gapAbove, band.Width, band.Height - BandGap);
            StringAlignment[] alignments = { StringAlignment.Near, StringAlignment.Center, StringAlignment.Far };
            using (Font font = worldFont(area.Font))
            {
                for (int i = 0; i < area.Content.Count && i < alignments.Length; i++)
                {
                    string cell = area.Content[i];
                    if (string.IsNullOrEmpty(cell))
                    {
                        continue;
                    }
                    Image image = cellImage(cell, link);
                    if (image != null)
                    {
                        SizeF size = imageSize(image);
                        float x = bounds.X + (bounds.Width - size.Width) * i / 2f;
                        graphics.DrawImage(image, x, bounds.Y + (bounds.Height - size.Height) / 2f, size.Width, size.Height);
                        continue;
                    }
                    using (StringFormat format = new StringFormat { Alignment = alignments[i], LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
                    {
                        graphics.DrawString(cellText(cell, index), font, Brushes.Black, bounds, format);
                    }
                }
            }
        }

        private void drawWatermark(Graphics graphics, Page page)
        {
            RectangleF area = new RectangleF(PageSettings.Margins.Left, PageSettings.Margins.Top,
                page.Size.Width - PageSettings.Margins.Left - PageSettings.Margins.Right,
                page.Size.Height - PageSettings.Margins.Top - PageSettings.Margins.Bottom);
            if (Watermark.Image != null)
            {
                drawWatermarkImage(graphics, area);
            }
            if (!string.IsNullOrEmpty(Watermark.Text))
            {
                GraphicsState state = graphics.Save();
                float diagonal = (float)(Math.Atan2(area.Height, area.Width) * 180 / Math.PI);
                float angle = Watermark.TextDirection == DirectionMode.ForwardDiagonal ? -diagonal
                            : Watermark.TextDirection == DirectionMode.BackwardDiagonal ? diagonal
                            : Watermark.TextDirection == DirectionMode.Vertical ? -90f : 0f;
                graphics.TranslateTransform(area.X + area.Width / 2, area.Y + area.Height / 2);
                graphics.RotateTransform(angle);
                int alpha = 255 - Math.Max(0, Math.Min(255, Watermark.TextTransparency));
                using (Font font = worldFont(Watermark.Font))
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(alpha, Watermark.ForeColor)))
                using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                {
                    graphics.DrawString(Watermark.Text, font, brush, PointF.Empty, format);
                }
                graphics.Restore(state);
            }
        }

        private void drawWatermarkImage(Graphics graphics, RectangleF area)
        {
            Image image = Watermark.Image;
            SizeF size = imageSize(image);
            ColorMatrix matrix = new ColorMatrix { Matrix33 = (255 - Math.Max(0, Math.Min(255, Watermark.ImageTransparency))) / 255f };
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(matrix);
                List<RectangleF> targets = new List<RectangleF>();
                if (Watermark.ImageViewMode == ImageViewMode.Stretch)
                {
                    targets.Add(area);
                }
                else if (Watermark.ImageViewMode == ImageViewMode.Zoom)
                {
                    float zoom = Math.Min(area.Width / size.Width, area.Height / size.Height);
                    targets.Add(align(area, new SizeF(size.Width * zoom, size.Height * zoom)));
                }
                else if (Watermark.ImageTiling)
                {
                    for (float y = area.Y; y < area.Bottom; y += size.Height)
                    {
                        for (float x = area.X; x < area.Right; x += size.Width)
                        {
                            targets.Add(new RectangleF(x, y, size.Width, size.Height));
                        }
                    }
                }
                else
                {
                    targets.Add(align(area, size));
                }
                Region clip = graphics.Clip;
                graphics.SetClip(area);
                foreach (RectangleF target in targets)
                {
                    PointF[] corners = { target.Location, new PointF(target.Right, target.Top), new PointF(target.Left, target.Bottom) };
                    graphics.DrawImage(image, corners, new RectangleF(0, 0, image.Width, image.Height), GraphicsUnit.Pixel, attributes);
                }
                graphics.Clip = clip;
            }
        }

        private RectangleF align(RectangleF area, SizeF size)
        {
            int value = (int)Watermark.ImageAlign;
            // ContentAlignment: Top 0x007, Middle 0x070, Bottom 0x700; Left 0x111, Center 0x222, Right 0x444.
            float x = (value & 0x111) != 0 ? area.X : (value & 0x444) != 0 ? area.Right - size.Width : area.X + (area.Width - size.Width) / 2;
            float y = (value & 0x007) != 0 ? area.Y : (value & 0x700) != 0 ? area.Bottom - size.Height : area.Y + (area.Height - size.Height) / 2;
            return new RectangleF(x, y, size.Width, size.Height);
        }

        #endregion
    }
}
