/*
 * Covers two mail paths: sending with an attachment that does not exist, and packing a folder with
 * a sub-folder into a zip. Each test instance works in its own temp folder and points
 * PRIRENOR_MAIL_DIR into it. Dispose puts the variable back and deletes the folder. Tests in the
 * assembly run one at a time, so changing the process-wide variable cannot disturb another test.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using PrireNor.PM.Util;
using PrireNor.PM.Util.Compression;
using Xunit;

namespace PrireNor.Tests.Util
{
    /// <summary>
    /// The paths of sending by mail that Files/SendByMailTests does not take: MAPI reports the mail
    /// client's error for a missing attachment, and Zip packs the folder that more than 20 attachments
    /// are sent as.
    /// </summary>
    public class MailTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance, and xUnit builds one instance per test, so no two tests
        /// share files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "PrireNorMailTests" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured before the constructor changes the variable, so Dispose can restore it, even
        /// when the saved value is null.
        /// </summary>
        private readonly string savedMailDir = Environment.GetEnvironmentVariable("PRIRENOR_MAIL_DIR");

        public MailTests()
        {
            // Creating attach\sub also creates the test folder and attach, which the zip test
            // writes into.
            Directory.CreateDirectory(Path.Combine(folder, "attach", "sub"));
            Environment.SetEnvironmentVariable("PRIRENOR_MAIL_DIR", Path.Combine(folder, "mail"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PRIRENOR_MAIL_DIR", savedMailDir);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void SendMailPopup_MissingAttachment_Throws()
        {
            MAPI mail = new MAPI();
            mail.AddAttachment(Path.Combine(folder, "missing.jpg"));

            // The call must fail with the message text from the mail side, not just return, when
            // the attachment path is missing.
            InvalidOperationException error = Assert.Throws<InvalidOperationException>(() => mail.SendMailPopup("Orders", "Body"));
            Assert.Contains("not found", error.Message);
        }

        [Fact]
        public void CreateZip_PacksFolderWithSubFolder()
        {
            string attach = Path.Combine(folder, "attach");
            File.WriteAllText(Path.Combine(attach, "Orders.xpdl"), "xpdl");
            File.WriteAllText(Path.Combine(attach, "sub", "Orders.jpg"), "image");
            string zipFile = Path.Combine(folder, "Orders.zip");
            // A file already stands at the zip path, and it is not a valid archive. Extraction
            // only succeeds, and yields just the two entries, if CreateZip replaces it.
            File.WriteAllText(zipFile, "an older zip");

            new Zip().CreateZip(attach, zipFile);

            string unpacked = Path.Combine(folder, "unpacked");
            ZipFile.ExtractToDirectory(zipFile, unpacked);
            // Ordinal sorting makes the comparison independent of the order in which the file
            // system lists files.
            Assert.Equal(new[] { "Orders.xpdl", "sub/Orders.jpg" }, Directory.GetFiles(unpacked, "*", SearchOption.AllDirectories)
                .Select(f => f.Substring(unpacked.Length + 1)).OrderBy(f => f, StringComparer.Ordinal).ToArray());
            Assert.Equal("image", File.ReadAllText(Path.Combine(unpacked, "sub", "Orders.jpg")));
        }
    }
}
