using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using DDay.Update;
using PrireNor.PM.UI.Controls.Upgrade;
using PrireNor.PM.UI.Upgrade;
using Xunit;

namespace PrireNor.Tests.Upgrade
{
    /// <summary>
    /// The update check at start against the update server stand-in (stubs/UpdateServer), reached as the
    /// program reaches it: its own URL through the HTTP proxy; and the choices of the upgrade dialog.
    /// </summary>
    public class UpdateCheckTests
    {
        [Fact]
        public void CheckReadsTheNewestReleaseAndItsManifestThroughTheProxy()
        {
            // DDay compares the manifest with the entry assembly: the test host's, when xunit runs the tests in
            // its own AppDomain (xunit.runner.json: "appDomain": "denied"). The stand-in offers a version above it.
            Version running = Assembly.GetEntryAssembly().GetName().Version;
            string newest = new Version(running.Major + 1, 0, 0, 0).ToString();
            using (UpdateServer server = new UpdateServer("--version", "1.5.0.1", "--version", newest, "--mode", "Download"))
            {
                UpgradeModelerInfo info = new UpgradeModelerInfo();
                string modelerInfoFile = string.Format("{0}?token={1}&version=1.5.0.1&user=&lang=en&uid={2}",
                    info.ModelerInfoFile, DateTime.Now.Ticks, Guid.NewGuid());
                XmlDocument document = new XmlDocument();
                using (XmlReader reader = XmlReader.Create(modelerInfoFile, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
                {
                    document.Load(reader);
                }
                info.CurrentVersionString = "1.5.0.1";
                info.NewVersionString = document.SelectSingleNode("modelerInfo/newVersion").InnerText;
                info.UpgradeModeString = document.SelectSingleNode("modelerInfo/upgradeMode").InnerText;
                info.AutoUpdaterUrl = document.SelectSingleNode("modelerInfo/autoUpdateURL").InnerText;
                info.EffectiveDownloadPage = document.SelectSingleNode("modelerInfo/effectiveDownload/en").InnerText;

                Assert.True(info.IsNewVersionAvailable);
                Assert.Equal(newest, info.NewVersionString);
                Assert.True(info.EnableDownload && !info.EnableAutoUpgrade);
                Assert.StartsWith("http://www.updates.example/", info.EffectiveDownloadPage);
                Assert.True(UpdateManager.IsUpdateAvailable(new Uri(info.AutoUpdaterUrl + "?token=" + DateTime.Now.Ticks)));
            }
        }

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

        /// <summary>
        /// Runs the stand-in on a free port and makes it the proxy of every web request until disposed.
        /// </summary>
        private sealed class UpdateServer : IDisposable
        {
            private readonly Process process;
            private readonly IWebProxy previousProxy = WebRequest.DefaultWebProxy;

            public UpdateServer(params string[] arguments)
            {
                TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();

                ProcessStartInfo start = new ProcessStartInfo("python3",
                    string.Format("\"{0}\" --port {1} {2}", scriptPath(), port, string.Join(" ", arguments)));
                start.UseShellExecute = false;
                start.RedirectStandardOutput = true;
                this.process = Process.Start(start);
                // Its first line tells that it listens.
                ManualResetEventSlim listening = new ManualResetEventSlim();
                this.process.OutputDataReceived += delegate { listening.Set(); };
                this.process.BeginOutputReadLine();
                if (!listening.Wait(10000))
                {
                    this.process.Kill();
                    throw new TimeoutException("The update server stand-in did not start.");
                }
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
            }

            public void Dispose()
            {
                WebRequest.DefaultWebProxy = this.previousProxy;
                this.process.Kill();
                this.process.WaitForExit();
                this.process.Dispose();
            }

            private static string scriptPath([CallerFilePath] string thisFile = "")
            {
                return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", "..", "..", "stubs", "UpdateServer", "update_server.py"));
            }
        }
    }
}
