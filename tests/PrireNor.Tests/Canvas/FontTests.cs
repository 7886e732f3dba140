/*
 * Checks that the ribbon's font controls act on the selected shape's caption, and that clicking a
 * lane's label loads that lane's formatting into the ribbon. The first test sets bold, size and
 * alignment, then reads them back from the model formatting and from the shape's label. The second
 * reads the ribbon after the selection moves from a task to a lane.
 */
using System.Drawing;
using DevComponents.DotNetBar;
using Xunit;

namespace PrireNor.Tests.Canvas
{
    [Collection("Preferences")]
    public class FontTests
    {
        [Fact]
        public void RibbonFontAndAlignmentApplyToTheSelectedShapesCaption()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);
                // Clearing the selection makes Task1 the only target, so Task2 serves as the
                // unchanged control at the end.
                process.Diagram.SelectElements(false);
                process.Task1.Selected = true;

                host.Click("btnBold2");
                // The size is taken when its drop-down list closes.
                ComboBoxItem size = host.Get<ComboBoxItem>("cbFontSize2");
                size.Expanded = true;
                // The text is set while the list is open and then the list is closed, as when a
                // user picks 14 from it.
                size.ControlText = "14";
                size.Expanded = false;
                host.Click("btnTextAlignmentLeft2");

                Formatting(process, f =>
                {
                    Assert.True(f.Bold);
                    Assert.Equal(14f, f.SizeFont);
                    Assert.Equal(StringAlignment.Near, f.Alignment);
                });
                Assert.True(process.Task1.Label.Bold);
                Assert.Equal(14f, process.Task1.Label.FontSize);
                Assert.Equal(StringAlignment.Near, process.Task1.Label.Alignment);
                Assert.False(process.Task2.Label.Bold);
            }
        }

        [Fact]
        public void ALaneLabelClickedShowsTheLanesFormattingOnTheRibbon()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                // A lane's caption is bold Arial, a task's is not.
                p.Click(280, 150);
                // The first click makes the task's formatting current, so the ribbon has to change
                // when the label strip at X 105 is clicked. The asserts below cannot pass on
                // leftover task state.
                p.Click(105, 150);

                PrireNor.PM.BPMN.Formatting lane = p.Sales.BpmnElement.GraphicalProperties.Formatting;
                Assert.Same(p.Sales, p.Chart.ActiveElement);
                Assert.Equal(lane.Bold, p.Host.Get<ButtonItem>("btnBold2").Checked);
                Assert.Equal(lane.FontName, p.Host.Get<ComboBoxItem>("cbFont2").ControlText);
            }
        }

        /// <summary>
        /// Hands Task1's model formatting to the given assertions, keeping the model checks apart
        /// from the label checks that follow.
        /// </summary>
        private static void Formatting(ProcessOnCanvas process, System.Action<PrireNor.PM.BPMN.Formatting> check)
        {
            check(process.Task1.BpmnElement.GraphicalProperties.Formatting);
        }
    }
}
