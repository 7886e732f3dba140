/*
 * Drives three ribbon commands through ModelerHost: the pan button shows the overview on the
 * active diagram, About opens AboutForm, and exit on an unchanged project closes the window.
 */
using System.Windows.Forms;
using PrireNor.PM.UI;
using PrireNor.PM.UI.Controls.Overview;
using Xunit;

namespace PrireNor.Tests.Window
{
    [Collection("Preferences")]
    public class OverviewAboutExitTests
    {
        [Fact]
        public void TheOverviewShowsTheActiveDiagram()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                host.Click("btnPan");
                Assert.True(FrmOverview.Instance.Visible);
                Assert.Same(host.Diagram, FrmOverview.Instance.Diagram);
                // FrmOverview.Instance is reached statically, so it is hidden here to keep it from
                // staying on screen into later tests.
                FrmOverview.Instance.Hide();
            }
        }

        [Fact]
        public void AboutOpensAndCloses()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                string about = null;
                // The Answer callback receives the dialog form, records its type name and returns
                // OK so the dialog closes.
                host.Answer = form =>
                {
                    about = form.GetType().Name;
                    return DialogResult.OK;
                };
                host.Click("btnAbout");
                Assert.Equal(typeof(AboutForm).Name, about);
            }
        }

        [Fact]
        public void ExitClosesTheWindowOfAnUnchangedProject()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                int dialogs = host.Dialogs.Count;
                host.Click("btnExitStart");
                Assert.True(host.Form.IsDisposed || !host.Form.Visible);
                // An unchanged dialog count means that exit showed no prompt, such as a save
                // question.
                Assert.Equal(dialogs, host.Dialogs.Count);
            }
        }
    }
}
