using System;
using System.IO;

namespace PrireNor.PM.ApplicationInfo
{
    /// <summary>
    /// Where the modeler keeps the current user's own files (preferences, log, stencil mapping).
    /// </summary>
    public static class UserSettingsProvider
    {
        #region Constants

        /// <summary>
        /// When this environment variable is set, its folder replaces the per-user folder, so that
        /// tests (or a portable start) can keep the settings apart.
        /// </summary>
        private const string SettingsPathVariable = "PRIRENOR_SETTINGS_PATH";

        #endregion

        #region Properties

        /// <summary>
        /// The per-user settings folder: LocalApplicationData/PrireNor/Modeler, or the folder named
        /// by PRIRENOR_SETTINGS_PATH. It is created when missing.
        /// </summary>
        public static string LocalSettingsPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(SettingsPathVariable);
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrireNor"), "Modeler");
                }

                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                return path;
            }
        }

        #endregion
    }
}
