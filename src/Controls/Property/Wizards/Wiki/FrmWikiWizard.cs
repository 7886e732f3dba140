namespace PrireNor.PM.UI.Controls.Property.Wizards.Wiki
{
    /// <summary>
    /// The wiki publishing wizard: the diagrams, elements and properties to publish, the wiki's
    /// address (its api.php, or the folder holding it), the user and the password.
    /// </summary>
    public class FrmWikiWizard : ServerWizard
    {
        #region Constructors

        /// <summary>
        /// Creates the wizard.
        /// </summary>
        public FrmWikiWizard()
        {
            this.Text = "Publish to Wiki";
        }

        #endregion
    }
}
