/*
 * Checks how the upgrade info decides whether a newer version exists and which upgrade ways its
 * mode string allows, each test setting string properties on one fresh instance and reading the
 * flags derived from them.
 */
using PrireNor.PM.UI.Upgrade;
using Xunit;

namespace PrireNor.Tests
{
    public class UpgradeModelerInfoTests
    {
        [Fact]
        public void NewerVersionComparesByComponentNotByText()
        {
            UpgradeModelerInfo info = new UpgradeModelerInfo();
            info.CurrentVersionString = "1.5.0.1";
            info.NewVersionString = "1.10.0.0";
            Assert.True(info.IsNewVersionAvailable);

            info.NewVersionString = "1.5.0.1";
            Assert.False(info.IsNewVersionAvailable);

            // An empty new version never reports an upgrade, so a missing value from the server
            // side cannot trigger one.
            info.NewVersionString = string.Empty;
            Assert.False(info.IsNewVersionAvailable);
        }

        [Fact]
        public void UpgradeModeIsReadExactlyAndDefaultsToBoth()
        {
            UpgradeModelerInfo info = new UpgradeModelerInfo();
            info.UpgradeModeString = "Download";
            Assert.True(info.EnableDownload);
            Assert.False(info.EnableAutoUpgrade);

            info.UpgradeModeString = "AutoUpgrade";
            Assert.True(info.EnableAutoUpgrade);
            Assert.False(info.EnableDownload);

            // Lower-case text does not match "AutoUpgrade", so the mode falls back to Both and
            // both ways are turned on.
            info.UpgradeModeString = "autoupgrade";
            Assert.Equal(UpgradeMode.Both, info.UpgradeMode);
            Assert.True(info.EnableAutoUpgrade && info.EnableDownload);
        }
    }
}
