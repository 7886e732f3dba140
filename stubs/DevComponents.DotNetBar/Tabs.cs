// Stand-in for the DevComponents DotNetBar library: a small replacement written from this program's calls.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    #region TabItem

    /// <summary>Arguments of TabStrip.SelectedTabChanging; setting Cancel keeps the current tab.</summary>
    public class TabStripTabChangingEventArgs : EventArgs
    {
        internal TabStripTabChangingEventArgs(TabItem oldTab, TabItem newTab)
        {
            this.OldTab = oldTab;
            this.NewTab = newTab;
        }

        /// <summary>The tab selected so far.</summary>
        public TabItem OldTab { get; private set; }

        /// <summary>The tab about to be selected.</summary>
        public TabItem NewTab { get; private set; }

        /// <summary>Set to keep the current tab.</summary>
        public bool Cancel { get; set; }
    }

    /// <summary>A tab of a tab strip; selecting it shows its AttachedControl.</summary>
    [ToolboxItem(false)]
    public class TabItem : Component
    {
        private string text = string.Empty;
        private bool visible = true;

        /// <summary>Creates a tab.</summary>
        public TabItem()
        {
        }

        /// <summary>Creates a tab owned by a container.</summary>
        public TabItem(IContainer container) : this()
        {
            container?.Add(this);
        }

        /// <summary>The control shown while the tab is selected.</summary>
        public Control AttachedControl { get; set; }

        /// <summary>Name of the tab.</summary>
        public string Name { get; set; }

        /// <summary>Caption of the tab.</summary>
        public string Text
        {
            get { return this.text; }
            set { this.text = value ?? string.Empty; this.Parent?.TabsChanged(); }
        }

        /// <summary>Whether the tab is shown.</summary>
        public bool Visible
        {
            get { return this.visible; }
            set { this.visible = value; this.Parent?.TabsChanged(); }
        }

        /// <summary>Bounds of the tab in its strip.</summary>
        public Rectangle DisplayRectangle { get; internal set; }

        /// <summary>The strip showing the tab.</summary>
        public TabStrip Parent { get; internal set; }

        /// <summary>Raised when a mouse button goes down on the tab.</summary>
        public event MouseEventHandler MouseDown;

        /// <summary>Raised when a mouse button goes up on the tab.</summary>
        public event MouseEventHandler MouseUp;

        internal void RaiseMouseDown(MouseEventArgs e)
        {
            this.MouseDown?.Invoke(this, e);
        }

        internal void RaiseMouseUp(MouseEventArgs e)
        {
            this.MouseUp?.Invoke(this, e);
        }
    }

    /// <summary>The tabs of a strip.</summary>
    public class TabsCollection : Collection<TabItem>
    {
        private readonly TabStrip strip;

        internal TabsCollection(TabStrip strip)
        {
            this.strip = strip;
        }

        protected override void InsertItem(int index, TabItem item)
        {
            base.InsertItem(index, item);
            item.Parent = this.strip;
            this.strip.TabAdded(item);
        }

        protected override void RemoveItem(int index)
        {
            TabItem item = this[index];
            base.RemoveItem(index);
            item.Parent = null;
            this.strip.TabRemoved(item, index);
        }

        protected override void ClearItems()
        {
            while (this.Count > 0) this.RemoveItem(this.Count - 1);
        }

        internal void Move(TabItem item, int index)
        {
            this.Items.Remove(item);
            this.Items.Insert(index, item);
            this.strip.TabsChanged();
        }
    }

    #endregion

    #region TabStrip

    /// <summary>The row of tabs: selection with a cancellable SelectedTabChanging, hit testing, drag reordering and scroll arrows.</summary>
    public class TabStrip : Control
    {
        private const int NavigationWidth = 30;
        private readonly TabsCollection tabs;
        private TabItem selected;
        private TabItem dragged;
        private int firstShown;

        /// <summary>Handler of SelectedTabChanging.</summary>
        public delegate void SelectedTabChangingEventHandler(object sender, TabStripTabChangingEventArgs e);

        /// <summary>Creates an empty strip.</summary>
        public TabStrip()
        {
            this.tabs = new TabsCollection(this);
            this.Height = 24;
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        #region Properties

        /// <summary>The tabs.</summary>
        public TabsCollection Tabs
        {
            get { return this.tabs; }
        }

        /// <summary>The selected tab; setting it raises SelectedTabChanging first.</summary>
        public TabItem SelectedTab
        {
            get { return this.selected; }
            set { this.Select(value); }
        }

        /// <summary>Whether tabs can be dragged to a new place.</summary>
        public bool CanReorderTabs { get; set; }

        /// <summary>Font of the selected tab.</summary>
        public Font SelectedTabFont { get; set; }

        /// <summary>Whether the tabs hang from the bottom edge.</summary>
        public eTabStripAlignment TabAlignment { get; set; }

        #endregion

        /// <summary>Raised before another tab is selected; can be cancelled.</summary>
        public event SelectedTabChangingEventHandler SelectedTabChanging;

        internal event EventHandler SelectedTabChanged;

        #region Selection

        internal bool Select(TabItem tab)
        {
            if (tab == this.selected) return true;
            TabStripTabChangingEventArgs e = new TabStripTabChangingEventArgs(this.selected, tab);
            this.SelectedTabChanging?.Invoke(this, e);
            if (e.Cancel) return false;
            this.SetSelected(tab);
            return true;
        }

        private void SetSelected(TabItem tab)
        {
            this.selected = tab;
            int index = this.tabs.IndexOf(tab);
            if (index >= 0 && index < this.firstShown) this.firstShown = index;
            this.TabsChanged();
            this.SelectedTabChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void TabAdded(TabItem tab)
        {
            if (this.selected == null) this.SetSelected(tab); else this.TabsChanged();
        }

        internal void TabRemoved(TabItem tab, int index)
        {
            if (tab == this.selected)
            {
                TabItem next = this.tabs.Count == 0 ? null : this.tabs[Math.Min(index, this.tabs.Count - 1)];
                if (next == null || !this.Select(next))
                {
                    if (this.selected == tab) this.SetSelected(next);
                }
            }
            this.firstShown = Math.Max(0, Math.Min(this.firstShown, this.tabs.Count - 1));
            this.TabsChanged();
        }

        internal void TabsChanged()
        {
            this.LayoutTabs();
            this.Invalidate();
        }

        #endregion

        #region Layout, hit testing, painting

        private Font TabFont(TabItem tab)
        {
            return tab == this.selected && this.SelectedTabFont != null ? this.SelectedTabFont : this.Font;
        }

        private void LayoutTabs()
        {
            int x = 2;
            for (int i = 0; i < this.tabs.Count; i++)
            {
                TabItem tab = this.tabs[i];
                if (!tab.Visible || i < this.firstShown)
                {
                    tab.DisplayRectangle = Rectangle.Empty;
                    continue;
                }
                int width = Math.Max(40, TextRenderer.MeasureText(tab.Text, this.TabFont(tab)).Width + 16);
                tab.DisplayRectangle = new Rectangle(x, 0, width, this.Height - 1);
                x += width;
            }
        }

        /// <summary>The visible tab at a point of the strip, or null.</summary>
        public TabItem HitTest(int x, int y)
        {
            if (x >= this.Width - NavigationWidth) return null;
            return this.tabs.FirstOrDefault(t => t.Visible && t.DisplayRectangle.Contains(x, y));
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.LayoutTabs();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.Clear(SystemColors.Control);
            bool bottom = this.TabAlignment == eTabStripAlignment.Bottom;
            g.DrawLine(SystemPens.ControlDark, 0, bottom ? 0 : this.Height - 1, this.Width, bottom ? 0 : this.Height - 1);
            foreach (TabItem tab in this.tabs)
            {
                Rectangle r = tab.DisplayRectangle;
                if (r.IsEmpty || r.Left >= this.Width - NavigationWidth) continue;
                r.Width = Math.Min(r.Width, this.Width - NavigationWidth - r.Left);
                g.FillRectangle(tab == this.selected ? SystemBrushes.Window : SystemBrushes.ControlLight, r);
                g.DrawRectangle(SystemPens.ControlDark, r);
                TextRenderer.DrawText(g, tab.Text, this.TabFont(tab), r, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            Rectangle nav = new Rectangle(this.Width - NavigationWidth, 0, NavigationWidth, this.Height);
            TextRenderer.DrawText(g, "<", this.Font, new Rectangle(nav.X, 0, NavigationWidth / 2, this.Height), SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            TextRenderer.DrawText(g, ">", this.Font, new Rectangle(nav.X + NavigationWidth / 2, 0, NavigationWidth / 2, this.Height), SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        #endregion

        #region Mouse

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.X >= this.Width - NavigationWidth)
            {
                bool back = e.X < this.Width - NavigationWidth / 2;
                this.firstShown = Math.Max(0, Math.Min(this.tabs.Count - 1, this.firstShown + (back ? -1 : 1)));
                this.TabsChanged();
                return;
            }
            TabItem tab = this.HitTest(e.X, e.Y);
            if (tab == null) return;
            tab.RaiseMouseDown(e);
            if (e.Button == MouseButtons.Left && tab.Parent == this)
            {
                this.Select(tab);
                this.dragged = tab;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (this.dragged == null || e.Button != MouseButtons.Left || !this.CanReorderTabs) return;
            TabItem over = this.HitTest(e.X, e.Y);
            if (over != null && over != this.dragged)
            {
                this.tabs.Move(this.dragged, this.tabs.IndexOf(over));
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.dragged = null;
            this.HitTest(e.X, e.Y)?.RaiseMouseUp(e);
        }

        #endregion
    }

    #endregion

    #region TabControl

    /// <summary>A tab strip with the attached control of the selected tab above (or below) it.</summary>
    public class TabControl : Control, ISupportInitialize
    {
        private readonly TabStrip strip = new TabStrip();
        private int pendingIndex = -1;
        private bool initializing;

        /// <summary>Creates the control with its strip.</summary>
        public TabControl()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.strip.SelectedTabChanged += (s, e) => this.ShowSelected();
            this.Controls.Add(this.strip);
        }

        #region Properties

        /// <summary>The strip of tabs.</summary>
        public TabStrip TabStrip
        {
            get { return this.strip; }
        }

        /// <summary>The tabs.</summary>
        public TabsCollection Tabs
        {
            get { return this.strip.Tabs; }
        }

        /// <summary>The selected tab; setting it raises SelectedTabChanging first.</summary>
        public TabItem SelectedTab
        {
            get { return this.strip.SelectedTab; }
            set { this.strip.SelectedTab = value; }
        }

        /// <summary>Index of the selected tab; a value beyond the tabs is applied once they exist.</summary>
        public int SelectedTabIndex
        {
            get { return this.strip.SelectedTab == null ? -1 : this.Tabs.IndexOf(this.strip.SelectedTab); }
            set
            {
                if (value >= 0 && value < this.Tabs.Count && !this.initializing) this.strip.SelectedTab = this.Tabs[value];
                else this.pendingIndex = value;
            }
        }

        /// <summary>Whether tabs can be dragged to a new place.</summary>
        public bool CanReorderTabs
        {
            get { return this.strip.CanReorderTabs; }
            set { this.strip.CanReorderTabs = value; }
        }

        /// <summary>Font of the selected tab.</summary>
        public Font SelectedTabFont
        {
            get { return this.strip.SelectedTabFont; }
            set { this.strip.SelectedTabFont = value; this.strip.TabsChanged(); }
        }

        /// <summary>Look of the tabs.</summary>
        public eTabStripStyle Style { get; set; }

        /// <summary>Side the tabs are on.</summary>
        public eTabStripAlignment TabAlignment
        {
            get { return this.strip.TabAlignment; }
            set { this.strip.TabAlignment = value; this.PerformLayout(); }
        }

        /// <summary>How tabs are sized.</summary>
        public eTabLayoutType TabLayoutType { get; set; }

        #endregion

        /// <summary>Raised before another tab is selected; can be cancelled.</summary>
        public event TabStrip.SelectedTabChangingEventHandler SelectedTabChanging
        {
            add { this.strip.SelectedTabChanging += value; }
            remove { this.strip.SelectedTabChanging -= value; }
        }

        #region ISupportInitialize

        /// <summary>Holds selection while the designer code runs.</summary>
        public void BeginInit()
        {
            this.initializing = true;
        }

        /// <summary>Applies the selected index set during initialisation.</summary>
        public void EndInit()
        {
            this.initializing = false;
            if (this.pendingIndex >= 0 && this.pendingIndex < this.Tabs.Count) this.strip.SelectedTab = this.Tabs[this.pendingIndex];
            this.pendingIndex = -1;
            this.ShowSelected();
        }

        #endregion

        #region Layout

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            this.ShowSelected();
        }

        private void ShowSelected()
        {
            Control shown = this.strip.SelectedTab?.AttachedControl;
            foreach (Control c in this.Controls)
            {
                if (c != this.strip) c.Visible = c == shown;
            }
            this.PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            int h = this.strip.Height;
            bool bottom = this.TabAlignment == eTabStripAlignment.Bottom;
            this.strip.Bounds = new Rectangle(0, bottom ? this.Height - h : 0, this.Width, h);
            Rectangle page = new Rectangle(0, bottom ? 0 : h, this.Width, Math.Max(0, this.Height - h));
            foreach (Control c in this.Controls)
            {
                if (c != this.strip) c.Bounds = page;
            }
        }

        #endregion
    }

    /// <summary>The page attached to a tab, painted with its style.</summary>
    public class TabControlPanel : Panel
    {
        private readonly ItemStyle style = new ItemStyle();

        /// <summary>Creates the panel.</summary>
        public TabControlPanel()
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

        /// <summary>The tab this panel belongs to.</summary>
        public TabItem TabItem { get; set; }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            this.style.Paint(e.Graphics, this.ClientRectangle);
        }
    }

    #endregion
}
