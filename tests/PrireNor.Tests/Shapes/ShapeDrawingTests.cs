/*
 * Draws shapes built through ShapePicture and probes pixels or ink counts at points taken from the
 * shapes' own rectangles, so the checks follow whatever size the factory gives each shape. One
 * test docks a sequence flow between a task and an end event and expects both borders, the line
 * between them and blank background. The other expects the task's caption inside the shape while
 * its label shows, and in a strip below once the label is hidden.
 */
using System.Drawing;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Shapes;
using Xunit;

namespace PrireNor.Tests.Shapes
{
    public class ShapeDrawingTests
    {
        [Fact]
        public void TaskDockedBySequenceFlowToEndEventDrawsBothAndTheLine()
        {
            TaskShape task = (TaskShape)ShapePicture.Create(new Task(), 40, 60);
            EventShape end = (EventShape)ShapePicture.Create(new EndEvent(), 300, 75);
            ConnectingShape flow = ShapeFactory.Default.Create(ConnectingObjectType.SequenceFlow);
            flow.Start.Shape = task;
            flow.End.Shape = end;

            using (Bitmap picture = ShapePicture.Draw(new Size(400, 200), task, end, flow))
            {
                RectangleF t = task.Rectangle;
                RectangleF e = end.Rectangle;
                // The top-centre and left-middle points of the task rectangle must carry its
                // border colour, within Near's tolerance of under 60 per channel.
                Assert.True(ShapePicture.Near(picture.GetPixel((int)(t.X + t.Width / 2), (int)t.Y), task.BorderColor));
                Assert.True(ShapePicture.Near(picture.GetPixel((int)t.X, (int)(t.Y + t.Height / 2)), task.BorderColor));
                // Bottom is Y + Height, one past the last row, so Bottom - 1 samples the event's
                // lowest drawn row.
                Assert.True(ShapePicture.Near(picture.GetPixel((int)(e.X + e.Width / 2), (int)e.Bottom - 1), end.BorderColor));
                int lineY = (int)(t.Y + t.Height / 2);
                // The point halfway between the task's right edge and the event's left edge, at
                // the task's mid-height, must lie on the flow; for example, edges at x 140 and 300
                // sample x 220.
                Assert.True(ShapePicture.Near(picture.GetPixel((int)((t.Right + e.X) / 2), lineY), flow.BorderColor));
                // These three points sit away from all three shapes and must be exact white,
                // compared as ARGB so that alpha counts too.
                Assert.Equal(Color.White.ToArgb(), picture.GetPixel(200, 20).ToArgb());
                Assert.Equal(Color.White.ToArgb(), picture.GetPixel(200, 180).ToArgb());
                Assert.Equal(Color.White.ToArgb(), picture.GetPixel(10, 10).ToArgb());
            }
        }

        [Fact]
        public void CaptionMovesBelowTheShapeWhenItsLabelIsHidden()
        {
            TaskShape task = (TaskShape)ShapePicture.Create(new Task(), 40, 40);
            task.Text = "Check order";
            // inside is the task rectangle shrunk by 8 on every side, and below is a 30-pixel
            // strip starting 4 under the task and reaching 20 past it on either side.
            Rectangle inside = new Rectangle((int)task.X + 8, (int)task.Y + 8, (int)task.Width - 16, (int)task.Height - 16);
            Rectangle below = new Rectangle((int)task.X - 20, (int)task.Rectangle.Bottom + 4, (int)task.Width + 40, 30);
            using (Bitmap picture = ShapePicture.Draw(new Size(300, 200), task))
            {
                // More than 10 dark pixels counts as text present, and 0 as none.
                Assert.True(ShapePicture.Ink(picture, inside) > 10);
                Assert.Equal(0, ShapePicture.Ink(picture, below));
            }

            // Text is assigned again after Visible changes, so the second picture follows a text
            // assignment made while the label is hidden.
            task.Label.Visible = false;
            task.Text = "Check order";

            using (Bitmap picture = ShapePicture.Draw(new Size(300, 200), task))
            {
                Assert.Equal(0, ShapePicture.Ink(picture, inside));
                Assert.True(ShapePicture.Ink(picture, below) > 10);
            }
        }
    }
}
