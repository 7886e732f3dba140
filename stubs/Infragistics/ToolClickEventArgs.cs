// Stand-in for the Infragistics UltraWinToolbars library: a small replacement written from this program's calls.

using System;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Handles the click of a tool.
    /// </summary>
    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

    /// <summary>
    /// Data of a tool click: the tool instance that was clicked.
    /// </summary>
    public class ToolClickEventArgs : EventArgs
    {
        private readonly ToolBase tool;

        /// <summary>
        /// Initializes the arguments with the clicked tool.
        /// </summary>
        public ToolClickEventArgs(ToolBase tool)
        {
            this.tool = tool;
        }

        /// <summary>
        /// The clicked tool; its Key names the command.
        /// </summary>
        public ToolBase Tool
        {
            get { return this.tool; }
        }
    }
}
