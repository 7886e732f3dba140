/*
 * Clicks the Check task and raises OnElementEnter so the aura shows its icons. It then checks the
 * task icon's picture and the hover backdrop painted into a bitmap of the control. Last, it checks
 * that dropping the element this icon creates adds a task joined to Check by a sequence flow.
 */
using System.Drawing;
using System.Linq;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Aura;
using PrireNor.PM.UI.Shapes;
using Xunit;

namespace PrireNor.Tests.Canvas
{
    [Collection("Preferences")]
    public class AuraTests
    {
        [Fact]
        public void AnIconDraggedOffTheAuraAddsAConnectedElement()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                p.Click(p.Check.Center.X, p.Check.Center.Y);
                p.Invoke("OnElementEnter", p.Check);
                Assert.True(p.Chart.Aura.ShowIcons);
                // The icon is matched by the name of its runtime type, not by a type check.
                AuraIcon taskIcon = p.Chart.Aura.Icons.First(i => i.GetType().Name == "BpmnElementAuraIcon");
                // Its picture can be seen: an opaque placeholder, not a transparent one.
                Assert.Equal(255, ((System.Drawing.Bitmap)taskIcon[EAuraIconState.Normal]).GetPixel(12, 12).A);
                // BpmnElementType is read by reflection. Its descriptor is what the drop below
                // creates a shape from.
                GraphicalElementDescriptor type = (GraphicalElementDescriptor)taskIcon.GetType().GetProperty("BpmnElementType").GetValue(taskIcon, null);

                // The mouse on the icon lights a backdrop reaching 2 past each of its edges.
                PointF icon = new PointF(p.Chart.Aura.X + taskIcon.X, p.Chart.Aura.Y + taskIcon.Y);
                // Hovers 5 in from the icon's top-left with no button held, which is what lights
                // the backdrop.
                p.Mouse("OnMouseMove", icon.X + 5, icon.Y + 5, 0, System.Windows.Forms.MouseButtons.None);
                using (Bitmap picture = new Bitmap(p.Chart.Width, p.Chart.Height))
                {
                    p.Chart.DrawToBitmap(picture, new Rectangle(0, 0, picture.Width, picture.Height));
                    // The pixel one past the icon's right edge lies inside the 2-wide margin. For
                    // example, an icon at X 100 that is 24 wide has a backdrop up to 126, and
                    // pixel 125 is tested.
                    Assert.Equal(Color.FromArgb(230, 230, 230), picture.GetPixel((int)(icon.X + taskIcon.Width + 1), (int)(icon.Y + taskIcon.Height / 2)));
                    Assert.Equal(Color.FromArgb(230, 230, 230), picture.GetPixel((int)(icon.X + taskIcon.Width / 2), (int)(icon.Y + taskIcon.Height + 1)));
                }

                // What OnAuraIconMouseDown hands to DoDragDrop, dropped in the Warehouse lane.
                PrireNor.PM.UI.Controls.DiagramFlowChart.DraggingFromAura = true;
                // Y 300 falls in Warehouse, below the 200-high Sales lane that starts at 50. With
                // DraggingFromAura set, the drop also links the selected Check to the new shape.
                BaseShape added = p.DropElement(ShapeFactory.Default.Create(type), 280, 300);

                Assert.IsType<Task>(added.BpmnElement);
                // Draw drops no connectors, so the only sequence flow is the one this drop made.
                SequenceFlow flow = p.Process.OfType<SequenceFlow>().Single();
                Assert.Same(p.Check.BpmnElement, flow.SourceRef);
                Assert.Same(added.BpmnElement, flow.TargetRef);
            }
        }
    }
}
