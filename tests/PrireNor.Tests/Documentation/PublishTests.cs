/*
 * Builds a two-diagram project with a blank white 200 by 100 bitmap per diagram, keyed by the
 * diagram id's string. It publishes through the generator returned by
 * DocumentationGeneratorFactory to a server started by ServerStandIn, which is given a unique
 * temporary folder. A wrong password must surface as UnauthorizedAccessException with a message
 * saying so.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;

using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.Documentation.Generation;
using PrireNor.Tests.Publishing;
using Xunit;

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
            // The folder is only passed to ServerStandIn and is never created here, so it may not
            // exist.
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
            // The Graphics object is disposed by the using before the bitmap is stored in the
            // table.
            Bitmap image = new Bitmap(200, 100);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.Clear(Color.White);
            }
            this.images.Add(diagram.Id.ToString(), image);
        }

        /// <summary>
        /// Creates a fresh generator on each call and points it at the server's address with a
        /// fixed user, the given password and the 'Shared Documents' library. It then generates the
        /// whole project with the image table.
        /// </summary>
        private void publish(DocumentationGenerationType type, ServerStandIn server, string password)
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
            using (ServerStandIn server = new ServerStandIn("SharePointServer/sharepoint_server.py", this.store))
            {
                Exception error = Assert.Throws<UnauthorizedAccessException>(() => publish(DocumentationGenerationType.SharePoint, server, "wrong"));
                Assert.Contains("password is wrong", error.Message);
            }
        }
    }
}
