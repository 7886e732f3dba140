// Stand-in for the DevComponents DotNetBar library: a small replacement written from this program's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    #region Office2007RibbonForm

    /// <summary>Main window hosting a ribbon; item shortcuts pressed anywhere in it reach their items.</summary>
    public class Office2007RibbonForm : Form
    {
        /// <summary>Hands a key to the item that has it as shortcut before the focused control sees it.</summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // This stub's form only routes shortcut keys to ribbon items and keeps the standard
            // Windows frame, whereas the DotNetBar form draws the ribbon into its own Office-style
            // caption.
            if (ShortcutDispatcher.Dispatch(this, keyData)) return true;
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }

    #endregion

    #region RibbonControl

    /// <summary>Texts of the ribbon's own menus and dialog.</summary>
    public class RibbonSystemText
    {
        /// <summary>Menu entry that restores the minimised ribbon.</summary>
        public string MaximizeRibbonText { get; set; } = "Maximize the Ribbon";
        /// <summary>Menu entry that minimises the ribbon.</summary>
        public string MinimizeRibbonText { get; set; } = "Minimize the Ribbon";
        /// <summary>Context entry that adds an item to the quick access toolbar.</summary>
        public string QatAddItemText { get; set; } = "Add to Quick Access Toolbar";
        /// <summary>Title of the customise menu.</summary>
        public string QatCustomizeMenuLabel { get; set; } = "Customize Quick Access Toolbar";
        /// <summary>Menu entry that opens the customise dialog.</summary>
        public string QatCustomizeText { get; set; } = "Customize Quick Access Toolbar...";
        /// <summary>Add button of the dialog.</summary>
        public string QatDialogAddButton { get; set; } = "Add >>";
        /// <summary>Cancel button of the dialog.</summary>
        public string QatDialogCancelButton { get; set; } = "Cancel";
        /// <summary>Title of the dialog.</summary>
        public string QatDialogCaption { get; set; } = "Customize Quick Access Toolbar";
        /// <summary>Label over the command list of the dialog.</summary>
        public string QatDialogCategoriesLabel { get; set; } = "Choose commands from:";
        /// <summary>OK button of the dialog.</summary>
        public string QatDialogOkButton { get; set; } = "OK";
        /// <summary>Placement check box of the dialog.</summary>
        public string QatDialogPlacementCheckbox { get; set; } = "Place Quick Access Toolbar below the Ribbon";
        /// <summary>Remove button of the dialog.</summary>
        public string QatDialogRemoveButton { get; set; } = "Remove";
        /// <summary>Menu entry that moves the toolbar above the ribbon.</summary>
        public string QatPlaceAboveRibbonText { get; set; } = "Place Quick Access Toolbar above the Ribbon";
        /// <summary>Menu entry that moves the toolbar below the ribbon.</summary>
        public string QatPlaceBelowRibbonText { get; set; } = "Place Quick Access Toolbar below the Ribbon";
        /// <summary>Context entry that removes an item from the quick access toolbar.</summary>
        public string QatRemoveItemText { get; set; } = "Remove from Quick Access Toolbar";
    }

    /// <summary>The ribbon: quick access toolbar, tab row with caption items, and the selected tab's panel.</summary>
    public class RibbonControl : Control, IItemHost
    {
        #region Fields

        private const int RowHeight = 26;
        private const int PanelHeight = 100;
        private readonly SubItemsCollection items;
        private readonly SubItemsCollection quickToolbarItems;
        private readonly List<BaseItem> qatRemoved = new List<BaseItem>();
        private readonly List<Control> views = new List<Control>();
        private readonly RibbonSystemText systemText = new RibbonSystemText();
        private bool dirty = true;
        private bool minimized;
        private bool qatBelow;
        private eOffice2007ColorScheme colorTable;

        #endregion

        /// <summary>Creates a ribbon docked at the top.</summary>
        public RibbonControl()
        {
            this.items = new SubItemsCollection(null, this);
            this.quickToolbarItems = new SubItemsCollection(null, this);
            this.Dock = DockStyle.Top;
            this.Height = RowHeight * 2 + PanelHeight;
            this.CaptionVisible = true;
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            ColorSchemes.Apply(this, ColorSchemes.Get(eOffice2007ColorScheme.Blue, Color.Empty));
        }

        #region Properties

        /// <summary>Tabs and caption-row items.</summary>
        public SubItemsCollection Items
        {
            get { return this.items; }
        }

        /// <summary>Items of the quick access toolbar.</summary>
        public SubItemsCollection QuickToolbarItems
        {
            get { return this.quickToolbarItems; }
        }

        /// <summary>Texts of the ribbon's menus and dialog.</summary>
        public RibbonSystemText SystemText
        {
            get { return this.systemText; }
        }

        /// <summary>Font of the caption.</summary>
        public Font CaptionFont { get; set; }

        /// <summary>Font of the key tips.</summary>
        public Font KeyTipsFont { get; set; }

        /// <summary>Whether the quick access row is shown.</summary>
        public bool CaptionVisible { get; set; }

        /// <summary>Whether tab groups are shown.</summary>
        public bool TabGroupsVisible { get; set; }

        /// <summary>Height of tab groups.</summary>
        public int TabGroupHeight { get; set; }

        /// <summary>Visual style.</summary>
        public eDotNetBarStyle Style { get; set; }

        /// <summary>Colour scheme of the ribbon, its panels and bars.</summary>
        public eOffice2007ColorScheme Office2007ColorTable
        {
            get { return this.colorTable; }
            set
            {
                this.colorTable = value;
                ColorSchemes.Apply(this, ColorSchemes.Get(value, Color.Empty));
            }
        }

        /// <summary>Layout of the quick access toolbar: item names separated by commas, then ";B" when it sits below the ribbon.</summary>
        public string QatLayout
        {
            get
            {
                string names = string.Join(",", this.quickToolbarItems.Where(i => !(i is Office2007StartButton) && !(i is QatCustomizeItem)).Select(i => i.Name));
                return names + (this.qatBelow ? ";B" : string.Empty);
            }
            set
            {
                if (value == null) return;
                string[] parts = value.Split(';');
                foreach (BaseItem item in this.quickToolbarItems.Where(i => !(i is Office2007StartButton) && !(i is QatCustomizeItem)).ToList())
                {
                    this.RemoveFromQat(item);
                }
                foreach (string name in parts[0].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    BaseItem item = this.qatRemoved.Find(i => i.Name == name) ?? this.AllRibbonItems().FirstOrDefault(i => i.Name == name);
                    if (item != null) this.AddToQat(item);
                }
                this.qatBelow = parts.Length > 1 && parts[1] == "B";
                this.PerformLayout();
            }
        }

        bool IItemHost.ShowToolTips
        {
            get { return true; }
        }

        bool IItemHost.Compact
        {
            get { return true; }
        }

        RibbonControl IItemHost.Ribbon
        {
            get { return this; }
        }

        internal RibbonTabItem SelectedTab
        {
            get { return this.items.OfType<RibbonTabItem>().FirstOrDefault(t => t.Checked); }
        }

        #endregion

        /// <summary>Raised after the user changed the quick access toolbar.</summary>
        public event EventHandler AfterQatDialogChangesApplied;

        #region Layout

        void IItemHost.ItemsChanged()
        {
            this.dirty = true;
            this.PerformLayout();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is RibbonPanel) e.Control.Visible = false;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            if (this.dirty)
            {
                this.dirty = false;
                ItemViews.Clear(this, this.views);
                ItemViews.Build(this, this, this.quickToolbarItems, this.views);
                ItemViews.Build(this, this, this.items, this.views);
                RibbonTabItem selected = this.SelectedTab ?? this.items.OfType<RibbonTabItem>().FirstOrDefault();
                if (selected != null) this.SelectTab(selected);
            }
            int qatTop = this.qatBelow ? RowHeight + (this.minimized ? 0 : PanelHeight) : 0;
            int tabTop = this.qatBelow || !this.CaptionVisible ? 0 : RowHeight;
            int panelTop = tabTop + RowHeight;
            int x = 2;
            foreach (BaseItem item in this.quickToolbarItems)
            {
                Size s = ItemViews.Arrange(item, new Point(x, qatTop + 1), 0, true);
                x += s.Width + 1;
            }
            x = 2;
            foreach (BaseItem tab in this.items.OfType<RibbonTabItem>())
            {
                Size s = ItemViews.Arrange(tab, new Point(x, tabTop + 1), 0, true);
                x += s.Width + 2;
            }
            int right = this.Width - 2;
            foreach (BaseItem item in this.items.Where(i => !(i is RibbonTabItem)).Reverse())
            {
                Size s = ItemViews.Arrange(item, Point.Empty, 0, false);
                right -= s.Width + 2;
                ItemViews.Arrange(item, new Point(right, tabTop + 1), 0, true);
            }
            foreach (RibbonPanel panel in this.Controls.OfType<RibbonPanel>())
            {
                panel.Bounds = new Rectangle(0, panelTop, this.Width, PanelHeight);
            }
            int height = RowHeight * (this.CaptionVisible || this.qatBelow ? 2 : 1) + (this.minimized ? 0 : PanelHeight);
            if (this.Height != height) this.Height = height;
        }

        internal void SelectTab(RibbonTabItem tab)
        {
            foreach (RibbonTabItem other in this.items.OfType<RibbonTabItem>())
            {
                if (other != tab) other.Checked = false;
                if (other.Panel != null) other.Panel.Visible = other == tab && !this.minimized;
            }
            if (!tab.Checked) tab.Checked = true;
        }

        #endregion

        #region Quick access toolbar

        internal IEnumerable<BaseItem> AllRibbonItems()
        {
            foreach (RibbonTabItem tab in this.items.OfType<RibbonTabItem>())
            {
                if (tab.Panel == null) continue;
                foreach (RibbonBar bar in tab.Panel.Controls.OfType<RibbonBar>())
                {
                    foreach (BaseItem item in Flatten(bar.Items)) yield return item;
                }
            }
        }

        internal static IEnumerable<BaseItem> Flatten(IEnumerable<BaseItem> items)
        {
            foreach (BaseItem item in items)
            {
                yield return item;
                foreach (BaseItem sub in Flatten(item.SubItems)) yield return sub;
            }
        }

        private void AddToQat(BaseItem item)
        {
            BaseItem entry = item;
            if (!this.qatRemoved.Remove(item))
            {
                ButtonItem source = item as ButtonItem;
                if (source == null) return;
                ButtonItem copy = new ButtonItem { Name = source.Name, Text = source.Text, Image = source.ImageSmall ?? source.Image, Enabled = source.Enabled };
                copy.Click += (s, e) => source.RaiseClick();
                entry = copy;
            }
            int index = this.quickToolbarItems.Count;
            if (index > 0 && this.quickToolbarItems[index - 1] is QatCustomizeItem) index--;
            this.quickToolbarItems.Insert(index, entry);
        }

        private void RemoveFromQat(BaseItem item)
        {
            this.quickToolbarItems.Remove(item);
            if (this.AllRibbonItems().All(i => i.Name != item.Name)) this.qatRemoved.Add(item);
        }

        private void ChangesApplied()
        {
            this.PerformLayout();
            this.AfterQatDialogChangesApplied?.Invoke(this, EventArgs.Empty);
        }

        internal void ShowCustomizeMenu(Control at)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add(new ToolStripLabel(this.systemText.QatCustomizeMenuLabel) { Font = new Font(SystemFonts.MenuFont, FontStyle.Bold) });
            foreach (BaseItem item in this.quickToolbarItems.Where(i => !(i is Office2007StartButton) && !(i is QatCustomizeItem)).ToList())
            {
                BaseItem current = item;
                ToolStripMenuItem entry = new ToolStripMenuItem(item.Text.Length > 0 ? item.Text : item.Name) { Checked = true };
                entry.Click += (s, e) => { this.RemoveFromQat(current); this.ChangesApplied(); };
                menu.Items.Add(entry);
            }
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add(this.systemText.QatCustomizeText, null, (s, e) => this.ShowCustomizeDialog());
            menu.Items.Add(this.qatBelow ? this.systemText.QatPlaceAboveRibbonText : this.systemText.QatPlaceBelowRibbonText, null, (s, e) => { this.qatBelow = !this.qatBelow; this.PerformLayout(); });
            menu.Items.Add(this.minimized ? this.systemText.MaximizeRibbonText : this.systemText.MinimizeRibbonText, null, (s, e) => this.SetMinimized(!this.minimized));
            menu.Show(at, new Point(0, at.Height));
        }

        internal void ShowItemMenu(BaseItem item, Control at, Point location)
        {
            bool inQat = this.quickToolbarItems.IndexOf(item) >= 0;
            if (!inQat && (!(item is ButtonItem) || !item.CanCustomize || this.quickToolbarItems.Contains(item.Name))) return;
            ContextMenuStrip menu = new ContextMenuStrip();
            if (inQat)
            {
                menu.Items.Add(this.systemText.QatRemoveItemText, null, (s, e) => { this.RemoveFromQat(item); this.ChangesApplied(); });
            }
            else
            {
                menu.Items.Add(this.systemText.QatAddItemText, null, (s, e) => { this.AddToQat(item); this.ChangesApplied(); });
            }
            menu.Show(at, location);
        }

        private void SetMinimized(bool value)
        {
            this.minimized = value;
            RibbonTabItem selected = this.SelectedTab;
            if (selected != null) this.SelectTab(selected);
            this.PerformLayout();
        }

        private void ShowCustomizeDialog()
        {
            List<BaseItem> available = this.AllRibbonItems().Where(i => i is ButtonItem && i.CanCustomize && i.Text.Length > 0).Concat(this.qatRemoved).ToList();
            List<BaseItem> current = this.quickToolbarItems.Where(i => !(i is Office2007StartButton) && !(i is QatCustomizeItem)).ToList();
            using (Form dialog = new Form { Text = this.systemText.QatDialogCaption, ClientSize = new Size(460, 320), FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterParent })
            {
                Label label = new Label { Text = this.systemText.QatDialogCategoriesLabel, Bounds = new Rectangle(10, 8, 300, 18) };
                ListBox left = new ListBox { Bounds = new Rectangle(10, 28, 180, 220), DisplayMember = "Text" };
                ListBox right = new ListBox { Bounds = new Rectangle(270, 28, 180, 220), DisplayMember = "Text" };
                left.Items.AddRange(available.Where(i => current.All(c => c.Name != i.Name)).Cast<object>().ToArray());
                right.Items.AddRange(current.Cast<object>().ToArray());
                Button add = new Button { Text = this.systemText.QatDialogAddButton, Bounds = new Rectangle(196, 90, 68, 24) };
                Button remove = new Button { Text = this.systemText.QatDialogRemoveButton, Bounds = new Rectangle(196, 124, 68, 24) };
                add.Click += (s, e) => { if (left.SelectedItem != null) { right.Items.Add(left.SelectedItem); left.Items.Remove(left.SelectedItem); } };
                remove.Click += (s, e) => { if (right.SelectedItem != null) { left.Items.Add(right.SelectedItem); right.Items.Remove(right.SelectedItem); } };
                CheckBox below = new CheckBox { Text = this.systemText.QatDialogPlacementCheckbox, Checked = this.qatBelow, Bounds = new Rectangle(10, 256, 440, 20) };
                Button ok = new Button { Text = this.systemText.QatDialogOkButton, DialogResult = DialogResult.OK, Bounds = new Rectangle(290, 286, 76, 24) };
                Button cancel = new Button { Text = this.systemText.QatDialogCancelButton, DialogResult = DialogResult.Cancel, Bounds = new Rectangle(374, 286, 76, 24) };
                dialog.Controls.AddRange(new Control[] { label, left, right, add, remove, below, ok, cancel });
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                if (dialog.ShowDialog(this.FindForm()) != DialogResult.OK) return;
                List<BaseItem> chosen = right.Items.Cast<BaseItem>().ToList();
                foreach (BaseItem item in current.Where(c => !chosen.Contains(c))) this.RemoveFromQat(item);
                foreach (BaseItem item in chosen.Where(c => !current.Contains(c))) this.AddToQat(item);
                this.qatBelow = below.Checked;
                this.ChangesApplied();
            }
        }

        #endregion
    }

    /// <summary>The page of a ribbon tab; holds RibbonBars side by side.</summary>
    public class RibbonPanel : Panel
    {
        /// <summary>Visual style.</summary>
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
    }

    #endregion

    #region RibbonBar

    /// <summary>A group of items on a ribbon panel, with its caption under them.</summary>
    public class RibbonBar : Control, IItemHost
    {
        private const int CaptionHeight = 17;
        private readonly SubItemsCollection items;
        private readonly List<Control> views = new List<Control>();
        private bool dirty = true;

        /// <summary>Creates a bar docked at the left of its panel.</summary>
        public RibbonBar()
        {
            this.items = new SubItemsCollection(null, this);
            this.Dock = DockStyle.Left;
            this.Width = 60;
            this.ItemSpacing = 2;
            this.ShowToolTips = true;
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>Items of the bar.</summary>
        public SubItemsCollection Items
        {
            get { return this.items; }
        }

        /// <summary>Whether the bar may collapse when space runs out.</summary>
        public bool AutoOverflowEnabled { get; set; }

        /// <summary>Whether the bar handles dialog keys of hosted controls.</summary>
        public bool ContainerControlProcessDialogKey { get; set; }

        /// <summary>Whether plain tooltips are shown.</summary>
        public bool ShowToolTips { get; set; }

        /// <summary>Whether the user may customise the bar.</summary>
        public bool CanCustomize { get; set; }

        /// <summary>Space between items.</summary>
        public int ItemSpacing { get; set; }

        /// <summary>Whether top items go side by side or one below the other.</summary>
        public eOrientation LayoutOrientation { get; set; }

        /// <summary>Vertical alignment of the items.</summary>
        public eVerticalItemsAlignment VerticalItemAlignment { get; set; }

        /// <summary>Licence key text; not checked.</summary>
        public string LicenseKey { get; set; }

        /// <summary>Visual style.</summary>
        public eDotNetBarStyle Style { get; set; }

        bool IItemHost.Compact
        {
            get { return false; }
        }

        RibbonControl IItemHost.Ribbon
        {
            get
            {
                Control c = this.Parent;
                while (c != null && !(c is RibbonControl)) c = c.Parent;
                return c as RibbonControl;
            }
        }

        void IItemHost.ItemsChanged()
        {
            this.dirty = true;
            this.PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            if (this.dirty)
            {
                this.dirty = false;
                ItemViews.Clear(this, this.views);
                ItemViews.Build(this, this, this.items, this.views);
            }
            int full = Math.Max(24, this.Height - CaptionHeight - 6);
            int x = 4, y = 3, width = 0;
            foreach (BaseItem item in this.items)
            {
                Size s = ItemViews.Arrange(item, new Point(x, y), full, true);
                if (s.IsEmpty) continue;
                if (this.LayoutOrientation == eOrientation.Vertical)
                {
                    y += s.Height + this.ItemSpacing;
                    width = Math.Max(width, s.Width);
                }
                else
                {
                    x += s.Width + this.ItemSpacing;
                    width = x - 4;
                }
            }
            int caption = TextRenderer.MeasureText(this.Text ?? string.Empty, this.Font).Width;
            int wanted = Math.Max(width, caption) + 10;
            if (this.Width != wanted) this.Width = wanted;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.PerformLayout();
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle caption = new Rectangle(0, this.Height - CaptionHeight, this.Width - 2, CaptionHeight);
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, caption, SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            e.Graphics.DrawLine(SystemPens.ControlDark, this.Width - 1, 4, this.Width - 1, this.Height - 4);
        }
    }

    #endregion
}
