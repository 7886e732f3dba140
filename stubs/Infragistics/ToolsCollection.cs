// Stand-in for the Infragistics UltraWinToolbars library: a small replacement written from this program's calls.

using System;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Tools by key, in order: the tools registered in a manager, or the tool instances of a popup menu.
    /// </summary>
    public class ToolsCollection
    {
        #region Fields

        private readonly List<ToolBase> tools = new List<ToolBase>();
        private readonly UltraToolbarsManager manager;
        private readonly PopupMenuTool popup;

        #endregion Fields

        #region Constructors

        internal ToolsCollection(UltraToolbarsManager manager)
        {
            this.manager = manager;
        }

        internal ToolsCollection(PopupMenuTool popup)
        {
            this.popup = popup;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The number of tools.
        /// </summary>
        public int Count
        {
            get { return this.tools.Count; }
        }

        /// <summary>
        /// The tool with the given key.
        /// </summary>
        /// <exception cref="KeyNotFoundException">No tool has that key.</exception>
        public ToolBase this[string key]
        {
            get
            {
                ToolBase tool = this.Find(key);
                if (tool == null)
                {
                    throw new KeyNotFoundException("No tool with key '" + key + "'.");
                }
                return tool;
            }
        }

        internal ToolBase this[int index]
        {
            get { return this.tools[index]; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Registers a tool in the manager. Keys are unique within the manager.
        /// </summary>
        public void Add(ToolBase tool)
        {
            if (this.Find(tool.Key) != null)
            {
                throw new ArgumentException("A tool with key '" + tool.Key + "' already exists.", "tool");
            }
            tool.Manager = this.manager ?? this.popup.Manager;
            this.tools.Add(tool);
        }

        /// <summary>
        /// Adds to the popup a new instance of the manager's tool with the given key and returns it.
        /// A key already in the popup returns the instance it has.
        /// </summary>
        public ToolBase AddTool(string key)
        {
            ToolBase existing = this.Find(key);
            if (existing != null)
            {
                return existing;
            }

            UltraToolbarsManager owner = this.manager ?? this.popup.Manager;
            if (owner == null)
            {
                throw new InvalidOperationException("The popup menu is not registered in a toolbars manager.");
            }
            ToolBase instance = owner.Tools[key].CreateInstance();
            this.tools.Add(instance);
            return instance;
        }

        /// <summary>
        /// Removes every tool.
        /// </summary>
        public void Clear()
        {
            this.tools.Clear();
        }

        private ToolBase Find(string key)
        {
            return this.tools.Find(t => t.Key == key);
        }

        #endregion Methods
    }
}
