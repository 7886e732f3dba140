/*
 * Starts the desktop application. It loads preferences and applies resource upgrades, restarting
 * elevated on Vista or later when that step returns -1. It then sets the UI culture from user
 * preferences, clears updater files and handles the update check. An error in any of those steps
 * is shown as an update error, and the finally block still opens the main form unless the update
 * check returned false. The form's activation flag comes from the installed license, and errors
 * from launching the form surface as an application error.
 */
using System;
using System.Windows.Forms;
using PrireNor.PM.UI;

using PrireNor.PM.BusinessLogic.Preferences;
using System.Globalization;
using System.Threading;
using PrireNor.PM.Resources.UI;
using PrireNor.PM.UI.Controls.Common;
using DDay.Update;
using PrireNor.PM.UI.VistaSecurity.Permission;
using PrireNor.PM.UI.Upgrade;
using PrireNor.PM.BusinessLogic.Licensing;

namespace RalviLix
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Created outside both try blocks and shared by the culture, update and launch steps.
            PreferencesManager preferences = new PreferencesManager();

			Application.EnableVisualStyles();
			// Must run before any window is created.
			Application.SetCompatibleTextRenderingDefault(false);
            // Starts true so the form still opens when an exception skips the update check; only
            // the call that checks for updates can set it false.
            bool runModeler = true;
            
            try
            {
                try
                {
                    // Check if we have resources updated manually                
                    int result = UpgradeManager.MoveResourcesManually();
                    if (result == -1)
                    {
                        // try elevated security
                        if (VistaSecurity.IsVistaOrHigher())
                        {
                            VistaSecurity.RestartElevated();
                        }
                    }

                    //Set culture
                    string language = preferences.UserPrefs.Culture;
                    // An unknown culture name throws here, which skips the update steps and shows
                    // the update error, yet the form still launches.
                    CultureInfo ci = new CultureInfo(language);
                    Thread.CurrentThread.CurrentUICulture = ci;

                    // Failures here are swallowed so the update check still runs.
                    try
                    {
                        // Remove Updater Files
                        UpdateUpdater.HandleUpdatingUpdaterFiles();
                    }
                    catch
                    {
                    }

                    //Check for updates if required
                    if (preferences.AppPrefs.NewVersionFound)
                    {
                        // When a new version was already found, the result decides whether the
                        // form starts at all.
                        runModeler = UpgradeManager.CheckForUpdates();
                    }
                    else
                    {
                        // Otherwise the check is only launched, and its outcome does not affect
                        // startup.
                        UpgradeManager.LaunchCheckForUpdates();
                    }
                }
                catch (Exception ex)
                {
                    MessageBoxPrireNor.Show(string.Format(Messages.UpdateError,ex.Message), Messages.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // Start application
                    if (runModeler)
                    {
                        preferences.AppPrefs.Update = false;

                        LicenseManager licenseManager = new LicenseManager();
                        License license = licenseManager.GetInstalledLicense();
                        FrmModeler modeler = new FrmModeler();
                        // The form opens either way; only its activation flag depends on license
                        // validity.
                        modeler.ModelerProduct_Activated = license.IsValid;                    
                   
                        // Blocks until the main form closes; exceptions escaping it reach the
                        // outer catch.
                        Application.Run(modeler);                    
                    } 
                }
            }
            catch (Exception ex)
            {
                MessageBoxPrireNor.Show(string.Format(Messages.ApplicationError, ex.Message), Messages.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
