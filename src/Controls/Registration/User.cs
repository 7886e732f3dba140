namespace PrireNor.PM.UI.Controls.Registration
{
    /// <summary>
    /// The user being registered.
    /// </summary>
    public class User
    {
        #region Properties

        /// <summary>
        /// The user's e-mail address.
        /// </summary>
        public string Mail { get; set; }

        #endregion
    }
}
