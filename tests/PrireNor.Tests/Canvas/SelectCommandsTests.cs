/*
 * Checks the ribbon's select-all and invert-selection buttons, each with a variant that leaves
 * pools out.
 */
using System.Linq;
using Crainiate.ERM4;
using Xunit;

namespace PrireNor.Tests.Canvas
{
    [Collection("Preferences")]
    public class SelectCommandsTests
    {
        [Fact]
        public void TheRibbonSelectsAllInvertsAndLeavesPoolsOutWhenAsked()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                Line flow = p.Connect(p.Start, p.Check);
                // Every shape and every line counts, so the flow connected just before is included
                // in the total.
                int all = p.Chart.Shapes.Count + p.Chart.Lines.Count;

                p.Host.Click("btnSelectAll");
                Assert.Equal(all, p.Chart.SelectedElements().Count);

                p.Host.Click("btnSelectAllButSwimlanes");
                Assert.False(p.Pool.Selected);
                // Only the pool drops out, so the count falls by one.
                Assert.Equal(all - 1, p.Chart.SelectedElements().Count);

                // Clicking away clears the selection, and the next click leaves Check as the only
                // selected shape.
                p.Click(700, 400);
                p.Click(280, 150);
                p.Host.Click("btnInvertSelection");
                Assert.False(p.Check.Selected);
                Assert.True(p.Pool.Selected && p.Start.Selected && flow.Selected);

                p.Host.Click("btnInvertSelectionButSwimlanes");
                // Only Check may remain selected: the other shapes and the flow are flipped off,
                // and the pool is left out.
                Assert.Equal(new object[] { p.Check }, p.Chart.SelectedElements().Values.Cast<object>().ToArray());
            }
        }
    }
}
