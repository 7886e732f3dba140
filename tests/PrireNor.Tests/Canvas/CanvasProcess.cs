using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Crainiate.ERM4;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Controls;
using PrireNor.PM.UI.Controls.Stencil;
using PrireNor.PM.UI.Shapes;

namespace PrireNor.Tests.Canvas
{
    /// <summary>
    /// Test helper: the main window with a process drawn on its diagram from the stencil, as a
    /// user draws it: a pool (40,50 600x300) with the lanes Sales (top, 200 high) and Warehouse,
    /// a start event, the tasks Check and Ship (Ship in Warehouse), a gateway and an end event.
    /// The canvas is driven through its own mouse, key and drag-and-drop handlers; at zoom 100
    /// without scrolling, client and diagram points are the same.
    /// </summary>
    internal sealed class CanvasProcess : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public ModelerHost Host { get; private set; }
        public DiagramFlowChart Chart { get; private set; }
        public PoolShape Pool { get; private set; }
        public BaseShape Start { get; private set; }
        public BaseShape Check { get; private set; }
        public BaseShape Gateway { get; private set; }
        public BaseShape End { get; private set; }
        public BaseShape Ship { get; private set; }

        public LaneShape Sales { get { return Pool.Lanes[0]; } }
        public LaneShape Warehouse { get { return Pool.Lanes[1]; } }
        public BusinessProcessDiagram Model { get { return Chart.EditedDiagram; } }

        public static CanvasProcess Draw()
        {
            CanvasProcess p = Of(ModelerHost.Start());
            p.Pool = (PoolShape)p.Drop("Pool", 340, 150);
            p.Drop(PrireNor.PM.Resources.General.ShapeTypeStrings.Lane, 200, 150);
            p.Drop(PrireNor.PM.Resources.General.ShapeTypeStrings.Lane, 200, 240);
            p.Start = p.Drop("Start event", 150, 150);
            p.Check = p.Drop("Task", 280, 150);
            p.Gateway = p.Drop(PrireNor.PM.Resources.General.ShapeTypeStrings.Gateway_DataBased, 420, 150);
            p.End = p.Drop("End event", 560, 150);
            p.Ship = p.Drop("Task", 420, 300);
            return p;
        }

        /// <summary>The canvas of the selected diagram of a started window, to be driven as drawn on it.</summary>
        public static CanvasProcess Of(ModelerHost host)
        {
            return new CanvasProcess { Host = host, Chart = host.Diagram };
        }

        /// <summary>The descriptor the stencil hands out for one of its items.</summary>
        public static GraphicalElementDescriptor Descriptor(string item)
        {
            using (BpmnStencil stencil = new BpmnStencil())
            {
                GraphicalElementDescriptor descriptor = null;
                stencil.ItemMouseDown += (sender, e) => descriptor = e.ItemType;
                Control control = stencil.Controls.Cast<Control>().Single(c => c.Text == item);
                typeof(Control).GetMethod("OnMouseDown", Any).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                return descriptor;
            }
        }

        /// <summary>
        /// Drags a stencil item over the canvas and drops it at a diagram point, with the shape or
        /// connector FrmModeler.OnBeginElementDrag hands to DoDragDrop; returns the new shape.
        /// </summary>
        public BaseShape Drop(string item, float x, float y)
        {
            GraphicalElementDescriptor descriptor = Descriptor(item);
            Element dragged;
            if (descriptor.Type == GraphicalElementType.ConnectingObjects)
            {
                ConnectingShape connector = ShapeFactory.Default.Create(descriptor.ConnectingObjectDescription);
                connector.Start.Location = new PointF(0, 0);
                connector.End.Location = new PointF(50, 35);
                dragged = connector;
            }
            else
            {
                dragged = ShapeFactory.Default.Create(descriptor);
            }
            return DropElement(dragged, x, y);
        }

        public BaseShape DropElement(Element dragged, float x, float y)
        {
            List<Element> before = Chart.Shapes.Values.Cast<Element>().ToList();
            Point screen = Chart.PointToScreen(new Point((int)x, (int)y));
            System.Windows.Forms.DataObject data = new System.Windows.Forms.DataObject(dragged);
            foreach (string handler in new[] { "OnDragEnter", "OnDragOver", "OnDragDrop" })
            {
                DragEventArgs args = new DragEventArgs(data, 0, screen.X, screen.Y, DragDropEffects.All, DragDropEffects.Copy);
                Invoke(handler, args);
            }
            Chart.StopEdit();
            return Chart.Shapes.Values.Cast<Element>().Except(before).OfType<BaseShape>().SingleOrDefault();
        }

        public void Invoke(string handler, params object[] args)
        {
            MethodInfo method = typeof(DiagramFlowChart).GetMethod(handler, Any, null, args.Select(a => a.GetType()).ToArray(), null)
                ?? typeof(Control).GetMethod(handler, Any, null, args.Select(a => a.GetType()).ToArray(), null);
            method.Invoke(Chart, args);
        }

        public void Mouse(string handler, float x, float y, int clicks = 1, MouseButtons button = MouseButtons.Left)
        {
            Invoke(handler, new MouseEventArgs(button, clicks, (int)x, (int)y, 0));
        }

        public void Click(float x, float y)
        {
            Mouse("OnMouseDown", x, y);
            Mouse("OnMouseUp", x, y);
        }

        /// <summary>Presses the left button at one point, moves in steps to another and releases it.</summary>
        public void Drag(float x1, float y1, float x2, float y2)
        {
            Mouse("OnMouseDown", x1, y1);
            for (int i = 1; i <= 4; i++)
            {
                Invoke("OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, (int)(x1 + (x2 - x1) * i / 4), (int)(y1 + (y2 - y1) * i / 4), 0));
            }
            Mouse("OnMouseUp", x2, y2);
        }

        /// <summary>Holds or releases Shift as the keyboard state the window reads (Control.ModifierKeys).</summary>
        public static void HoldShift(bool down)
        {
            Assembly forms = typeof(Control).Assembly;
            object keyboard = forms.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            byte[] state = (byte[])keyboard.GetType().GetField("key_state_table", Any).GetValue(keyboard);
            state[(int)Keys.ShiftKey] = (byte)(down ? 0x80 : 0);
        }

        public IEnumerable<GraphicalElement> Process
        {
            get { return ((Pool)Pool.BpmnElement).ProcessRef.GraphicalElements; }
        }

        /// <summary>Connects two shapes as the aura does when its icon is dropped on a flow object.</summary>
        public ConnectingShape Connect(BaseShape from, BaseShape to)
        {
            Chart.SelectElements(false);
            from.Selected = true;
            DiagramFlowChart.DraggingFromAura = true;
            DropElement(ShapeFactory.Default.Create(Descriptor("Task")), to.Center.X, to.Center.Y);
            return from.OutConnectors.Cast<ConnectingShape>().Single(c => c.End.DockedElement == to);
        }

        public void Dispose()
        {
            Host.Dispose();
        }
    }
}
