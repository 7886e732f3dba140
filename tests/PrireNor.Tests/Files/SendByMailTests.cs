/*
 * Clicks each of three start-menu send items on a project holding one added task, then reads the
 * message folder numbered 1. The first two lines of message.txt must give the subject and the one
 * expected attachment, and that attachment file must contain a marker of its format.
 * PRIRENOR_MAIL_DIR is pointed at a unique temporary folder and restored in Dispose to its earlier
 * value, which may be null.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using PrireNor.PM.BusinessLogic;
using Xunit;

namespace PrireNor.Tests.Files
{
    /// <summary>
    /// The start menu's three send items deliver a message with their attachments to the
    /// mail-client stand-in, which keeps it in $PRIRENOR_MAIL_DIR/1/.
    /// </summary>
    [Collection("Preferences")]
    public class SendByMailTests : IDisposable
    {
        private readonly string mailDir = Path.Combine(Path.GetTempPath(), "PrireNorSendTests" + Guid.NewGuid().ToString("N"));
        private readonly string savedMailDir = Environment.GetEnvironmentVariable("PRIRENOR_MAIL_DIR");

        public SendByMailTests()
        {
            // Set in the constructor, before the test body starts the host, so the variable is
            // already in place when an item is clicked.
            Environment.SetEnvironmentVariable("PRIRENOR_MAIL_DIR", mailDir);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PRIRENOR_MAIL_DIR", savedMailDir);
            if (Directory.Exists(mailDir))
            {
                Directory.Delete(mailDir, true);
            }
        }

        [Theory]
        [InlineData("btnSendbyMailStart", "Project.prn", "PrireNor Project ")]
        [InlineData("btnSendXPDLStart", "Project.xpdl", "http://www.wfmc.org/2008/XPDL2.1")]
        [InlineData("btnSendImagesStart", "Diagram 1.jpg", "JFIF")]
        public void EachSendItemDeliversItsAttachment(string item, string attachment, string marker)
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                FileDialogs.AddTask(host, 120, 80);

                host.Click(item);

                string message = Path.Combine(mailDir, "1");
                string[] lines = File.ReadAllLines(Path.Combine(message, "message.txt"));
                Assert.Equal(new[] { "Subject: Project", "Attachment: " + attachment }, lines.Take(2));
                // Only one attachment is allowed: no line after the first two may start with
                // 'Attachment:'.
                Assert.DoesNotContain(lines.Skip(2), l => l.StartsWith("Attachment:"));
                // Every attachment, text or image, is read as bytes and turned into a string, so
                // the same Contains check works for all three.
                Assert.Contains(marker, Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(Path.Combine(message, attachment))));

                // The fast save of an unsaved project leaves it unsaved.
                Assert.Null(host.Get<ElementManager>("elementManager").Project.Path);
            }
        }
    }
}
