using System.Windows.Forms;

namespace PrireNor.PM.UI.Controls.Common
{
    /// <summary>
    /// The program's message box.
    /// </summary>
    public static class MessageBoxPrireNor
    {
        #region Methods

        /// <summary>
        /// Shows a message box and returns the button the user chose.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }

        /// <summary>
        /// Shows a message box in front of an owner window (null: none) and returns the button the
        /// user chose.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (owner == null)
                return MessageBox.Show(text, caption, buttons, icon);

            return MessageBox.Show(owner, text, caption, buttons, icon);
        }

        #endregion
    }
}
