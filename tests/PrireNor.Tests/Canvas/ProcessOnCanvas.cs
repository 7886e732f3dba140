using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Crainiate.ERM4;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.BusinessLogic;
using PrireNor.PM.UI.Controls;
using PrireNor.PM.UI.Shapes;

namespace PrireNor.Tests.Canvas
{
    /// <summary>
    /// Test helper: draws a process on the active diagram of a started window the way a drop from
    /// the stencil does (DiagramFlowChart.OnAddingElement, handled by the element manager), and
    /// right-clicks shapes to run their context-menu commands.
    /// The process: a pool with two lanes, a start event, two tasks, a gateway and an end event,
    /// joined in that order by sequence flows.
    /// </summary>
    internal sealed class ProcessOnCanvas
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public ModelerHost Host { get; private set; }
        public DiagramFlowChart Diagram { get { return this.Host.Diagram; } }
        public PoolShape Pool { get; private set; }
        public EventShape Start { get; private set; }
        public TaskShape Task1 { get; private set; }
        public GatewayShape Gateway { get; private set; }
        public TaskShape Task2 { get; private set; }
        public EventShape End { get; private set; }
        public List<ConnectingShape> Flows { get; private set; }

        public static ProcessOnCanvas Draw(ModelerHost host)
        {
            ProcessOnCanvas process = new ProcessOnCanvas { Host = host, Flows = new List<ConnectingShape>() };
            process.Pool = (PoolShape)process.add(shape(new Pool()), 20, 20, 700, 300, null);
            process.add(shape(new Lane()), 50, 0, 650, 150, process.Pool);
            process.add(shape(new Lane()), 50, 150, 650, 150, process.Pool);
            process.Start = (EventShape)process.add(shape(new StartEvent()), 100, 80, 0, 0, process.Pool);
            process.Task1 = (TaskShape)process.add(shape(new PrireNor.PM.BPMN.Task()), 180, 65, 0, 0, process.Pool);
            process.Gateway = (GatewayShape)process.add(shape(new DataBasedGateway()), 330, 75, 0, 0, process.Pool);
            process.Task2 = (TaskShape)process.add(shape(new PrireNor.PM.BPMN.Task()), 420, 215, 0, 0, process.Pool);
            process.End = (EventShape)process.add(shape(new EndEvent()), 600, 230, 0, 0, process.Pool);
            process.Connect(process.Start, process.Task1);
            process.Connect(process.Task1, process.Gateway);
            process.Connect(process.Gateway, process.Task2);
            process.Connect(process.Task2, process.End);
            host.Pump(100);
            return process;
        }

        /// <summary>Selects the tab that shows the diagram (or the sub-process) edited by the given chart.</summary>
        public void Show(DiagramFlowChart chart)
        {
            DevComponents.DotNetBar.TabControl tabs = this.Host.Get<DevComponents.DotNetBar.TabControl>("tcDocuments");
            foreach (DevComponents.DotNetBar.TabItem tab in tabs.Tabs)
            {
                if (tab.AttachedControl == chart)
                {
                    tabs.SelectedTab = tab;
                }
            }
            this.Host.Pump(100);
        }

        /// <summary>Adds one more element of the given kind into the pool, or into the open sub-process.</summary>
        public BaseShape Add(GraphicalElement kind, float x, float y)
        {
            return this.add(shape(kind), x, y, 0, 0, this.Pool);
        }

        private static BaseShape shape(GraphicalElement kind)
        {
            ElementFactory factory = ElementFactory.GetElementFactory();
            return ShapeFactory.Default.Create(factory.Create(factory.GetElementType(kind)));
        }

        private BaseShape add(BaseShape prototype, float x, float y, float width, float height, PoolShape pool)
        {
            GraphicalProperties properties = prototype.GraphicalProperties;
            properties.X = x;
            properties.Y = y;
            if (width > 0)
            {
                properties.Width = width;
                properties.Height = height;
            }
            GraphicalElementEventArgs args = new GraphicalElementEventArgs(this.Diagram.EditedDiagram.Id);
            args.ElementType = prototype.BpmnElementType;
            args.GraphicalProperties = properties;
            if (this.Diagram.EditedSubProcess != null)
            {
                args.SubProcessId = this.Diagram.EditedSubProcess.Id;
            }
            else if (pool != null)
            {
                args.NewContainerId = pool.BpmnElement.Id;
            }
            this.Raise("OnAddingElement", args);
            return args.GraphicalElement is Lane ? null : this.Diagram[args.GraphicalElement.Id];
        }

        /// <summary>Connects two shapes with a sequence flow, as the aura's drop does.</summary>
        public ConnectingShape Connect(BaseShape from, BaseShape to)
        {
            typeof(DiagramFlowChart).GetMethod("addConnectorElement", Any, null,
                new Type[] { typeof(BaseShape), typeof(BaseShape), typeof(ConnectingObjectType) }, null)
                .Invoke(this.Diagram, new object[] { from, to, ConnectingObjectType.SequenceFlow });
            ConnectingShape flow = (ConnectingShape)this.Diagram.Lines[this.lastFlowKey()];
            this.Flows.Add(flow);
            return flow;
        }

        private string lastFlowKey()
        {
            string key = null;
            foreach (string k in this.Diagram.Lines.Keys)
            {
                bool known = false;
                foreach (ConnectingShape flow in this.Flows)
                {
                    known |= flow.Key == k;
                }
                if (!known)
                {
                    key = k;
                }
            }
            return key;
        }

        /// <summary>Calls a non-public method of the diagram.</summary>
        public object Raise(string method, params object[] args)
        {
            foreach (MethodInfo info in typeof(DiagramFlowChart).GetMethods(Any))
            {
                if (info.Name == method && info.GetParameters().Length == args.Length)
                {
                    return info.Invoke(this.Diagram, args);
                }
            }
            throw new ArgumentException(method);
        }

        /// <summary>
        /// Selects the element alone, right-clicks it as the diagram does on mouse up, and clicks
        /// the context-menu item with the given key (found in the sub-menus too).
        /// </summary>
        public void ContextCommand(Element element, string key)
        {
            this.ContextMenuItem(element, key).PerformClick();
            this.Host.Pump(100);
        }

        /// <summary>Right-clicks the element alone and returns the context-menu item with the given key.</summary>
        public ToolStripItem ContextMenuItem(Element element, string key)
        {
            this.Diagram.SelectElements(false);
            ((ISelectable)element).Selected = true;
            this.Raise("OnElementMouseUp", element, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
            object manager = typeof(DiagramFlowChart).GetField("menuManager", Any).GetValue(this.Diagram);
            object toolbars = null;
            foreach (FieldInfo field in manager.GetType().GetFields(Any))
            {
                if (field.FieldType.Name == "UltraToolbarsManager")
                {
                    toolbars = field.GetValue(manager);
                }
            }
            ContextMenuStrip menu = (ContextMenuStrip)toolbars.GetType().GetField("popupMenu", Any).GetValue(toolbars);
            ToolStripItem item = find(menu.Items, key);
            if (item == null)
            {
                throw new ArgumentException("No menu item " + key);
            }
            menu.Close();
            return item;
        }

        private static ToolStripItem find(ToolStripItemCollection items, string key)
        {
            foreach (ToolStripItem item in items)
            {
                if (item.Name == key)
                {
                    return item;
                }
                ToolStripMenuItem menu = item as ToolStripMenuItem;
                ToolStripItem inner = menu != null ? find(menu.DropDownItems, key) : null;
                if (inner != null)
                {
                    return inner;
                }
            }
            return null;
        }

        /// <summary>The diagram drawn into a bitmap at its current zoom.</summary>
        public Bitmap Picture()
        {
            Bitmap bitmap = new Bitmap(this.Diagram.Width, this.Diagram.Height);
            this.Diagram.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
            return bitmap;
        }
    }
}
