using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PrireNor.Tests.Files;
using PrireNor.Tests.Online;
using Xunit;

namespace PrireNor.Tests.Shapes
{
    /// <summary>
    /// Export/Import, Image: the diagram is saved as a picture in the format of the extension typed
    /// in the save dialog, and the saved file is handed to the desktop's opener.
    /// </summary>
    [Collection("Preferences")]
    public class PictureExportTests : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        private readonly string folder = Path.Combine(Path.GetTempPath(), "PrireNorPictureExportTests" + Guid.NewGuid().ToString("N"));

        public PictureExportTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Theory]
        [InlineData("diagram.png", "89-50-4E-47")]
        [InlineData("diagram.jpg", "FF-D8-FF")]
        [InlineData("diagram.bmp", "42-4D")]
        public void DiagramIsSavedAsAPictureAndOpened(string name, string signature)
        {
            string path = Path.Combine(folder, name);
            using (BrowserStandIn opener = new BrowserStandIn())
            using (ModelerHost host = ModelerHost.Start())
            {
                FileDialogs.AddTask(host, 120, 80);
                host.Answer = save(path);
                host.Click("btnExportImage");

                Assert.Equal(new[] { path }, opener.WaitFor(1));
                byte[] bytes = File.ReadAllBytes(path);
                Assert.StartsWith(signature, BitConverter.ToString(bytes, 0, 4));
                using (Bitmap picture = new Bitmap(path))
                {
                    // The task's border is in the picture, 20 pixels in from the cropped corner.
                    Assert.True(ShapePicture.Near(picture.GetPixel(20 + 45, 20), Color.Black));
                    Assert.True(ShapePicture.Near(picture.GetPixel(10, 10), Color.White));
                }
            }
        }

        /// <summary>
        /// Answers the save dialog: it is taken to the folder first (Mono's dialog refuses a name
        /// while it shows a folder that does not exist, such as a missing Desktop), then the name is
        /// typed and Save clicked.
        /// </summary>
        private static Func<Form, DialogResult?> save(string path)
        {
            return form =>
            {
                FieldInfo ownerField = form.GetType().GetField("owner", Any);
                FileDialog dialog = ownerField != null ? ownerField.GetValue(form) as FileDialog : null;
                if (dialog == null)
                {
                    return DialogResult.OK;
                }
                object view = typeof(FileDialog).GetField("mwfFileView", Any).GetValue(dialog);
                view.GetType().GetMethod("ChangeDirectory", Any, null, new[] { typeof(object), typeof(string) }, null)
                    .Invoke(view, new object[] { null, Path.GetDirectoryName(path) });
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dialog)).Text = Path.GetFileName(path);
                ((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(dialog)).PerformClick();
                return null;
            };
        }
    }
}
