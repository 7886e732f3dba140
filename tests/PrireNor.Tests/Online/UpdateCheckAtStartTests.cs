/*
 * Tests the update check against a Python update server started on a free loopback port and used
 * as the web proxy. In this process that goes through WebRequest.DefaultWebProxy, and in child
 * processes through http_proxy. The first test calls the program's private static
 * IsNewVersionAvailable by reflection and checks both the parsed offer and the request line the
 * server logged. The second starts the program twice under mono and checks that the second copy
 * exits while the first keeps running, with one request reaching the server. Each test instance
 * sets its own preferences folder and restores the variable in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using PrireNor.PM.ApplicationInfo;
using PrireNor.PM.UI;
using PrireNor.PM.UI.Upgrade;
using Xunit;

namespace PrireNor.Tests.Online
{
    /// <summary>
    /// The update check Program.Main runs before the window opens, against the update-server stand-in
    /// reached through the proxy: Program.IsNewVersionAvailable on fresh preferences, and the program
    /// itself for the single-instance guard (CheckForUpdates needs the Guid of the program's assembly).
    /// </summary>
    [Collection("Preferences")]
    public class UpdateCheckAtStartTests : IDisposable
    {
        private readonly string oldSettings = Environment.GetEnvironmentVariable("PRIRENOR_SETTINGS_PATH");
        /// <summary>
        /// A new folder per test instance, created and made current in the constructor before any
        /// test runs.
        /// </summary>
        private readonly string settings = Path.Combine(Path.GetTempPath(), "prirenor-test-" + Guid.NewGuid().ToString("N"));

        public UpdateCheckAtStartTests()
        {
            Directory.CreateDirectory(this.settings);
            Environment.SetEnvironmentVariable("PRIRENOR_SETTINGS_PATH", this.settings);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PRIRENOR_SETTINGS_PATH", this.oldSettings);
        }

        [Fact]
        public void TheCheckAsksTheServerWithThisInstallationAndReadsTheOfferForItsLanguage()
        {
            // Set before the call: the language appears as lang= in the query and selects the
            // download page for that language.
            PreferencesData.Language = "es";
            using (UpdateServerStandIn server = new UpdateServerStandIn("1.6.0.0"))
            {
                // The program class is not public, so it is looked up by name in the window's
                // assembly. Its static method is invoked with the running version as its only
                // argument.
                UpgradeModelerInfo info = (UpgradeModelerInfo)typeof(FrmModeler).Assembly.GetType("PrireNor.PM.UI.Program")
                    .GetMethod("IsNewVersionAvailable", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { "1.5.0.1" });

                Assert.True(info.IsNewVersionAvailable);
                Assert.Equal("1.6.0.0", info.NewVersionString);
                Assert.Equal("http://www.updates.example/modelerupdate/download/es/", info.EffectiveDownloadPage);
                // The server logs the whole request line, which ends with the sent version, an
                // empty user, the language and this installation's UID, followed by status 200.
                Assert.EndsWith(string.Format("&version=1.5.0.1&user=&lang=es&uid={0} HTTP/1.1\" 200 -", PreferencesData.PrireNorModelerInstanceUID),
                    server.WaitForRequest());
            }
        }

        [Theory]
        [InlineData("1.6.0.0")]
        [InlineData("1.5.0.1")]
        public void ASecondCopyStartedWhileTheFirstRunsEndsAtOnce(string offeredVersion)
        {
            // Runs with a newer offer and with the same version. In both cases the first copy
            // stays open, in the upgrade dialog or in its window, while the second starts.
            using (UpdateServerStandIn server = new UpdateServerStandIn(offeredVersion))
            using (Process first = startProgram(server))
            {
                try
                {
                    // The first copy has asked the server and waits in the upgrade dialog, or,
                    // with nothing newer offered, opens its window.
                    Assert.Contains("modelerinfo.xml", server.WaitForRequest());
                    using (Process second = startProgram(server))
                    {
                        // Waits up to 20 seconds. A copy still running is killed so it does not
                        // outlive the test, and the assert then fails.
                        bool ended = second.WaitForExit(20000);
                        if (!ended)
                            second.Kill();
                        Assert.True(ended);
                    }
                    Assert.False(first.HasExited);
                    // A single request means the second copy ended without asking the server.
                    Assert.Single(server.Requests);
                }
                finally
                {
                    // In finally, so the first copy is ended even when an assert fails.
                    // WaitForExit lets it exit before the Process is disposed.
                    first.Kill();
                    first.WaitForExit();
                }
            }
        }

        private Process startProgram(UpdateServerStandIn server)
        {
            // Runs the program's own assembly under mono with no arguments, its path quoted.
            // UseShellExecute must be false for EnvironmentVariables to be passed to the child.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(FrmModeler).Assembly.Location + "\"");
            start.UseShellExecute = false;
            start.EnvironmentVariables["http_proxy"] = server.Proxy;
            return Process.Start(start);
        }
    }

    /// <summary>
    /// The update-server stand-in (stubs/UpdateServer) on a free port, made the proxy of every web request
    /// (as http_proxy makes it for the program) until disposed.
    /// </summary>
    internal sealed class UpdateServerStandIn : IDisposable
    {
        private readonly Process process;
        /// <summary>
        /// Captured at construction, so Dispose puts back whatever proxy was in place before this
        /// server.
        /// </summary>
        private readonly IWebProxy previousProxy = WebRequest.DefaultWebProxy;
        /// <summary>
        /// Set by the server's first output line, which it prints once it is listening. Every later
        /// line is a request line.
        /// </summary>
        private readonly ManualResetEventSlim listening = new ManualResetEventSlim();

        /// <summary>Its address as a proxy.</summary>
        public string Proxy { get; private set; }

        /// <summary>The request lines it answered.</summary>
        public List<string> Requests { get; private set; }

        public UpdateServerStandIn(string version)
        {
            this.Requests = new List<string>();
            // Port 0 lets the system pick a free port. The listener is stopped at once so the
            // Python server can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            ProcessStartInfo start = new ProcessStartInfo("python3",
                string.Format("\"{0}\" --port {1} --version {2}", StandIns.PathOf("UpdateServer", "update_server.py"), port, version));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            this.process = Process.Start(start);
            // The handler runs on a thread-pool thread while tests read Requests, so adding is
            // locked. The first line only sets the event, and a null Data marks end of output.
            this.process.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e)
            {
                if (this.listening.IsSet && e.Data != null)
                {
                    lock (this.Requests)
                        this.Requests.Add(e.Data);
                }
                this.listening.Set();
            };
            this.process.BeginOutputReadLine();
            // Gives the server 10 seconds to print its first line. Otherwise the process is killed
            // and construction fails with TimeoutException.
            if (!this.listening.Wait(10000))
            {
                this.process.Kill();
                throw new TimeoutException("The update server stand-in did not start.");
            }
            this.Proxy = "http://127.0.0.1:" + port;
            // From here on, every WebRequest in this process goes through the server until
            // Dispose.
            WebRequest.DefaultWebProxy = new WebProxy(this.Proxy);
        }

        /// <summary>The first request line answered (waits for it a while).</summary>
        public string WaitForRequest()
        {
            // Polls up to 300 times at 50 ms, about 15 seconds. It returns an empty string if
            // nothing arrives, so callers' Contains or EndsWith asserts fail on a readable value.
            for (int i = 0; i < 300; i++)
            {
                lock (this.Requests)
                {
                    if (this.Requests.Count > 0)
                        return this.Requests[0];
                }
                Thread.Sleep(50);
            }
            return string.Empty;
        }

        public void Dispose()
        {
            // The proxy is restored before the process is killed, so no later request is sent to a
            // closed port.
            WebRequest.DefaultWebProxy = this.previousProxy;
            this.process.Kill();
            this.process.WaitForExit();
            this.process.Dispose();
        }
    }
}
