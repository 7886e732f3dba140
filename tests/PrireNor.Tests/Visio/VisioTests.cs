/*
 * Exports a two-diagram project through the Visio application and imports it back. It also reads
 * and writes the stencil mapping file, and edits a mapping through the ChooseStencil grid. Each
 * test instance points PRIRENOR_SETTINGS_PATH at a temp folder of its own. Dispose restores the
 * variable and deletes the folder if it was created. Diagrams are compared through sorted text
 * lines of kind, text and box, so the order in which the import rebuilds the elements does not
 * matter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessLogic;
using PrireNor.PM.UI.Controls.VisioStenciManager;
using PrireNor.PM.Visio;
using Xunit;

namespace PrireNor.Tests.Visio
{
    /// <summary>
    /// Export to and import from the Visio stand-in, and the stencil mapping file; each test keeps
    /// its settings (visio_stencil_mapping.xml, Stencils folder) in a temp folder of its own.
    /// </summary>
    [Collection("Preferences")]
    public class VisioTests : IDisposable
    {
        private const string SettingsVariable = "PRIRENOR_SETTINGS_PATH";

        private readonly string saved = Environment.GetEnvironmentVariable(SettingsVariable);
        /// <summary>
        /// The constructor does not create this folder. Dispose checks that it exists because a
        /// test may never write into it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "prirenor-visio-" + Guid.NewGuid().ToString("N"));

        public VisioTests()
        {
            Environment.SetEnvironmentVariable(SettingsVariable, folder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(SettingsVariable, saved);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        private static VisioApplication start()
        {
            VisioApplication app = new VisioApplication();
            // Every test starts a fresh application, so the settings are read again from the
            // folder each time.
            app.Start(null);
            return app;
        }

        /// <summary>
        /// The factory result is cast to T, so the descriptor passed in must produce that class.
        /// </summary>
        private static T add<T>(Pool pool, GraphicalElementDescriptor descriptor, string name, float x, float y) where T : GraphicalElement
        {
            T element = (T)ElementFactory.GetElementFactory().Create(descriptor);
            element.Name = name;
            element.GraphicalProperties.Location = new PointF(x, y);
            pool.ProcessRef.GraphicalElements.Add(element);
            return element;
        }

        /// <summary>
        /// The event type is set on every descriptor. For activities and gateways the callers pass
        /// EventType.Start.
        /// </summary>
        private static GraphicalElementDescriptor flowObject(FlowObjectType type, EventType eventType)
        {
            GraphicalElementDescriptor descriptor = new GraphicalElementDescriptor() { Type = GraphicalElementType.FlowObject };
            descriptor.FlowObjectDescription.Type = type;
            descriptor.FlowObjectDescription.EventDescription.Type = eventType;
            return descriptor;
        }

        /// <summary>
        /// Connections go into the same process element list as the nodes and are matched by their
        /// ends.
        /// </summary>
        private static void connect(Pool pool, ConnectingObjectType type, GraphicalElement from, GraphicalElement to, string name)
        {
            ConnectingObject line = ElementFactory.GetElementFactory().Create(type);
            line.Name = name;
            line.SourceRef = from;
            line.TargetRef = to;
            pool.ProcessRef.GraphicalElements.Add(line);
        }

        private static Project sample()
        {
            BusinessProcessDiagram orders = new BusinessProcessDiagram() { Name = "Orders" };
            Pool main = new Pool() { MainPool = true };
            orders.Pools.Add(main);
            GraphicalElement start = add<StartEvent>(main, flowObject(FlowObjectType.Event, EventType.Start), "Begin", 20, 40);
            GraphicalElement check = add<Task>(main, flowObject(FlowObjectType.Activity, EventType.Start), "Check", 100, 25);
            GraphicalElement end = add<EndEvent>(main, flowObject(FlowObjectType.Event, EventType.End), "Done", 250, 40);
            // The annotation has no name. Its content is in Text, which describe reads through
            // text().
            Annotation note = add<Annotation>(main, new GraphicalElementDescriptor() { Type = GraphicalElementType.Artifact, ArtifactDescription = ArtifactType.Annotation }, null, 100, 150);
            note.Text = "Checked daily";
            connect(main, ConnectingObjectType.SequenceFlow, start, check, "go");
            connect(main, ConnectingObjectType.SequenceFlow, check, end, null);
            connect(main, ConnectingObjectType.Association, note, check, null);

            BusinessProcessDiagram billing = new BusinessProcessDiagram() { Name = "Billing" };
            // Billing has no main pool. Its pool is named and placed, so its location and size are
            // part of the comparison.
            Pool bank = (Pool)ElementFactory.GetElementFactory().Create(new GraphicalElementDescriptor() { Type = GraphicalElementType.Swimlane, SwimlaneDescription = SwimlaneType.Pool });
            bank.Name = "Bank";
            bank.GraphicalProperties.Location = new PointF(10, 10);
            Lane desk = (Lane)ElementFactory.GetElementFactory().Create(new GraphicalElementDescriptor() { Type = GraphicalElementType.Swimlane, SwimlaneDescription = SwimlaneType.Lane });
            desk.Name = "Desk";
            // The lane is linked to its pool both ways: ParentPool and the pool's Lanes list.
            desk.ParentPool = bank;
            desk.GraphicalProperties.Location = new PointF(30, 0);
            bank.Lanes.Add(desk);
            billing.Pools.Add(bank);
            GraphicalElement pay = add<Task>(bank, flowObject(FlowObjectType.Activity, EventType.Start), "Pay", 100, 30);
            GraphicalElement decide = add<Gateway>(bank, flowObject(FlowObjectType.Gateway, EventType.Start), "Paid?", 250, 40);
            connect(bank, ConnectingObjectType.SequenceFlow, pay, decide, "then");

            Project project = new Project() { Name = "Shop" };
            project.Diagrams.Add(orders);
            project.Diagrams.Add(billing);
            return project;
        }

        /// <summary>
        /// One line per pool, lane and element: its kind, text and box, or for a flow the texts of
        /// its ends; sorted.
        /// </summary>
        private static List<string> describe(BusinessProcessDiagram diagram)
        {
            List<string> lines = new List<string>();
            foreach (Pool pool in diagram.Pools)
            {
                // The main pool line leaves out the box. Only named pools are compared by location
                // and size.
                lines.Add(pool.MainPool ? "main pool" : "Pool " + pool.Name + " " + pool.GraphicalProperties.Location + pool.GraphicalProperties.Size);
                lines.AddRange(pool.Lanes.Select(l => "Lane " + l.Name + " " + l.GraphicalProperties.Location + l.GraphicalProperties.Size));
                foreach (GraphicalElement element in pool.ProcessRef.GraphicalElements)
                {
                    ConnectingObject line = element as ConnectingObject;
                    // Flows are compared by type, name and the texts of their ends. Other elements
                    // are compared by type, text, location and size.
                    lines.Add(line != null
                        ? line.GetType().Name + " " + line.Name + " " + text(line.SourceRef) + "->" + text(line.TargetRef)
                        : element.GetType().Name + " " + text(element) + " " + element.GraphicalProperties.Location + element.GraphicalProperties.Size);
                }
            }
            // Ordinal sorting gives the same order on both sides, whatever order the elements come
            // in.
            lines.Sort(StringComparer.Ordinal);
            return lines;
        }

        private static string text(GraphicalElement element)
        {
            Annotation annotation = element as Annotation;
            return annotation != null ? annotation.Text : element.Name;
        }

        [Fact]
        public void ExportedProjectImportsAsTheSameDiagrams()
        {
            Project project = sample();
            string file = Path.Combine(folder, "Shop.vsd");

            VisioApplication export = start();
            // The stencil name is set before export. The import uses a separate application
            // started with the same settings folder.
            export.StencilManager.DefaultVisioStencilName = "Visio Basic Flowchart";
            export.ExportVisioFile(project, file);
            List<BusinessProcessDiagram> diagrams = start().ImportVisioFile(file);

            // The diagrams come back in the project's order.
            Assert.Equal(new[] { "Orders", "Billing" }, diagrams.Select(d => d.Name));
            Assert.Equal(describe(project.Diagrams[0]), describe(diagrams[0]));
            Assert.Equal(describe(project.Diagrams[1]), describe(diagrams[1]));
        }

        [Fact]
        public void MappingAndChosenStencilAreReadBackFromTheMappingFile()
        {
            Directory.CreateDirectory(Path.Combine(folder, "Stencils"));
            // A stencil file in the Stencils folder with two masters: Task and Box.
            File.WriteAllText(Path.Combine(folder, "Stencils", "My Shapes.vss"),
                "<VisioDocument><Masters><Master Name=\"Task\" /><Master Name=\"Box\" /></Masters></VisioDocument>");

            VisioApplication first = start();
            // Starting the application writes the mapping file if none exists.
            Assert.True(File.Exists(Path.Combine(folder, "visio_stencil_mapping.xml")));
            VisioStencil mine = first.StencilManager.VisioStencils.Single(s => s.Name == "My Shapes");
            // Task maps to the master of the same name. StartEvent maps to nothing because the
            // stencil has no such master.
            Assert.Equal("Task", mine.GetMasterName("Task"));
            Assert.Null(mine.GetMasterName("StartEvent"));
            mine.Mapping.Single(m => m.ElementKind == "StartEvent").MasterName = "Box";
            first.StencilManager.DefaultVisioStencilName = "My Shapes";
            first.StencilManager.SaveStencils();
            // The mapping is saved and the application shut down before a new one reads the file.
            first.ShutDown(true);

            VisioStencil read = start().StencilManager.DefaultVisioStencil;
            Assert.Equal("My Shapes", read.Name);
            // Reading back works in reverse too: the Box master gives the StartEvent kind.
            Assert.Equal("StartEvent", read.GetElementKind("Box"));
        }

        [Fact]
        public void ExportFailsWhenAKindDrawnHasNoMaster()
        {
            VisioApplication app = start();
            // Blanking the Task master means the sample's tasks cannot be drawn, so the export
            // throws.
            app.StencilManager.DefaultVisioStencil.Mapping.Single(m => m.ElementKind == "Task").MasterName = string.Empty;

            Assert.Throws<InvalidOperationException>(() => app.ExportVisioFile(sample(), Path.Combine(folder, "Shop.vsd")));
            // A failed export must not leave a file behind.
            Assert.False(File.Exists(Path.Combine(folder, "Shop.vsd")));
        }
    
        [Fact]
        public void ChoosingAMasterInTheGridChangesTheMapping()
        {
            VisioApplication app = start();
            ChooseStencil control = new ChooseStencil();
            // The default stencil is set before the list of stencils, and the grid works on the
            // application's stencil objects.
            control.DefaultVisioStencil = app.StencilManager.DefaultVisioStencil;
            control.VisioStencils = app.StencilManager.VisioStencils;
            DataGridView grid = (DataGridView)control.Controls.Find("mappingGrid", true)[0];
            Assert.False(control.HaveChange);

            // Column 0 holds the element kind and column 1 the master name.
            DataGridViewRow task = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "Task");
            // Editing the cell changes the stencil's mapping right away and sets HaveChange.
            task.Cells[1].Value = "Data";

            Assert.True(control.HaveChange);
            Assert.Equal("Data", app.StencilManager.DefaultVisioStencil.GetMasterName("Task"));
        }
    }
}
