// Stand-in for the Infragistics UltraWinToolbars library: a small replacement written from this program's calls.

using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// The look of the toolbars and menus.
    /// </summary>
    public enum ToolbarStyle
    {
        /// <summary>The default look.</summary>
        Default,
        /// <summary>The Office 2007 look.</summary>
        Office2007
    }

    /// <summary>
    /// Holds the tools by key and shows popup menus of them as context menus.
    /// </summary>
    public class UltraToolbarsManager
    {
        #region Fields

        private readonly ToolsCollection tools;

        /// <summary>
        /// The menu last shown; it is disposed when the next one is built.
        /// </summary>
        private ContextMenuStrip popupMenu;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a manager without tools.
        /// </summary>
        public UltraToolbarsManager()
        {
            this.tools = new ToolsCollection(this);
            this.ShowToolTips = true;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The look of the menus.
        /// </summary>
        public ToolbarStyle Style { get; set; }

        /// <summary>
        /// The control the manager belongs to. No dock areas are added to it.
        /// </summary>
        public Control DockWithinContainer { get; set; }

        /// <summary>
        /// Milliseconds before shortened menus show in full (menus always show in full here).
        /// </summary>
        public int ShowFullMenusDelay { get; set; }

        /// <summary>
        /// Whether menu items show their tooltips.
        /// </summary>
        public bool ShowToolTips { get; set; }

        /// <summary>
        /// The tools registered in the manager.
        /// </summary>
        public ToolsCollection Tools
        {
            get { return this.tools; }
        }

        #endregion Properties

        #region Events

        /// <summary>
        /// Occurs when a tool is clicked, or a state button's Checked changes.
        /// </summary>
        public event ToolClickEventHandler ToolClick;

        #endregion Events

        #region Methods

        /// <summary>
        /// Shows the popup menu with the given key as a context menu at the mouse position over the control.
        /// Hidden tools are left out, first-in-group tools get a separator above, sub-popups open as sub-menus.
        /// </summary>
        public void ShowPopup(string key, Control control)
        {
            PopupMenuTool popup = (PopupMenuTool)this.tools[key];

            if (this.popupMenu != null)
            {
                this.popupMenu.Dispose();
            }
            this.popupMenu = new ContextMenuStrip();
            this.popupMenu.ShowItemToolTips = popup.FillItems(this.popupMenu.Items, this.ShowToolTips);

            Point position = control.PointToClient(Control.MousePosition);
            this.popupMenu.Show(control, position);
        }

        /// <summary>
        /// Raises ToolClick for the tool instance.
        /// </summary>
        internal void RaiseToolClick(ToolBase tool)
        {
            ToolClickEventHandler handler = this.ToolClick;
            if (handler != null)
            {
                handler(this, new ToolClickEventArgs(tool));
            }
        }

        #endregion Methods
    }
}
