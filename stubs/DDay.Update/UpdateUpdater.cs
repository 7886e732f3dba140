// Stand-in for the DDay.Update updater library (this program's fork): a small replacement written from this program's calls.

using System.IO;

namespace DDay.Update
{
    /// <summary>
    /// Tidies what the updater left behind.
    /// </summary>
    public static class UpdateUpdater
    {
        /// <summary>
        /// Deletes the folder of the installer that UpdateManager.Update downloaded at an earlier start.
        /// A file still in use makes it throw.
        /// </summary>
        public static void HandleUpdatingUpdaterFiles()
        {
            if (Directory.Exists(UpdateManager.UpdaterFolder))
            {
                Directory.Delete(UpdateManager.UpdaterFolder, true);
            }
        }
    }
}
