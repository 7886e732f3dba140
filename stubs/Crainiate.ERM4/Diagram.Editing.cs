// Stand-in for the Crainiate.ERM4 diagram component: a small replacement written from this program's calls.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Crainiate.ERM4
{
    /// <summary>
    /// The keyboard and drag-and-drop editing of a diagram: Delete, the label editor's end, and
    /// elements dropped from outside.
    /// </summary>
    public partial class Diagram
    {
        #region Keyboard and label editing
        /// <summary>Delete runs the "delete" command (which asks <see cref="Runtime.Delete"/>).</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && e.KeyCode == Keys.Delete && e.Modifiers == Keys.None)
            {
                DoCommand("delete");
                e.Handled = true;
            }
        }

        private void OnLabelEditLeave(object sender, EventArgs e)
        {
            StopEdit();
        }
        #endregion

        #region Drag and drop
        /// <summary>Takes the first element in the dragged data as <see cref="DragElement"/>.</summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            DragElement = ElementFromData(drgevent.Data);
            drgevent.Effect = DragElement == null ? DragDropEffects.None : DropEffect(drgevent.AllowedEffect);
        }

        /// <summary>Outlines a dragged shape centred on the mouse; without a drag element nothing may drop.</summary>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            if (DragElement == null)
            {
                drgevent.Effect = DragDropEffects.None;
                return;
            }
            drgevent.Effect = DropEffect(drgevent.AllowedEffect);
            SolidElement solid = DragElement as SolidElement;
            if (solid != null)
            {
                PointF location = DropLocation(solid, drgevent);
                GraphicsPath path = solid.GetPath();
                if (path != null)
                {
                    using (Matrix matrix = new Matrix())
                    {
                        matrix.Translate(location.X, location.Y);
                        path.Transform(matrix);
                    }
                }
                RenderDesign.DecorationPath = path;
                Invalidate();
            }
        }

        /// <summary>Clears <see cref="DragElement"/> and the drop preview.</summary>
        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            ClearDrag();
        }

        /// <summary>Adds a copy of the dragged element, centred on the drop point (a line starts there), selected.</summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            Element dragged = DragElement ?? ElementFromData(drgevent.Data);
            ClearDrag();
            if (dragged == null)
            {
                return;
            }
            Element element = (Element)dragged.Clone();
            Shape shape = element as Shape;
            Line line = element as Line;
            if (shape != null)
            {
                shape.Location = DropLocation(shape, drgevent);
                shapes.Add(Guid.NewGuid().ToString(), shape);
            }
            else if (line != null)
            {
                PointF p = DropPoint(drgevent);
                PointF start = line.Start.Location;
                PointF end = line.End.Location;
                line.Start.Location = p;
                line.End.Location = new PointF(p.X + end.X - start.X, p.Y + end.Y - start.Y);
                lines.Add(Guid.NewGuid().ToString(), line);
            }
            else
            {
                return;
            }
            Suspend();
            SelectElements(false);
            ((ISelectable)element).Selected = true;
            Resume();
        }

        private void ClearDrag()
        {
            DragElement = null;
            RenderDesign.DecorationPath = null;
            RenderDesign.Highlights = new RenderList();
            Invalidate();
        }

        private PointF DropPoint(DragEventArgs drgevent)
        {
            Point client = PointToClient(new Point(drgevent.X, drgevent.Y));
            return PointToDiagram(client.X, client.Y);
        }

        private PointF DropLocation(SolidElement solid, DragEventArgs drgevent)
        {
            PointF p = DropPoint(drgevent);
            return new PointF(Snap(p.X - solid.Width / 2), Snap(p.Y - solid.Height / 2));
        }

        private static DragDropEffects DropEffect(DragDropEffects allowed)
        {
            if ((allowed & DragDropEffects.Copy) != 0)
            {
                return DragDropEffects.Copy;
            }
            return allowed & DragDropEffects.Move;
        }

        /// <summary>The first element held in dragged data, or null.</summary>
        private static Element ElementFromData(IDataObject data)
        {
            if (data == null)
            {
                return null;
            }
            foreach (string format in data.GetFormats())
            {
                try
                {
                    Element element = data.GetData(format) as Element;
                    if (element != null)
                    {
                        return element;
                    }
                }
                catch (ExternalException)
                {
                }
            }
            return null;
        }
        #endregion
    }
}
