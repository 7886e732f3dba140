using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Shapes;
using Xunit;

namespace PrireNor.Tests.Shapes
{
    /// <summary>
    /// A shape written and read back with the binary formatter (the program's serialization of
    /// elements) draws like its original. The program itself hands shapes on by reference (drag and
    /// drop, even under Mono) and puts model elements, not shapes, on the clipboard.
    /// </summary>
    public class ShapeSerializationTests
    {
        [Fact]
        public void DeserializedTaskDrawsLikeItsOriginal()
        {
            TaskShape task = (TaskShape)ShapePicture.Create(new Task(), 20, 20);
            ((Task)task.BpmnElement).TaskType = TaskType.User;
            ((Activity)task.BpmnElement).LoopType = LoopType.MultiInstance;
            task.SetUpMarkers();
            task.Text = "Approve";

            BaseShape copy;
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, task);
                stream.Position = 0;
                copy = (BaseShape)new BinaryFormatter().Deserialize(stream);
            }

            using (Bitmap a = ShapePicture.Draw(new Size(200, 120), task))
            using (Bitmap b = ShapePicture.Draw(new Size(200, 120), copy))
            {
                for (int x = 0; x < a.Width; x++)
                {
                    for (int y = 0; y < a.Height; y++)
                    {
                        Assert.Equal(a.GetPixel(x, y), b.GetPixel(x, y));
                    }
                }
            }
        }
    }
}
