using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace PrireNor.PM.UI.Controls.Editing
{
    /// <summary>
    /// A tab whose caption is edited in place: StartEdit opens an EditableLabelEdit over the tab.
    /// Enter or losing the focus commits through TextChanging (which can refuse the text), Escape cancels.
    /// </summary>
    public class EditableTabItem : TabItem
    {
        #region Instance Variables

        private EditableLabelEdit editingLabel;
        private TabStrip editingStrip;

        #endregion

        #region Properties

        /// <summary>
        /// The editor while the caption is being edited; null otherwise.
        /// </summary>
        public EditableLabelEdit EditingLabel
        {
            get { return this.editingLabel; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when an edit is committed with a changed text; setting Cancel keeps the old text.
        /// </summary>
        public event EventHandler<TextChangingEventArgs> TextChanging;

        #endregion

        #region Public Methods

        /// <summary>
        /// Opens the caption editor over the tab on its strip, with the whole caption selected.
        /// Does nothing while the tab is not shown on a strip.
        /// </summary>
        public void StartEdit()
        {
            TabStrip strip = this.Parent;
            if (this.editingLabel != null || strip == null || this.DisplayRectangle.IsEmpty)
            {
                return;
            }

            EditableLabelEdit edit = new EditableLabelEdit();
            edit.Multiline = false;
            edit.Font = strip.SelectedTab == this && strip.SelectedTabFont != null ? strip.SelectedTabFont : strip.Font;
            // The caption doubles "&" so that it is not a mnemonic; the editor shows it as the user sees it.
            edit.Text = this.Text.Replace("&&", "&");
            Rectangle bounds = this.DisplayRectangle;
            edit.Bounds = new Rectangle(bounds.X + 1, bounds.Y + Math.Max(0, (bounds.Height - edit.Height) / 2), Math.Max(bounds.Width - 2, 60), edit.Height);
            edit.EditEnded += this.onEditEnded;

            this.editingLabel = edit;
            this.editingStrip = strip;
            // A click elsewhere on the strip (another tab, the scroll arrows) commits the edit.
            strip.MouseDown += this.onStripMouseDown;
            strip.Controls.Add(edit);
            edit.BringToFront();
            edit.Focus();
            edit.SelectAll();
        }

        #endregion

        #region Private Methods

        private void onEditEnded(bool commit)
        {
            EditableLabelEdit edit = this.editingLabel;
            this.editingLabel = null;
            if (edit == null)
            {
                return;
            }

            string newText = edit.Text;
            bool hadFocus = edit.Focused;
            this.editingStrip.MouseDown -= this.onStripMouseDown;
            this.editingStrip.Controls.Remove(edit);
            this.editingStrip = null;
            edit.Dispose();
            if (hadFocus && this.AttachedControl != null && this.AttachedControl.Visible)
            {
                this.AttachedControl.Focus();
            }

            // A tab taken off its strip meanwhile keeps its caption.
            if (commit && this.Parent != null && newText != this.Text.Replace("&&", "&"))
            {
                TextChangingEventArgs e = new TextChangingEventArgs(newText);
                if (this.TextChanging != null)
                {
                    this.TextChanging(this, e);
                }
                if (!e.Cancel)
                {
                    this.Text = newText.Replace("&", "&&");
                }
            }
        }

        private void onStripMouseDown(object sender, MouseEventArgs e)
        {
            if (this.editingLabel != null)
            {
                this.editingLabel.EndEdit(true);
            }
        }

        #endregion
    }
}
