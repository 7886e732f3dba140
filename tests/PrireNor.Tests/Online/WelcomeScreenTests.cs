/*
 * Calls the window's private showWelcomeScreen by reflection. ModelerHost's timer answers the
 * screen it opens by unticking show-again and firing the demo and create-project links. The test
 * then checks that the browser received one page, that the preference was saved as off, and that
 * the element manager now holds a different Project.
 */
using System.Reflection;
using System.Windows.Forms;
using PrireNor.PM.ApplicationInfo;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessLogic;
using Xunit;

namespace PrireNor.Tests.Online
{
    /// <summary>
    /// The welcome screen as FrmModeler.showWelcomeScreen shows it (no button of this version opens it):
    /// its links reach the window's own handlers, and "show again" is kept.
    /// </summary>
    [Collection("Preferences")]
    public class WelcomeScreenTests
    {
        [Fact]
        public void TheDemoLinkOpensItsPageAndCreatingAProjectClosesTheScreen()
        {
            using (BrowserStandIn browser = new BrowserStandIn())
            using (ModelerHost host = ModelerHost.Start())
            {
                // Kept only to compare by reference after the screen has created a project.
                Project before = host.Get<ElementManager>("elementManager").Project;
                host.Answer = delegate(Form form)
                {
                    if (form.Controls.Find("lnkCreateProject", true).Length > 0)
                    {
                        ((CheckBox)form.Controls.Find("ckShowAgain", true)[0]).Checked = false;
                        click(form, "lnkSeeDemo");
                        click(form, "lnkCreateProject");
                    }
                    // Null leaves the dialog open for the timer; it is the create-project link
                    // that closes the screen.
                    return null;
                };
                typeof(PrireNor.PM.UI.FrmModeler).GetMethod("showWelcomeScreen", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(host.Form, null);

                Assert.Equal(new[] { "http://www.prirenor.example/demo?lang=en&token=1.5.0.1" }, browser.WaitFor(1));
                Assert.False(PreferencesData.ShowWelcomeScreen);
                Assert.NotSame(before, host.Get<ElementManager>("elementManager").Project);
            }
        }

        /// <summary>
        /// Raises LinkClicked as a real click would, through the protected OnLinkClicked, using the
        /// label's first link.
        /// </summary>
        private static void click(Form form, string link)
        {
            LinkLabel label = (LinkLabel)form.Controls.Find(link, true)[0];
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(label, new object[] { new LinkLabelLinkClickedEventArgs(label.Links[0]) });
        }
    }
}
