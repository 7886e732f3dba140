namespace PrireNor.PM.UI.Controls.Common
{
    /// <summary>
    /// A dialog that hosts one control above an OK button, with a Cancel button on demand; the
    /// buttons can also be hidden when the hosted control closes the form itself.
    /// </summary>
    public class BasicForm : ControlDialog
    {
        #region Instance Variables

        private bool showCancelButton;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty form with the OK button only.
        /// </summary>
        public BasicForm()
        {
            setCancelButtonShown(false);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Shows the Cancel button (default: hidden).
        /// </summary>
        public bool ShowCancelButton
        {
            get { return this.showCancelButton; }
            set
            {
                this.showCancelButton = value;
                setCancelButtonShown(value);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Hides the buttons; the hosted control closes the form.
        /// </summary>
        public void HideButtons()
        {
            setButtonsShown(false);
        }

        #endregion
    }
}
