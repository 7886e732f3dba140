using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.BusinessLogic;
using Xunit;

namespace PrireNor.Tests.Printing
{
    [Collection("Preferences")]
    public class PrintTests
    {
        /// <summary>Adds a 90 x 60 task at (200, 100) to the active diagram, as a drop on the canvas does.</summary>
        internal static void AddTask(ModelerHost host)
        {
            GraphicalElementDescriptor task = new GraphicalElementDescriptor();
            task.Type = GraphicalElementType.FlowObject;
            task.FlowObjectDescription.Type = FlowObjectType.Activity;
            task.FlowObjectDescription.ActivityDescription.Type = ActivityType.Task;
            GraphicalElementEventArgs args = new GraphicalElementEventArgs(host.Diagram.EditedDiagram.Id);
            args.ElementType = task;
            args.GraphicalProperties = new GraphicalProperties { X = 200, Y = 100, Width = 90, Height = 60 };
            host.Get<ElementManager>("elementManager").AddElement(args);
            host.Pump(100);
        }

        /// <summary>
        /// The document FrmModeler printed: landscape with half-inch margins, one page showing the task
        /// alone at the top left margin, since the print is clipped to the elements (plus 10).
        /// </summary>
        internal static void AssertPrintedTask(ModelerHost host, PreviewPrintController controller)
        {
            PrintDocument document = host.Get<PrintDocument>("printDocument");
            Assert.True(document.DefaultPageSettings.Landscape);
            Assert.Equal(new Margins(50, 50, 50, 50), document.DefaultPageSettings.Margins);
            Assert.Equal(host.Diagram.EditedDiagram.Name, document.DocumentName);
            Bitmap page = (Bitmap)Assert.Single(controller.GetPreviewPageInfo()).Image;
            Rectangle inked = Rectangle.Empty;
            for (int x = 0; x < 400; x++)
            {
                for (int y = 0; y < 400; y++)
                {
                    if (page.GetPixel(x, y).GetBrightness() < 0.95f)
                    {
                        inked = inked.IsEmpty ? new Rectangle(x, y, 1, 1) : Rectangle.Union(inked, new Rectangle(x, y, 1, 1));
                    }
                }
            }
            // Hundredths of an inch: the task's 90 x 60 from (60, 60), shadow included.
            Assert.InRange(inked.Left, 50, 65);
            Assert.InRange(inked.Top, 50, 65);
            Assert.InRange(inked.Width, 85, 100);
            Assert.InRange(inked.Height, 55, 70);
        }

        [Fact]
        public void PrintWithThePrinterDialogPrintsTheActiveDiagram()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                AddTask(host);
                PreviewPrintController controller = new PreviewPrintController();
                host.Answer = form =>
                {
                    // The dialog shows the document FrmModeler set up; it prints to images here.
                    host.Get<PrintDocument>("printDocument").PrintController = controller;
                    return DialogResult.OK;
                };

                host.Click("btnPrintStart2");

                AssertPrintedTask(host, controller);
            }
        }
    }
}
