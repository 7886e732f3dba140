using System;
using System.IO;
using System.Threading;
using PrireNor.PM.BusinessLogic;
using Xunit;

namespace PrireNor.Tests.Online
{
    /// <summary>
    /// Run in PrireNor Xpress (the Run button): the installed stand-in (stubs/PrireNorXpress, found
    /// through PRIRENOR_XPRESS_PATH) is started with /import and the fast-saved project; without it the
    /// download page opens.
    /// </summary>
    [Collection("Preferences")]
    public class RunInXpressTests : IDisposable
    {
        private readonly string oldPath = Environment.GetEnvironmentVariable("PRIRENOR_XPRESS_PATH");
        private readonly string oldLog = Environment.GetEnvironmentVariable("PRIRENOR_XPRESS_LOG");
        /// <summary>
        /// A new file name per instance keeps runs apart. File.Delete on a file that does not exist
        /// does not throw, so Dispose also works when nothing was started.
        /// </summary>
        private readonly string log = Path.Combine(Path.GetTempPath(), "prirenor-xpress-" + Guid.NewGuid().ToString("N") + ".log");

        public RunInXpressTests()
        {
            Environment.SetEnvironmentVariable("PRIRENOR_XPRESS_LOG", this.log);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PRIRENOR_XPRESS_PATH", this.oldPath);
            Environment.SetEnvironmentVariable("PRIRENOR_XPRESS_LOG", this.oldLog);
            File.Delete(this.log);
        }

        [Fact]
        public void RunStartsTheInstalledXpressOnTheSavedProject()
        {
            Environment.SetEnvironmentVariable("PRIRENOR_XPRESS_PATH", StandIns.PathOf("PrireNorXpress"));
            using (BrowserStandIn browser = new BrowserStandIn())
            using (ModelerHost host = ModelerHost.Start())
            {
                // As any edit does: the project is then fast-saved before Xpress starts.
                host.Get<ElementManager>("elementManager").HaveChanged = true;
                // Forces the save path first, so the started program is handed a file that already
                // exists.
                host.Click("btnExecute");

                string line = null;
                // Polls up to 40 times at 50 ms, about 2 seconds, because the started process
                // writes the log on its own schedule. If nothing appears, line stays null and the
                // StartsWith below fails.
                for (int i = 0; i < 40 && line == null; i++)
                {
                    Thread.Sleep(50);
                    line = File.Exists(this.log) ? File.ReadAllText(this.log).Trim() : null;
                }
                Assert.StartsWith(StandIns.PathOf("PrireNorXpress", "Studio") + ": \"/import\" \"", line);
                // The line has the form path: "/import" "file". Split on quotes gives index 0 as
                // the prefix, 1 as /import, 2 as the space between, and 3 as the saved project
                // path.
                string saved = line.Split('"')[3];
                Assert.True(File.Exists(saved));
                // When the program is found, the browser must receive no page at all.
                Assert.Empty(browser.WaitFor(1));
            }
        }

        [Fact]
        public void RunWithoutXpressOpensItsDownloadPage()
        {
            // A new temp path that is never created, so no program can be found through it.
            Environment.SetEnvironmentVariable("PRIRENOR_XPRESS_PATH", Path.Combine(Path.GetTempPath(), "no-xpress-" + Guid.NewGuid().ToString("N")));
            using (BrowserStandIn browser = new BrowserStandIn())
            using (ModelerHost host = ModelerHost.Start())
            {
                host.Click("btnExecute");

                Assert.Equal(new[] { "http://www.prirenor.example/download/xpress" }, browser.WaitFor(1));
                // The log must not exist, because the program was never started to write it.
                Assert.False(File.Exists(this.log));
            }
        }
    }
}
