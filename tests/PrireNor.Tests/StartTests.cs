/*
 * Starts the window, checks that it opens on a DiagramFlowChart and clicks the dark style button.
 * It then reads PreferencesData.StyleSchema twice: with PRIRENOR_SETTINGS_PATH pointed elsewhere
 * it must give "Blue", and pointed back at the host's settings path it must give "Dark".
 */
using System;
using PrireNor.PM.ApplicationInfo;
using PrireNor.PM.UI.Controls;
using Xunit;

namespace PrireNor.Tests
{
    [Collection("Preferences")]
    public class StartTests
    {
        [Fact]
        public void TheWindowOpensOnADiagramAndKeepsAChangedStyle()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                Assert.IsType<DiagramFlowChart>(host.Diagram);

                host.Click("btnDarkStyleSC");

                // A new load of the preferences file reads the style back.
                string path = host.SettingsPath;
                Environment.SetEnvironmentVariable("PRIRENOR_SETTINGS_PATH", path + "-other");
                Assert.Equal("Blue", PreferencesData.StyleSchema);
                Environment.SetEnvironmentVariable("PRIRENOR_SETTINGS_PATH", path);
                Assert.Equal("Dark", PreferencesData.StyleSchema);
            }
        }
    }
}
