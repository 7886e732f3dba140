/*
 * Clicking btnLock twice toggles the lock. The first click checks the button, puts the diagram in
 * browsing mode and hides the new-document tab; the second click restores design mode and the tab.
 */
using DevComponents.DotNetBar;
using PrireNor.PM.BPMN;
using Xunit;

namespace PrireNor.Tests.Window
{
    [Collection("Preferences")]
    public class LockTests
    {
        [Fact]
        public void LockPutsTheDiagramsInBrowsingAndUnlockBackInEditing()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                host.Click("btnLock");
                Assert.True(host.Get<ButtonItem>("btnLock").Checked);
                // The mode is read by reflection through PresentationModeTests.ModeOf.
                Assert.Equal(Modes.BrowsingAccess, PresentationModeTests.ModeOf(host.Diagram));
                Assert.False(host.Get<TabItem>("tiNewDocumentTab").Visible);

                host.Click("btnLock");
                Assert.Equal(Modes.Design, PresentationModeTests.ModeOf(host.Diagram));
                Assert.True(host.Get<TabItem>("tiNewDocumentTab").Visible);
            }
        }
    }
}
