using System;
using System.Windows.Forms;
using PrireNor.PM.UI.Controls.Upgrade;
using Xunit;

namespace PrireNor.Tests.Upgrade
{
    /// <summary>
    /// The choices of the upgrade dialog (the update check at start is in Online/UpdateCheckAtStartTests).
    /// </summary>
    public class UpdateCheckTests
    {
        [Fact]
        public void EachAllowedButtonClosesTheDialogWithItsChoice()
        {
            Assert.Equal(Tuple.Create(DialogResult.OK, UpgradeResult.AutomaticUpgrade), choose(true, "btnAutoUpgrade"));
            Assert.Equal(Tuple.Create(DialogResult.OK, UpgradeResult.CustumerWebSiteUpgrade), choose(true, "btnDownload"));
            // A way the flags do not allow cannot be chosen; going on closes it with Cancel.
            Assert.Equal(Tuple.Create(DialogResult.Cancel, UpgradeResult.NoUpgrade), choose(false, "btnDownload", "btnContinue"));
        }

        private static Tuple<DialogResult, UpgradeResult> choose(bool enableDownload, params string[] buttons)
        {
            using (FrmAskUpgrade form = new FrmAskUpgrade())
            {
                form.CurrentVersion = "1.5.0.1";
                form.NewVersion = "1.6.0.0";
                form.EnableAutoUpgrade = true;
                form.EnableDownload = enableDownload;
                form.Shown += delegate
                {
                    foreach (string name in buttons)
                        ((Button)form.Controls.Find(name, true)[0]).PerformClick();
                };
                DialogResult dialogResult = form.ShowDialog();
                return Tuple.Create(dialogResult, form.Result);
            }
        }
    }
}
