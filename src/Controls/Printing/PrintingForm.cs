/*
 * Shows a print preview of one image and lets the user change its page setup before printing. The
 * constructor puts the image into a link on a new printing system and copies the project's stored
 * preferences into the page settings, header, footer and watermark. Only after that does it lay
 * out the document and build the setup controls, which start from those settings. Each control
 * edit goes through onSettingChanged, which copies every control back into the printing system,
 * lays out the pages again and repaints the nested preview panel. The loading flag stops values
 * the code itself writes into controls from being handled as user edits.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraPrinting;

using PrireNor.PM.BusinessEntities;
using PrireNor.PM.UI.Controls.Common;

namespace PrireNor.PM.UI.Controls.Printing
{
    /// <summary>
    /// Print preview of a diagram image with its page setup (paper, orientation, margins, page colour,
    /// scale or fit to page width, header, footer, watermark) and a print button. It starts from the
    /// project's page settings; the caller reads the settings back from <see cref="PrintingSystem"/>.
    /// </summary>
    public class PrintingForm : Form
    {
        #region Instance Variables

        /// <summary>
        /// Used in the window caption and passed to Print as the printed document's name.
        /// </summary>
        private readonly string title;
        /// <summary>
        /// The only link added to the printing system; it carries the diagram image, the header and
        /// footer areas and the images that "[Image n]" cells refer to.
        /// </summary>
        private readonly Link link;
        private readonly PreviewPanel preview;
        private readonly TableLayoutPanel setup;
        /// <summary>
        /// Set around buildSetup and around the scale write-back in refreshPreview, so
        /// onSettingChanged ignores changes made by code rather than by the user.
        /// </summary>
        private bool loading;
        /// <summary>
        /// The header or footer box that last got focus, where insertCellImage puts its token; it
        /// stays null until a cell is entered.
        /// </summary>
        private TextBox lastCell;

        private ComboBox comboPaper, comboOrientation, comboDirection, comboViewMode, comboAlign;
        private NumericUpDown numTop, numLeft, numRight, numBottom, numScale, numPagesWide, numTextTransparency, numImageTransparency;
        private CheckBox checkFit, checkTiling, checkBehind;
        private TextBox[] headerCells, footerCells;
        private TextBox textWatermark, textPageRange;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the preview of an image, set up from the project's stored page settings.
        /// </summary>
        /// <param name="img">The diagram image.</param>
        /// <param name="title">The diagram name, the printed document's name.</param>
        /// <param name="project">The project whose <see cref="Project.ProjectPreferences"/> give the settings.</param>
        public PrintingForm(Image img, string title, Project project)
        {
            // The link must be added and the preferences loaded before CreateDocument, so the
            // first layout already uses the stored settings.
            this.title = title;
            PrintingSystem = new PrintingSystem();
            link = new Link(img);
            PrintingSystem.Links.Add(link);
            // With no project, the printing system keeps its own default settings.
            if (project != null)
            {
                loadPreferences(project);
            }
            PrintingSystem.CreateDocument();

            Text = title + " - " + PrireNor.PM.Resources.UI.Messages.PrintPreviewCaption;
            Size = new Size(1100, 780);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;

            // Built after CreateDocument, because its constructor sizes the scroll area from the
            // pages that already exist.
            preview = new PreviewPanel(PrintingSystem) { Dock = DockStyle.Fill };
            setup = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Top, Padding = new Padding(4) };
            Panel setupPanel = new Panel { Dock = DockStyle.Right, Width = 330, AutoScroll = true };
            setupPanel.Controls.Add(setup);

            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Items.Add(new ToolStripButton("Print...", null, delegate { print(); }));
            ToolStripComboBox comboZoom = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            comboZoom.Items.AddRange(new object[] { "50%", "75%", "100%", "150%" });
            comboZoom.SelectedIndexChanged += delegate
            {
                // Turns an item such as "75%" into 75 and then into 0.75f.
                preview.Zoom = int.Parse(comboZoom.Text.TrimEnd('%')) / 100f;
            };
            toolStrip.Items.Add(new ToolStripLabel("Zoom"));
            toolStrip.Items.Add(comboZoom);
            toolStrip.Items.Add(new ToolStripButton("Close", null, delegate { Close(); }));

            // The fill-docked preview is added first, so it takes only the space left after the
            // right-docked setup panel and the top-docked tool strip.
            Controls.Add(preview);
            Controls.Add(setupPanel);
            Controls.Add(toolStrip);
            buildSetup();
            // Index 1 is "75%", the same as the preview's starting zoom; setting it runs the
            // handler, which calls UpdatePages.
            comboZoom.SelectedIndex = 1;
        }

        #endregion

        #region Properties

        /// <summary>The printing system holding the page settings, the links and the laid-out pages.</summary>
        public PrintingSystem PrintingSystem { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Each stored value is applied only when it is present or can be parsed, so anything
        /// missing or invalid keeps the printing system's current value.
        /// </summary>
        private void loadPreferences(Project project)
        {
            ProjectPreferences preferences = project.ProjectPreferences;
            if (preferences == null)
            {
                return;
            }
            XtraPageSettings page = PrintingSystem.PageSettings;
            if (preferences.Margins != null)
            {
                // The Margins constructor takes left, right, top and bottom, in that order.
                page.Margins = new System.Drawing.Printing.Margins(preferences.Margins.Left, preferences.Margins.Right, preferences.Margins.Top, preferences.Margins.Bottom);
            }
            PaperKind kind;
            // The stored size is the name of a PaperKind, and it must also be one of the offered
            // kinds so that comboPaper can select it.
            if (Enum.TryParse(preferences.Size ?? string.Empty, out kind) && XtraPageSettings.PaperKinds.Contains(kind))
            {
                page.PaperKind = kind;
            }
            int argb;
            // Page colour is stored as a decimal ARGB integer; for example, "-1" gives opaque
            // white.
            if (int.TryParse(preferences.PageColor, out argb))
            {
                PrintingSystem.Graph.PageBackColor = Color.FromArgb(argb);
            }
            // Any other stored value, including null, gives portrait.
            page.Landscape = preferences.Orientation == "Landscape";
            loadCells(link.PageHeaderFooter.Header, preferences.Header, preferences.FontHeader);
            loadCells(link.PageHeaderFooter.Footer, preferences.Footer, preferences.FontFooter);
            PrintingSystem.Document.AutoFitToPagesWidth = preferences.AutoFitToPagesWidth;
            // A scale of zero or less keeps the default scale.
            if (preferences.ScaleFactor > 0)
            {
                PrintingSystem.Document.ScaleFactor = preferences.ScaleFactor;
            }
            loadWatermark(preferences.Watermark);
            loadHeaderFooterImages(project);
        }

        private static void loadCells(PageArea area, string cells, Font font)
        {
            if (!string.IsNullOrEmpty(cells))
            {
                // Each cell is followed by "|", so the last piece of the split is not a cell.
                string[] parts = cells.Split('|');
                area.Content.Clear();
                // For example, "A|B|C|" splits into A, B, C and "", and three cells are kept; a
                // string with no trailing "|" loses its last piece.
                area.Content.AddRange(parts.Take(parts.Length - 1).ToArray());
            }
            if (font != null)
            {
                area.Font = font;
            }
        }

        /// <summary>
        /// Follows the same rule as loadPreferences: enum names and colours are applied only when
        /// they parse.
        /// </summary>
        private void loadWatermark(PrireNor.PM.BusinessEntities.Watermark stored)
        {
            if (stored == null)
            {
                return;
            }
            DevExpress.XtraPrinting.Watermark watermark = PrintingSystem.Watermark;
            int argb;
            ContentAlignment align;
            ImageViewMode viewMode;
            DirectionMode direction;
            if (stored.Font != null)
            {
                watermark.Font = stored.Font;
            }
            if (int.TryParse(stored.ForeColor, out argb))
            {
                watermark.ForeColor = Color.FromArgb(argb);
            }
            // Assigned even when null, which removes any image the watermark had.
            watermark.Image = stored.Image;
            if (Enum.TryParse(stored.ImageAlign ?? string.Empty, out align))
            {
                watermark.ImageAlign = align;
            }
            watermark.ImageTiling = stored.ImageTiling;
            watermark.ImageTransparency = stored.ImageTransparency;
            if (Enum.TryParse(stored.ImageViewMode ?? string.Empty, out viewMode))
            {
                watermark.ImageViewMode = viewMode;
            }
            // A null range or null text becomes an empty string.
            watermark.PageRange = stored.PageRange ?? string.Empty;
            watermark.Text = stored.Text ?? string.Empty;
            watermark.ShowBehind = stored.ShowBehind;
            if (Enum.TryParse(stored.TextDirection ?? string.Empty, out direction))
            {
                watermark.TextDirection = direction;
            }
            watermark.TextTransparency = stored.TextTransparency;
        }

        /// <summary>Reloads the header and footer images FrmModeler kept for the project (0.png, 1.jpg, ...).</summary>
        private void loadHeaderFooterImages(Project project)
        {
            // The folder name comes from the project's hash code under Project.TEMP_PATH, and the
            // files in it are named by index with any extension.
            string folder = Path.Combine(Path.Combine(Project.TEMP_PATH, project.GetHashCode().ToString()), "ImagesHeaderFooter");
            if (!Directory.Exists(folder))
            {
                return;
            }
            // Stops at the first missing index, so with 0, 1 and 3 present only 0 and 1 load. In
            // an empty list, file n ends up at position n, which matches the [Image n] numbering
            // that insertCellImage uses.
            for (int i = 0; ; i++)
            {
                string file = Directory.GetFiles(folder, i + ".*").FirstOrDefault();
                if (file == null)
                {
                    break;
                }
                Image image;
                // Copies the image and disposes the one loaded from the file, so the file does not
                // stay locked for the image's lifetime.
                using (Image stored = Image.FromFile(file))
                {
                    image = new Bitmap(stored);
                }
                // The Tag keeps the source extension, such as ".png".
                image.Tag = Path.GetExtension(file);
                link.Images.Add(image);
            }
        }

        /// <summary>
        /// Each row adds a label and a control to the two-column table; every control starts from
        /// the printing system's current value.
        /// </summary>
        private void buildSetup()
        {
            loading = true;
            XtraPageSettings page = PrintingSystem.PageSettings;
            DevExpress.XtraPrinting.Watermark watermark = PrintingSystem.Watermark;

            addHeading("Page");
            comboPaper = addCombo("Paper", XtraPageSettings.PaperKinds.Cast<object>(), page.PaperKind);
            comboOrientation = addCombo("Orientation", new object[] { "Portrait", "Landscape" }, page.Landscape ? "Landscape" : "Portrait");
            numTop = addNumber("Top margin (1/100 in)", 0, 500, page.Margins.Top);
            numLeft = addNumber("Left margin", 0, 500, page.Margins.Left);
            numRight = addNumber("Right margin", 0, 500, page.Margins.Right);
            numBottom = addNumber("Bottom margin", 0, 500, page.Margins.Bottom);
            addColorButton("Page colour", () => PrintingSystem.Graph.PageBackColor, c => PrintingSystem.Graph.PageBackColor = c);
            // A ScaleFactor of 1.0 is shown as 100.
            numScale = addNumber("Scale (%)", 1, 1000, (decimal)Math.Round(PrintingSystem.Document.ScaleFactor * 100));
            // An AutoFitToPagesWidth above zero means fitting is on; zero means it is off.
            checkFit = addCheck("Fit to page width", PrintingSystem.Document.AutoFitToPagesWidth > 0);
            // Kept at least 1, because fitting that is off is stored as 0.
            numPagesWide = addNumber("Pages wide", 1, 20, Math.Max(1, PrintingSystem.Document.AutoFitToPagesWidth));

            addHeading("Header (left, centre, right)");
            headerCells = addCells(link.PageHeaderFooter.Header);
            addFontButton("Header font", link.PageHeaderFooter.Header);
            addHeading("Footer (left, centre, right)");
            footerCells = addCells(link.PageHeaderFooter.Footer);
            addFontButton("Footer font", link.PageHeaderFooter.Footer);
            Button buttonImage = addButton("Cell image", "Insert...");
            buttonImage.Click += delegate { insertCellImage(); };
            addRow(null, new Label { Text = "Fields: [Page #] [Pages #] [Date Printed] [Time Printed]", AutoSize = true, MaximumSize = new Size(200, 0) });

            addHeading("Watermark");
            textWatermark = addText("Text", watermark.Text);
            // A null area makes the button edit the watermark font instead.
            addFontButton("Font", null);
            addColorButton("Colour", () => watermark.ForeColor, c => watermark.ForeColor = c);
            comboDirection = addCombo("Direction", Enum.GetValues(typeof(DirectionMode)).Cast<object>(), watermark.TextDirection);
            numTextTransparency = addNumber("Text transparency", 0, 255, watermark.TextTransparency);
            Button buttonPicture = addButton("Image", "Load...");
            buttonPicture.Click += delegate { loadWatermarkImage(); };
            Button buttonNoPicture = addButton(null, "No image");
            // Nothing here raises a control event, so the preview is refreshed directly.
            buttonNoPicture.Click += delegate { watermark.Image = null; refreshPreview(); };
            comboViewMode = addCombo("Image mode", Enum.GetValues(typeof(ImageViewMode)).Cast<object>(), watermark.ImageViewMode);
            comboAlign = addCombo("Image alignment", Enum.GetValues(typeof(ContentAlignment)).Cast<object>(), watermark.ImageAlign);
            checkTiling = addCheck("Tile image", watermark.ImageTiling);
            numImageTransparency = addNumber("Image transparency", 0, 255, watermark.ImageTransparency);
            checkBehind = addCheck("Behind the diagram", watermark.ShowBehind);
            textPageRange = addText("Pages (e.g. 1,3-5)", watermark.PageRange);
            loading = false;
        }

        /// <summary>
        /// Always adds two controls, so labels and controls stay in their own columns; a null label
        /// becomes an empty one.
        /// </summary>
        private void addRow(string label, Control control)
        {
            setup.Controls.Add(new Label { Text = label ?? string.Empty, AutoSize = true, Anchor = AnchorStyles.Left });
            setup.Controls.Add(control);
        }

        private void addHeading(string text)
        {
            Label heading = new Label { Text = text, AutoSize = true, Font = new Font(Font, FontStyle.Bold), Margin = new Padding(3, 10, 3, 3) };
            setup.Controls.Add(heading);
            // Spanning both columns keeps the following rows paired correctly.
            setup.SetColumnSpan(heading, 2);
        }

        private ComboBox addCombo(string label, IEnumerable<object> items, object selected)
        {
            ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
            combo.Items.AddRange(items.ToArray());
            // The selection is set before the handler is attached, so the starting value does not
            // start a layout.
            combo.SelectedItem = selected;
            combo.SelectedIndexChanged += onSettingChanged;
            addRow(label, combo);
            return combo;
        }

        private NumericUpDown addNumber(string label, decimal minimum, decimal maximum, decimal value)
        {
            NumericUpDown number = new NumericUpDown { Minimum = minimum, Maximum = maximum, Width = 80 };
            // NumericUpDown rejects a value outside its range, so the value is clamped first; for
            // example, a stored scale of 1500 % shows as 1000.
            number.Value = Math.Max(minimum, Math.Min(maximum, value));
            number.ValueChanged += onSettingChanged;
            addRow(label, number);
            return number;
        }

        private CheckBox addCheck(string label, bool value)
        {
            CheckBox check = new CheckBox { Checked = value, AutoSize = true };
            check.CheckedChanged += onSettingChanged;
            addRow(label, check);
            return check;
        }

        private TextBox addText(string label, string value)
        {
            TextBox text = new TextBox { Text = value, Width = 150 };
            text.TextChanged += onSettingChanged;
            addRow(label, text);
            return text;
        }

        private TextBox[] addCells(PageArea area)
        {
            TextBox[] cells = new TextBox[3];
            string[] names = { "Left", "Centre", "Right" };
            for (int i = 0; i < cells.Length; i++)
            {
                // If the area has fewer than three content entries, the missing cells start empty.
                cells[i] = addText(names[i], i < area.Content.Count ? area.Content[i] : string.Empty);
                TextBox cell = cells[i];
                // Copied into a local so that each Enter handler captures its own box instead of
                // the shared loop index.
                cell.Enter += delegate { lastCell = cell; };
            }
            return cells;
        }

        private Button addButton(string label, string text)
        {
            Button button = new Button { Text = text, AutoSize = true };
            addRow(label, button);
            return button;
        }

        private void addColorButton(string label, Func<Color> get, Action<Color> set)
        {
            // Blank text makes the button a colour swatch.
            Button button = addButton(label, "   ");
            button.BackColor = get();
            button.Click += delegate
            {
                // get is called again on each click, so the dialog opens with the current colour
                // rather than the one from build time.
                using (ColorDialog dialog = new ColorDialog { Color = get(), FullOpen = true })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        set(dialog.Color);
                        button.BackColor = dialog.Color;
                        refreshPreview();
                    }
                }
            };
        }

        /// <summary>A font button for a header or footer area, or for the watermark when the area is null.</summary>
        private void addFontButton(string label, PageArea area)
        {
            Button button = addButton(label, "Font...");
            button.Click += delegate
            {
                using (FontDialog dialog = new FontDialog { Font = area != null ? area.Font : PrintingSystem.Watermark.Font })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        if (area != null)
                        {
                            area.Font = dialog.Font;
                        }
                        else
                        {
                            PrintingSystem.Watermark.Font = dialog.Font;
                        }
                        refreshPreview();
                    }
                }
            };
        }

        private static Image openImage(IWin32Window owner)
        {
            // Returns null when the dialog is cancelled. A loaded image is copied so the file is
            // not locked, and its extension is kept in Tag, the same way loadHeaderFooterImages
            // does it.
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Images (*.png;*.jpg;*.bmp;*.gif)|*.png;*.jpg;*.bmp;*.gif" })
            {
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                {
                    return null;
                }
                Image image;
                using (Image stored = Image.FromFile(dialog.FileName))
                {
                    image = new Bitmap(stored);
                }
                image.Tag = Path.GetExtension(dialog.FileName);
                return image;
            }
        }

        private void insertCellImage()
        {
            // With no cell focused yet, the header's left cell is used.
            TextBox cell = lastCell ?? headerCells[0];
            Image image = openImage(this);
            if (image != null)
            {
                link.Images.Add(image);
                // The token numbers the image just added; with two images already present it is
                // "[Image 2]". Setting Text raises TextChanged, which copies the cells into the
                // areas and refreshes.
                cell.Text = "[Image " + (link.Images.Count - 1) + "]";
            }
        }

        private void loadWatermarkImage()
        {
            Image image = openImage(this);
            if (image != null)
            {
                PrintingSystem.Watermark.Image = image;
                refreshPreview();
            }
        }

        /// <summary>
        /// Rewrites every setting from every control, whichever one changed, and then lays out the
        /// pages again.
        /// </summary>
        private void onSettingChanged(object sender, EventArgs e)
        {
            if (loading)
            {
                return;
            }
            XtraPageSettings page = PrintingSystem.PageSettings;
            DevExpress.XtraPrinting.Watermark watermark = PrintingSystem.Watermark;
            // The casts expect each combo to have a selected item.
            page.PaperKind = (PaperKind)comboPaper.SelectedItem;
            page.Landscape = (string)comboOrientation.SelectedItem == "Landscape";
            page.Margins = new System.Drawing.Printing.Margins((int)numLeft.Value, (int)numRight.Value, (int)numTop.Value, (int)numBottom.Value);
            // Editing the scale by hand turns off fitting. Clearing the check box raises
            // CheckedChanged, which runs this handler once more, nested, before this call
            // continues.
            if (sender == numScale)
            {
                checkFit.Checked = false;
            }
            // Zero turns fitting off; otherwise it is the number of pages the width is fitted
            // across.
            PrintingSystem.Document.AutoFitToPagesWidth = checkFit.Checked ? (int)numPagesWide.Value : 0;
            // For example, 150 becomes a factor of 1.5.
            PrintingSystem.Document.ScaleFactor = (float)numScale.Value / 100f;
            setCells(link.PageHeaderFooter.Header, headerCells);
            setCells(link.PageHeaderFooter.Footer, footerCells);
            watermark.Text = textWatermark.Text;
            watermark.TextDirection = (DirectionMode)comboDirection.SelectedItem;
            watermark.TextTransparency = (int)numTextTransparency.Value;
            watermark.ImageViewMode = (ImageViewMode)comboViewMode.SelectedItem;
            watermark.ImageAlign = (ContentAlignment)comboAlign.SelectedItem;
            watermark.ImageTiling = checkTiling.Checked;
            watermark.ImageTransparency = (int)numImageTransparency.Value;
            watermark.ShowBehind = checkBehind.Checked;
            watermark.PageRange = textPageRange.Text;
            refreshPreview();
        }

        /// <summary>
        /// Always writes all three cells, including empty ones, so the positions stay left, centre
        /// and right.
        /// </summary>
        private static void setCells(PageArea area, TextBox[] cells)
        {
            area.Content.Clear();
            area.Content.AddRange(cells.Select(c => c.Text).ToArray());
        }

        /// <summary>
        /// Lays out the document again. When fitting is on, the layout works out the scale, and
        /// that scale is copied into numScale.
        /// </summary>
        private void refreshPreview()
        {
            try
            {
                PrintingSystem.CreateDocument();
                if (PrintingSystem.Document.AutoFitToPagesWidth > 0)
                {
                    // loading is set so the write-back is not treated as a hand edit of the scale,
                    // which would turn fitting off.
                    loading = true;
                    // Clamped to the control's range; for example, a factor of 0.004 rounds to 0
                    // and is shown as 1.
                    numScale.Value = Math.Max(numScale.Minimum, Math.Min(numScale.Maximum, (decimal)Math.Round(PrintingSystem.Document.ScaleFactor * 100)));
                    loading = false;
                }
            }
            catch (ArgumentException exc)
            {
                MessageBoxPrireNor.Show(this, exc.Message, PrireNor.PM.Resources.UI.Messages.PrintPreviewCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Runs even after a failed layout, so the preview matches whatever pages exist.
            preview.UpdatePages();
        }

        private void print()
        {
            using (PrintDialog dialog = new PrintDialog { UseEXDialog = true })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Prints with the printer chosen in the dialog, using the diagram name as the
                    // document name.
                    PrintingSystem.Print(dialog.PrinterSettings, title);
                }
            }
        }

        #endregion

        #region PreviewPanel

        /// <summary>Shows the laid-out pages one under the other at a zoom.</summary>
        private class PreviewPanel : Panel
        {
            /// <summary>
            /// The space in pixels between pages and around their edges.
            /// </summary>
            private const int Gap = 20;
            private readonly PrintingSystem printingSystem;
            private float zoom = 0.75f;

            public PreviewPanel(PrintingSystem printingSystem)
            {
                this.printingSystem = printingSystem;
                AutoScroll = true;
                BackColor = SystemColors.AppWorkspace;
                DoubleBuffered = true;
                ResizeRedraw = true;
                UpdatePages();
            }

            /// <summary>The zoom, 1 being the paper's size at 100 pixels an inch.</summary>
            public float Zoom
            {
                get { return zoom; }
                set
                {
                    zoom = value;
                    UpdatePages();
                }
            }

            /// <summary>Sizes the scroll area to the pages and redraws them.</summary>
            public void UpdatePages()
            {
                Size page = printingSystem.PageSettings.PageSize;
                int count = printingSystem.Pages.Count;
                // For example, with pages 850 wide and 1100 high at zoom 0.75, three pages need
                // 677 by 2555: width 637 plus two gaps, and height (825 + 20) × 3 + 20.
                AutoScrollMinSize = new Size((int)(page.Width * zoom) + 2 * Gap, (int)((page.Height * zoom + Gap) * count) + Gap);
                Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                for (int i = 0; i < printingSystem.Pages.Count; i++)
                {
                    Size size = printingSystem.Pages[i].Size;
                    // Centres the page but keeps it at least one Gap from the left edge;
                    // AutoScrollPosition is negative once the panel is scrolled, which moves the
                    // page up or left.
                    float x = Math.Max(Gap, (ClientSize.Width - size.Width * zoom) / 2) + AutoScrollPosition.X;
                    float y = Gap + i * (size.Height * zoom + Gap) + AutoScrollPosition.Y;
                    // Skips pages that lie wholly above or below the visible area.
                    if (y > ClientSize.Height || y + size.Height * zoom < 0)
                    {
                        continue;
                    }
                    // A dark rectangle offset by 4 pixels draws the page's shadow.
                    e.Graphics.FillRectangle(Brushes.DimGray, x + 4, y + 4, size.Width * zoom, size.Height * zoom);
                    // The saved state is restored after each page, so the translation, scale and
                    // clip of one page do not carry over to the next.
                    System.Drawing.Drawing2D.GraphicsState state = e.Graphics.Save();
                    e.Graphics.TranslateTransform(x, y);
                    e.Graphics.ScaleTransform(zoom, zoom);
                    // The clip is set after scaling, so it is in page units and keeps the page's
                    // drawing inside its own bounds.
                    e.Graphics.SetClip(new Rectangle(Point.Empty, size));
                    printingSystem.DrawPage(e.Graphics, i);
                    e.Graphics.Restore(state);
                }
            }
        }

        #endregion
    }
}
