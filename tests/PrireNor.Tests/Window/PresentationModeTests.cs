/*
 * Clicking btnPresentation hides the ribbon and puts the diagram in browsing mode. An Escape
 * key-up or a second click brings the ribbon back. ModeOf is also used by LockTests.
 */
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Controls;
using Xunit;

namespace PrireNor.Tests.Window
{
    [Collection("Preferences")]
    public class PresentationModeTests
    {
        [Fact]
        public void PresentationModeHidesTheRibbonAndEscapeOrTheButtonBringsItBack()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                RibbonControl ribbon = host.Get<RibbonControl>("mainRibbon");

                host.Click("btnPresentation");
                Assert.False(ribbon.Visible);
                Assert.Equal(Modes.BrowsingAccess, ModeOf(host.Diagram));

                // OnKeyUp is protected on Control, so it is called through reflection to send
                // Escape straight to the main form.
                typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(host.Form, new object[] { new KeyEventArgs(Keys.Escape) });
                host.Pump(100);
                Assert.True(ribbon.Visible);
                Assert.Equal(Modes.Design, ModeOf(host.Diagram));

                host.Click("btnPresentation");
                host.Click("btnPresentation");
                Assert.True(ribbon.Visible);
            }
        }

        /// <summary>The mode the diagram was last put in.</summary>
        internal static Modes ModeOf(DiagramFlowChart diagram)
        {
            // Type.GetField returns null if the private mode field is renamed, and the GetValue
            // call then throws.
            return (Modes)typeof(DiagramFlowChart).GetField("mode", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(diagram);
        }
    }
}
