/*
 * A window set to a normal rectangle at 60,50, 900 by 650, must come back at that rectangle and
 * not maximized when the modeler starts again on the same settings folder.
 */
using System.Drawing;
using System.Windows.Forms;
using PrireNor.PM.ApplicationInfo;
using Xunit;

namespace PrireNor.Tests.Window
{
    [Collection("Preferences")]
    public class WindowPlaceTests
    {
        [Fact]
        public void TheWindowComesBackWhereTheUserLeftIt()
        {
            string settings;
            using (ModelerHost host = ModelerHost.Start())
            {
                // The state is set to Normal first because bounds set on a maximized form would
                // not move the visible window.
                host.Form.WindowState = FormWindowState.Normal;
                host.Form.Bounds = new Rectangle(60, 50, 900, 650);
                host.Pump(200);
                settings = host.SettingsPath;
            }

            using (ModelerHost host = ModelerHost.Start(() => EditionModeAndLanguageTests.SameSettings(settings)))
            {
                Assert.False(PreferencesData.Maximized);
                Assert.Equal(FormWindowState.Normal, host.Form.WindowState);
                Assert.Equal(new Rectangle(60, 50, 900, 650), host.Form.Bounds);
            }
        }
    }
}
