/*
 * Checks two preferences that take effect across runs: the edition mode and the interface
 * language. Each test starts the modeler, clicks a ribbon button and keeps the folder from
 * host.SettingsPath. It then starts again with SameSettings pointing the new host at that folder,
 * and checks what came back.
 */
using System;
using System.Globalization;
using System.Threading;
using DevComponents.DotNetBar;
using PrireNor.PM.ApplicationInfo;
using Xunit;

namespace PrireNor.Tests.Window
{
    /// <summary>
    /// xUnit runs the tests of the Preferences collection one at a time, since they share the
    /// static PreferencesData and the settings environment variable.
    /// </summary>
    [Collection("Preferences")]
    public class EditionModeAndLanguageTests
    {
        [Fact]
        public void TheAdvancedModeIsKeptAndShownAtTheNextStart()
        {
            string settings;
            using (ModelerHost host = ModelerHost.Start())
            {
                host.Click("btnExtendedModeSC");
                settings = host.SettingsPath;
            }

            using (ModelerHost host = ModelerHost.Start(() => SameSettings(settings)))
            {
                Assert.Equal("Advanced", PreferencesData.Mode);
                Assert.True(host.Get<ButtonItem>("btnExtendedModeSC").Checked);
                Assert.False(host.Get<ButtonItem>("btnCoreModeSC").Checked);
            }
        }

        [Fact]
        public void ANewLanguageIsUsedOnlyAfterARestart()
        {
            // The second start changes the thread's UI culture, so the culture is saved here and
            // put back in the finally block for the tests that follow on this thread.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                string settings;
                using (ModelerHost host = ModelerHost.Start())
                {
                    int dialogs = host.Dialogs.Count;
                    host.Click("btnSpanishLanguageSC");

                    Assert.Equal("es", PreferencesData.Language);
                    // Choosing a language opens exactly one new dialog, and the current culture is
                    // left as it was.
                    Assert.Equal(dialogs + 1, host.Dialogs.Count);
                    Assert.NotEqual("es", Thread.CurrentThread.CurrentUICulture.Name);
                    settings = host.SettingsPath;
                }

                using (ModelerHost host = ModelerHost.Start(() => SameSettings(settings)))
                {
                    Assert.Equal("es", Thread.CurrentThread.CurrentUICulture.Name);
                    Assert.True(host.Get<ButtonItem>("btnSpanishLanguageSC").Checked);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        /// <summary>Starts again on the preferences a former run left.</summary>
        internal static void SameSettings(string folder)
        {
            Environment.SetEnvironmentVariable("PRIRENOR_SETTINGS_PATH", folder);
        }
    }
}
