using System.Windows.Forms;

namespace PrireNor.PM.UI.Controls.Property.Wizards
{
    /// <summary>
    /// The Word and PDF documentation wizard: the diagrams, elements and properties to document and
    /// the file written.
    /// </summary>
    public class FrmDocumentation : DocumentationWizard
    {
        #region Constructors

        /// <summary>
        /// Creates the wizard.
        /// </summary>
        public FrmDocumentation()
        {
            this.PathCaption = "File:";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the filter of the file dialog (e.g. "Word document|*.doc").
        /// </summary>
        public string FileExtension { get; set; }

        /// <summary>
        /// Gets or sets the file written.
        /// </summary>
        public string FileName
        {
            get { return this.PathText.Trim(); }
            set { this.PathText = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Picks the file with a save dialog.
        /// </summary>
        protected override void browse()
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = this.FileExtension;
                dialog.FileName = this.FileName;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.FileName = dialog.FileName;
                }
            }
        }

        #endregion
    }
}
