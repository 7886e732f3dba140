/*
 * Checks that the black-and-white checkbox recolours the end event and flows on screen while the
 * model keeps its colours, and that clearing the box brings the shown colours back.
 */
using System.Drawing;
using DevComponents.DotNetBar;
using Xunit;

namespace PrireNor.Tests.Canvas
{
    [Collection("Preferences")]
    public class BlackAndWhiteTests
    {
        [Fact]
        public void BlackAndWhiteRecoloursTheViewOnlyAndBack()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);
                Color border = process.End.BorderColor;
                Color fill = process.End.BackColor;
                CheckBoxItem check = host.Get<CheckBoxItem>("chkBlackWhite2");

                // Checked is set before the click runs the handler, which reads the new state.
                check.Checked = true;
                host.Click("chkBlackWhite2");

                Assert.Equal(Color.Black.ToArgb(), process.End.BorderColor.ToArgb());
                Assert.Equal(Color.Black.ToArgb(), process.Flows[0].BorderColor.ToArgb());
                // Colours are compared as ARGB values, so named and unnamed colours of equal value
                // match. The model's border keeps the value noted before.
                Assert.Equal(border.ToArgb(), process.End.BpmnElement.GraphicalProperties.BorderColor.ToArgb());

                check.Checked = false;
                host.Click("chkBlackWhite2");

                Assert.Equal(border.ToArgb(), process.End.BorderColor.ToArgb());
                // The fill is restored as well as the border.
                Assert.Equal(fill.ToArgb(), process.End.BackColor.ToArgb());
            }
        }
    }
}
