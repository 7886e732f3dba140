// Stand-in for the Infragistics UltraWinToolbars library: a small replacement written from this program's calls.

using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// A command button; clicking it raises the manager's ToolClick.
    /// </summary>
    public class ButtonTool : ToolBase
    {
        /// <summary>
        /// Initializes a button with its key.
        /// </summary>
        public ButtonTool(string key)
            : base(key)
        {
        }

        internal override ToolBase CreateEmpty()
        {
            return new ButtonTool(this.Key);
        }

        internal override ToolStripItem CreateMenuItem(bool showToolTips)
        {
            ToolStripItem item = base.CreateMenuItem(showToolTips);
            if (item != null)
            {
                item.Click += delegate { this.Manager.RaiseToolClick(this); };
            }
            return item;
        }
    }

    /// <summary>
    /// A button with a checked state shared by all its instances. Clicking it toggles the state;
    /// every change of Checked raises the manager's ToolClick.
    /// </summary>
    public class StateButtonTool : ToolBase
    {
        private bool isChecked;

        /// <summary>
        /// Initializes a state button with its key.
        /// </summary>
        public StateButtonTool(string key)
            : base(key)
        {
        }

        /// <summary>
        /// The checked state. Changing it raises ToolClick with this instance.
        /// </summary>
        public bool Checked
        {
            get { return ((StateButtonTool)this.Root).isChecked; }
            set
            {
                StateButtonTool root = (StateButtonTool)this.Root;
                if (root.isChecked != value)
                {
                    root.isChecked = value;
                    if (this.Manager != null)
                    {
                        this.Manager.RaiseToolClick(this);
                    }
                }
            }
        }

        internal override ToolBase CreateEmpty()
        {
            return new StateButtonTool(this.Key);
        }

        internal override ToolStripItem CreateMenuItem(bool showToolTips)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)base.CreateMenuItem(showToolTips);
            if (item != null)
            {
                item.Checked = this.Checked;
                item.Click += delegate { this.Checked = !this.Checked; };
            }
            return item;
        }
    }

    /// <summary>
    /// A popup menu: a list of tool instances, shown by the manager or as a sub-menu of another popup.
    /// </summary>
    public class PopupMenuTool : ToolBase
    {
        private readonly ToolsCollection tools;
        private readonly PopupMenuSettings settings = new PopupMenuSettings();

        /// <summary>
        /// Initializes an empty popup menu with its key.
        /// </summary>
        public PopupMenuTool(string key)
            : base(key)
        {
            this.tools = new ToolsCollection(this);
        }

        /// <summary>
        /// Whether the menu can be torn off into a floating toolbar (not offered by this stand-in).
        /// </summary>
        public bool AllowTearaway { get; set; }

        /// <summary>
        /// The menu's settings.
        /// </summary>
        public PopupMenuSettings Settings
        {
            get { return ((PopupMenuTool)this.Root).settings; }
        }

        /// <summary>
        /// The tool instances of the menu, in display order.
        /// </summary>
        public ToolsCollection Tools
        {
            get { return ((PopupMenuTool)this.Root).tools; }
        }

        internal override ToolBase CreateEmpty()
        {
            return new PopupMenuTool(this.Key);
        }

        internal override ToolStripItem CreateMenuItem(bool showToolTips)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)base.CreateMenuItem(showToolTips);
            if (item != null)
            {
                item.DropDown.ShowItemToolTips = this.FillItems(item.DropDownItems, showToolTips);
            }
            return item;
        }

        /// <summary>
        /// Adds the items of the visible tools, with a separator above each first-in-group item
        /// that follows another item. Returns whether the items show tooltips.
        /// </summary>
        internal bool FillItems(ToolStripItemCollection items, bool showToolTips)
        {
            bool tips = showToolTips && this.Settings.ShowToolTips != DefaultableBoolean.False;
            for (int i = 0; i < this.Tools.Count; i++)
            {
                ToolBase tool = this.Tools[i];
                ToolStripItem item = tool.CreateMenuItem(tips);
                if (item == null)
                {
                    continue;
                }
                if (tool.InstanceProps.IsFirstInGroup && items.Count > 0)
                {
                    items.Add(new ToolStripSeparator());
                }
                items.Add(item);
            }
            return tips;
        }
    }

    /// <summary>
    /// Settings of a popup menu.
    /// </summary>
    public class PopupMenuSettings
    {
        /// <summary>
        /// Whether the menu's items show their tooltips; Default follows the manager.
        /// </summary>
        public DefaultableBoolean ShowToolTips { get; set; }
    }
}
