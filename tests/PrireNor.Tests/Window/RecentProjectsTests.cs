/*
 * Projects added to the preferences before start appear as numbered start-menu buttons, the one
 * added last first, and unused slots are hidden.
 */
using DevComponents.DotNetBar;
using PrireNor.PM.ApplicationInfo;
using Xunit;

namespace PrireNor.Tests.Window
{
    [Collection("Preferences")]
    public class RecentProjectsTests
    {
        [Fact]
        public void TheStartMenuListsTheRecentProjectsMostRecentFirst()
        {
            using (ModelerHost host = ModelerHost.Start(() =>
            {
                PreferencesData.AddRecentProject("/tmp/older.prn");
                PreferencesData.AddRecentProject("/tmp/R&D.prn");
            }))
            {
                ButtonItem first = host.Get<ButtonItem>("btnRecentProject1");
                // The label doubles the ampersand so the menu shows it literally instead of as a
                // mnemonic, while Tag keeps the real path.
                Assert.Equal("R&&D.prn", first.Text);
                Assert.Equal("/tmp/R&D.prn", first.Tag);
                Assert.True(first.Visible);
                Assert.Equal("/tmp/older.prn", host.Get<ButtonItem>("btnRecentProject2").Tag);
                Assert.False(host.Get<ButtonItem>("btnRecentProject3").Visible);
            }
        }
    }
}
