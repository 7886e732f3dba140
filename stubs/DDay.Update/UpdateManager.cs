// Stand-in for the DDay.Update updater library (this program's fork): a small replacement written from this program's calls.

using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Xml;

namespace DDay.Update
{
    /// <summary>
    /// Checks a deployment manifest on the update server, and downloads and starts the installer.
    /// </summary>
    public static class UpdateManager
    {
        #region Fields

        /// <summary>
        /// The appSettings key read by IsUpdateAvailable() when no URI was checked yet in this process.
        /// </summary>
        private const string DeploymentUriKey = "DDay.Update.DeploymentUri";

        private static Uri lastUri;

        #endregion Fields

        #region Properties

        /// <summary>
        /// The folder the installer is downloaded into; UpdateUpdater deletes it at the next start.
        /// </summary>
        internal static string UpdaterFolder
        {
            get { return Path.Combine(Path.GetTempPath(), "DDay.Update"); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Checks the deployment folder last passed to IsUpdateAvailable(Uri), or else the one in the
        /// appSettings key "DDay.Update.DeploymentUri". Without either, no update is available.
        /// </summary>
        public static bool IsUpdateAvailable()
        {
            Uri uri = lastUri;
            if (uri == null)
            {
                string setting = ConfigurationManager.AppSettings[DeploymentUriKey];
                if (string.IsNullOrEmpty(setting))
                {
                    return false;
                }
                uri = new Uri(setting);
            }
            return IsUpdateAvailable(uri);
        }

        /// <summary>
        /// Fetches the deployment manifest "&lt;entry assembly name&gt;.application" from the deployment
        /// folder (query kept; a URI that already names a .application file is used as it is) and
        /// returns whether the version of its first assemblyIdentity is above the entry assembly's.
        /// </summary>
        /// <exception cref="WebException">The manifest cannot be fetched.</exception>
        /// <exception cref="FormatException">The manifest has no version.</exception>
        public static bool IsUpdateAvailable(Uri deploymentUri)
        {
            lastUri = deploymentUri;
            AssemblyName entry = EntryAssemblyName();

            UriBuilder manifestUri = new UriBuilder(deploymentUri);
            if (!manifestUri.Path.EndsWith(".application", StringComparison.OrdinalIgnoreCase))
            {
                manifestUri.Path = manifestUri.Path.TrimEnd('/') + "/" + entry.Name + ".application";
            }

            XmlDocument manifest = new XmlDocument();
            using (WebClient client = new WebClient())
            using (Stream stream = new MemoryStream(client.DownloadData(manifestUri.Uri)))
            {
                manifest.Load(stream);
            }

            XmlElement identity = manifest.GetElementsByTagName("assemblyIdentity", "*")[0] as XmlElement;
            if (identity == null || string.IsNullOrEmpty(identity.GetAttribute("version")))
            {
                throw new FormatException("The deployment manifest " + manifestUri.Uri + " has no assemblyIdentity version.");
            }
            return new Version(identity.GetAttribute("version")) > entry.Version;
        }

        /// <summary>
        /// Downloads the installer into the updater folder and starts it with the language as its
        /// argument. A failed download throws, naming the page where the installer can be fetched by hand.
        /// </summary>
        /// <exception cref="WebException">The installer cannot be downloaded.</exception>
        public static void Update(string language, string installerUrl, string effectiveDownloadPage)
        {
            Uri installerUri = new Uri(installerUrl);
            string fileName = Path.GetFileName(installerUri.LocalPath);
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = "setup.exe";
            }

            Directory.CreateDirectory(UpdaterFolder);
            string installer = Path.Combine(UpdaterFolder, fileName);
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(installerUri, installer);
                }
            }
            catch (WebException ex)
            {
                throw new WebException(string.Format("The installer {0} could not be downloaded; it is on {1}.", installerUrl, effectiveDownloadPage), ex);
            }

            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // A downloaded file has no execute bit here.
                Process.Start("chmod", "+x \"" + installer + "\"").WaitForExit();
            }

            ProcessStartInfo start = new ProcessStartInfo(installer, language);
            start.UseShellExecute = true;
            start.WorkingDirectory = UpdaterFolder;
            Process.Start(start);
        }

        private static AssemblyName EntryAssemblyName()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            if (entry == null)
            {
                throw new InvalidOperationException("There is no entry assembly to compare with the deployment.");
            }
            return entry.GetName();
        }

        #endregion Methods
    }
}
