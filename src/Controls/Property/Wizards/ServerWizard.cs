using System.Drawing;
using System.Windows.Forms;

using PrireNor.PM.UI.Controls.Common;

namespace PrireNor.PM.UI.Controls.Property.Wizards
{
    /// <summary>
    /// The common part of the publishing wizards (SharePoint, wiki): the documentation choice plus
    /// the server page: server, user and password. The password is only kept for the run.
    /// </summary>
    public class ServerWizard : DocumentationWizard
    {
        #region Constants

        private const int RowHeight = 28;

        #endregion

        #region Instance Variables

        private readonly Panel serverPanel;
        private readonly TextBox userBox;
        private readonly TextBox passwordBox;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the wizard; the path row takes the server.
        /// </summary>
        public ServerWizard()
        {
            this.PathCaption = "Server:";
            hideBrowseButton();

            this.serverPanel = new Panel();
            this.serverPanel.Dock = DockStyle.Bottom;
            this.serverPanel.Height = 6;
            this.Controls.Add(this.serverPanel);
            // Docked above the row of the server and the buttons.
            this.Controls.SetChildIndex(this.serverPanel, this.Controls.Count - 2);

            this.userBox = addRow("User:", "userBox");
            this.passwordBox = addRow("Password:", "passwordBox");
            this.passwordBox.UseSystemPasswordChar = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the server address (e.g. http://intranet).
        /// </summary>
        public string Server
        {
            get { return this.PathText.Trim(); }
            set { this.PathText = value; }
        }

        /// <summary>
        /// Gets or sets the user name on the server.
        /// </summary>
        public string User
        {
            get { return this.userBox.Text.Trim(); }
            set { this.userBox.Text = value; }
        }

        /// <summary>
        /// Gets or sets the password on the server.
        /// </summary>
        public string Password
        {
            get { return this.passwordBox.Text; }
            set { this.passwordBox.Text = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a labelled text row to the server page.
        /// </summary>
        /// <param name="caption">The label.</param>
        /// <param name="name">The name of the text box.</param>
        /// <returns>The text box.</returns>
        protected TextBox addRow(string caption, string name)
        {
            int top = this.serverPanel.Height;
            Label label = new Label();
            label.Text = caption;
            label.SetBounds(8, top + 2, 80, 20);
            TextBox box = new TextBox();
            box.Name = name;
            box.SetBounds(90, top, this.ClientSize.Width - 98, 20);
            box.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.serverPanel.Controls.Add(label);
            this.serverPanel.Controls.Add(box);
            this.serverPanel.Height += RowHeight;
            this.ClientSize = new Size(this.ClientSize.Width, this.ClientSize.Height + RowHeight);
            return box;
        }

        /// <summary>
        /// Tells what is missing on the server page.
        /// </summary>
        /// <returns>The message to show; null when nothing is missing.</returns>
        protected virtual string checkServerPage()
        {
            return string.IsNullOrEmpty(this.User) ? "Type the user name on the server." : null;
        }

        /// <summary>
        /// Keeps the wizard open after OK while the server page is incomplete.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                string missing = checkServerPage();
                if (missing != null)
                {
                    MessageBoxPrireNor.Show(this, missing, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.Cancel = true;
                    this.DialogResult = DialogResult.None;
                }
            }
            base.OnFormClosing(e);
        }

        #endregion

        #region Private methods

        private void hideBrowseButton()
        {
            Control[] found = this.Controls.Find("pathBox", true);
            if (found.Length == 0)
            {
                return;
            }
            foreach (Control control in found[0].Parent.Controls)
            {
                if (control is Button && control.Text == "...")
                {
                    control.Visible = false;
                }
            }
            found[0].Width = found[0].Parent.ClientSize.Width - found[0].Left - 8;
        }

        #endregion
    }
}
