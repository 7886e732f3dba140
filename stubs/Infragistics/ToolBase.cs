// Stand-in for the Infragistics UltraWinToolbars library: a small replacement written from this program's calls.

using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// A tool. The one registered in the manager's Tools is the root; every popup that adds it by key
    /// holds an instance of it. Instances share the root's SharedProps (and state) and have their own
    /// InstanceProps.
    /// </summary>
    public abstract class ToolBase
    {
        #region Fields

        private readonly string key;
        private readonly SharedProps sharedProps = new SharedProps();
        private readonly InstanceProps instanceProps = new InstanceProps();
        private ToolBase root;
        private UltraToolbarsManager manager;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a tool with its key.
        /// </summary>
        protected ToolBase(string key)
        {
            this.key = key;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The key that names the tool in the manager and in click events.
        /// </summary>
        public string Key
        {
            get { return this.key; }
        }

        /// <summary>
        /// Properties shared by the tool and all its instances (caption, image, tooltip, shortcut, visibility).
        /// </summary>
        public SharedProps SharedProps
        {
            get { return this.Root.sharedProps; }
        }

        /// <summary>
        /// Properties of this instance only.
        /// </summary>
        public InstanceProps InstanceProps
        {
            get { return this.instanceProps; }
        }

        /// <summary>
        /// The tool registered in the manager (this tool when it is the root).
        /// </summary>
        internal ToolBase Root
        {
            get { return this.root ?? this; }
        }

        /// <summary>
        /// The manager whose Tools hold the root, or null.
        /// </summary>
        internal UltraToolbarsManager Manager
        {
            get { return this.Root.manager; }
            set { this.Root.manager = value; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Creates a new instance of the root tool, as a popup holds it.
        /// </summary>
        internal ToolBase CreateInstance()
        {
            ToolBase instance = this.CreateEmpty();
            instance.root = this.Root;
            return instance;
        }

        /// <summary>
        /// Creates a tool of the same type with the same key.
        /// </summary>
        internal abstract ToolBase CreateEmpty();

        /// <summary>
        /// Builds the menu item that shows this instance, or null when the tool is hidden.
        /// </summary>
        internal virtual ToolStripItem CreateMenuItem(bool showToolTips)
        {
            SharedProps props = this.SharedProps;
            if (!props.Visible)
            {
                return null;
            }

            ToolStripMenuItem item = new ToolStripMenuItem(props.Caption, props.AppearancesSmall.Appearance.Image);
            item.Name = this.key;
            item.ToolTipText = showToolTips ? props.ToolTipText : null;
            if (props.Shortcut != Shortcut.None)
            {
                item.ShortcutKeyDisplayString = new KeysConverter().ConvertToString((Keys)props.Shortcut);
            }
            return item;
        }

        #endregion Methods
    }

    /// <summary>
    /// Properties shared by a tool and its instances.
    /// </summary>
    public class SharedProps
    {
        private readonly ToolAppearances appearancesSmall = new ToolAppearances();

        /// <summary>
        /// Initializes visible, empty properties.
        /// </summary>
        public SharedProps()
        {
            this.Visible = true;
            this.Shortcut = Shortcut.None;
        }

        /// <summary>
        /// The text of the menu item.
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// The tooltip of the menu item.
        /// </summary>
        public string ToolTipText { get; set; }

        /// <summary>
        /// The shortcut shown beside the caption.
        /// </summary>
        public Shortcut Shortcut { get; set; }

        /// <summary>
        /// False leaves the tool out of every menu.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// The appearance used in menus (small image).
        /// </summary>
        public ToolAppearances AppearancesSmall
        {
            get { return this.appearancesSmall; }
        }
    }

    /// <summary>
    /// Properties of one tool instance.
    /// </summary>
    public class InstanceProps
    {
        /// <summary>
        /// True draws a separator above the instance.
        /// </summary>
        public bool IsFirstInGroup { get; set; }
    }

    /// <summary>
    /// The appearances of a tool for one size.
    /// </summary>
    public class ToolAppearances
    {
        private readonly ToolAppearance appearance = new ToolAppearance();

        /// <summary>
        /// The normal appearance.
        /// </summary>
        public ToolAppearance Appearance
        {
            get { return this.appearance; }
        }
    }

    /// <summary>
    /// How a tool looks.
    /// </summary>
    public class ToolAppearance
    {
        /// <summary>
        /// The image shown beside the caption.
        /// </summary>
        public Image Image { get; set; }
    }
}
