/*
 * Starts the desktop application: before the main window opens, it moves localized resource
 * assemblies into per-culture folders, clears leftover updater files, and asks a remote XML
 * document whether a newer version exists. CheckForUpdates first takes a single-instance guard: a
 * named mutex, plus a byte lock on a temp file under Mono. It then lets the user pick an automatic
 * update through UpdateManager, the download page in the browser, or a normal start. Main opens
 * the main form only when that check returns true, and the two guard handles, kept in static
 * fields, stay open until the form closes. Most failures during these steps are shown as a message
 * or swallowed, and a normal start still follows.
 */
using System;
using System.Windows.Forms;
using PrireNor.PM.Resources.UI;
using PrireNor.PM.UI.Controls.Common;
using PrireNor.PM.UI.Upgrade;
using PrireNor.PM.UI.VistaSecurity.Permission;
using System.Threading;
using System.Runtime.InteropServices;
using System.Reflection;
using PrireNor.PM.ApplicationInfo;
using DDay.Update;
using PrireNor.PM.Util;
using System.Xml;
using PrireNor.PM.UI.Controls.Upgrade;
using System.IO;

namespace PrireNor.PM.UI
{
    /// <summary>
    /// App's Main
    /// </summary>
    static class Program
    {
        //Local variables
        private static Mutex applicationMutex;
        /// <summary>
        /// Lock file that guards between processes when running on Mono. It stays null on other
        /// runtimes, which LockInstanceFile reads as nothing to lock. CreateMutex opens it, and
        /// Main closes it after the main form exits.
        /// </summary>
        private static FileStream applicationLock;

        /// <summary>
        /// Main
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both rendering calls must come before any window is created, and the steps below may
            // already show a message box or an elevation prompt.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Starts true, so an exception before or inside the update check still lets the
            // finally block open the application after the error message.
            bool bRunApplication = true;

            try
            {
                try
                {
                    // MoveResourcesManually returns 1 after a first-time move, 0 when the "it"
                    // folder already exists, and -1 when any folder creation or move threw. Only
                    // -1 on Vista or later leads to RestartElevated.
                    int result = MoveResourcesManually();
                    if (result == -1 && VistaSecurity.Permission.VistaSecurity.IsVistaOrHigher())
                        VistaSecurity.Permission.VistaSecurity.RestartElevated();
                    //Load preferences data
                    string cultureUsed = new Preferences.FormPreferencesManager().Culture;

                    // Errors while handling the updater's own files are ignored so that the
                    // version check below still runs.
                    try
                    {
                        //Delete Updater
                        UpdateUpdater.HandleUpdatingUpdaterFiles();
                    }
                    catch { }
                    //Before run application, we need to check for new versions. This method determines if a upgrade is available. 
                    bRunApplication = CheckForUpdates();

                }
                catch (Exception updateEx)
                {
                    //Here shows message for updating errors.
                    MessageBoxPrireNor.Show(string.Format(Messages.UpdateError, updateEx.Message), Messages.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // True for a normal start and also after an update error was shown. False when
                    // CheckForUpdates found another instance, got an abandoned mutex, or started
                    // an update or a download.
                    if (bRunApplication)
                    {
                        // Reset only after CheckForUpdates has run; its automatic-upgrade branch
                        // skips UpdateManager while this flag is set.
                        PreferencesData.Update = false;
                        // Blocks until the main form closes, so the mutex and the lock file below
                        // stay held for the whole session.
                        Application.Run(new FrmModeler());
                        // Close disposes the handle once the main window has closed, so the name
                        // stays held while this instance runs.
                        if (applicationMutex != null)
                            applicationMutex.Close();
                        // Closing the stream also drops the byte lock taken in LockInstanceFile,
                        // so a later launch can pass that test.
                        if (applicationLock != null)
                            applicationLock.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches what escapes the finally block, such as an exception thrown out of the
                // main form's message loop.
                MessageBoxPrireNor.Show(
                    string.Format(Messages.ApplicationError, ex.Message),
                     Messages.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// This method determines whether a update is availabe or not in PrireNor's URL, If an update is available
        /// it shows a upgrade screen.
        /// </summary>
        private static bool CheckForUpdates()
        {
            // Stays true unless an update or download was started, another instance was detected,
            // or the mutex came back abandoned. Any other exception is swallowed and the current
            // value is returned.
            bool runApplication = true;
            try
            {
                /* Creates a mutex to detect if the application is already running */
                CreateMutex();
                // A zero timeout makes this a non-blocking test. It succeeds when this thread
                // already owns the mutex, which is always true after a fresh create with
                // initiallyOwned, because mutex ownership is re-entrant. It fails only when
                // another process holds the name (under Mono: the lock file, see CreateMutex).
                if (applicationMutex.WaitOne(0, false) && LockInstanceFile())
                {
                    // If the fetch or parse fails, the returned object carries only what was set
                    // before the failure. Whatever its IsNewVersionAvailable reports for that
                    // state decides whether the dialog appears.
                    UpgradeModelerInfo upgradeModelerInfo = IsNewVersionAvailable("1.5.0.1");
                    if (upgradeModelerInfo.IsNewVersionAvailable)
                    {
                        // The dialog's options come from the fields parsed out of the remote XML;
                        // the current version shown is the same literal sent in the query.
                        FrmAskUpgrade frmAskUpgrade = new FrmAskUpgrade();
                        frmAskUpgrade.CurrentVersion = "1.5.0.1";
                        frmAskUpgrade.NewVersion = upgradeModelerInfo.NewVersionString;
                        frmAskUpgrade.EnableAutoUpgrade = upgradeModelerInfo.EnableAutoUpgrade;
                        frmAskUpgrade.EnableDownload = upgradeModelerInfo.EnableDownload;
                        frmAskUpgrade.ShowInTaskbar = true;

                        // Cancel, and OK with no upgrade choice, both fall through to the release
                        // below and a normal start.
                        if (frmAskUpgrade.ShowDialog() == DialogResult.OK)
                        {
                            // The automatic path adds its own tick token to the updater address,
                            // so each check bypasses caches, just as the info request does.
                            if (frmAskUpgrade.Result == UpgradeResult.AutomaticUpgrade)
                            {
                                //Automatic upgrade
                                try
                                {
                                    /* Creation of the URL that contains the DLL for check/get upgrade
                                     * The ticks is added like a token, for prevents caching */
                                    string autoUpdaterUrl = string.Format("{0}?token={1}", upgradeModelerInfo.AutoUpdaterUrl, DateTime.Now.Ticks.ToString());

                                    //Check if can do automatic update
                                    if (UpdateManager.IsUpdateAvailable(new Uri(autoUpdaterUrl))
                                        && !PreferencesData.Update)//If it can be updated
                                    {
                                        // RunUpdate either calls UpdateManager.Update or requests
                                        // an elevated restart. Either way, this process does not
                                        // open the main form. Any exception it rethrows lands in
                                        // the catch below.
                                        RunUpdate(upgradeModelerInfo.InstallerUrl, upgradeModelerInfo.EffectiveDownloadPage);
                                        runApplication = false;
                                    }

                                }
                                catch (Exception)
                                {
                                    //Show messages asking to download the new version manually.
                                    if (MessageBoxPrireNor.Show(Messages.AutoUpgradeExceptionMessage, Messages.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                    {
                                        // After the automatic path failed, the user chose manual
                                        // download: the download page opens and this instance does
                                        // not start.
                                        DownloadInstaller(upgradeModelerInfo.InstallerUrl, upgradeModelerInfo.EffectiveDownloadPage);
                                        runApplication = false;
                                    }
                                    else
                                    {
                                        // Declining runs the whole check again, with a fresh fetch
                                        // and a new dialog. CreateMutex keeps the existing mutex,
                                        // and the recursive result is returned as is.
                                        bool checkUpdates = CheckForUpdates();
                                        return checkUpdates;
                                    }
                                }
                            }
                            else if (frmAskUpgrade.Result == UpgradeResult.CustumerWebSiteUpgrade)
                            {
                                // Opens the download page in the browser instead of updating in
                                // place, and this instance does not start.
                                try
                                {
                                    DownloadInstaller(upgradeModelerInfo.InstallerUrl, upgradeModelerInfo.EffectiveDownloadPage);
                                    runApplication = false;
                                }
                                catch (Exception)
                                {
                                    //Show messages asking to download the new version manually.
                                    MessageBoxPrireNor.Show(Messages.DownloadUpgradeExceptionMessage, Messages.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    // After the warning the whole check runs again, so the user
                                    // can pick another option or skip the upgrade.
                                    bool checkUpdates = CheckForUpdates();
                                    return checkUpdates;
                                }
                            }
                            else
                            {
                                //User selects not update. Then only runs the application
                            }
                        }
                    }

                    //Release the mutex.
                    applicationMutex.ReleaseMutex();
                    // This release balances only the WaitOne above. The initial ownership from
                    // the create stays held until Main closes the handle.
                }
                else //If the mutex isn't created then there is one instance running and the application cannot be loaded. The current instance is closed.
                    runApplication = false;

            }
            catch (AbandonedMutexException)
            {
                // WaitOne throws this when a previous holder ended without releasing the mutex;
                // this code then does not start the application.
                runApplication = false;
            }
            catch (Exception)
            {
            }
            return runApplication;
        }


        /// <summary>
        /// This method check if a new version of application is available.
        /// </summary>
        /// <param name="currentVersion"></param>
        /// <returns></returns>
        private static UpgradeModelerInfo IsNewVersionAvailable(string currentVersion)
        {
            // Fields are filled one by one in the try below. On a network or parse failure, the
            // caller gets this object with the fields set before the failure and defaults for the
            // rest.
            UpgradeModelerInfo result = new UpgradeModelerInfo();
            try
            {
                //Loads the information about the file upgrade.xml that is located in PrireNor's site
                string modelerInstanceUID = string.Empty;
                // A new GUID is made only when the stored id is null or empty; the uid sent is
                // then read back from PreferencesData.
                if (string.IsNullOrEmpty(PreferencesData.PrireNorModelerInstanceUID))
                {
                    Guid modelerInstanceUID2 = Guid.NewGuid();
                    PreferencesData.PrireNorModelerInstanceUID = modelerInstanceUID2.ToString();
                }
                modelerInstanceUID = PreferencesData.PrireNorModelerInstanceUID;

                // Lowercased because it becomes an element name in the XPath below: for example,
                // Language "IT" selects modelerInfo/effectiveDownload/it. The query string carries
                // Language unchanged.
                string language = PreferencesData.Language.ToLower();
                

                XmlDocument upgradeDocument = new XmlDocument();

                // The base address comes from the freshly built result. The tick count differs on
                // every call, so no cache answers with an older reply. Version, user e-mail,
                // language and uid travel as query values.
                string modelerInfoFile = string.Format("{0}?token={1}&version={2}&user={3}&lang={4}&uid={5}",
                    result.ModelerInfoFile, DateTime.Now.Ticks.ToString(), currentVersion, PreferencesData.UserEmail, PreferencesData.Language, modelerInstanceUID);

                

                // DTD declarations in the reply are skipped rather than processed, and the reader
                // is disposed once the document has loaded.
                using (XmlReader upgradeReader = XmlReader.Create(modelerInfoFile, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
                {
                    upgradeDocument.Load(upgradeReader);
                }

                //Loads the attributes  
                result.CurrentVersionString = currentVersion;
                // SelectSingleNode returns null for a missing element, so InnerText then throws a
                // NullReferenceException that the empty catch swallows. Fields after the missing
                // element stay unset.
                result.NewVersionString = upgradeDocument.SelectSingleNode("modelerInfo/newVersion").InnerText;
                result.UpgradeModeString = upgradeDocument.SelectSingleNode("modelerInfo/upgradeMode").InnerText;
                result.InstallerUrl = upgradeDocument.SelectSingleNode("modelerInfo/installerURL").InnerText;
                result.AutoUpdaterUrl = upgradeDocument.SelectSingleNode("modelerInfo/autoUpdateURL").InnerText;
                // Needs a child named after the lowercased language. A language with no entry ends
                // the parse here and leaves EffectiveDownloadPage unset.
                result.EffectiveDownloadPage = upgradeDocument.SelectSingleNode(string.Format("modelerInfo/effectiveDownload/{0}", language)).InnerText;
            }
            catch { }

            return result;
        }


        /// <summary>
        /// Opens only effectiveDownloadPage, with "?d=t" appended, so a page value P opens as
        /// P?d=t. Exceptions from OS.OpenUrl reach the caller, whose catch shows a warning and
        /// repeats the check.
        /// </summary>
        private static void DownloadInstaller(string installerUrl, string effectiveDownloadPage)
        {
            string urlPath = effectiveDownloadPage;
            OS.OpenUrl(urlPath+"?d=t");
        }

        /// <summary>
        /// Picks the update path by platform. On Vista or later, an administrator gets the resource
        /// folders and an in-place UpdateManager.Update, while a non-administrator gets the folders
        /// and an elevated restart. Earlier systems update directly without creating folders.
        /// </summary>
        private static void RunUpdate(string installerUrl, string effectiveDownloadPage)
        {
            try
            {
                //Get language
                string language = PreferencesData.Language;

                if (VistaSecurity.Permission.VistaSecurity.IsVistaOrHigher())
                {
                    //It has a special treatment for windows vista/windows 7
                    if (VistaSecurity.Permission.VistaSecurity.IsAdmin())
                    {
                        //We need to create the folders that will have the new localized resources files.
                        CreateResourcesFolders();

                        //The client has administrative rights, then allows the update of the application
                        UpdateManager.Update(language, installerUrl, effectiveDownloadPage);
                    }
                    else
                    {
                        //Create resources folder if don't exist
                        CreateResourcesFolders();

                        VistaSecurity.Permission.VistaSecurity.RestartElevated();
                    }
                }
                else
                {
                    //Allows the update of the application
                    UpdateManager.Update(language, installerUrl, effectiveDownloadPage);
                }
            }
            catch (System.UnauthorizedAccessException)
            {
                // Both catches rethrow with a bare throw, keeping the original stack trace.
                // CheckForUpdates turns any failure here into the manual-download prompt.
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static void GenerateRuntimeError()
        {
            int x = 0;
            int y = 5;
            int z;

            z = y / x;
        }

        /// <summary>
        /// Create a Mutex by the assembly ID for control the multiple instance running.
        /// </summary>
        private static void CreateMutex()
        {
            // The name comes from the entry assembly's GuidAttribute, read as attributes[0].
            // Without that attribute the index throws, CheckForUpdates' general catch swallows it,
            // and the application starts without reaching the instance test.
            Assembly thisAssmbly = Assembly.GetEntryAssembly();

            object[] attributes = thisAssmbly.GetCustomAttributes(typeof(GuidAttribute), false);
            GuidAttribute guidAttribute = (GuidAttribute)attributes[0];
            string assemblyID = guidAttribute.Value;

            // The null check makes repeated calls, such as the recursive CheckForUpdates, reuse
            // the first mutex instead of creating another.
            if (applicationMutex == null)
            {
                // The Local\ prefix limits the name to the current logon session, and any process
                // using the same GUID plus the "1" suffix shares the guard. This constructor
                // overload does not report whether ownership was granted, so the WaitOne in
                // CheckForUpdates performs the real test.
                applicationMutex = new Mutex(true, @"Local\" + assemblyID + "1");
                // Mono keeps a named mutex inside its own process, so there a lock on a file of the
                // same name guards between processes instead.
                if (Type.GetType("Mono.Runtime") != null)
                    applicationLock = new FileStream(Path.Combine(Path.GetTempPath(), assemblyID + "1.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            }
        }

        /// <summary>
        /// Takes the lock file that stands for the mutex under Mono. False when another process holds it.
        /// </summary>
        private static bool LockInstanceFile()
        {
            // Without a lock file, that is on runtimes other than Mono, the mutex alone decides
            // and this returns true.
            if (applicationLock == null)
                return true;
            try
            {
                // Locks only the first byte. The file is opened with FileShare.ReadWrite, so a
                // second process can open it but gets an IOException here while the first holds
                // the lock, which lasts until Main closes the stream.
                applicationLock.Lock(0, 1);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        #region Autoupdate_Method

        /// <summary>
        /// This method is used when we have a localized version resources. Please see the lastest implementation of the method in CreateResourcesFolders().
        /// </summary>
        /// <returns></returns>
        private static int MoveResourcesManually()
        {
            // Worked case: on a first launch with no "it" folder, this creates it, ja, nl, ru and
            // zh-CN, moves each prefixed file that exists (for example it_RalviLix.resources.dll
            // to it\RalviLix.resources.dll), and returns 1. Later launches find "it" and return 0
            // without looking at the other cultures.
            int resultOperation = 1;
            try
            {
                //Get the startup path
                string startUpPath = Application.StartupPath + Path.DirectorySeparatorChar;
                //We need to create the folder for localized resources.
                if (!Directory.Exists(startUpPath + "it"))
                {
                    // This folder is created before any move, so even if a later step throws,
                    // later launches stop at the check above with 0 and do not retry.
                    Directory.CreateDirectory(startUpPath + "it");
                }
                else
                {
                    resultOperation = 0;
                    return resultOperation;
                }
                #region Build_Italian_Resources
                //Move resource assemblies
                //It
                if (File.Exists(startUpPath + "it_PrireNor.PM.Common.resources.dll"))
                {
                    // File.Move throws when the target already exists or the folder is not
                    // writable. The catch then returns -1, and the remaining moves in this run are
                    // skipped.
                    File.Move(startUpPath + "it_PrireNor.PM.Common.resources.dll", startUpPath + "it" + @"\" + "PrireNor.PM.Common.resources.dll");
                }

                if (File.Exists(startUpPath + "it_PrireNor.PM.Resources.resources.dll"))
                {
                    File.Move(startUpPath + "it_PrireNor.PM.Resources.resources.dll", startUpPath + "it" + @"\" + "PrireNor.PM.Resources.resources.dll");
                }

                if (File.Exists(startUpPath + "it_PrireNor.PM.UI.Controls.resources.dll"))
                {
                    File.Move(startUpPath + "it_PrireNor.PM.UI.Controls.resources.dll", startUpPath + "it" + @"\" + "PrireNor.PM.UI.Controls.resources.dll");
                }

                if (File.Exists(startUpPath + "it_RalviLix.resources.dll"))
                {
                    File.Move(startUpPath + "it_RalviLix.resources.dll", startUpPath + "it" + @"\" + "RalviLix.resources.dll");
                }

                if (File.Exists(startUpPath + "it_DevExpress.Data.v8.2.resources.dll"))
                {
                    File.Move(startUpPath + "it_DevExpress.Data.v8.2.resources.dll", startUpPath + "it" + @"\" + "DevExpress.Data.v8.2.resources.dll");
                }

                if (File.Exists(startUpPath + "it_DevExpress.Utils.v8.2.resources.dll"))
                {
                    File.Move(startUpPath + "it_DevExpress.Utils.v8.2.resources.dll", startUpPath + "it" + @"\" + "DevExpress.Utils.v8.2.resources.dll");
                }

                if (File.Exists(startUpPath + "it_DevExpress.XtraBars.v8.2.resources.dll"))
                {
                    File.Move(startUpPath + "it_DevExpress.XtraBars.v8.2.resources.dll", startUpPath + "it" + @"\" + "DevExpress.XtraBars.v8.2.resources.dll");
                }

                if (File.Exists(startUpPath + "it_DevExpress.XtraEditors.v8.2.resources.dll"))
                {
                    File.Move(startUpPath + "it_DevExpress.XtraEditors.v8.2.resources.dll", startUpPath + "it" + @"\" + "DevExpress.XtraEditors.v8.2.resources.dll");
                }

                if (File.Exists(startUpPath + "it_DevExpress.XtraPrinting.v8.2.resources.dll"))
                {
                    File.Move(startUpPath + "it_DevExpress.XtraPrinting.v8.2.resources.dll", startUpPath + "it" + @"\" + "DevExpress.XtraPrinting.v8.2.resources.dll");
                }
                #endregion Build_Italian_Resources
                #region Build_Japanes_Resources
                //We need to create the folder for localized resources.
                if (!Directory.Exists(startUpPath + "ja"))
                {
                    // The other cultures are handled whether or not their folders already exist.
                    // Each block moves only the names it lists, and a file absent from the startup
                    // folder is skipped.
                    Directory.CreateDirectory(startUpPath + "ja");
                }

                //Ja
                if (File.Exists(startUpPath + "ja_PrireNor.PM.Common.resources.dll"))
                {
                    File.Move(startUpPath + "ja_PrireNor.PM.Common.resources.dll", startUpPath + "ja" + @"\" + "PrireNor.PM.Common.resources.dll");
                }

                if (File.Exists(startUpPath + "ja_PrireNor.PM.Resources.resources.dll"))
                {
                    File.Move(startUpPath + "ja_PrireNor.PM.Resources.resources.dll", startUpPath + "ja" + @"\" + "PrireNor.PM.Resources.resources.dll");
                }

                if (File.Exists(startUpPath + "ja_PrireNor.PM.UI.Controls.resources.dll"))
                {
                    File.Move(startUpPath + "ja_PrireNor.PM.UI.Controls.resources.dll", startUpPath + "ja" + @"\" + "PrireNor.PM.UI.Controls.resources.dll");
                }

                if (File.Exists(startUpPath + "ja_RalviLix.resources.dll"))
                {
                    File.Move(startUpPath + "ja_RalviLix.resources.dll", startUpPath + "ja" + @"\" + "RalviLix.resources.dll");
                }

                if (File.Exists(startUpPath + "ja_DevExpress.Utils.v8.2.resources.dll"))
                {
                    File.Move(startUpPath + "ja_DevExpress.Utils.v8.2.resources.dll", startUpPath + "ja" + @"\" + "DevExpress.Utils.v8.2.resources.dll");
                }

                if (File.Exists(startUpPath + "ja_DevExpress.XtraBars.v8.2.resources.dll"))
                {
                    File.Move(startUpPath + "ja_DevExpress.XtraBars.v8.2.resources.dll", startUpPath + "ja" + @"\" + "DevExpress.XtraBars.v8.2.resources.dll");
                }

                if (File.Exists(startUpPath + "ja_DevExpress.XtraEditors.v8.2.resources.dll"))
                {
                    File.Move(startUpPath + "ja_DevExpress.XtraEditors.v8.2.resources.dll", startUpPath + "ja" + @"\" + "DevExpress.XtraEditors.v8.2.resources.dll");
                }

                if (File.Exists(startUpPath + "ja_DevExpress.XtraPrinting.v8.2.resources.dll"))
                {
                    File.Move(startUpPath + "ja_DevExpress.XtraPrinting.v8.2.resources.dll", startUpPath + "ja" + @"\" + "DevExpress.XtraPrinting.v8.2.resources.dll");
                }
                #endregion Build_Japanes_Resources
                #region Build_Dutch_Resources
                //We need to create the folder for localized resources.
                if (!Directory.Exists(startUpPath + "nl"))
                {
                    Directory.CreateDirectory(startUpPath + "nl");
                }

                //Nl
                if (File.Exists(startUpPath + "nl_PrireNor.PM.Common.resources.dll"))
                {
                    File.Move(startUpPath + "nl_PrireNor.PM.Common.resources.dll", startUpPath + "nl" + @"\" + "PrireNor.PM.Common.resources.dll");
                }

                if (File.Exists(startUpPath + "nl_PrireNor.PM.Resources.resources.dll"))
                {
                    File.Move(startUpPath + "nl_PrireNor.PM.Resources.resources.dll", startUpPath + "nl" + @"\" + "PrireNor.PM.Resources.resources.dll");
                }

                if (File.Exists(startUpPath + "nl_PrireNor.PM.UI.Controls.resources.dll"))
                {
                    File.Move(startUpPath + "nl_PrireNor.PM.UI.Controls.resources.dll", startUpPath + "nl" + @"\" + "PrireNor.PM.UI.Controls.resources.dll");
                }

                if (File.Exists(startUpPath + "nl_RalviLix.resources.dll"))
                {
                    File.Move(startUpPath + "nl_RalviLix.resources.dll", startUpPath + "nl" + @"\" + "RalviLix.resources.dll");
                }

                if (File.Exists(startUpPath + "nl_DevExpress.Data.v8.2.resources.dll"))
                {
                    File.Move(startUpPath + "nl_DevExpress.Data.v8.2.resources.dll", startUpPath + "nl" + @"\" + "DevExpress.Data.v8.2.resources.dll");
                }

                if (File.Exists(startUpPath + "nl_DevExpress.Utils.v8.2.resources.dll"))
                {
                    File.Move(startUpPath + "nl_DevExpress.Utils.v8.2.resources.dll", startUpPath + "nl" + @"\" + "DevExpress.Utils.v8.2.resources.dll");
                }

                if (File.Exists(startUpPath + "nl_DevExpress.XtraBars.v8.2.resources.dll"))
                {
                    File.Move(startUpPath + "nl_DevExpress.XtraBars.v8.2.resources.dll", startUpPath + "nl" + @"\" + "DevExpress.XtraBars.v8.2.resources.dll");
                }

                if (File.Exists(startUpPath + "nl_DevExpress.XtraEditors.v8.2.resources.dll"))
                {
                    File.Move(startUpPath + "nl_DevExpress.XtraEditors.v8.2.resources.dll", startUpPath + "nl" + @"\" + "DevExpress.XtraEditors.v8.2.resources.dll");
                }

                if (File.Exists(startUpPath + "nl_DevExpress.XtraPrinting.v8.2.resources.dll"))
                {
                    File.Move(startUpPath + "nl_DevExpress.XtraPrinting.v8.2.resources.dll", startUpPath + "nl" + @"\" + "DevExpress.XtraPrinting.v8.2.resources.dll");
                }
                #endregion Build_Dutch_Resources
                #region Build_Russian_Resources
                //We need to create the folder for localized resources.
                if (!Directory.Exists(startUpPath + "ru"))
                {
                    Directory.CreateDirectory(startUpPath + "ru");
                }

                //Ru
                if (File.Exists(startUpPath + "ru_PrireNor.PM.Common.resources.dll"))
                {
                    File.Move(startUpPath + "ru_PrireNor.PM.Common.resources.dll", startUpPath + "ru" + @"\" + "PrireNor.PM.Common.resources.dll");
                }

                if (File.Exists(startUpPath + "ru_PrireNor.PM.Resources.resources.dll"))
                {
                    File.Move(startUpPath + "ru_PrireNor.PM.Resources.resources.dll", startUpPath + "ru" + @"\" + "PrireNor.PM.Resources.resources.dll");
                }

                if (File.Exists(startUpPath + "ru_PrireNor.PM.UI.Controls.resources.dll"))
                {
                    File.Move(startUpPath + "ru_PrireNor.PM.UI.Controls.resources.dll", startUpPath + "ru" + @"\" + "PrireNor.PM.UI.Controls.resources.dll");
                }

                if (File.Exists(startUpPath + "ru_RalviLix.resources.dll"))
                {
                    File.Move(startUpPath + "ru_RalviLix.resources.dll", startUpPath + "ru" + @"\" + "RalviLix.resources.dll");
                }

                if (File.Exists(startUpPath + "ru_DevExpress.Data.v8.2.resources.dll"))
                {
                    File.Move(startUpPath + "ru_DevExpress.Data.v8.2.resources.dll", startUpPath + "ru" + @"\" + "DevExpress.Data.v8.2.resources.dll");
                }

                if (File.Exists(startUpPath + "ru_DevExpress.Utils.v8.2.resources.dll"))
                {
                    File.Move(startUpPath + "ru_DevExpress.Utils.v8.2.resources.dll", startUpPath + "ru" + @"\" + "DevExpress.Utils.v8.2.resources.dll");
                }

                if (File.Exists(startUpPath + "ru_DevExpress.XtraBars.v8.2.resources.dll"))
                {
                    File.Move(startUpPath + "ru_DevExpress.XtraBars.v8.2.resources.dll", startUpPath + "ru" + @"\" + "DevExpress.XtraBars.v8.2.resources.dll");
                }

                if (File.Exists(startUpPath + "ru_DevExpress.XtraEditors.v8.2.resources.dll"))
                {
                    File.Move(startUpPath + "ru_DevExpress.XtraEditors.v8.2.resources.dll", startUpPath + "ru" + @"\" + "DevExpress.XtraEditors.v8.2.resources.dll");
                }

                if (File.Exists(startUpPath + "ru_DevExpress.XtraPrinting.v8.2.resources.dll"))
                {
                    File.Move(startUpPath + "ru_DevExpress.XtraPrinting.v8.2.resources.dll", startUpPath + "ru" + @"\" + "DevExpress.XtraPrinting.v8.2.resources.dll");
                }
                #endregion Build_Russian_Resources
                #region Build_ZH-CN_Resources
                // Folder names follow the culture names under which .NET probes for satellite
                // resource assemblies, which is why this one keeps its region part while the
                // others use two letters.
                if (!Directory.Exists(startUpPath + "zh-CN"))
                {
                    Directory.CreateDirectory(startUpPath + "zh-CN");
                }

                //zh-CN folder
                if (File.Exists(startUpPath + "zh-CN_PrireNor.PM.Common.resources.dll"))
                {
                    File.Move(startUpPath + "zh-CN_PrireNor.PM.Common.resources.dll", startUpPath + "zh-CN" + @"\" + "PrireNor.PM.Common.resources.dll");
                }

                if (File.Exists(startUpPath + "zh-CN_PrireNor.PM.Resources.resources.dll"))
                {
                    File.Move(startUpPath + "zh-CN_PrireNor.PM.Resources.resources.dll", startUpPath + "zh-CN" + @"\" + "PrireNor.PM.Resources.resources.dll");
                }

                if (File.Exists(startUpPath + "zh-CN_PrireNor.PM.UI.Controls.resources.dll"))
                {
                    File.Move(startUpPath + "zh-CN_PrireNor.PM.UI.Controls.resources.dll", startUpPath + "zh-CN" + @"\" + "PrireNor.PM.UI.Controls.resources.dll");
                }

                if (File.Exists(startUpPath + "zh-CN_RalviLix.resources.dll"))
                {
                    File.Move(startUpPath + "zh-CN_RalviLix.resources.dll", startUpPath + "zh-CN" + @"\" + "RalviLix.resources.dll");
                }

                if (File.Exists(startUpPath + "zh-CN_DevExpress.XtraBars.v8.2.resources.dll"))
                {
                    File.Move(startUpPath + "zh-CN_DevExpress.XtraBars.v8.2.resources.dll", startUpPath + "zh-CN" + @"\" + "DevExpress.XtraBars.v8.2.resources.dll");
                }

                if (File.Exists(startUpPath + "zh-CN_DevExpress.XtraPrinting.v8.2.resources.dll"))
                {
                    File.Move(startUpPath + "zh-CN_DevExpress.XtraPrinting.v8.2.resources.dll", startUpPath + "zh-CN" + @"\" + "DevExpress.XtraPrinting.v8.2.resources.dll");
                }
                #endregion Build_ZH-CN_Resources
            }
            catch
            {
                // Any failure, even part way through, yields -1. Files already moved stay in their
                // culture folders.
                resultOperation = -1;
            }
            return resultOperation;
        }

        /// <summary>
        /// This method creates to folders if doesn't exist when we have to change the language in the auto-upgrade.
        /// </summary>
        private static void CreateResourcesFolders()
        {
            // Only makes sure the five culture folders exist, moving nothing, so the update can
            // place localized assemblies in them. A failure is swallowed and the update goes
            // ahead.
            try
            {
                //Get the startup path
                string startUpPath = Application.StartupPath + Path.DirectorySeparatorChar;

                if (!Directory.Exists(startUpPath + "it"))
                {
                    Directory.CreateDirectory(startUpPath + "it");
                }

                if (!Directory.Exists(startUpPath + "ja"))
                {
                    Directory.CreateDirectory(startUpPath + "ja");
                }

                if (!Directory.Exists(startUpPath + "nl"))
                {
                    Directory.CreateDirectory(startUpPath + "nl");
                }

                if (!Directory.Exists(startUpPath + "ru"))
                {
                    Directory.CreateDirectory(startUpPath + "ru");
                }

                if (!Directory.Exists(startUpPath + "zh-CN"))
                {
                    Directory.CreateDirectory(startUpPath + "zh-CN");
                }

            }
            catch { }
        }
        #endregion
    }
}
