using System;

namespace PrireNor.PM.UI.Controls.Editing
{
    /// <summary>
    /// Arguments of EditableTabItem.TextChanging: the text the user typed; setting Cancel keeps the old text.
    /// </summary>
    public class TextChangingEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Creates the arguments for a new text.
        /// </summary>
        /// <param name="newText">The text about to be set.</param>
        public TextChangingEventArgs(string newText)
        {
            this.NewText = newText;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The text about to be set.
        /// </summary>
        public string NewText { get; private set; }

        /// <summary>
        /// Set to refuse the new text.
        /// </summary>
        public bool Cancel { get; set; }

        #endregion
    }
}
