/*
 * Hovering btnPaste fires the help tooltip's BeforeTooltipDisplay, and the location it reports is
 * compared with the control's bottom-left corner, raised by half the button's height.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Xunit;

namespace PrireNor.Tests.Window
{
    /// <summary>
    /// The ribbon's super tooltips, shown when the mouse rests on an item.
    /// </summary>
    [Collection("Preferences")]
    public class SuperTooltipTests
    {
        [Fact]
        public void ARibbonButtonsTooltipRisesByHalfTheButtonsHeight()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ButtonItem button = host.Get<ButtonItem>("btnPaste");
                Point shown = Point.Empty;
                host.Get<SuperTooltip>("tooltipHelp").BeforeTooltipDisplay += (sender, e) => shown = e.Location;
                // OnMouseHover is protected and the button's View field is private, so both are
                // reached through reflection.
                Control view = (Control)typeof(BaseItem).GetField("View", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(button);

                typeof(Control).GetMethod("OnMouseHover", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { EventArgs.Empty });

                Rectangle screen = view.RectangleToScreen(view.ClientRectangle);
                // With a non-square button, halving the width gives a different point, so using
                // the wrong side fails. For a bottom at 500 and a height of 66, the expected Y is
                // 500 + 2 - 33 = 469.
                Assert.NotEqual(button.DisplayRectangle.Width, button.DisplayRectangle.Height);
                Assert.Equal(new Point(screen.Left, screen.Bottom + 2 - button.DisplayRectangle.Height / 2), shown);
            }
        }
    }
}
