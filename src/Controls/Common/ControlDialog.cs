using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrireNor.PM.UI.Controls.Common
{
    /// <summary>
    /// A dialog that hosts one control above OK and Cancel buttons. The dialog takes the
    /// control's size; OK closes it with DialogResult.OK, Cancel (or Esc) with DialogResult.Cancel.
    /// </summary>
    public class ControlDialog : Form
    {
        #region Constants

        private const int ContentMargin = 8;
        private const int ButtonsHeight = 40;
        private const int MinimumButtonsWidth = 190;

        #endregion

        #region Instance Variables

        private readonly Panel contentPanel;
        private readonly FlowLayoutPanel buttonPanel;
        private readonly Button okButton;
        private readonly Button cancelButton;
        private Control control;
        private Size controlSize = new Size(200, 100);
        private bool buttonsShown = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty dialog.
        /// </summary>
        public ControlDialog()
        {
            this.AutoScaleMode = AutoScaleMode.None;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;

            this.okButton = new Button();
            this.okButton.Text = "OK";
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(80, 26);
            this.okButton.DialogResult = DialogResult.OK;

            this.cancelButton = new Button();
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(80, 26);
            this.cancelButton.DialogResult = DialogResult.Cancel;

            // Right to left: the first button added is the rightmost one.
            this.buttonPanel = new FlowLayoutPanel();
            this.buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            this.buttonPanel.Dock = DockStyle.Bottom;
            this.buttonPanel.Height = ButtonsHeight;
            this.buttonPanel.Padding = new Padding(ContentMargin - 3, 4, ContentMargin - 3, 4);
            this.buttonPanel.Controls.Add(this.cancelButton);
            this.buttonPanel.Controls.Add(this.okButton);

            this.contentPanel = new Panel();
            this.contentPanel.Dock = DockStyle.Fill;
            this.contentPanel.Padding = new Padding(ContentMargin);

            // The panel added last is docked first, so the buttons take the bottom.
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.buttonPanel);

            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;

            fitToControl();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The hosted control. It fills the dialog, which is sized to the control's size.
        /// </summary>
        public Control Control
        {
            get { return this.control; }
            set
            {
                if (this.control != null)
                    this.contentPanel.Controls.Remove(this.control);

                this.control = value;
                if (value != null)
                {
                    this.controlSize = value.Size;
                    value.Dock = DockStyle.Fill;
                    this.contentPanel.Controls.Add(value);
                }
                fitToControl();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Leaves only the OK button.
        /// </summary>
        public void OneButton()
        {
            setCancelButtonShown(false);
        }

        /// <summary>
        /// Shows or hides the Cancel button (Esc follows it).
        /// </summary>
        private protected void setCancelButtonShown(bool shown)
        {
            this.cancelButton.Visible = shown;
            this.CancelButton = shown ? this.cancelButton : null;
        }

        /// <summary>
        /// Shows or hides the whole button row.
        /// </summary>
        private protected void setButtonsShown(bool shown)
        {
            this.buttonsShown = shown;
            this.buttonPanel.Visible = shown;
            this.AcceptButton = shown ? this.okButton : null;
            if (!shown)
                this.CancelButton = null;
            fitToControl();
        }

        /// <summary>
        /// The client size is set again before showing, since a border style set after the
        /// control may have changed it.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            fitToControl();
            base.OnLoad(e);
        }

        private void fitToControl()
        {
            int width = this.controlSize.Width + 2 * ContentMargin;
            int height = this.controlSize.Height + 2 * ContentMargin;
            if (this.buttonsShown)
            {
                width = Math.Max(width, MinimumButtonsWidth);
                height += ButtonsHeight;
            }
            this.ClientSize = new Size(width, height);
        }

        #endregion
    }
}
