using System;
using System.Windows.Forms;
using Crainiate.ERM4.Editing;

namespace PrireNor.PM.UI.Controls.Editing
{
    /// <summary>
    /// The in-place text editor of diagram labels and tab captions. Enter commits, Escape restores the
    /// text it started with, losing the focus commits. On a diagram the edit ends through
    /// Diagram.StopEdit, which hands the text to the label.
    /// </summary>
    public class EditableLabelEdit : TextBox, ILabelEdit
    {
        #region Instance Variables

        private string originalText = string.Empty;
        private bool ending;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the editor: a bordered text box whose long text wraps.
        /// </summary>
        public EditableLabelEdit()
        {
            this.Multiline = true;
            this.WordWrap = true;
            this.BorderStyle = BorderStyle.FixedSingle;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Index just past the selected text; setting it selects from SelectionStart up to it.
        /// </summary>
        public int SelectionEnd
        {
            get { return this.SelectionStart + this.SelectionLength; }
            set { this.SelectionLength = Math.Max(0, value - this.SelectionStart); }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when the edit ends, with true when it is committed; whoever opened the editor removes it.
        /// Without a handler the editor ends the edit of the diagram it sits on.
        /// </summary>
        internal event Action<bool> EditEnded;

        #endregion

        #region Public Methods

        /// <summary>
        /// Runs an editing command on the text: "cut", "copy", "paste", "select all" or "delete".
        /// </summary>
        /// <param name="command">The command name, in any case.</param>
        public void DoCommand(string command)
        {
            switch ((command ?? string.Empty).ToLowerInvariant())
            {
                case "cut":
                    this.Cut();
                    break;
                case "copy":
                    this.Copy();
                    break;
                case "paste":
                    this.Paste();
                    break;
                case "select all":
                    this.SelectAll();
                    break;
                case "delete":
                    this.deleteText();
                    break;
            }
        }

        #endregion

        #region Overrides

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (this.Parent != null)
            {
                this.originalText = this.Text;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Enter || keyData == Keys.Escape)
            {
                this.EndEdit(keyData == Keys.Enter);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            this.EndEdit(true);
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Ends the edit; when commit is false the starting text comes back first.
        /// </summary>
        internal void EndEdit(bool commit)
        {
            if (this.ending || this.IsDisposed || this.Parent == null)
            {
                return;
            }
            this.ending = true;
            try
            {
                if (!commit)
                {
                    this.Text = this.originalText;
                }
                if (this.EditEnded != null)
                {
                    this.EditEnded(commit);
                }
                else
                {
                    Crainiate.ERM4.Diagram diagram = this.Parent as Crainiate.ERM4.Diagram;
                    if (diagram != null)
                    {
                        diagram.StopEdit();
                    }
                }
            }
            finally
            {
                this.ending = false;
            }
        }

        #endregion

        #region Private Methods

        private void deleteText()
        {
            if (this.SelectionLength > 0)
            {
                this.SelectedText = string.Empty;
            }
            else if (this.SelectionStart < this.TextLength)
            {
                int start = this.SelectionStart;
                this.Text = this.Text.Remove(start, 1);
                this.SelectionStart = start;
            }
        }

        #endregion
    }
}
