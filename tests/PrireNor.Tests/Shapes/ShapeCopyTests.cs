/*
 * Checks that cloning keeps a shape's look: each test draws an original and its Clone() through
 * ShapePicture.Draw at one picture size and requires every pixel to match. The shapes are a user
 * task with a standard loop, a timer start event and a parallel gateway, each built through the
 * factories. The message flow has both ends placed by location rather than docked to shapes, and
 * its connecting-object type is compared before its pixels.
 */
using System.Drawing;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Shapes;
using Xunit;

namespace PrireNor.Tests.Shapes
{
    /// <summary>
    /// A shape cloned (as for a drag proxy) draws like its original.
    /// </summary>
    public class ShapeCopyTests
    {
        private static BaseShape[] originals()
        {
            TaskShape task = (TaskShape)ShapePicture.Create(new Task(), 20, 20);
            ((Task)task.BpmnElement).TaskType = TaskType.User;
            ((Activity)task.BpmnElement).LoopType = LoopType.Standard;
            // SetUpMarkers runs after both model changes, so it sees the user task type and the
            // standard loop on the element.
            task.SetUpMarkers();
            EventShape timer = (EventShape)ShapePicture.Create(new StartEvent(), 150, 30);
            // The timer detail is set on the model element through the element factory, and then
            // SetUpMarkers runs again for this shape.
            PrireNor.PM.BusinessLogic.ElementFactory.GetElementFactory().SetEventDetails((Event)timer.BpmnElement, EventDetailType.Timer);
            timer.SetUpMarkers();
            GatewayShape gateway = (GatewayShape)ShapePicture.Create(new Gateway(GatewayType.Parallel), 220, 30);
            return new BaseShape[] { task, timer, gateway };
        }

        [Fact]
        public void ClonedShapesDrawLikeTheirOriginals()
        {
            foreach (BaseShape original in originals())
            {
                BaseShape clone = (BaseShape)original.Clone();
                assertSame(original, clone);
            }
        }

        [Fact]
        public void ClonedFlowKeepsItsStyle()
        {
            ConnectingShape flow = ShapeFactory.Default.Create(ConnectingObjectType.MessageFlow);
            flow.Start.Location = new PointF(20, 50);
            flow.End.Location = new PointF(250, 50);
            ConnectingShape clone = (ConnectingShape)flow.Clone();
            // The type is compared first, so a clone of the wrong kind fails here rather than as a
            // pixel count.
            Assert.Equal(flow.BpmnConnectingObjectType, clone.BpmnConnectingObjectType);
            using (Bitmap a = ShapePicture.Draw(new Size(300, 100), flow))
            using (Bitmap b = ShapePicture.Draw(new Size(300, 100), clone))
            {
                assertPixels(a, b);
            }
        }

        /// <summary>
        /// Both pictures use one size, so pixel (x, y) means the same diagram point in each.
        /// </summary>
        private static void assertSame(BaseShape original, BaseShape copy)
        {
            using (Bitmap a = ShapePicture.Draw(new Size(300, 120), original))
            using (Bitmap b = ShapePicture.Draw(new Size(300, 120), copy))
            {
                assertPixels(a, b);
            }
        }

        /// <summary>
        /// b is read with a's bounds, so the two bitmaps must be the same size; every caller draws
        /// both at one Size.
        /// </summary>
        private static void assertPixels(Bitmap a, Bitmap b)
        {
            int differ = 0;
            for (int x = 0; x < a.Width; x++)
            {
                for (int y = 0; y < a.Height; y++)
                {
                    if (a.GetPixel(x, y) != b.GetPixel(x, y))
                    {
                        differ++;
                    }
                }
            }
            // Mismatches are counted over the whole picture before asserting, so a failure reports
            // how many pixels differ rather than stopping at the first.
            Assert.Equal(0, differ);
        }
    }
}
