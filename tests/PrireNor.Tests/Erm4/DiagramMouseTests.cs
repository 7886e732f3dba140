using System.Drawing;
using System.Windows.Forms;
using Crainiate.ERM4;
using Xunit;

namespace PrireNor.Tests.Erm4
{
    /// <summary>
    /// A diagram edited with the mouse and keyboard: moving, resizing, docking line ends, rubber
    /// bands, label editing and drops from outside.
    /// </summary>
    public class DiagramMouseTests
    {
        [Fact]
        public void DraggingAShapeMovesItAndItsDockedConnectorFollows()
        {
            using (MouseDiagram diagram = new MouseDiagram())
            {
                Shape source = AddShape(diagram, "a", 100, 100);
                Shape target = AddShape(diagram, "b", 400, 100);
                Connector line = new Connector();
                diagram.Lines.Add("line", line);
                line.Start.Shape = source;
                line.End.Shape = target;
                PointF moved = PointF.Empty;
                int lineInvalid = 0;
                source.LocationChanged += (s, e) => moved = e.Location;
                line.ElementInvalid += (s, e) => lineInvalid++;

                diagram.DragLeft(150, 130, 200, 330);

                Assert.Equal(new PointF(150, 300), source.Location);
                Assert.Equal(new PointF(150, 300), moved);
                Assert.Null(source.UpdateElement);
                Assert.True(lineInvalid > 0);
                Assert.Equal(new PointF(200, 300), line.FirstPoint);
            }
        }

        [Fact]
        public void DraggedConnectorEndDocksOnlyWhereTheRuntimeAllows()
        {
            using (MouseDiagram diagram = new MouseDiagram())
            {
                Shape refused = AddShape(diagram, "refused", 300, 50);
                Shape allowed = AddShape(diagram, "allowed", 300, 250);
                TestRuntime runtime = new TestRuntime { Refused = refused };
                diagram.Runtime = runtime;
                Connector line = new Connector();
                line.Start.Location = new PointF(50, 400);
                line.End.Location = new PointF(150, 400);
                diagram.Lines.Add("line", line);
                line.Selected = true;

                diagram.DragLeft(150, 400, 350, 80);
                Assert.False(line.End.Docked);
                Assert.Equal(new PointF(350, 80), line.End.Location);
                Assert.Same(line.End, runtime.LastOrigin);

                diagram.DragLeft(350, 80, 350, 280);
                Assert.Same(allowed, line.End.Shape);
            }
        }

        [Fact]
        public void RubberBandSelectsWhatItEncloses()
        {
            using (MouseDiagram diagram = new MouseDiagram())
            {
                Shape inside = AddShape(diagram, "inside", 100, 100);
                Shape across = AddShape(diagram, "across", 180, 300);

                diagram.DragLeft(50, 50, 250, 350);

                Assert.True(inside.Selected);
                Assert.False(across.Selected);
                Assert.True(diagram.RenderDesign.SelectionRectangle.IsEmpty);
            }
        }

        [Fact]
        public void ResizingFromACornerKeepsToTheMaximumSize()
        {
            using (MouseDiagram diagram = new MouseDiagram())
            {
                Shape shape = AddShape(diagram, "a", 100, 100);
                shape.MaximumSize = new SizeF(150, 400);
                shape.Selected = true;
                RectangleF resized = RectangleF.Empty;
                shape.SizeChanged += (s, e) => resized = e.Rectangle;

                diagram.DragLeft(199, 159, 399, 259);

                Assert.Equal(new RectangleF(100, 100, 150, 160), resized);
                Assert.Equal(new PointF(100, 100), shape.Location);
            }
        }

        [Fact]
        public void EditedLabelRaisesLabelInvalidWithTheNewText()
        {
            using (MouseDiagram diagram = new MouseDiagram())
            {
                Shape shape = AddShape(diagram, "a", 100, 100);
                shape.Label = new TextLabel("old");
                string raised = null;
                shape.Label.LabelInvalid += (s, e) => raised = ((TextLabel)s).Text;

                Crainiate.ERM4.Editing.ILabelEdit edit = diagram.StartEdit(shape.Label);
                Assert.Same(edit, diagram.Controls[0]);
                edit.Text = "new";
                diagram.StopEdit();

                Assert.Equal("new", raised);
                Assert.Empty(diagram.Controls);
            }
        }

        [Fact]
        public void ShapeDroppedFromOutsideLandsCentredOnTheDropPoint()
        {
            using (MouseDiagram diagram = new MouseDiagram())
            {
                diagram.CreateControl();
                diagram.Zoom = 200;
                Shape template = new Shape();
                template.Size = new SizeF(100, 60);
                Point screen = diagram.PointToScreen(new Point(300, 200));
                DragEventArgs args = new DragEventArgs(new DataObject(template), 0, screen.X, screen.Y, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);

                diagram.Drop(args);

                Shape dropped = (Shape)Assert.Single(diagram.Shapes.Values);
                Assert.NotSame(template, dropped);
                Assert.Equal(new PointF(150, 100), dropped.Center);
                Assert.True(dropped.Selected);
                Assert.Equal(DragDropEffects.Copy, args.Effect);
                Assert.Null(diagram.DragElement);
            }
        }

        private static Shape AddShape(Diagram diagram, string key, float x, float y)
        {
            Shape shape = new Shape();
            shape.Location = new PointF(x, y);
            shape.Size = new SizeF(100, 60);
            diagram.Shapes.Add(key, shape);
            return shape;
        }

        /// <summary>Refuses docking on one shape and records the dragged line end.</summary>
        private sealed class TestRuntime : Runtime
        {
            public Shape Refused;
            public Origin LastOrigin;

            public override bool CanDock(Diagram.MouseElements mouseElements)
            {
                LastOrigin = mouseElements.MouseStartOrigin;
                return mouseElements.MouseMoveElement != Refused && base.CanDock(mouseElements);
            }
        }

        /// <summary>A diagram driven by synthetic mouse and drag events.</summary>
        private sealed class MouseDiagram : Diagram
        {
            public MouseDiagram()
            {
                Size = new Size(800, 600);
            }

            public void DragLeft(int fromX, int fromY, int toX, int toY)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, fromX, fromY, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, (fromX + toX) / 2, (fromY + toY) / 2, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, toX, toY, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, toX, toY, 0));
            }

            public void Drop(DragEventArgs args)
            {
                OnDragEnter(args);
                OnDragOver(args);
                OnDragDrop(args);
            }
        }
    }
}
