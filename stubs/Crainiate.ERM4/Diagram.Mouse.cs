// Stand-in for the Crainiate.ERM4 diagram component: a small replacement written from this program's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Crainiate.ERM4
{
    /// <summary>
    /// The mouse editing of a diagram: hit testing, selection, moving and resizing through drag
    /// proxies, dragging line ends onto shapes and ports, rubber-band selection and drag scrolling.
    /// </summary>
    public partial class Diagram
    {
        #region Fields
        private const int DragThreshold = 3;
        private const int DragScrollEdge = 16;
        private const int DragScrollStep = 20;

        private enum MouseAction
        {
            None,
            Pending,
            Move,
            Resize,
            Origin,
            RubberBand
        }

        private MouseAction mouseAction;
        private PointF actionStart;
        private Point actionStartClient;
        private HandleType actionHandle;
        private bool actionResizable;
        private bool actionDragged;
        private PointF actionDelta;
        private PointF originPoint;
        private Element dockTarget;
        private Element hoverElement;
        private ToolTip toolTip;
        private readonly List<Element> actionElements = new List<Element>();
        private readonly List<Element> bandSelection = new List<Element>();
        #endregion

        #region Hit testing
        /// <summary>
        /// The topmost visible element or port under a diagram point; the ports and body of
        /// <paramref name="exclude"/> are skipped, and line bodies unless <paramref name="lineBodies"/>.
        /// </summary>
        private Element HitTest(PointF p, Element exclude, bool lineBodies)
        {
            RenderList list = new RenderList();
            list.Comparer = renderList.Comparer;
            list.AddRange(shapes.Values);
            list.AddRange(lines.Values);
            list.Sort();
            for (int i = list.Count - 1; i >= 0; i--)
            {
                Element element = (Element)list[i];
                if (!element.Visible || element == exclude)
                {
                    continue;
                }
                Ports ports = element is Shape ? ((Shape)element).Ports : element is Line ? ((Line)element).Ports : null;
                if (ports != null)
                {
                    foreach (Port port in ports.Values)
                    {
                        if (port.Visible && port.Contains(p))
                        {
                            return port;
                        }
                    }
                }
                // An unfilled shape (a pool, lane or group) is hit on its outline only, so a
                // click inside it reaches the diagram: a rubber band, or a pool or lane label.
                Shape shape = element as Shape;
                bool hit = shape != null && !shape.DrawBackground ? shape.OutlineContains(p) : element.Contains(p);
                // A selected shape is hit on its resize handles too, which stand half outside it.
                hit |= shape != null && shape.Selected && IsResize(shape.Handle(p).Type);
                if ((lineBodies || !(element is Line)) && hit)
                {
                    return element;
                }
            }
            return null;
        }

        /// <summary>A port's owner, else the element itself.</summary>
        private static Element Owner(Element element)
        {
            Port port = element as Port;
            return port != null && port.Parent != null ? port.Parent : element;
        }

        /// <summary>Whether the element is one of this diagram's shapes or lines.</summary>
        private bool Holds(Element element)
        {
            return element != null && element.Key != null && (shapes[element.Key] == element || lines[element.Key] == element);
        }

        /// <summary>The end of a selected line whose handle is under a point, or null.</summary>
        private Origin SelectedOriginAt(PointF p)
        {
            foreach (Line line in lines.Values)
            {
                if (line.Selected && line.Visible && line.Handle(p).Type == HandleType.Origin)
                {
                    return NearestOrigin(line, p);
                }
            }
            return null;
        }

        private static Origin NearestOrigin(Line line, PointF p)
        {
            PointF first = line.FirstPoint;
            PointF last = line.LastPoint;
            float toFirst = (first.X - p.X) * (first.X - p.X) + (first.Y - p.Y) * (first.Y - p.Y);
            float toLast = (last.X - p.X) * (last.X - p.X) + (last.Y - p.Y) * (last.Y - p.Y);
            return toFirst <= toLast ? line.Start : line.End;
        }

        private static bool IsResize(HandleType type)
        {
            return type >= HandleType.ResizeNWHandle && type <= HandleType.ResizeWHandle;
        }
        #endregion

        #region Mouse events
        /// <summary>
        /// Hit test, mouse state, selection (click selects, Ctrl toggles), start of a move, resize,
        /// line-end drag or rubber band; then OnElementMouseDown or OnDiagramMouseDown.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Clicks < 2)
            {
                StopEdit();
            }
            if (!Focused && CanFocus)
            {
                Focus();
            }
            EndAction();

            PointF p = PointToDiagram(e);
            actionStart = p;
            actionStartClient = e.Location;
            actionDragged = false;

            Origin origin = SelectedOriginAt(p);
            Element hit = origin != null ? origin.Line : Owner(HitTest(p, null, true));
            Line hitLine = hit as Line;
            if (origin == null && hitLine != null && hitLine.Handle(p).Type == HandleType.Origin)
            {
                origin = NearestOrigin(hitLine, p);
            }

            MouseElements state = new MouseElements();
            state.MouseStartElement = hit;
            state.MouseMoveElement = hit;
            state.MouseStartOrigin = origin;
            mouseElements = state;

            ISelectable selectable = hit as ISelectable;
            bool wasSelected = selectable != null && selectable.Selected;
            bool control = (ModifierKeys & Keys.Control) == Keys.Control;
            if (hit == null)
            {
                if (!control && e.Button == MouseButtons.Left)
                {
                    SelectElements(false);
                }
            }
            else if (selectable != null)
            {
                if (control && e.Button == MouseButtons.Left)
                {
                    selectable.Selected = !selectable.Selected;
                }
                else if (!selectable.Selected)
                {
                    Suspend();
                    SelectElements(false);
                    selectable.Selected = true;
                    Resume();
                }
            }

            if (e.Button == MouseButtons.Left)
            {
                if (origin != null)
                {
                    mouseAction = MouseAction.Origin;
                }
                else
                {
                    actionHandle = hit == null ? HandleType.None : hit.Handle(p).Type;
                    Shape shape = hit as Shape;
                    actionResizable = wasSelected && shape != null && shape.AllowScale && IsResize(actionHandle);
                    mouseAction = MouseAction.Pending;
                }
            }

            if (hit != null)
            {
                OnElementMouseDown(hit, e);
            }
            else
            {
                OnDiagramMouseDown(e);
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Updates the element under the mouse (OnElementEnter, tooltip, cursor) and, while the left
        /// button drags, the action: proxies, line end and docking target, or rubber band.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            bool dragging = mouseAction != MouseAction.None && e.Button == MouseButtons.Left;
            if (dragging && !actionDragged)
            {
                if (Math.Abs(e.X - actionStartClient.X) < DragThreshold && Math.Abs(e.Y - actionStartClient.Y) < DragThreshold)
                {
                    dragging = false;
                }
                else
                {
                    actionDragged = true;
                    BeginAction();
                    dragging = mouseAction != MouseAction.None;
                }
            }
            if (dragging)
            {
                ScrollNearEdge(e.Location);
            }

            PointF p = PointToDiagram(e);
            Origin dragged = mouseAction == MouseAction.Origin ? mouseElements.MouseStartOrigin : null;
            Element over = dragged != null ? HitTest(p, dragged.Line, false) : HitTest(p, null, true);
            mouseElements.MouseMoveElement = over;
            Element entered = Owner(over);
            if (entered != hoverElement)
            {
                hoverElement = entered;
                if (entered != null)
                {
                    OnElementEnter(entered);
                }
                ShowTooltip(entered);
            }

            if (dragging)
            {
                UpdateAction(p);
            }
            else if (e.Button == MouseButtons.None)
            {
                Cursor = HoverCursor(over, p);
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Commits the action (proxies to the elements, the line end docked where the runtime
        /// allows, the rubber band's selection), then OnElementClick and OnElementMouseUp, or
        /// OnDiagramMouseUp, then the MouseUp event.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            PointF p = PointToDiagram(e);
            if (actionDragged)
            {
                switch (mouseAction)
                {
                    case MouseAction.Move:
                        CommitMove();
                        break;
                    case MouseAction.Resize:
                        CommitResize();
                        break;
                    case MouseAction.Origin:
                        CommitOrigin(p);
                        break;
                    case MouseAction.RubberBand:
                        SelectBand(p);
                        break;
                }
            }
            bool dragged = actionDragged;
            EndAction();

            Element start = mouseElements.MouseStartElement;
            if (start != null)
            {
                if (!dragged && e.Button == MouseButtons.Left)
                {
                    OnElementClick(start);
                }
                OnElementMouseUp(start, e);
            }
            else
            {
                OnDiagramMouseUp(e);
            }
            base.OnMouseUp(e);
            Invalidate();
        }

        /// <summary>
        /// Raises OnElementDoubleClick for the element the press started on (as the mouse-down
        /// handlers may have set it), else the element under the mouse.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            Element element = mouseElements.MouseStartElement ?? Owner(HitTest(PointToDiagram(e), null, true));
            if (element != null)
            {
                OnElementDoubleClick(element);
            }
        }
        #endregion

        #region Actions
        /// <summary>Decides the action when the drag starts, from the (possibly rewritten) mouse state.</summary>
        private void BeginAction()
        {
            if (mouseAction == MouseAction.Origin)
            {
                if (mouseElements.MouseStartOrigin != null)
                {
                    originPoint = actionStart;
                    return;
                }
                mouseAction = MouseAction.Pending;
            }
            Element start = mouseElements.MouseStartElement;
            if (start == null)
            {
                mouseAction = MouseAction.RubberBand;
                bandSelection.Clear();
                foreach (Element element in SelectedElements())
                {
                    bandSelection.Add(element);
                }
                return;
            }
            ISelectable selectable = start as ISelectable;
            if (!Holds(start) || selectable == null || !selectable.Selected)
            {
                mouseAction = MouseAction.None;
                return;
            }
            Shape shape = start as Shape;
            if (actionResizable && shape != null)
            {
                mouseAction = MouseAction.Resize;
                shape.UpdateElement = (Element)shape.Clone();
                actionElements.Add(shape);
                return;
            }
            mouseAction = MouseAction.Move;
            foreach (Element element in SelectedShapes())
            {
                Shape moving = element as Shape;
                if (moving != null && moving.AllowMove)
                {
                    moving.UpdateElement = (Element)moving.Clone();
                    actionElements.Add(moving);
                }
            }
            foreach (Element element in SelectedLines())
            {
                actionElements.Add(element);
            }
            if (actionElements.Count == 0)
            {
                mouseAction = MouseAction.None;
            }
        }

        private void UpdateAction(PointF p)
        {
            switch (mouseAction)
            {
                case MouseAction.Move:
                    MoveProxies(p);
                    break;
                case MouseAction.Resize:
                    ResizeProxy(p);
                    break;
                case MouseAction.Origin:
                    originPoint = p;
                    dockTarget = DockTarget();
                    RenderDesign.Highlights = new RenderList();
                    if (dockTarget != null)
                    {
                        RenderDesign.Highlights.Add(dockTarget);
                    }
                    break;
                case MouseAction.RubberBand:
                    RenderDesign.SelectionRectangle = Band(p);
                    ApplyBand(RenderDesign.SelectionRectangle);
                    break;
            }
            Invalidate();
        }

        /// <summary>Moves the proxies by the mouse offset, snapped to the grid and kept inside the margin.</summary>
        private void MoveProxies(PointF p)
        {
            float dx = p.X - actionStart.X;
            float dy = p.Y - actionStart.Y;
            SolidElement lead = mouseElements.MouseStartElement as SolidElement;
            if (lead == null || lead.UpdateElement == null)
            {
                lead = null;
                foreach (Element element in actionElements)
                {
                    if (element.UpdateElement != null)
                    {
                        lead = (SolidElement)element;
                        break;
                    }
                }
            }
            if (lead != null && AlignGrid)
            {
                dx = Snap(lead.X + dx) - lead.X;
                dy = Snap(lead.Y + dy) - lead.Y;
            }

            bool any = false;
            float minX = 0, minY = 0, maxX = 0, maxY = 0;
            foreach (Element element in actionElements)
            {
                if (element.UpdateElement == null)
                {
                    continue;
                }
                RectangleF r = element.Rectangle;
                minX = any ? Math.Min(minX, r.Left) : r.Left;
                minY = any ? Math.Min(minY, r.Top) : r.Top;
                maxX = any ? Math.Max(maxX, r.Right) : r.Right;
                maxY = any ? Math.Max(maxY, r.Bottom) : r.Bottom;
                any = true;
            }
            if (any)
            {
                if (margin.Right > 0)
                {
                    dx = Math.Min(dx, diagramSize.Width - margin.Right - maxX);
                }
                if (margin.Bottom > 0)
                {
                    dy = Math.Min(dy, diagramSize.Height - margin.Bottom - maxY);
                }
                dx = Math.Max(dx, margin.Left - minX);
                dy = Math.Max(dy, margin.Top - minY);
            }

            actionDelta = new PointF(dx, dy);
            foreach (Element element in actionElements)
            {
                SolidElement proxy = element.UpdateElement as SolidElement;
                if (proxy != null)
                {
                    SolidElement solid = (SolidElement)element;
                    proxy.Location = new PointF(solid.X + dx, solid.Y + dy);
                }
            }
        }

        /// <summary>Resizes the proxy from the grabbed handle; the size rules apply and the opposite side stays.</summary>
        private void ResizeProxy(PointF p)
        {
            Shape shape = (Shape)actionElements[0];
            Shape proxy = (Shape)shape.UpdateElement;
            RectangleF r = shape.Rectangle;
            float left = r.Left, top = r.Top, right = r.Right, bottom = r.Bottom;
            float dx = p.X - actionStart.X;
            float dy = p.Y - actionStart.Y;
            bool west = actionHandle == HandleType.ResizeNWHandle || actionHandle == HandleType.ResizeWHandle || actionHandle == HandleType.ResizeSWHandle;
            bool east = actionHandle == HandleType.ResizeNEHandle || actionHandle == HandleType.ResizeEHandle || actionHandle == HandleType.ResizeSEHandle;
            bool north = actionHandle == HandleType.ResizeNWHandle || actionHandle == HandleType.ResizeNHandle || actionHandle == HandleType.ResizeNEHandle;
            bool south = actionHandle == HandleType.ResizeSWHandle || actionHandle == HandleType.ResizeSHandle || actionHandle == HandleType.ResizeSEHandle;
            if (west) left = Snap(left + dx);
            if (east) right = Snap(right + dx);
            if (north) top = Snap(top + dy);
            if (south) bottom = Snap(bottom + dy);
            SizeF size = shape.ClampSize(new SizeF(Math.Max(1, right - left), Math.Max(1, bottom - top)));
            if (west) left = right - size.Width;
            if (north) top = bottom - size.Height;
            proxy.Location = new PointF(left, top);
            proxy.Size = size;
        }

        /// <summary>The shape or port under the dragged line end, if the runtime lets the end dock there.</summary>
        private Element DockTarget()
        {
            Element target = mouseElements.MouseMoveElement;
            if (target == null || !(target is Shape || target is Port))
            {
                return null;
            }
            return runtime.CanDock(CurrentMouseElements) ? target : null;
        }

        private void CommitMove()
        {
            Suspend();
            foreach (Element element in actionElements)
            {
                SolidElement proxy = element.UpdateElement as SolidElement;
                if (proxy != null)
                {
                    ((SolidElement)element).Location = proxy.Location;
                }
            }
            foreach (Element element in actionElements)
            {
                Line line = element as Line;
                if (line != null && (actionDelta.X != 0 || actionDelta.Y != 0))
                {
                    if (!line.Start.Docked)
                    {
                        line.Start.Location = Offset(line.Start.Location, actionDelta);
                    }
                    if (!line.End.Docked)
                    {
                        line.End.Location = Offset(line.End.Location, actionDelta);
                    }
                }
            }
            Resume();
        }

        private void CommitResize()
        {
            Shape shape = (Shape)actionElements[0];
            Shape proxy = (Shape)shape.UpdateElement;
            Suspend();
            shape.Location = proxy.Location;
            shape.Size = proxy.Size;
            Resume();
        }

        /// <summary>Docks the dragged end to the target the runtime allows, else leaves it free at the point.</summary>
        private void CommitOrigin(PointF p)
        {
            Origin origin = mouseElements.MouseStartOrigin;
            mouseElements.MouseMoveElement = HitTest(p, origin.Line, false);
            Element target = DockTarget();
            Port port = target as Port;
            Shape shape = target as Shape;
            if (port != null)
            {
                origin.Port = port;
            }
            else if (shape != null)
            {
                origin.Shape = shape;
            }
            else
            {
                origin.Location = new PointF(Snap(p.X), Snap(p.Y));
            }
        }

        /// <summary>Ends the action: drops the proxies, the highlights and the rubber band.</summary>
        private void EndAction()
        {
            foreach (Element element in actionElements)
            {
                element.UpdateElement = null;
            }
            if (actionDragged)
            {
                RenderDesign.Highlights = new RenderList();
            }
            actionElements.Clear();
            bandSelection.Clear();
            dockTarget = null;
            actionDelta = PointF.Empty;
            mouseAction = MouseAction.None;
            actionDragged = false;
            RenderDesign.SelectionRectangle = RectangleF.Empty;
        }

        private RectangleF Band(PointF p)
        {
            return RectangleF.FromLTRB(Math.Min(p.X, actionStart.X), Math.Min(p.Y, actionStart.Y), Math.Max(p.X, actionStart.X), Math.Max(p.Y, actionStart.Y));
        }

        /// <summary>Selects what the band encloses, plus what was selected before it started.</summary>
        private void ApplyBand(RectangleF band)
        {
            Suspend();
            foreach (Element element in Elements)
            {
                ISelectable selectable = element as ISelectable;
                if (selectable != null && element.Visible && element.Layer == layers.CurrentLayer)
                {
                    selectable.Selected = bandSelection.Contains(element) || band.Contains(element.Rectangle);
                }
            }
            Resume();
        }

        private void SelectBand(PointF p)
        {
            ApplyBand(Band(p));
        }

        private float Snap(float value)
        {
            return AlignGrid ? (float)Math.Round(value / Crainiate.ERM4.Render.GridSize) * Crainiate.ERM4.Render.GridSize : value;
        }

        private static PointF Offset(PointF p, PointF delta)
        {
            return new PointF(p.X + delta.X, p.Y + delta.Y);
        }

        /// <summary>Scrolls when a drag comes near the border of the view.</summary>
        private void ScrollNearEdge(Point client)
        {
            Size view = ClientSize;
            if (!DragScroll || !AutoScroll || view.Width <= 2 * DragScrollEdge || view.Height <= 2 * DragScrollEdge)
            {
                return;
            }
            int dx = client.X < DragScrollEdge ? -DragScrollStep : client.X > view.Width - DragScrollEdge ? DragScrollStep : 0;
            int dy = client.Y < DragScrollEdge ? -DragScrollStep : client.Y > view.Height - DragScrollEdge ? DragScrollStep : 0;
            if (dx != 0 || dy != 0)
            {
                Point position = AutoScrollPosition;
                AutoScrollPosition = new Point(-position.X + dx, -position.Y + dy);
                Invalidate();
            }
        }
        #endregion

        #region Feedback
        private Cursor HoverCursor(Element over, PointF p)
        {
            ISelectable selectable = over as ISelectable;
            if (over == null || selectable == null || !selectable.Selected)
            {
                return Cursors.Default;
            }
            switch (over.Handle(p).Type)
            {
                case HandleType.ResizeNWHandle:
                case HandleType.ResizeSEHandle:
                    return Cursors.SizeNWSE;
                case HandleType.ResizeNEHandle:
                case HandleType.ResizeSWHandle:
                    return Cursors.SizeNESW;
                case HandleType.ResizeNHandle:
                case HandleType.ResizeSHandle:
                    return Cursors.SizeNS;
                case HandleType.ResizeEHandle:
                case HandleType.ResizeWHandle:
                    return Cursors.SizeWE;
                case HandleType.Origin:
                    return Cursors.Cross;
                default:
                    return Cursors.Default;
            }
        }

        private void ShowTooltip(Element element)
        {
            string text = element == null ? null : element.Tooltip;
            if (toolTip == null)
            {
                if (string.IsNullOrEmpty(text))
                {
                    return;
                }
                toolTip = new ToolTip();
            }
            toolTip.SetToolTip(this, text ?? string.Empty);
        }

        /// <summary>Draws the drag proxies' outlines and the dragged line end, in diagram coordinates.</summary>
        private void RenderAction(Graphics graphics)
        {
            if (!actionDragged)
            {
                return;
            }
            using (Pen pen = new Pen(Color.DimGray))
            {
                pen.DashStyle = DashStyle.Dash;
                foreach (Element element in actionElements)
                {
                    SolidElement proxy = element.UpdateElement as SolidElement;
                    if (proxy == null)
                    {
                        continue;
                    }
                    using (GraphicsPath path = proxy.GetPath())
                    {
                        if (path != null)
                        {
                            using (Matrix matrix = new Matrix())
                            {
                                matrix.Translate(proxy.X, proxy.Y);
                                path.Transform(matrix);
                            }
                            graphics.DrawPath(pen, path);
                        }
                    }
                }
                if (mouseAction == MouseAction.Origin)
                {
                    Origin origin = mouseElements.MouseStartOrigin;
                    graphics.DrawLine(pen, origin.Opposite.Location, originPoint);
                }
            }
        }

        /// <summary>Releases the tooltip.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && toolTip != null)
            {
                toolTip.Dispose();
                toolTip = null;
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
