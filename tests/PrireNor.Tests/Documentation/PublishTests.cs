using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;

using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.Documentation.Generation;
using Xunit;

using Process = System.Diagnostics.Process;

namespace PrireNor.Tests.Documentation
{
    public class PublishTests : IDisposable
    {
        private readonly string store = Path.Combine(Path.GetTempPath(), "publish-tests-" + Guid.NewGuid().ToString("N"));
        private readonly Project project = new Project { Name = "Orders" };
        private readonly Hashtable images = new Hashtable();

        public PublishTests()
        {
            addDiagram("Sales", "Check order");
            addDiagram("Shipping", "Pack goods");
        }

        public void Dispose()
        {
            if (Directory.Exists(this.store))
            {
                Directory.Delete(this.store, true);
            }
        }

        private void addDiagram(string name, string task)
        {
            BusinessProcessDiagram diagram = new BusinessProcessDiagram { Name = name };
            Pool pool = new Pool { Name = name + " pool", MainPool = true };
            pool.ProcessRef.GraphicalElements.Add(new Task { Name = task, TaskType = TaskType.User });
            diagram.Pools.Add(pool);
            this.project.Diagrams.Add(diagram);
            Bitmap image = new Bitmap(200, 100);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.Clear(Color.White);
            }
            this.images.Add(diagram.Id.ToString(), image);
        }

        private void publish(DocumentationGenerationType type, StandIn server, string password)
        {
            DocumentationGenerator generator = new DocumentationGeneratorFactory().createDocumentationGenerator(type, null);
            generator.Server = server.Address;
            generator.User = "ana";
            generator.Password = password;
            generator.DocLibrary = "Shared Documents";
            generator.generate(this.project, null, this.images, true);
        }

        [Fact]
        public void SharePointReportsAWrongPassword()
        {
            using (StandIn server = new StandIn("SharePointServer/sharepoint_server.py", this.store))
            {
                Exception error = Assert.Throws<UnauthorizedAccessException>(() => publish(DocumentationGenerationType.SharePoint, server, "wrong"));
                Assert.Contains("password is wrong", error.Message);
            }
        }

        /// <summary>
        /// Runs a server stand-in (user ana, password secret) on a free port until disposed.
        /// </summary>
        private sealed class StandIn : IDisposable
        {
            private readonly Process process;

            public StandIn(string script, string store)
            {
                TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                this.Address = "http://127.0.0.1:" + port;

                ProcessStartInfo start = new ProcessStartInfo("python3", string.Format("\"{0}\" --user ana --password secret --port {1} --store \"{2}\"", scriptPath(script), port, store));
                start.UseShellExecute = false;
                start.RedirectStandardOutput = true;
                this.process = Process.Start(start);
                ManualResetEventSlim listening = new ManualResetEventSlim();
                this.process.OutputDataReceived += delegate { listening.Set(); };
                this.process.BeginOutputReadLine();
                if (!listening.Wait(10000))
                {
                    this.process.Kill();
                    throw new TimeoutException("The stand-in did not start: " + script);
                }
            }

            public string Address { get; private set; }

            public void Dispose()
            {
                this.process.Kill();
                this.process.WaitForExit();
                this.process.Dispose();
            }

            private static string scriptPath(string script, [CallerFilePath] string thisFile = "")
            {
                return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", "..", "..", "stubs", script));
            }
        }
    }
}
