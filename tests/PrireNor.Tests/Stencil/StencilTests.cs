/*
 * Drives the BPMN stencil's item controls directly: item finds an item by its caption, and press
 * calls Control's protected OnMouseDown by reflection with a press at (5, 5). The first test
 * requires that a right press raises nothing and that each left press raises ItemMouseDown with a
 * descriptor the element factory turns into the expected model type. The second test shows a
 * stencil in a form and switches it between basic and advanced mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessLogic;
using PrireNor.PM.Resources.General;
using PrireNor.PM.UI.Controls.Stencil;
using Xunit;

namespace PrireNor.Tests.Stencil
{
    public class StencilTests
    {
        /// <summary>
        /// OnMouseDown is protected on Control, so it is fetched once as a non-public instance
        /// method; Invoke dispatches to the item's own override.
        /// </summary>
        private static readonly MethodInfo OnMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);

        private static Control item(BpmnStencil stencil, string text)
        {
            // Single throws when no item, or more than one item, has that caption.
            return stencil.Controls.Cast<Control>().Single(c => c.Text == text);
        }

        private static void press(Control control, MouseButtons button)
        {
            OnMouseDown.Invoke(control, new object[] { new MouseEventArgs(button, 1, 5, 5, 0) });
        }

        [Fact]
        public void PressingAnItemHandsOutADescriptorOfItsElement()
        {
            Dictionary<string, Type> expected = new Dictionary<string, Type>
            {
                { "Pool", typeof(Pool) }, { ShapeTypeStrings.Lane, typeof(Lane) }, { "Milestone", typeof(Milestone) },
                { "Task", typeof(PrireNor.PM.BPMN.Task) }, { "Sub-process", typeof(EmbeddedSubProcess) },
                { "Start event", typeof(StartEvent) }, { "Intermediate event", typeof(IntermediateEvent) }, { "End event", typeof(EndEvent) },
                { ShapeTypeStrings.Gateway_DataBased, typeof(DataBasedGateway) }, { ShapeTypeStrings.Gateway_EventBased, typeof(EventBasedGateway) },
                { ShapeTypeStrings.Gateway_Inclusive, typeof(Gateway) }, { ShapeTypeStrings.Gateway_Complex, typeof(Gateway) },
                { ShapeTypeStrings.Gateway_Parallell, typeof(Gateway) },
                { "Sequence flow", typeof(SequenceFlow) }, { "Message flow", typeof(MessageFlow) }, { "Association", typeof(Association) },
                { "Data object", typeof(PrireNor.PM.BPMN.DataObject) }, { "Annotation", typeof(Annotation) }, { ShapeTypeStrings.Group, typeof(Group) }
            };
            using (BpmnStencil stencil = new BpmnStencil())
            {
                List<GraphicalElementDescriptor> raised = new List<GraphicalElementDescriptor>();
                stencil.ItemMouseDown += (sender, e) => raised.Add(e.ItemType);

                // The right press comes first, so raised must still be empty, and the left presses
                // after it fill the list from index 0.
                press(item(stencil, "Task"), MouseButtons.Right);
                Assert.Empty(raised);

                // The dictionary holds 19 entries, so the stencil must have exactly 19 controls.
                Assert.Equal(expected.Count, stencil.Controls.Count);
                foreach (KeyValuePair<string, Type> pair in expected)
                {
                    press(item(stencil, pair.Key), MouseButtons.Left);
                    // raised.Last() is the descriptor from this press; three gateway items map to
                    // plain Gateway, so the type alone cannot tell them apart.
                    GraphicalElement element = ElementFactory.GetElementFactory().Create(raised.Last());
                    Assert.IsType(pair.Value, element);
                }
                // Indexes follow the dictionary's enumeration order: entry 12 is the parallel
                // gateway and 13 the sequence flow.
                Assert.Equal(GraphicalElementType.ConnectingObjects, raised[13].Type);
                Assert.Equal(GatewayType.Parallel, ((Gateway)ElementFactory.GetElementFactory().Create(raised[12])).GatewayType);
            }
        }

        [Fact]
        public void BasicModeHidesTheAdvancedItemsAndAdvancedModeShowsThem()
        {
            using (Form form = new Form())
            {
                // The form is shown because a control's Visible reads false while its parent is
                // hidden, and the true checks would fail otherwise.
                BpmnStencil stencil = new BpmnStencil { Dock = DockStyle.Fill };
                form.Controls.Add(stencil);
                form.Show();

                stencil.SetBasicMode();
                Assert.False(item(stencil, "Milestone").Visible);
                Assert.False(item(stencil, ShapeTypeStrings.Gateway_Inclusive).Visible);
                Assert.True(item(stencil, "Task").Visible);
                // In basic mode Task's top must equal Lane's bottom, so no gap is left between
                // them.
                Assert.Equal(item(stencil, ShapeTypeStrings.Lane).Bottom, item(stencil, "Task").Top);

                stencil.SetAdvancedMode();
                Assert.True(item(stencil, "Milestone").Visible);
                Assert.True(item(stencil, ShapeTypeStrings.Gateway_Inclusive).Visible);
            }
        }
    }
}
