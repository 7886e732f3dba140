/*
 * Checks that quick print prints the active diagram without opening a dialog. The test gets the
 * form's print document through its private getPrintDocument method and points it at a
 * PreviewPrintController, so that pages are drawn to images. After the click it checks that the
 * dialog count has not changed and that the single page shows the added task.
 */
using System.Drawing.Printing;
using System.Reflection;
using Xunit;

namespace PrireNor.Tests.Printing
{
    [Collection("Preferences")]
    public class QuickPrintTests
    {
        [Fact]
        public void QuickPrintPrintsTheActiveDiagramWithoutADialog()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                PrintTests.AddTask(host);
                // The form keeps one print document; here it prints to images.
                PrintDocument document = (PrintDocument)host.Form.GetType()
                    .GetMethod("getPrintDocument", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(host.Form, new object[] { host.Diagram });
                PreviewPrintController controller = new PreviewPrintController();
                document.PrintController = controller;
                // The count is taken before the click. An equal count afterwards means the click
                // opened no dialog.
                int dialogs = host.Dialogs.Count;

                host.Click("btnQuickPrintStart");

                Assert.Equal(dialogs, host.Dialogs.Count);
                PrintTests.AssertPrintedTask(host, controller);
            }
        }
    }
}
