namespace PrireNor.PM.UI.Controls.Upgrade
{
    /// <summary>
    /// The choice made in FrmAskUpgrade.
    /// </summary>
    public enum UpgradeResult
    {
        /// <summary>
        /// Go on with the installed version.
        /// </summary>
        NoUpgrade,

        /// <summary>
        /// Download and start the installer through the updater.
        /// </summary>
        AutomaticUpgrade,

        /// <summary>
        /// Open the download page of the maker's web site.
        /// </summary>
        CustumerWebSiteUpgrade
    }
}
