/*
 * Checks that the recent-projects list puts a reopened project first without duplicating it and
 * keeps ten entries. Each test points the settings variable at a fresh temp folder, then restores
 * the saved value and deletes its folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PrireNor.PM.ApplicationInfo;
using Xunit;

namespace PrireNor.Tests.ApplicationInfo
{
    /// <summary>
    /// Each test points the settings folder (PRIRENOR_SETTINGS_PATH) at temp folders of its own and
    /// restores it; tests that read preferences belong to this collection, so they never run at the
    /// same time.
    /// </summary>
    [Collection("Preferences")]
    public class PreferencesDataTests
    {
        private const string SettingsVariable = "PRIRENOR_SETTINGS_PATH";

        private readonly List<string> folders = new List<string>();

        private string newFolder()
        {
            // The Guid makes every folder name unique; the folder is not created here, so restore
            // deletes only the ones that exist.
            string folder = Path.Combine(Path.GetTempPath(), "prirenor-prefs-" + Guid.NewGuid().ToString("N"));
            folders.Add(folder);
            return folder;
        }

        private void restore(string saved)
        {
            // A saved value of null removes the variable again.
            Environment.SetEnvironmentVariable(SettingsVariable, saved);
            foreach (string folder in folders)
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void RecentProjectGoesFirstOnceAndTheListKeepsTen()
        {
            string saved = Environment.GetEnvironmentVariable(SettingsVariable);
            try
            {
                Environment.SetEnvironmentVariable(SettingsVariable, newFolder());
                // After p0 to p11 the list holds p11 down to p2; adding p5 again moves it to the
                // front, giving the order asserted below.
                for (int i = 0; i < 12; i++)
                    PreferencesData.AddRecentProject("p" + i);
                PreferencesData.AddRecentProject("p5");

                List<string> recent = PreferencesData.RecentProjects;
                Assert.Equal(new[] { "p5", "p11", "p10", "p9", "p8", "p7", "p6", "p4", "p3", "p2" }, recent.ToArray());
            }
            finally
            {
                restore(saved);
            }
        }
    }
}
