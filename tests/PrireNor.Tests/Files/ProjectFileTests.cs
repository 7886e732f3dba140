/*
 * Drives the main window through ModelerHost, answering each dialog with FileDialogs.Choose or a
 * fixed result. After save, open, new, open recent, save as and close, it checks the project held
 * by the element manager. Project equality is tested by comparing BinaryFormatter output byte for
 * byte. Each test gets its own temporary folder, removed with its contents in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using PrireNor.PM.ApplicationInfo;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessLogic;
using PrireNor.PM.UI.Controls;
using Xunit;

namespace PrireNor.Tests.Files
{
    /// <summary>
    /// Project files through the main window: save, open, open recent, save as, and the prompts
    /// for unsaved changes on New and on closing.
    /// </summary>
    [Collection("Preferences")]
    public class ProjectFileTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "PrireNorProjectFileTests" + Guid.NewGuid().ToString("N"));

        public ProjectFileTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private static Project project(ModelerHost host)
        {
            return host.Get<ElementManager>("elementManager").Project;
        }

        /// <summary>
        /// Serializes the whole object graph so two projects can be compared as byte arrays.
        /// BinaryFormatter throws if any reachable type is not serializable.
        /// </summary>
        private static byte[] serialize(Project project)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, project);
                return stream.ToArray();
            }
        }

        [Fact]
        public void SaveThenOpenGivesAnEqualProjectAndOpeningItAgainKeepsIt()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                FileDialogs.AddTask(host, 120, 80);
                string path = Path.Combine(folder, "Orders");
                // The path is given without an extension, and the assertions expect '.prn' to be
                // appended.
                host.Answer = FileDialogs.Choose(path);
                host.Click("btnSave");

                // The extension is added, and the title and the recent list follow the file.
                Assert.Equal(path + ".prn", project(host).Path);
                Assert.StartsWith("Orders - ", host.Form.Text);
                Assert.Equal(path + ".prn", PreferencesData.RecentProjects[0]);
                // Captured before New so the reopened project can be compared with what was saved.
                byte[] saved = serialize(project(host));

                host.Click("btnNew");
                host.Answer = FileDialogs.Choose(path + ".prn");
                // After the open, the flowCharts list is expected to hold a single chart.
                host.Click("btnOpen");
                Project opened = project(host);
                Assert.Equal(saved, serialize(opened));
                Assert.Single(host.Get<List<DiagramFlowChart>>("flowCharts"));

                // Opens the same file again while it is already open. The same path is still
                // answered, and the project object is expected to stay the same instance.
                host.Click("btnOpen");
                Assert.Same(opened, project(host));
            }
        }

        [Fact]
        public void NewWithChangesAsksToSaveFirst()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                FileDialogs.AddTask(host, 120, 80);
                Project changed = project(host);

                // Cancel on the save prompt must stop New and keep the same project object.
                host.Answer = form => DialogResult.Cancel;
                host.Click("btnNew");
                Assert.Same(changed, project(host));

                string path = Path.Combine(folder, "Changed.prn");
                // When the prompt is answered with a path, New is expected to write that file
                // first, then start a different project that reports no changes.
                host.Answer = FileDialogs.Choose(path);
                host.Click("btnNew");
                Assert.True(File.Exists(path));
                Assert.NotSame(changed, project(host));
                Assert.False(host.Get<ElementManager>("elementManager").HaveChanged);
            }
        }

        [Fact]
        public void OpenRecentOpensTheFileOfTheStartMenuItem()
        {
            string path = Path.Combine(folder, "Recent.prn");
            using (ModelerHost host = ModelerHost.Start())
            {
                // An empty project is saved so its path goes into the recent list, which
                // btnRecentProject1 then opens after New has cleared the path.
                host.Answer = FileDialogs.Choose(path);
                host.Click("btnSave");
                host.Click("btnNew");
                Assert.Null(project(host).Path);

                host.Click("btnRecentProject1");
                Assert.Equal(path, project(host).Path);
            }
        }

        [Fact]
        public void SaveAsWritesANewFileAndKeepsTheOldOne()
        {
            string first = Path.Combine(folder, "First.prn");
            string second = Path.Combine(folder, "Second.prn");
            using (ModelerHost host = ModelerHost.Start())
            {
                host.Answer = FileDialogs.Choose(first);
                host.Click("btnSave");
                FileDialogs.AddTask(host, 120, 80);

                host.Answer = FileDialogs.Choose(second);
                host.Click("btnSaveAsStart");
                Assert.Equal(second, project(host).Path);
                // The second file must be larger because a task was added after the first save.
                // Reading the first file's length also requires that file to still exist.
                Assert.True(new FileInfo(second).Length > new FileInfo(first).Length);
                Assert.StartsWith("Second - ", host.Form.Text);
            }
        }

        [Fact]
        public void ClosingWithChangesAsksAndCancelKeepsTheWindowOpen()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                FileDialogs.AddTask(host, 120, 80);
                // Dialogs are counted before closing so that exactly one more, the prompt, can be
                // expected.
                int asked = host.Dialogs.Count;

                host.Answer = form => DialogResult.Cancel;
                // Cancel must leave the form undisposed. The second Close, answered with a path,
                // must write that file.
                host.Form.Close();
                host.Pump(100);
                Assert.False(host.Form.IsDisposed);
                Assert.Equal(asked + 1, host.Dialogs.Count);

                string path = Path.Combine(folder, "Closed.prn");
                host.Answer = FileDialogs.Choose(path);
                host.Form.Close();
                host.Pump(100);
                Assert.True(File.Exists(path));
            }
        }

        [Fact]
        public void OpeningAFileOfAnOlderFormatStartsANewProject()
        {
            string path = Path.Combine(folder, "Old.prn");
            // Writes a header line ending in 0 followed by other text. The host is started with
            // this path already in the recent list, so btnRecentProject1 opens it.
            File.WriteAllText(path, "PrireNor Project 0\nold content");
            using (ModelerHost host = ModelerHost.Start(() => PreferencesData.AddRecentProject(path)))
            {
                Project before = project(host);
                host.Click("btnRecentProject1");

                // The old-version message offers the download page (Yes/No), answered No.
                Assert.Equal("PrireNor Modeler: Yes No", host.Dialogs[host.Dialogs.Count - 1]);
                Assert.NotSame(before, project(host));
                Assert.Null(project(host).Path);
            }
        }
    }
}
