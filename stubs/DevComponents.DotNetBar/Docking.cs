// Stand-in for the DevComponents DotNetBar library: a small replacement written from this program's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    #region Event arguments

    /// <summary>Arguments of DotNetBarManager.DockTabChange.</summary>
    public class DockTabChangeEventArgs : EventArgs
    {
        internal DockTabChangeEventArgs(BaseItem newTab)
        {
            this.NewTab = newTab;
        }

        /// <summary>The page now shown.</summary>
        public BaseItem NewTab { get; private set; }
    }

    /// <summary>Arguments of DotNetBarManager.DockTabClosing.</summary>
    public class DockTabClosingEventArgs : EventArgs
    {
        internal DockTabClosingEventArgs(DockContainerItem item)
        {
            this.DockContainerItem = item;
        }

        /// <summary>The page being closed.</summary>
        public DockContainerItem DockContainerItem { get; private set; }
    }

    /// <summary>Handler of DotNetBarManager.DockTabClosing.</summary>
    public delegate void DockTabClosingEventHandler(object sender, DockTabClosingEventArgs e);

    #endregion

    #region DotNetBarManager

    /// <summary>Owns the dock sites of a form, raises the docking events and dispatches shortcuts to the form's items.</summary>
    public class DotNetBarManager : Component
    {
        private readonly ShortcutsCollection autoDispatchShortcuts = new ShortcutsCollection();
        private Form parentForm;
        private DockSite left, right, top, bottom, fill, toolbarLeft, toolbarRight, toolbarTop, toolbarBottom;

        /// <summary>Handler of DockTabChange.</summary>
        public delegate void DockTabChangeEventHandler(object sender, DockTabChangeEventArgs e);

        /// <summary>Creates a manager.</summary>
        public DotNetBarManager()
        {
        }

        /// <summary>Creates a manager owned by a container.</summary>
        public DotNetBarManager(IContainer container) : this()
        {
            container?.Add(this);
        }

        #region Properties

        /// <summary>Shortcuts taken for the items even while a text box has the focus.</summary>
        public ShortcutsCollection AutoDispatchShortcuts
        {
            get { return this.autoDispatchShortcuts; }
        }

        /// <summary>The form whose keys are dispatched.</summary>
        public Form ParentForm
        {
            get { return this.parentForm; }
            set
            {
                this.parentForm = value;
                if (value != null) ShortcutDispatcher.Register(value, this);
            }
        }

        /// <summary>Dock site on the left.</summary>
        public DockSite LeftDockSite { get { return this.left; } set { this.left = this.Assign(value, eDockSide.Left, DockStyle.Left); } }

        /// <summary>Dock site on the right.</summary>
        public DockSite RightDockSite { get { return this.right; } set { this.right = this.Assign(value, eDockSide.Right, DockStyle.Right); } }

        /// <summary>Dock site at the top.</summary>
        public DockSite TopDockSite { get { return this.top; } set { this.top = this.Assign(value, eDockSide.Top, DockStyle.Top); } }

        /// <summary>Dock site at the bottom.</summary>
        public DockSite BottomDockSite { get { return this.bottom; } set { this.bottom = this.Assign(value, eDockSide.Bottom, DockStyle.Bottom); } }

        /// <summary>Dock site filling the rest (documents).</summary>
        public DockSite FillDockSite { get { return this.fill; } set { this.fill = this.Assign(value, eDockSide.Document, DockStyle.Fill); } }

        /// <summary>Toolbar site on the left.</summary>
        public DockSite ToolbarLeftDockSite { get { return this.toolbarLeft; } set { this.toolbarLeft = this.Assign(value, eDockSide.Left, DockStyle.Left); } }

        /// <summary>Toolbar site on the right.</summary>
        public DockSite ToolbarRightDockSite { get { return this.toolbarRight; } set { this.toolbarRight = this.Assign(value, eDockSide.Right, DockStyle.Right); } }

        /// <summary>Toolbar site at the top.</summary>
        public DockSite ToolbarTopDockSite { get { return this.toolbarTop; } set { this.toolbarTop = this.Assign(value, eDockSide.Top, DockStyle.Top); } }

        /// <summary>Toolbar site at the bottom.</summary>
        public DockSite ToolbarBottomDockSite { get { return this.toolbarBottom; } set { this.toolbarBottom = this.Assign(value, eDockSide.Bottom, DockStyle.Bottom); } }

        /// <summary>Whether docked windows take the full side.</summary>
        public bool EnableFullSizeDock { get; set; }

        /// <summary>Licence key text; not checked.</summary>
        public string LicenseKey { get; set; }

        /// <summary>Visual style.</summary>
        public eDotNetBarStyle Style { get; set; }

        #endregion

        #region Events

        /// <summary>Raised with the bar as sender after a bar moved to another dock site.</summary>
        public event EventHandler BarDock;

        /// <summary>Raised when another page of a dock bar is shown.</summary>
        public event DockTabChangeEventHandler DockTabChange;

        /// <summary>Raised before a dock page is closed.</summary>
        public event DockTabClosingEventHandler DockTabClosing;

        #endregion

        #region Methods

        private DockSite Assign(DockSite site, eDockSide side, DockStyle dock)
        {
            if (site != null)
            {
                site.Manager = this;
                site.Side = side;
                site.Dock = dock;
            }
            return site;
        }

        internal DockSite SiteOf(eDockSide side)
        {
            switch (side)
            {
                case eDockSide.Left: return this.left;
                case eDockSide.Right: return this.right;
                case eDockSide.Top: return this.top;
                case eDockSide.Bottom: return this.bottom;
                default: return this.fill;
            }
        }

        internal void MoveBar(Bar bar, eDockSide side)
        {
            DockSite target = this.SiteOf(side);
            if (target == null || bar.Parent == target) return;
            bar.Parent?.Controls.Remove(bar);
            target.Controls.Add(bar);
            bar.Visible = true;
            this.BarDock?.Invoke(bar, EventArgs.Empty);
        }

        internal void RaiseDockTabChange(Bar bar, BaseItem item)
        {
            this.DockTabChange?.Invoke(bar, new DockTabChangeEventArgs(item));
        }

        internal void RaiseDockTabClosing(Bar bar, DockContainerItem item)
        {
            this.DockTabClosing?.Invoke(bar, new DockTabClosingEventArgs(item));
        }

        #endregion
    }

    #endregion

    #region Document containers

    /// <summary>Base of the entries of a DocumentDockContainer.</summary>
    public abstract class DocumentBaseContainer
    {
    }

    /// <summary>A bar in a dock site with its preferred size.</summary>
    public class DocumentBarContainer : DocumentBaseContainer
    {
        /// <summary>Records a bar with its width and height.</summary>
        public DocumentBarContainer(Bar bar, int width, int height)
        {
            this.Bar = bar;
            this.Size = new Size(width, height);
        }

        internal Bar Bar { get; private set; }

        internal Size Size { get; private set; }
    }

    /// <summary>How the bars of a dock site are arranged and sized.</summary>
    public class DocumentDockContainer
    {
        /// <summary>An empty arrangement.</summary>
        public DocumentDockContainer() : this(new DocumentBaseContainer[0], eOrientation.Horizontal)
        {
        }

        /// <summary>Bars side by side (Horizontal) or one below the other (Vertical).</summary>
        public DocumentDockContainer(DocumentBaseContainer[] documents, eOrientation orientation)
        {
            this.Documents = new List<DocumentBaseContainer>(documents);
            this.Orientation = orientation;
        }

        internal List<DocumentBaseContainer> Documents { get; private set; }

        internal eOrientation Orientation { get; private set; }
    }

    #endregion

    #region DockSite

    /// <summary>A side of the form where bars dock; it shrinks to nothing while it holds no visible bar.</summary>
    public class DockSite : Control
    {
        private DocumentDockContainer documentDockContainer = new DocumentDockContainer();

        internal DotNetBarManager Manager;
        internal eDockSide Side;

        /// <summary>Arrangement and sizes of the bars.</summary>
        public DocumentDockContainer DocumentDockContainer
        {
            get { return this.documentDockContainer; }
            set { this.documentDockContainer = value ?? new DocumentDockContainer(); this.PerformLayout(); }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.VisibleChanged += this.onBarVisibleChanged;
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            e.Control.VisibleChanged -= this.onBarVisibleChanged;
        }

        private void onBarVisibleChanged(object sender, EventArgs e)
        {
            this.PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            List<Bar> bars = this.Controls.OfType<Bar>().Where(b => b.Visible || !this.Visible).ToList();
            Size wanted = Size.Empty;
            foreach (Bar bar in bars)
            {
                DocumentBarContainer entry = this.documentDockContainer.Documents.OfType<DocumentBarContainer>().FirstOrDefault(d => d.Bar == bar);
                Size s = entry != null ? entry.Size : bar.Size;
                wanted = new Size(Math.Max(wanted.Width, s.Width), Math.Max(wanted.Height, s.Height));
            }
            if (this.Side == eDockSide.Left || this.Side == eDockSide.Right)
            {
                int width = bars.Count == 0 ? 0 : wanted.Width;
                if (this.Width != width) this.Width = width;
            }
            else if (this.Side == eDockSide.Top || this.Side == eDockSide.Bottom)
            {
                int height = bars.Count == 0 ? 0 : wanted.Height;
                if (this.Height != height) this.Height = height;
            }
            bool sideBySide = this.documentDockContainer.Orientation == eOrientation.Horizontal;
            int n = Math.Max(1, bars.Count), i = 0;
            foreach (Bar bar in bars)
            {
                bar.Bounds = sideBySide
                    ? new Rectangle(this.Width * i / n, 0, this.Width / n, this.Height)
                    : new Rectangle(0, this.Height * i / n, this.Width, this.Height / n);
                i++;
            }
        }
    }

    #endregion

    #region Bar

    /// <summary>A toolbar of items, or (LayoutType DockContainer) a dock window showing the control of its selected page.</summary>
    public class Bar : Control, ISupportInitialize, IItemHost
    {
        private const int CaptionHeight = 20;
        private const int TabHeight = 22;
        private readonly SubItemsCollection items;
        private readonly List<Control> views = new List<Control>();
        private DockContainerItem selected;
        private bool dirty = true;
        private bool initializing;

        /// <summary>Creates a bar.</summary>
        public Bar()
        {
            this.items = new SubItemsCollection(null, this);
            this.ShowToolTips = true;
            this.CanDockLeft = this.CanDockRight = this.CanDockTop = this.CanDockBottom = this.CanUndock = true;
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        #region Properties

        /// <summary>Items of the bar.</summary>
        public SubItemsCollection Items
        {
            get { return this.items; }
        }

        /// <summary>Side the bar is docked to.</summary>
        public eDockSide DockSide
        {
            get { DockSite site = this.Parent as DockSite; return site != null ? site.Side : eDockSide.None; }
        }

        /// <summary>Whether the page tab shows even for a single page.</summary>
        public bool AlwaysDisplayDockTab { get; set; }
        /// <summary>Whether the user may customise the bar.</summary>
        public bool CanCustomize { get; set; }
        /// <summary>Whether the bar may dock at the bottom.</summary>
        public bool CanDockBottom { get; set; }
        /// <summary>Whether the bar may dock in the document area.</summary>
        public bool CanDockDocument { get; set; }
        /// <summary>Whether the bar may dock on the left.</summary>
        public bool CanDockLeft { get; set; }
        /// <summary>Whether the bar may dock on the right.</summary>
        public bool CanDockRight { get; set; }
        /// <summary>Whether the bar may dock at the top.</summary>
        public bool CanDockTop { get; set; }
        /// <summary>Whether the user may close the bar.</summary>
        public bool CanHide { get; set; }
        /// <summary>Whether pages may be reordered.</summary>
        public bool CanReorderTabs { get; set; }
        /// <summary>Whether the bar may float.</summary>
        public bool CanUndock { get; set; }
        /// <summary>Grab handle style.</summary>
        public eGrabHandleStyle GrabHandleStyle { get; set; }
        /// <summary>Toolbar or dock window.</summary>
        public eLayoutType LayoutType { get; set; }
        /// <summary>Whether plain tooltips are shown.</summary>
        public bool ShowToolTips { get; set; }
        /// <summary>Whether the bar stretches over its side.</summary>
        public bool Stretch { get; set; }
        /// <summary>Visual style.</summary>
        public eDotNetBarStyle Style { get; set; }
        /// <summary>Whether Ctrl+Tab moves between pages.</summary>
        public bool TabNavigation { get; set; }

        bool IItemHost.Compact
        {
            get { return false; }
        }

        RibbonControl IItemHost.Ribbon
        {
            get { return null; }
        }

        private bool IsDockContainer
        {
            get { return this.LayoutType == eLayoutType.DockContainer; }
        }

        private List<DockContainerItem> Pages
        {
            get { return this.items.OfType<DockContainerItem>().Where(i => i.Visible).ToList(); }
        }

        private bool ShowsTabs
        {
            get { return this.Pages.Count > 1 || (this.AlwaysDisplayDockTab && this.Pages.Count > 0); }
        }

        #endregion

        #region ISupportInitialize

        /// <summary>Holds layout while the designer code runs.</summary>
        public void BeginInit()
        {
            this.initializing = true;
        }

        /// <summary>Lays the bar out once the designer code is done.</summary>
        public void EndInit()
        {
            this.initializing = false;
            this.dirty = true;
            this.PerformLayout();
        }

        #endregion

        #region Layout and painting

        void IItemHost.ItemsChanged()
        {
            this.dirty = true;
            if (!this.initializing) this.PerformLayout();
        }

        /// <summary>A layout asked for while the form's layout was suspended (EndInit) is done when the bar is created.</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (this.dirty) this.PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            if (this.initializing) return;
            if (this.IsDockContainer)
            {
                List<DockContainerItem> pages = this.Pages;
                if (this.selected == null || !pages.Contains(this.selected)) this.selected = pages.FirstOrDefault();
                int top = pages.Count > 0 ? CaptionHeight : 0;
                Rectangle area = new Rectangle(0, top, this.Width, Math.Max(0, this.Height - top - (this.ShowsTabs ? TabHeight : 0)));
                if (pages.Count == 0)
                {
                    foreach (Control child in this.Controls) child.Bounds = area;
                }
                foreach (DockContainerItem page in this.items.OfType<DockContainerItem>())
                {
                    if (page.Control == null) continue;
                    if (page.Control.Parent != this) this.Controls.Add(page.Control);
                    page.Control.Bounds = area;
                    page.Control.Visible = page == this.selected;
                }
                this.Invalidate();
                return;
            }
            if (this.dirty)
            {
                this.dirty = false;
                ItemViews.Clear(this, this.views);
                ItemViews.Build(this, this, this.items, this.views);
            }
            int x = 2, height = 0;
            foreach (BaseItem item in this.items)
            {
                Size s = ItemViews.Arrange(item, new Point(x, 2), 0, true);
                x += s.Width + 2;
                height = Math.Max(height, s.Height);
            }
            if (this.Parent != null && !(this.Parent is DockSite) && height > 0 && this.Height != height + 4) this.Height = height + 4;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!this.IsDockContainer || this.Pages.Count == 0) return;
            Rectangle caption = new Rectangle(0, 0, this.Width, CaptionHeight);
            using (LinearGradientBrush brush = new LinearGradientBrush(caption, SystemColors.GradientInactiveCaption, SystemColors.Control, 90f))
            {
                e.Graphics.FillRectangle(brush, caption);
            }
            TextRenderer.DrawText(e.Graphics, this.selected?.Text ?? this.Text, this.Font, new Rectangle(4, 0, this.Width - 24, CaptionHeight), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            if (this.CanHide)
            {
                TextRenderer.DrawText(e.Graphics, "×", this.Font, this.CloseBox, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            if (!this.ShowsTabs) return;
            int x = 2;
            foreach (DockContainerItem page in this.Pages)
            {
                int w = TextRenderer.MeasureText(page.Text, this.Font).Width + 12;
                Rectangle r = new Rectangle(x, this.Height - TabHeight, w, TabHeight - 2);
                page.DisplayRectangle = r;
                if (page == this.selected) e.Graphics.FillRectangle(SystemBrushes.Window, r);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
                TextRenderer.DrawText(e.Graphics, page.Text, this.Font, r, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                x += w + 1;
            }
        }

        private Rectangle CloseBox
        {
            get { return new Rectangle(this.Width - CaptionHeight, 0, CaptionHeight, CaptionHeight); }
        }

        #endregion

        #region Mouse

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!this.IsDockContainer) return;
            if (e.Y < CaptionHeight)
            {
                if (e.Button == MouseButtons.Left && this.CanHide && this.CloseBox.Contains(e.Location))
                {
                    this.ClosePage();
                }
                else if (e.Button == MouseButtons.Right)
                {
                    this.ShowDockMenu(e.Location);
                }
                return;
            }
            DockContainerItem hit = this.Pages.FirstOrDefault(p => p.DisplayRectangle.Contains(e.Location));
            if (hit != null && hit != this.selected && this.ShowsTabs)
            {
                this.selected = hit;
                this.PerformLayout();
                (this.Parent as DockSite)?.Manager?.RaiseDockTabChange(this, hit);
            }
        }

        private void ClosePage()
        {
            DockContainerItem page = this.selected;
            if (page == null) return;
            (this.Parent as DockSite)?.Manager?.RaiseDockTabClosing(this, page);
            page.Visible = false;
            if (this.Pages.Count == 0) this.Visible = false;
            this.PerformLayout();
        }

        private void ShowDockMenu(Point at)
        {
            DotNetBarManager manager = (this.Parent as DockSite)?.Manager;
            if (manager == null) return;
            ContextMenuStrip menu = new ContextMenuStrip();
            this.AddDockEntry(menu, manager, "Dock Left", eDockSide.Left, this.CanDockLeft);
            this.AddDockEntry(menu, manager, "Dock Right", eDockSide.Right, this.CanDockRight);
            this.AddDockEntry(menu, manager, "Dock Top", eDockSide.Top, this.CanDockTop);
            this.AddDockEntry(menu, manager, "Dock Bottom", eDockSide.Bottom, this.CanDockBottom);
            if (menu.Items.Count > 0) menu.Show(this, at);
        }

        private void AddDockEntry(ContextMenuStrip menu, DotNetBarManager manager, string text, eDockSide side, bool allowed)
        {
            if (!allowed || this.DockSide == side || this.DockSide == eDockSide.Document || manager.SiteOf(side) == null) return;
            menu.Items.Add(text, null, (s, e) => manager.MoveBar(this, side));
        }

        #endregion
    }

    #endregion

    #region Panels and styles

    /// <summary>A colour given directly or taken from a part of the colour scheme.</summary>
    public class ColorEx
    {
        /// <summary>The explicit colour.</summary>
        public Color Color { get; set; }

        /// <summary>Part of the scheme the colour is taken from when no explicit colour is set.</summary>
        public eColorSchemePart ColorSchemePart { get; set; }

        internal Color Resolve()
        {
            if (!this.Color.IsEmpty) return this.Color;
            switch (this.ColorSchemePart)
            {
                case eColorSchemePart.DockSiteBackgroundColor: return Color.FromArgb(227, 239, 255);
                case eColorSchemePart.DockSiteBackgroundColor2: return Color.FromArgb(175, 210, 255);
                case eColorSchemePart.BarDockedBorder: return Color.FromArgb(101, 147, 207);
                case eColorSchemePart.PanelText: return Color.FromArgb(21, 66, 139);
                default: return Color.Empty;
            }
        }
    }

    /// <summary>Background gradient, border and text colour of a panel.</summary>
    public class ItemStyle
    {
        private readonly ColorEx backColor1 = new ColorEx();
        private readonly ColorEx backColor2 = new ColorEx();
        private readonly ColorEx borderColor = new ColorEx();
        private readonly ColorEx foreColor = new ColorEx();

        /// <summary>First gradient colour.</summary>
        public ColorEx BackColor1 { get { return this.backColor1; } }
        /// <summary>Second gradient colour.</summary>
        public ColorEx BackColor2 { get { return this.backColor2; } }
        /// <summary>Border colour.</summary>
        public ColorEx BorderColor { get { return this.borderColor; } }
        /// <summary>Text colour.</summary>
        public ColorEx ForeColor { get { return this.foreColor; } }
        /// <summary>Text alignment.</summary>
        public StringAlignment Alignment { get; set; }
        /// <summary>Angle of the gradient.</summary>
        public int GradientAngle { get; set; }
        /// <summary>Kind of border.</summary>
        public eBorderType Border { get; set; }
        /// <summary>Sides the border is drawn on.</summary>
        public eBorderSide BorderSide { get; set; }

        internal void Paint(Graphics g, Rectangle r)
        {
            if (r.Width <= 0 || r.Height <= 0) return;
            Color c1 = this.backColor1.Resolve(), c2 = this.backColor2.Resolve();
            if (!c1.IsEmpty)
            {
                using (Brush brush = c2.IsEmpty ? (Brush)new SolidBrush(c1) : new LinearGradientBrush(r, c1, c2, this.GradientAngle))
                {
                    g.FillRectangle(brush, r);
                }
            }
            Color border = this.borderColor.Resolve();
            if (this.Border != eBorderType.SingleLine || border.IsEmpty) return;
            using (Pen pen = new Pen(border))
            {
                if ((this.BorderSide & eBorderSide.Left) != 0) g.DrawLine(pen, r.Left, r.Top, r.Left, r.Bottom - 1);
                if ((this.BorderSide & eBorderSide.Right) != 0) g.DrawLine(pen, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
                if ((this.BorderSide & eBorderSide.Top) != 0) g.DrawLine(pen, r.Left, r.Top, r.Right - 1, r.Top);
                if ((this.BorderSide & eBorderSide.Bottom) != 0) g.DrawLine(pen, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
            }
        }
    }

    /// <summary>The panel shown by a dock page.</summary>
    public class PanelDockContainer : Panel
    {
        private readonly ItemStyle style = new ItemStyle();

        /// <summary>Creates the panel.</summary>
        public PanelDockContainer()
        {
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>Visual style.</summary>
        public eDotNetBarStyle ColorSchemeStyle { get; set; }

        /// <summary>Background and border style.</summary>
        public ItemStyle Style
        {
            get { return this.style; }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            this.style.Paint(e.Graphics, this.ClientRectangle);
        }
    }

    #endregion
}
