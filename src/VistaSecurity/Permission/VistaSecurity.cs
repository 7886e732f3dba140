#region Using

using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.Principal;
using System.ComponentModel;

#endregion

namespace PrireNor.PM.UI.VistaSecurity.Permission
{
    /// <summary>
    /// Helpers for UAC: an OS version check, an administrator role check, and a relaunch of this
    /// executable through a runas elevation request.
    /// </summary>
    public static class VistaSecurity
    {
        #region Methods

        public static bool IsVistaOrHigher()
        {
            // Major version 6 and up covers every later Windows release, so this is true on
            // anything newer too.
            return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6; // this means Vista or higher.
        }

        public static bool IsAdmin()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            //a WindowsPrincipal instance is requiered to work with roles
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            // Under UAC a filtered token reports false here even for members of Administrators,
            // until the process is elevated.
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        public static void RestartElevated()
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();

            // The runas verb only works through the shell, so UseShellExecute must be true.
            startInfo.UseShellExecute = true;

            //Parameters needed to start a new elevated process
            startInfo.WorkingDirectory = Environment.CurrentDirectory;
            startInfo.FileName = Application.ExecutablePath;
            startInfo.Verb = "runas"; //This is what actually runs the process elevated 

            try
            {
                // Win32Exception is thrown when the user declines the UAC prompt. The current
                // instance then keeps running.
                Process.Start(startInfo);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                //If cancelled, do nothing
                return;
            }

            // Exit runs only after the elevated copy has started, so there is never a moment with
            // no instance running.
            Application.Exit(); //Quit itself
        }

        #endregion
    }
}
