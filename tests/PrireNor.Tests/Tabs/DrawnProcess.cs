/*
 * Builds diagrams in a running modeler window the way the palette does, and reaches the window's
 * private members by reflection. Add and Connect fill a GraphicalElementEventArgs with a
 * descriptor from the stencil item whose caption matches, and hand it to the window's
 * ElementManager. Add finds the new element by comparing element ids before and after, and it
 * renames the element by sending a changed clone through ChangeElementProperties. Lookups walk
 * every pool, its process's elements and any nested embedded sub-processes. Most actions end with
 * host.Pump; Call, Press and Click use the window's and chart's non-public members.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Crainiate.ERM4;
using PrireNor.PM.BPMN;
using Object = PrireNor.PM.BPMN.Object;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.BusinessLogic;
using PrireNor.PM.UI.Controls;
using PrireNor.PM.UI.Controls.Common;
using PrireNor.PM.UI.Shapes;

namespace PrireNor.Tests
{
    /// <summary>
    /// Draws on the open diagram of a started window as the palette does: an element of a
    /// stencil item's kind added through the window's element manager, and sequence flows between
    /// them. Also reaches the private parts of the window a user acts on.
    /// </summary>
    internal sealed class DrawnProcess
    {
        /// <summary>
        /// Public and non-public instance members; Call adds DeclaredOnly so that it searches each
        /// type in the base chain separately.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        private readonly ModelerHost host;

        public DrawnProcess(ModelerHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// The manager is looked up by name on the host at every access, not kept.
        /// </summary>
        public ElementManager Manager
        {
            get { return this.host.Get<ElementManager>("elementManager"); }
        }

        public Project Project
        {
            get { return this.Manager.Project; }
        }

        /// <summary>Start "Order received" → task "Check order" → end "Done" on the open diagram.</summary>
        public static DrawnProcess OrderProcess(ModelerHost host, out GraphicalElement start, out GraphicalElement task, out GraphicalElement end)
        {
            DrawnProcess drawn = new DrawnProcess(host);
            start = drawn.Add("Start event", "Order received", 100, 100);
            task = drawn.Add("Task", "Check order", 250, 85);
            end = drawn.Add("End event", "Done", 450, 100);
            drawn.Connect(start, task);
            drawn.Connect(task, end);
            return drawn;
        }

        /// <summary>Adds an element of the stencil item with the given caption, named, at a place.</summary>
        public GraphicalElement Add(string stencilItem, string name, float x, float y, EmbeddedSubProcess inSubProcess = null)
        {
            DiagramFlowChart chart = this.host.Diagram;
            // The ids are captured before adding, and the element whose id is missing from them
            // counts as the new one. If several new ones appear, the last in walk order wins; if
            // none appear, added stays null.
            List<Object> before = ids(chart.EditedDiagram);
            // With inSubProcess set, the args carry its id as well, so the element goes inside
            // that embedded sub-process.
            GraphicalElementEventArgs args = inSubProcess == null
                ? new GraphicalElementEventArgs(chart.EditedDiagram.Id)
                : new GraphicalElementEventArgs(chart.EditedDiagram.Id, inSubProcess.Id);
            args.ElementType = descriptor(stencilItem);
            args.GraphicalProperties = new GraphicalProperties { X = x, Y = y };
            this.Manager.AddElement(args);
            GraphicalElement added = null;
            foreach (GraphicalElement element in all(chart.EditedDiagram))
            {
                if (!before.Contains(element.Id))
                {
                    added = element;
                }
            }
            if (name != null)
            {
                // The name is changed on a clone passed to ChangeElementProperties, not on the
                // live element, and the element is then found again by id. That way the returned
                // object is the one now in the diagram.
                GraphicalElement copy = (GraphicalElement)added.Clone();
                copy.Name = name;
                args = inSubProcess == null
                    ? new GraphicalElementEventArgs(chart.EditedDiagram.Id)
                    : new GraphicalElementEventArgs(chart.EditedDiagram.Id, inSubProcess.Id);
                args.GraphicalElement = copy;
                this.Manager.ChangeElementProperties(args);
                // Only the edited diagram is searched here.
                added = find(chart.EditedDiagram, added.Id);
            }
            this.host.Pump(50);
            return added;
        }

        /// <summary>Connects two elements with a sequence flow.</summary>
        public void Connect(GraphicalElement from, GraphicalElement to)
        {
            // Connect always targets the edited diagram and passes no sub-process id.
            GraphicalElementEventArgs args = new GraphicalElementEventArgs(this.host.Diagram.EditedDiagram.Id);
            args.ElementType = descriptor("Sequence flow");
            args.StartElementId = from.Id;
            args.EndElementId = to.Id;
            this.Manager.AddElement(args);
            this.host.Pump(50);
        }

        /// <summary>The model element of that id now (the manager replaces elements on change).</summary>
        public GraphicalElement Find(GraphicalElement element)
        {
            // Every diagram of the project is searched, and the first match wins.
            foreach (BusinessProcessDiagram diagram in this.Project.Diagrams)
            {
                GraphicalElement found = find(diagram, element.Id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>The shape of an element on the open canvas.</summary>
        public Element ShapeOf(GraphicalElement element)
        {
            foreach (Element shape in this.host.Diagram.Shapes.Values)
            {
                BaseShape baseShape = shape as BaseShape;
                // Shapes are matched by their model element's Id; elements that are not a
                // BaseShape are skipped.
                if (baseShape != null && baseShape.BpmnElement.Id == element.Id)
                {
                    return shape;
                }
            }
            return null;
        }

        /// <summary>Makes the element's shape the one the canvas acts on, as a click on it does.</summary>
        public void Click(GraphicalElement element)
        {
            Element shape = ShapeOf(element);
            // The chart's selection and its private activeElement field are both set. If ShapeOf
            // finds no shape, null becomes the active element.
            this.host.Diagram.SelectElement(element);
            typeof(DiagramFlowChart).GetField("activeElement", Any).SetValue(this.host.Diagram, shape);
        }

        /// <summary>Presses a key on the open canvas.</summary>
        public void Press(Keys keys)
        {
            typeof(DiagramFlowChart).GetMethod("OnKeyDown", Any).Invoke(this.host.Diagram, new object[] { new KeyEventArgs(keys) });
            this.host.Pump(100);
        }

        /// <summary>Calls a private or protected method of the window.</summary>
        public object Call(string method, params object[] args)
        {
            // The search climbs from the form's own type through each base type and takes the
            // first method matching by name and parameter count. Argument types are not compared,
            // so with same-count overloads it takes whichever GetMethods returns first, an order
            // the runtime does not guarantee.
            for (Type type = this.host.Form.GetType(); type != null; type = type.BaseType)
            {
                foreach (MethodInfo info in type.GetMethods(Any | BindingFlags.DeclaredOnly))
                {
                    if (info.Name == method && info.GetParameters().Length == args.Length)
                    {
                        object result = info.Invoke(this.host.Form, args);
                        this.host.Pump(100);
                        return result;
                    }
                }
            }
            // This is reached only after every type in the chain has been searched.
            throw new ArgumentException("No method " + method);
        }

        /// <summary>The control a ControlDialog hosts, or null for another form.</summary>
        public static T Hosted<T>(Form form) where T : Control
        {
            ControlDialog dialog = form as ControlDialog;
            // The result is also null when the hosted control is not a T.
            return dialog != null ? dialog.Control as T : null;
        }

        /// <summary>A control of a form (at any depth) by its name.</summary>
        public static T Child<T>(Control parent, string name) where T : Control
        {
            Control[] found = parent.Controls.Find(name, true);
            // Find searches every depth; when names repeat the first match is taken, and the cast
            // throws if that control is not a T.
            return found.Length > 0 ? (T)found[0] : null;
        }

        private GraphicalElementDescriptor descriptor(string stencilItem)
        {
            // Every nested control of the stencil is searched for one that has a public
            // CreateDescriptor method and whose Text equals the caption.
            Control stencil = this.host.Get<Control>("bpmnStencil");
            foreach (Control item in allControls(stencil))
            {
                // GetMethod by name alone throws AmbiguousMatchException when the item type has
                // overloads of CreateDescriptor.
                MethodInfo create = item.GetType().GetMethod("CreateDescriptor");
                if (create != null && item.Text == stencilItem)
                {
                    return (GraphicalElementDescriptor)create.Invoke(item, null);
                }
            }
            throw new ArgumentException("No stencil item " + stencilItem);
        }

        /// <summary>
        /// Depth-first, each parent before its own children.
        /// </summary>
        private static List<Control> allControls(Control parent)
        {
            List<Control> list = new List<Control>();
            foreach (Control child in parent.Controls)
            {
                list.Add(child);
                list.AddRange(allControls(child));
            }
            return list;
        }

        private static List<Object> ids(BusinessProcessDiagram diagram)
        {
            List<Object> list = new List<Object>();
            foreach (GraphicalElement element in all(diagram))
            {
                list.Add(element.Id);
            }
            return list;
        }

        private static GraphicalElement find(BusinessProcessDiagram diagram, Object id)
        {
            foreach (GraphicalElement element in all(diagram))
            {
                if (element.Id == id)
                {
                    return element;
                }
            }
            return null;
        }

        /// <summary>
        /// Each pool is listed itself, and its process's elements are added only when ProcessRef is
        /// set.
        /// </summary>
        private static List<GraphicalElement> all(BusinessProcessDiagram diagram)
        {
            List<GraphicalElement> list = new List<GraphicalElement>();
            foreach (Pool pool in diagram.Pools)
            {
                list.Add(pool);
                if (pool.ProcessRef != null)
                {
                    addAll(pool.ProcessRef.GraphicalElements, list);
                }
            }
            return list;
        }

        /// <summary>
        /// Recursion lists each embedded sub-process before its contents, so sub-processes nested
        /// at any depth are included.
        /// </summary>
        private static void addAll(List<GraphicalElement> elements, List<GraphicalElement> list)
        {
            foreach (GraphicalElement element in elements)
            {
                list.Add(element);
                EmbeddedSubProcess subProcess = element as EmbeddedSubProcess;
                if (subProcess != null)
                {
                    addAll(subProcess.GraphicalElements, list);
                }
            }
        }
    }
}
