using System;
using System.Drawing;
using System.Windows.Forms;
using PrireNor.PM.Resources.UI;

namespace PrireNor.PM.UI.Controls.Upgrade
{
    /// <summary>
    /// Tells that a newer version exists and asks how to upgrade: automatically, through the download
    /// page, or not now. An upgrade choice closes it with DialogResult.OK and sets Result; going on
    /// without upgrading (or Esc, or the close box) closes it with DialogResult.Cancel and Result NoUpgrade.
    /// </summary>
    public class FrmAskUpgrade : Form
    {
        #region Instance Variables

        private readonly Label lblMessage;
        private readonly Label lblCurrentVersion;
        private readonly Label lblNewVersion;
        private readonly Button btnAutoUpgrade;
        private readonly Button btnDownload;
        private readonly Button btnContinue;
        private UpgradeResult result = UpgradeResult.NoUpgrade;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the dialog with both upgrade ways allowed.
        /// </summary>
        public FrmAskUpgrade()
        {
            this.Text = Messages.ApplicationTitle;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(420, 190);

            this.lblMessage = createLabel("lblMessage", "A new version of the PrireNor Modeler is available.", 16);
            this.lblCurrentVersion = createLabel("lblCurrentVersion", string.Empty, 48);
            this.lblNewVersion = createLabel("lblNewVersion", string.Empty, 72);

            this.btnAutoUpgrade = createButton("btnAutoUpgrade", "Upgrade automatically", 110, UpgradeResult.AutomaticUpgrade);
            this.btnDownload = createButton("btnDownload", "Go to the download page", 140, UpgradeResult.CustumerWebSiteUpgrade);

            this.btnContinue = new Button();
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Text = "Not now";
            this.btnContinue.Bounds = new Rectangle(300, 140, 104, 26);
            this.btnContinue.DialogResult = DialogResult.Cancel;
            this.btnContinue.Click += delegate { this.result = UpgradeResult.NoUpgrade; };

            this.Controls.AddRange(new Control[] { this.lblMessage, this.lblCurrentVersion, this.lblNewVersion,
                this.btnAutoUpgrade, this.btnDownload, this.btnContinue });
            this.CancelButton = this.btnContinue;

            this.CurrentVersion = string.Empty;
            this.NewVersion = string.Empty;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Sets the installed version shown.
        /// </summary>
        public string CurrentVersion
        {
            set { this.lblCurrentVersion.Text = "Installed version: " + value; }
        }

        /// <summary>
        /// Sets the offered version shown.
        /// </summary>
        public string NewVersion
        {
            set { this.lblNewVersion.Text = "New version: " + value; }
        }

        /// <summary>
        /// Sets whether the automatic upgrade may be chosen.
        /// </summary>
        public bool EnableAutoUpgrade
        {
            set { this.btnAutoUpgrade.Enabled = value; }
        }

        /// <summary>
        /// Sets whether the download page may be chosen.
        /// </summary>
        public bool EnableDownload
        {
            set { this.btnDownload.Enabled = value; }
        }

        /// <summary>
        /// Gets the choice made (NoUpgrade until an upgrade button is clicked).
        /// </summary>
        public UpgradeResult Result
        {
            get { return this.result; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each showing starts with no choice made.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.result = UpgradeResult.NoUpgrade;
            base.OnLoad(e);
        }

        private Label createLabel(string name, string text, int top)
        {
            Label label = new Label();
            label.Name = name;
            label.Text = text;
            label.AutoSize = false;
            label.Bounds = new Rectangle(16, top, 388, 20);
            return label;
        }

        private Button createButton(string name, string text, int top, UpgradeResult choice)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            button.Bounds = new Rectangle(16, top, 200, 26);
            button.DialogResult = DialogResult.OK;
            button.Click += delegate { this.result = choice; };
            return button;
        }

        #endregion
    }
}
