/*
 * Checks the ElementProperties control by setting its child editors directly, found by name, and
 * reading back the element it edits. The first test expects edits to land on the same element
 * object it was given: the name is trimmed, and a switch to multi-instance looping drops the
 * standard loop. The second test expects an event trigger picked from the detail combo box to be
 * stored as the matching detail type. It also expects a pool name that another pool in the diagram
 * already uses to be refused.
 */
using System.Windows.Forms;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.UI.Controls.Property;
using Xunit;

namespace PrireNor.Tests.Property
{
    public class ElementPropertiesTests
    {
        private static T find<T>(Control control, string name) where T : Control
        {
            // Controls.Find with true searches nested children too, and indexing [0] throws if no
            // control has that name, so a renamed designer field fails the test here.
            return (T)control.Controls.Find(name, true)[0];
        }

        private static void choose(ComboBox comboBox, string text)
        {
            // FindStringExact returns -1 when no item matches, which clears the selection instead
            // of throwing, so a misspelt item text only shows up in the assertions.
            comboBox.SelectedIndex = comboBox.FindStringExact(text);
        }

        [Fact]
        public void WritesTheEditedValuesIntoTheGivenElement()
        {
            EmbeddedSubProcess subProcess = new EmbeddedSubProcess { Name = "Prepare", LoopType = LoopType.Standard, StandardLoop = new StandardLoop() };
            using (ElementProperties properties = new ElementProperties())
            {
                properties.Project = new Project();
                properties.Element = subProcess;
                find<ComboBox>(properties, "nameComboBox").Text = " Prepare order ";
                choose(find<ComboBox>(properties, "loopTypeComboBox"), "Multi-instance");
                find<CheckBox>(properties, "transactionCheckBox").Checked = true;
                find<CheckBox>(properties, "adHocCheckBox").Checked = true;

                Assert.Same(subProcess, properties.Element);
                Assert.Equal("Prepare order", subProcess.Name);
                Assert.Equal(LoopType.MultiInstance, subProcess.LoopType);
                // Switching away from Standard looping is expected to drop the StandardLoop object
                // created above.
                Assert.Null(subProcess.StandardLoop);
                Assert.True(subProcess.IsATransaction);
                Assert.True(subProcess.AdHoc);
            }
        }

        [Fact]
        public void EventTriggerChangesThroughTheFactoryAndAPoolKeepsItsNameWhenAnotherPoolHasIt()
        {
            StartEvent start = new StartEvent();
            using (ElementProperties properties = new ElementProperties())
            {
                properties.Element = start;
                choose(find<ComboBox>(properties, "eventDetailComboBox"), "Message");
                properties.Element.ToString();
                Assert.IsType<MessageEventDetail>(Assert.Single(start.Trigger));
            }

            Project project = ModelBuilder.ProjectWith();
            BusinessProcessDiagram diagram = project.Diagrams[0];
            Pool other = new Pool { Name = "Supplier" };
            diagram.Pools.Add(other);
            // The main pool is cloned so the control edits a copy, while the diagram still holds
            // the Sales pool and the Supplier pool.
            Pool main = (Pool)diagram.Pools[0].Clone();
            using (ElementProperties properties = new ElementProperties())
            {
                properties.Diagram = diagram;
                properties.Element = main;
                find<ComboBox>(properties, "nameComboBox").Text = "Supplier";
                // The typed name is expected to be refused because Supplier already names a pool
                // in the diagram, so the clone keeps Sales.
                Assert.Equal("Sales", ((Pool)properties.Element).Name);
            }
        }
    }
}
