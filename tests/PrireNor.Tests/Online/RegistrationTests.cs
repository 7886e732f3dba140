using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using PrireNor.PM.ApplicationInfo;
using PrireNor.PM.UI.Controls.Registration;
using Xunit;

namespace PrireNor.Tests.Online
{
    /// <summary>
    /// Registration from the Register button: "later" sets the reminder (kept in the invariant format
    /// that registration reads back); registering opens the portal, then takes the mail and code.
    /// </summary>
    [Collection("Preferences")]
    public class RegistrationTests
    {
        [Fact]
        public void LaterSetsTheReminderInTheInvariantFormatWhateverTheCulture()
        {
            CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes dates day-first with dots, so a reminder stored in the current culture,
            // not the invariant one, would fail or be misread by the invariant parse below. The
            // old culture is restored in finally so that later tests keep theirs.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                using (ModelerHost host = ModelerHost.Start())
                {
                    int[] days = { 1, 7, 15 };
                    for (int choice = 0; choice < days.Length; choice++)
                    {
                        // The delegate reads choice only when the dialog appears, which happens
                        // inside Click on the same pass, so it sees this pass's value. Each pass
                        // replaces the answer before clicking again.
                        host.Answer = delegate(Form form)
                        {
                            ((RadioButton)form.Controls.Find("rbLater", true)[0]).Checked = true;
                            ((ComboBox)form.Controls.Find("cbReminder", true)[0]).SelectedIndex = choice;
                            return DialogResult.OK;
                        };
                        host.Click("btnRegister");

                        // The combo index maps to days by position: index 0 means 1 day, 1 means
                        // 7, 2 means 15. For choice 1 the expected date is today plus 7 days.
                        Assert.Equal(DateTime.Now.Date.AddDays(days[choice]),
                            DateTime.Parse(PreferencesData.RegisterReminderDate, CultureInfo.InvariantCulture));
                    }
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = oldCulture;
            }
        }

        [Fact]
        public void RegisteringOpensThePortalThenKeepsTheMail()
        {
            using (BrowserStandIn browser = new BrowserStandIn())
            using (ModelerHost host = ModelerHost.Start())
            {
                // Only the details form has txtMail. Every dialog, with or without it, is answered
                // OK.
                host.Answer = delegate(Form form)
                {
                    Control[] mail = form.Controls.Find("txtMail", true);
                    if (mail.Length > 0)
                    {
                        mail[0].Text = "ana@example.org";
                        form.Controls.Find("txtCode", true)[0].Text = "ABC123";
                    }
                    // The question keeps "Register now"; the thanks are closed with OK.
                    return DialogResult.OK;
                };
                host.Click("btnRegister");

                // WaitFor(1) must return exactly the one registration page, with the en-US
                // language, and nothing else.
                Assert.Equal(new[] { "http://www.registration-portal.example/modeler/registration/register2.aspx?lang=en-US" }, browser.WaitFor(1));
                Assert.True(PreferencesData.IsRegistered);
                Assert.Equal("ana@example.org", PreferencesData.UserEmail);
            }
        }
    }
}
