using System.Windows.Forms;

namespace PrireNor.PM.UI.Controls.Property.Wizards.SharePoint
{
    /// <summary>
    /// The SharePoint publishing wizard: the diagrams, elements and properties to publish, the
    /// server, the user, the password and the document library the pages are put in.
    /// </summary>
    public class FrmSharePointWizard : ServerWizard
    {
        #region Instance Variables

        private readonly TextBox libraryBox;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the wizard.
        /// </summary>
        public FrmSharePointWizard()
        {
            this.Text = "Publish to SharePoint";
            this.libraryBox = addRow("Library:", "libraryBox");
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the document library (e.g. Shared Documents).
        /// </summary>
        public string DocumentLibrary
        {
            get { return this.libraryBox.Text.Trim(); }
            set { this.libraryBox.Text = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Also asks for the document library.
        /// </summary>
        protected override string checkServerPage()
        {
            string missing = base.checkServerPage();
            if (missing == null && string.IsNullOrEmpty(this.DocumentLibrary))
            {
                missing = "Type the document library the pages are put in.";
            }
            return missing;
        }

        #endregion
    }
}
