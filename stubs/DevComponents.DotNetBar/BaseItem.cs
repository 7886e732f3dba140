// Stand-in for the DevComponents DotNetBar library: a small replacement written from this program's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>Root of every bar, ribbon and menu item: text, state, sub-items and the Click and ExpandChange events.</summary>
    [ToolboxItem(false)]
    public class BaseItem : Component
    {
        #region Fields

        private string name = string.Empty;
        private string text = string.Empty;
        private string tooltip = string.Empty;
        private bool enabled = true;
        private bool visible = true;
        private bool expanded;
        private readonly SubItemsCollection subItems;

        internal IItemHost RootHost;
        internal Control View;
        internal ToolStripItem MenuItem;
        internal SuperTooltip SuperTooltip;
        internal SuperTooltipInfo SuperTooltipInfo;

        #endregion

        #region Constructor

        /// <summary>Creates an item with no sub-items.</summary>
        public BaseItem()
        {
            this.subItems = new SubItemsCollection(this, null);
            this.CanCustomize = true;
        }

        #endregion

        #region Properties

        /// <summary>Name of the item; commands and look-ups go by it.</summary>
        public string Name
        {
            get { return this.name; }
            set { this.name = value ?? string.Empty; this.OnAppearanceChanged(); }
        }

        /// <summary>Text shown on the item.</summary>
        public virtual string Text
        {
            get { return this.text; }
            set { this.text = value ?? string.Empty; this.OnAppearanceChanged(); }
        }

        /// <summary>Plain tooltip text; empty for none.</summary>
        public string Tooltip
        {
            get { return this.tooltip; }
            set { this.tooltip = value ?? string.Empty; this.OnAppearanceChanged(); }
        }

        /// <summary>Whether the item can be used; a disabled item raises no Click.</summary>
        public bool Enabled
        {
            get { return this.enabled; }
            set { this.enabled = value; this.OnAppearanceChanged(); }
        }

        /// <summary>Whether the item is shown.</summary>
        public bool Visible
        {
            get { return this.visible; }
            set
            {
                if (this.visible == value) return;
                this.visible = value;
                this.OnAppearanceChanged();
                this.Host?.ItemsChanged();
            }
        }

        /// <summary>Free data of the caller.</summary>
        public object Tag { get; set; }

        /// <summary>Whether the user may add the item to the quick access toolbar.</summary>
        public bool CanCustomize { get; set; }

        /// <summary>Whether a separator precedes the item.</summary>
        public bool BeginGroup { get; set; }

        /// <summary>Access keys shown for the item.</summary>
        public string KeyTips { get; set; }

        /// <summary>Alignment of the item in its bar.</summary>
        public eItemAlignment ItemAlignment { get; set; }

        /// <summary>Whether the item stretches over its row.</summary>
        public bool Stretch { get; set; }

        /// <summary>Bounds of the item in the control or menu that shows it.</summary>
        public Rectangle DisplayRectangle { get; internal set; }

        /// <summary>Item whose SubItems hold this item; null for a top item.</summary>
        public BaseItem Parent { get; internal set; }

        /// <summary>Child items (drop-down entries or container content).</summary>
        public SubItemsCollection SubItems
        {
            get { return this.subItems; }
        }

        /// <summary>Whether the item's drop-down is open; setting it opens or closes it and raises ExpandChange.</summary>
        public bool Expanded
        {
            get { return this.expanded; }
            set { this.SetExpanded(value, false); }
        }

        internal IItemHost Host
        {
            get
            {
                BaseItem item = this;
                while (item.Parent != null) item = item.Parent;
                return item.RootHost;
            }
        }

        #endregion

        #region Events

        /// <summary>Raised when the item is clicked or its shortcut is pressed.</summary>
        public event EventHandler Click;

        /// <summary>Raised when the drop-down opens or closes.</summary>
        public event EventHandler ExpandChange;

        internal event EventHandler AppearanceChanged;

        #endregion

        #region Methods

        internal void RaiseClick()
        {
            if (this.enabled)
            {
                this.OnClick(EventArgs.Empty);
            }
        }

        /// <summary>Raises Click.</summary>
        protected virtual void OnClick(EventArgs e)
        {
            this.Click?.Invoke(this, e);
        }

        /// <summary>Tells the views that text, image or state changed.</summary>
        protected void OnAppearanceChanged()
        {
            this.AppearanceChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void SetExpanded(bool value, bool fromUi)
        {
            if (this.expanded == value) return;
            this.expanded = value;
            this.ExpandChange?.Invoke(this, EventArgs.Empty);
            if (!fromUi)
            {
                ItemViews.ShowExpanded(this, value);
            }
        }

        internal bool HasShortcut(eShortcut shortcut)
        {
            ButtonItem button = this as ButtonItem;
            return button != null && button.Shortcuts.Contains(shortcut);
        }

        internal virtual Control CreateView(IItemHost host)
        {
            return null;
        }

        internal virtual ToolStripItem CreateMenuItem()
        {
            return null;
        }

        internal virtual void OnViewClick(Control view, bool arrow)
        {
            this.RaiseClick();
        }

        #endregion
    }

    /// <summary>Ordered list of items, reachable by index or by item name.</summary>
    public class SubItemsCollection : IEnumerable<BaseItem>
    {
        #region Fields

        private readonly List<BaseItem> list = new List<BaseItem>();
        private readonly BaseItem owner;
        private readonly IItemHost host;

        #endregion

        internal SubItemsCollection(BaseItem owner, IItemHost host)
        {
            this.owner = owner;
            this.host = host;
        }

        #region Members

        /// <summary>Number of items.</summary>
        public int Count
        {
            get { return this.list.Count; }
        }

        /// <summary>Item at an index.</summary>
        public BaseItem this[int index]
        {
            get { return this.list[index]; }
        }

        /// <summary>First item with the given name, or null.</summary>
        public BaseItem this[string name]
        {
            get { return this.list.Find(i => i.Name == name); }
        }

        /// <summary>Adds an item at the end.</summary>
        public void Add(BaseItem item)
        {
            this.Insert(this.list.Count, item);
        }

        /// <summary>Adds items at the end, in order.</summary>
        public void AddRange(BaseItem[] items)
        {
            foreach (BaseItem item in items)
            {
                this.Insert(this.list.Count, item);
            }
        }

        /// <summary>Whether an item of that name is in the list.</summary>
        public bool Contains(string name)
        {
            return this[name] != null;
        }

        /// <summary>Position of an item, or -1.</summary>
        public int IndexOf(BaseItem item)
        {
            return this.list.IndexOf(item);
        }

        /// <summary>Enumerates the items.</summary>
        public IEnumerator<BaseItem> GetEnumerator()
        {
            return this.list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.list.GetEnumerator();
        }

        internal void Insert(int index, BaseItem item)
        {
            this.list.Insert(index, item);
            item.Parent = this.owner;
            if (this.owner == null)
            {
                item.RootHost = this.host;
            }
            this.Changed();
        }

        internal void Remove(BaseItem item)
        {
            if (this.list.Remove(item))
            {
                item.Parent = null;
                item.RootHost = null;
                this.Changed();
            }
        }

        private void Changed()
        {
            IItemHost target = this.owner != null ? this.owner.Host : this.host;
            target?.ItemsChanged();
        }

        #endregion
    }

    /// <summary>Shortcuts of a button or of the manager's auto-dispatch list.</summary>
    public class ShortcutsCollection : IEnumerable<eShortcut>
    {
        private readonly List<eShortcut> list = new List<eShortcut>();

        /// <summary>Number of shortcuts.</summary>
        public int Count
        {
            get { return this.list.Count; }
        }

        /// <summary>Shortcut at an index.</summary>
        public eShortcut this[int index]
        {
            get { return this.list[index]; }
        }

        /// <summary>Adds a shortcut.</summary>
        public void Add(eShortcut shortcut)
        {
            this.list.Add(shortcut);
        }

        /// <summary>Whether the list holds the shortcut.</summary>
        public bool Contains(eShortcut shortcut)
        {
            return this.list.Contains(shortcut);
        }

        /// <summary>Enumerates the shortcuts.</summary>
        public IEnumerator<eShortcut> GetEnumerator()
        {
            return this.list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.list.GetEnumerator();
        }

        internal static string Display(eShortcut shortcut)
        {
            Keys keys = (Keys)shortcut;
            Keys key = keys & Keys.KeyCode;
            return ((keys & Keys.Control) != 0 ? "Ctrl+" : string.Empty) + key;
        }
    }

    /// <summary>A control or menu that shows items.</summary>
    internal interface IItemHost
    {
        void ItemsChanged();

        bool ShowToolTips { get; }

        bool Compact { get; }

        RibbonControl Ribbon { get; }
    }
}
