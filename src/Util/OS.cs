using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace PrireNor.PM.Util
{
    /// <summary>
    /// Operating system services: the browser, the PrireNor Xpress installation, the platform.
    /// </summary>
    public static class OS
    {
        #region Constants

        private const string XpressRegistryKey = @"SOFTWARE\PrireNor\PrireNor Xpress";
        private const string XpressRegistryValue = "InstallPath";
        private const string XpressPathVariable = "PRIRENOR_XPRESS_PATH";
        private const string XpressProgramFolder = "Studio";
        private const string XpressProgramName = "PrireNorXpress";

        #endregion

        #region Properties

        private static bool IsUnix
        {
            get
            {
                PlatformID platform = Environment.OSVersion.Platform;
                return platform == PlatformID.Unix || platform == PlatformID.MacOSX;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Opens an address in the default browser. Under Mono on Unix, Process.Start of an address
        /// does not reach the desktop's opener, so xdg-open is started with it.
        /// </summary>
        public static void OpenUrl(string url)
        {
            if (IsUnix)
            {
                ProcessStartInfo startInfo = new ProcessStartInfo("xdg-open", "\"" + url.Replace("\"", "%22") + "\"");
                startInfo.UseShellExecute = false;
                Process.Start(startInfo);
            }
            else
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(url);
                startInfo.UseShellExecute = true;
                Process.Start(startInfo);
            }
        }

        /// <summary>
        /// True when PrireNor Xpress is installed.
        /// </summary>
        public static bool IsPrireNorXpressInstalled()
        {
            string programInstalled;
            string installationPath;
            string programPath;
            return IsPrireNorXpressInstalled(null, out programInstalled, out installationPath, out programPath);
        }

        /// <summary>
        /// Finds PrireNor Xpress where its installer records it. On Windows: the InstallPath value of
        /// HKLM\SOFTWARE\PrireNor\PrireNor Xpress (64- or 32-bit view). Elsewhere: the folder named by
        /// the PRIRENOR_XPRESS_PATH environment variable, else LocalApplicationData/PrireNor/Xpress
        /// (~/.local/share/PrireNor/Xpress). The program is Studio/PrireNorXpress.exe (on Unix
        /// Studio/PrireNorXpress, a launcher, is tried first). The project path does not change where
        /// the program is looked for.
        /// </summary>
        /// <param name="projectPath">The project to hand over (not needed to find the program).</param>
        /// <param name="programInstalled">The program file to start.</param>
        /// <param name="installationPath">The installation folder (the program's working folder is its Studio subfolder).</param>
        /// <param name="programPath">The folder holding the program.</param>
        public static bool IsPrireNorXpressInstalled(string projectPath, out string programInstalled, out string installationPath, out string programPath)
        {
            programInstalled = null;
            installationPath = null;
            programPath = null;

            string installation = IsUnix ? findUnixInstallation() : findWindowsInstallation();
            if (string.IsNullOrEmpty(installation) || !Directory.Exists(installation))
                return false;

            string folder = Path.Combine(installation, XpressProgramFolder);
            string[] candidates = IsUnix
                ? new string[] { XpressProgramName, XpressProgramName + ".exe" }
                : new string[] { XpressProgramName + ".exe" };

            foreach (string candidate in candidates)
            {
                string file = Path.Combine(folder, candidate);
                if (File.Exists(file))
                {
                    programInstalled = file;
                    installationPath = installation;
                    programPath = folder;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True on a 64-bit Windows Vista or later.
        /// </summary>
        public static bool IsVistaOrGreaterX64()
        {
            OperatingSystem os = Environment.OSVersion;
            return os.Platform == PlatformID.Win32NT && os.Version.Major >= 6 && Environment.Is64BitOperatingSystem;
        }

        private static string findUnixInstallation()
        {
            string path = Environment.GetEnvironmentVariable(XpressPathVariable);
            if (!string.IsNullOrEmpty(path))
                return path;

            return Path.Combine(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrireNor"), "Xpress");
        }

        private static string findWindowsInstallation()
        {
            foreach (RegistryView view in new RegistryView[] { RegistryView.Registry64, RegistryView.Registry32 })
            {
                try
                {
                    using (RegistryKey machine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                    using (RegistryKey key = machine.OpenSubKey(XpressRegistryKey))
                    {
                        string path = key == null ? null : key.GetValue(XpressRegistryValue) as string;
                        if (!string.IsNullOrEmpty(path))
                            return path;
                    }
                }
                catch (System.Security.SecurityException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }

            return null;
        }

        #endregion
    }
}
