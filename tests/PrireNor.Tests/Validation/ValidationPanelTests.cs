/*
 * Uses the modeler's own validation panel on an order process plus an unconnected exclusive
 * gateway. Each test reads the panel's counters or its private list and double-click handler
 * through reflection. The tests check four things: that Validate Diagram covers only the open
 * diagram and reports with a dialog, that Validate All adds the other diagrams, that a
 * double-click goes back to the message's diagram and selects its element, and that saving with
 * errors asks before writing.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.UI.Controls.Validation;
using PrireNor.PM.UI.Shapes;
using Xunit;
using Message = PrireNor.PM.UI.Controls.Validation.Message;

namespace PrireNor.Tests.Validation
{
    /// <summary>
    /// The validation panel as the ribbon and the save use it, on a drawn process with a loose
    /// gateway.
    /// </summary>
    [Collection("Preferences")]
    public class ValidationPanelTests
    {
        /// <summary>
        /// Private members of the validator are reached by reflection, so these flags include
        /// non-public instance members.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        private static DrawnProcess drawLooseGateway(ModelerHost host, out GraphicalElement gateway)
        {
            GraphicalElement start, task, end;
            DrawnProcess drawn = DrawnProcess.OrderProcess(host, out start, out task, out end);
            // A gateway with no flows and no name is added beside the otherwise complete process.
            // It is the only element the findings point at.
            gateway = drawn.Add("Exclusive (data)", null, 250, 250);
            return drawn;
        }

        private static DiagramValidator validator(ModelerHost host)
        {
            return host.Get<DiagramValidator>("diagramValidator");
        }

        [Fact]
        public void ValidateDiagramListsTheOpenDiagramsFindingsAndSaysSo()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                GraphicalElement gateway;
                drawLooseGateway(host, out gateway);

                host.Click("btnValidateDiagram");

                // The loose gateway produces exactly two errors and one warning.
                Assert.Equal(2, validator(host).ErrorsCount);
                Assert.Equal(1, validator(host).WarningsCount);
                // host.Dialogs collects the texts of the dialogs shown, in order; the last one is
                // the summary.
                Assert.StartsWith("Diagram validation:", host.Dialogs.Last());
            }
        }

        [Fact]
        public void ValidateAllListsEveryDiagram()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                GraphicalElement gateway;
                DrawnProcess drawn = drawLooseGateway(host, out gateway);
                // A second diagram becomes the edited one, and a task with no events is drawn in
                // it.
                drawn.Call("OnAddingDiagram", new DiagramEventArgs());
                drawn.Add("Task", null, 100, 100);

                host.Click("btnValidateDiagram");
                // Validate Diagram now checks only the second diagram. Validate All then adds the
                // first diagram's 3 messages on top of that count.
                int secondDiagramOnly = validator(host).TotalMessages;
                host.Click("btnValidateAll");

                Assert.Equal(3 + secondDiagramOnly, validator(host).TotalMessages);
            }
        }

        [Fact]
        public void DoubleClickingAMessageSelectsItsElementsInTheirDiagram()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                GraphicalElement gateway;
                DrawnProcess drawn = drawLooseGateway(host, out gateway);
                // The first diagram is kept before switching, to show that the double-click comes
                // back to it.
                BusinessProcessDiagram first = host.Diagram.EditedDiagram;
                host.Click("btnValidateDiagram");
                drawn.Call("OnAddingDiagram", new DiagramEventArgs());
                Assert.NotSame(first, host.Diagram.EditedDiagram);

                ListView list = (ListView)typeof(DiagramValidator).GetField("listMessages", Any).GetValue(validator(host));
                Message message = (Message)list.Items[0].Tag;
                // The handler is called directly with the first message, which belongs to the
                // first diagram, while the second diagram is open.
                typeof(DiagramValidator).GetMethod("OnMessageDoubleClick", Any).Invoke(validator(host), new object[] { new MessageEventArgs(message) });
                host.Pump(100);

                Assert.Same(first, host.Diagram.EditedDiagram);
                Assert.Equal(new[] { gateway.Id }, host.Diagram.SelectedElements().Values.OfType<BaseShape>().Select(s => s.BpmnElement.Id));
            }
        }

        [Fact]
        public void SavingAProjectWithErrorsAsksFirst()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                GraphicalElement gateway;
                DrawnProcess drawn = drawLooseGateway(host, out gateway);
                string file = Path.Combine(host.SettingsPath, "orders.prn");
                drawn.Project.Path = file;

                // Only dialogs shown after this point are compared.
                int shown = host.Dialogs.Count;
                host.Click("btnSave");
                Assert.False(File.Exists(file));
                // With the default answer, the Yes/No question appears and no file is written.
                Assert.Equal(new[] { "Save project: Yes No" }, host.Dialogs.Skip(shown));

                // Answering Yes to every dialog lets the same save go through.
                host.Answer = form => DialogResult.Yes;
                host.Click("btnSave");
                Assert.True(File.Exists(file));
            }
        }
    }
}
