/*
 * Drives the Support ribbon item of the main window with a browser script put first on PATH, which
 * logs each address it is asked to open to a file that the test reads back. BrowserStandIn saves
 * PATH and the log variable when built and restores both in Dispose; the using blocks dispose the
 * host before it. StandIns finds the stubs folder from this source file's compile-time path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using PrireNor.PM.ApplicationInfo;
using Xunit;

namespace PrireNor.Tests.Online
{
    /// <summary>
    /// The web pages of the Support tab, opened in the browser stand-in; Support (like Templates) only
    /// for registered users.
    /// </summary>
    [Collection("Preferences")]
    public class WebPagesTests
    {
        [Fact]
        public void SupportAsksAnUnregisteredUserToRegisterAndOpensNothingWhenDeclined()
        {
            using (BrowserStandIn browser = new BrowserStandIn())
            using (ModelerHost host = ModelerHost.Start())
            {
                bool askedToRegister = false;
                // Once the registration form (it holds rbRegister) has been seen, the flag stays
                // set, so that form and every later dialog get Cancel; earlier dialogs get OK.
                host.Answer = delegate(Form form)
                {
                    // OK to "register now?", then Cancel in the registration question.
                    askedToRegister |= form.Controls.Find("rbRegister", true).Length > 0;
                    return askedToRegister ? DialogResult.Cancel : DialogResult.OK;
                };
                host.Click("btnSupport");

                Assert.True(askedToRegister);
                // With nothing opened, WaitFor polls for its full two seconds and returns an empty
                // array.
                Assert.Empty(browser.WaitFor(1));
            }
        }

        [Fact]
        public void SupportOpensThePageWithTheRegisteredUser()
        {
            using (BrowserStandIn browser = new BrowserStandIn())
            using (ModelerHost host = ModelerHost.Start(delegate
            {
                PreferencesData.IsRegistered = true;
                PreferencesData.UserEmail = "ana@example.org";
            }))
            {
                // Drops dialogs answered during Start, so only dialogs raised by the Support click
                // are checked.
                host.Dialogs.Clear();
                host.Click("btnSupport");

                Assert.Empty(host.Dialogs);
                Assert.Equal(new[] { "http://www.prirenor.example/support?username=ana@example.org" }, browser.WaitFor(1));
            }
        }
    }

    /// <summary>
    /// The browser stand-in (stubs/Browser/xdg-open) first on PATH, logging to a file of its own, until
    /// disposed.
    /// </summary>
    internal sealed class BrowserStandIn : IDisposable
    {
        private readonly string oldPath = Environment.GetEnvironmentVariable("PATH");
        private readonly string oldLog = Environment.GetEnvironmentVariable("PRIRENOR_BROWSER_LOG");
        private readonly string log = Path.Combine(Path.GetTempPath(), "prirenor-browser-" + Guid.NewGuid().ToString("N") + ".log");

        public BrowserStandIn()
        {
            // Prepending puts this folder's xdg-open ahead of any other on PATH.
            Environment.SetEnvironmentVariable("PATH", StandIns.PathOf("Browser") + Path.PathSeparator + this.oldPath);
            Environment.SetEnvironmentVariable("PRIRENOR_BROWSER_LOG", this.log);
        }

        /// <summary>The addresses opened, once there are as many as expected or after a while.</summary>
        public string[] WaitFor(int count)
        {
            string[] lines = new string[0];
            // Stops as soon as count lines are logged; otherwise gives up after 40 polls of 50 ms
            // and returns what it has.
            for (int i = 0; i < 40 && lines.Length < count; i++)
            {
                Thread.Sleep(50);
                // The file does not exist until the script first writes it.
                lines = File.Exists(this.log) ? File.ReadAllLines(this.log) : new string[0];
            }
            return lines;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PATH", this.oldPath);
            Environment.SetEnvironmentVariable("PRIRENOR_BROWSER_LOG", this.oldLog);
            // File.Delete raises no error when the script never created the log.
            File.Delete(this.log);
        }
    }

    /// <summary>Where the stand-ins are.</summary>
    internal static class StandIns
    {
        /// <summary>A path under stubs/.</summary>
        public static string PathOf(params string[] parts)
        {
            List<string> all = new List<string> { stubs() };
            all.AddRange(parts);
            return Path.Combine(all.ToArray());
        }

        private static string stubs([CallerFilePath] string thisFile = "")
        {
            // Three levels up from tests/PrireNor.Tests/Online is the folder holding tests, where
            // stubs lives; this needs the sources at their compile-time location.
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", "..", "..", "stubs"));
        }
    }
}
