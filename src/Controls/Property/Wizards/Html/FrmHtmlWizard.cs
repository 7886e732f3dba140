using System.Windows.Forms;

namespace PrireNor.PM.UI.Controls.Property.Wizards.Html
{
    /// <summary>
    /// The HTML publishing wizard: the diagrams, elements and properties to publish and the folder
    /// the site is written to.
    /// </summary>
    public class FrmHtmlWizard : DocumentationWizard
    {
        #region Constructors

        /// <summary>
        /// Creates the wizard.
        /// </summary>
        public FrmHtmlWizard()
        {
            this.Text = "Publish to HTML";
            this.PathCaption = "Folder:";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the folder the site is written to.
        /// </summary>
        public string ExportPath
        {
            get { return this.PathText.Trim(); }
            set { this.PathText = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Picks the folder with a folder dialog.
        /// </summary>
        protected override void browse()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.ShowNewFolderButton = true;
                dialog.SelectedPath = this.ExportPath;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.ExportPath = dialog.SelectedPath;
                }
            }
        }

        #endregion
    }
}
