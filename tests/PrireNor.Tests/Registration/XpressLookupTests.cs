using System;
using System.IO;
using PrireNor.PM.Util;
using Xunit;

namespace PrireNor.Tests.Registration
{
    /// <summary>
    /// Running in PrireNor Xpress: OS finds the program at Studio/PrireNorXpress under the installation
    /// folder (PRIRENOR_XPRESS_PATH), and reports it missing otherwise (the download page then opens).
    /// </summary>
    public class XpressLookupTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "PrireNorXpressTests" + Guid.NewGuid().ToString("N"));
        private readonly string savedPath = Environment.GetEnvironmentVariable("PRIRENOR_XPRESS_PATH");

        public XpressLookupTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "Studio"));
            Environment.SetEnvironmentVariable("PRIRENOR_XPRESS_PATH", folder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PRIRENOR_XPRESS_PATH", savedPath);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void IsPrireNorXpressInstalled_FindsTheProgramOnlyWhereTheInstallationKeepsIt()
        {
            string program;
            string installation;
            string programFolder;
            Assert.False(OS.IsPrireNorXpressInstalled("a.prn", out program, out installation, out programFolder));

            string launcher = Path.Combine(folder, "Studio", "PrireNorXpress");
            File.WriteAllText(launcher, "#!/bin/sh\n");

            Assert.True(OS.IsPrireNorXpressInstalled("a.prn", out program, out installation, out programFolder));
            Assert.Equal(launcher, program);
            Assert.Equal(folder, installation);
            Assert.Equal(Path.Combine(folder, "Studio"), programFolder);
        }
    }
}
