using System;
using System.Configuration;


namespace PrireNor.PM.UI.Upgrade
{
    /// <summary>
    /// Holds the installed and offered version strings and the upgrade mode read from update data.
    /// </summary>
    public class UpgradeModelerInfo
    {
        private string currentVersionString = string.Empty;
        private string newVersionString = string.Empty;        
        private string upgradeModeString = string.Empty;
        private string installerUrl = string.Empty;
        private string autoUpdaterUrl = string.Empty;
        private string effectiveDownloadPage = string.Empty;

        #region Propierties

        /// <summary>
        /// Get url file with information about new modeler package
        /// </summary>
        public string ModelerInfoFile
        {
            get
            {
                // When the app setting is missing or empty, the built-in default location is used.
                if (string.IsNullOrEmpty(ConfigurationManager.AppSettings["ModelerInfoFile"]))
                    return "http://www.updates.example/modelerupdate/modelerinfo.xml";
                return ConfigurationManager.AppSettings["ModelerInfoFile"];
            }
        }

        /// <summary>
        /// Get an set the current modeler version string
        /// </summary>
        public string CurrentVersionString
        {
            get { return currentVersionString; }
            set { currentVersionString = value; }
        }
        
        /// <summary>
        /// Gets the current version structure
        /// </summary>
        public Version CurrentVersion
        {
            // new Version throws if the string is empty or not in a version format, for example
            // "1.2.3".
            get { return new Version(currentVersionString); }
        }

        /// <summary>
        /// Get and set the  new modeler version string
        /// </summary>
        public string NewVersionString
        {
            get { return newVersionString; }
            set { newVersionString = value; }
        }

        /// <summary>
        /// Gets the new version structure
        /// </summary>
        public Version NewVersion
        {
            get { return new Version(newVersionString); }
        }

        /// <summary>
        /// Gets if a new modeler version is available
        /// </summary>
        public Boolean IsNewVersionAvailable
        {
            get
            {
                // Checking for empty strings first keeps the Version constructors from throwing
                // when either version is unknown.
                if (string.IsNullOrEmpty(currentVersionString) ||
                    string.IsNullOrEmpty(newVersionString))
                    return false;

                // Version compares component by component, so 1.10 is newer than 1.9, while a
                // string comparison would say the reverse.
                if (CurrentVersion < NewVersion)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Gets the upgrade mode as string or sets it
        ///     Posible values:
        ///         Download
        ///         AutoUpgrade
        ///         anything else means both
        /// </summary>
        public string UpgradeModeString
        {
            get { return upgradeModeString; }
            set { upgradeModeString = value; }
        }

        /// <summary>
        /// gets the upgrade mode structure
        /// </summary>
        public UpgradeMode UpgradeMode
        {
            get
            {

                // Matching is exact and case-sensitive, so "autoupgrade" falls through to Both.
                if (upgradeModeString == "AutoUpgrade")
                    return UpgradeMode.AutoUpgrade;

                if (upgradeModeString == "Download")
                    return UpgradeMode.Download;

                return UpgradeMode.Both;
            }
        }

        /// <summary>
        /// Get a boolean indicating if autoupgrade is enabled
        /// </summary>
        public Boolean EnableAutoUpgrade
        {
            get
            {
                if (UpgradeMode == UpgradeMode.AutoUpgrade || UpgradeMode == UpgradeMode.Both)
                    return true;
                else
                    return false;

            }
        }

        /// <summary>
        /// Get a boolean indicating if download option is enabled
        /// </summary>
        public Boolean EnableDownload
        {
            get
            {
                if (UpgradeMode == UpgradeMode.Download || UpgradeMode == UpgradeMode.Both)
                    return true;
                else
                    return false;

            }
        }

        /// <summary>
        /// Gets or sets the URL used to download the installer used for updates
        /// </summary>
        public string InstallerUrl
        {
            get { return installerUrl; }
            set { installerUrl = value; }
        }

        /// <summary>
        /// Gets or sets the URL used to download the updated auto update function 
        /// </summary>
        public string AutoUpdaterUrl
        {
            get { return autoUpdaterUrl; }
            set { autoUpdaterUrl = value; }
        }

        /// <summary>
        /// Gets or sets URL of the download page 
        /// </summary>
        public string EffectiveDownloadPage
        {
            get { return effectiveDownloadPage; }
            set { effectiveDownloadPage = value; }
        }

        #endregion Propierties
        
    }

    /// <summary>
    /// Upgrade Mode enumeration
    /// </summary>
    public enum UpgradeMode
    {
        AutoUpgrade,
        Download,
        Both
    }
}
