/*
 * Drives ElementManager the way the modeler does. A fake canvas raises the requests a diagram view
 * raises, and a DiagramEventController forwards them to the manager. The manager's notices then
 * reach two recording views through a ViewManager. The constructor wires this chain and creates a
 * project, and xUnit builds a new instance for each test, so every test starts from a fresh
 * project. Each test then checks the model, what the views heard, and undo or redo through the
 * manager's UndoList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.BusinessEntities.Interfaces;
using PrireNor.PM.BusinessLogic;
using PrireNor.PM.UI.Controller;
using Xunit;

namespace PrireNor.Tests.BusinessLogic
{
    public class ElementManagerTests
    {
        #region Helpers

        /// <summary>A view that raises requests like a diagram canvas.</summary>
        private class FakeDiagram : IDiagramEvents
        {
            public event EventHandler<GraphicalElementEventArgs> AddingElement;
            public event EventHandler<AttachedEventEventArgs> AttachingEvent;
            public event EventHandler<ConnectingObjectEventArgs> ChangingConnector;
            public event EventHandler<DiagramEventArgs> ChangingDiagramProperties;
            public event EventHandler<GraphicalElementEventArgs> ChangingElementColor;
            public event EventHandler<GraphicalElementEventArgs> ChangingElementFont;
            public event EventHandler<GraphicalElementEventArgs> ChangingElementLocation;
            public event EventHandler<GraphicalElementEventArgs> ChangingElementSize;
            public event EventHandler<GraphicalElementEventArgs> ChangingElementType;
            public event EventHandler<ElementCollectionEventArgs> DoingCut;
            public event EventHandler<PasteEventArgs> DoingPaste;
            public event EventHandler<RefactorEventArgs> DoingRefactor;
            public event EventHandler<GraphicalElementEventArgs> MovingProcess;
            public event EventHandler<GraphicalElementEventArgs> RemovingElement;
            public event EventHandler<GraphicalElementEventArgs> RemovingProcess;

            /// <summary>
            /// The raise helpers call the event without a null check. They work only after a
            /// controller has subscribed, as the constructor's RegisterForEvents does.
            /// </summary>
            public void Add(GraphicalElementEventArgs args) { AddingElement(this, args); }
            public void Remove(GraphicalElementEventArgs args) { RemovingElement(this, args); }
            public void Paste(PasteEventArgs args) { DoingPaste(this, args); }
        }

        /// <summary>A view that records what it hears.</summary>
        private class RecordingView : IDiagramView
        {
            /// <summary>
            /// Heard keeps the names of the recording callbacks in order, and Added and Removed
            /// keep the elements passed to them. The other callbacks record nothing.
            /// </summary>
            public readonly List<string> Heard = new List<string>();
            public readonly List<GraphicalElement> Added = new List<GraphicalElement>();
            public readonly List<GraphicalElement> Removed = new List<GraphicalElement>();

            public void OnConnectorChanged(ConnectingObjectEventArgs args) { Heard.Add("ConnectorChanged"); }
            public void OnDiagramAdded(DiagramEventArgs args) { Heard.Add("DiagramAdded"); }
            public void OnDiagramPropertiesChanged(DiagramEventArgs args) { }
            public void OnDiagramRemoved(DiagramEventArgs args) { }
            public void OnElementAdded(GraphicalElementEventArgs args) { Heard.Add("ElementAdded"); Added.Add(args.GraphicalElement); }
            public void OnElementContainerChanged(GraphicalElementEventArgs args) { }
            public void OnElementFontChanged(GraphicalElementEventArgs args) { }
            public void OnElementLocationChanged(GraphicalElementEventArgs args) { }
            public void OnElementPropertiesChanged(GraphicalElementEventArgs args) { }
            public void OnElementRemoved(GraphicalElementEventArgs args) { Heard.Add("ElementRemoved"); Removed.Add(args.GraphicalElement); }
            public void OnElementColorChanged(GraphicalElementEventArgs args) { }
            public void OnElementSizeChanged(GraphicalElementEventArgs args) { }
            public void OnElementsTranslated(TranslateElementsEventArgs args) { }
            public void OnElementTypeChanged(GraphicalElementEventArgs args) { }
            public void OnEventAttached(AttachedEventEventArgs args) { }
            public void OnLaneAdded(GraphicalElementEventArgs args) { }
            public void OnPasteDone(ElementCollectionEventArgs args) { Heard.Add("PasteDone"); }
            /// <summary>
            /// Pools arrive through OnPoolAdded rather than OnElementAdded and are put in Added
            /// too. The undo test relies on this when it expects a Pool first.
            /// </summary>
            public void OnPoolAdded(GraphicalElementEventArgs args) { Heard.Add("PoolAdded"); Added.Add(args.GraphicalElement); }
            public void OnProjectCreated(ProjectEventArgs args) { }
        }

        private readonly ElementManager manager = new ElementManager();
        private readonly FakeDiagram canvas = new FakeDiagram();
        private readonly RecordingView first = new RecordingView();
        private readonly RecordingView second = new RecordingView();
        /// <summary>
        /// The first diagram of the project created in the constructor; every request is addressed
        /// to its id.
        /// </summary>
        private readonly BusinessProcessDiagram diagram;

        /// <summary>Wires the manager as FrmModeler does, with a new project.</summary>
        public ElementManagerTests()
        {
            // Wiring comes before CreateProject. Reading Diagrams[0] afterwards relies on a new
            // project holding at least one diagram.
            ViewManager viewManager = new ViewManager();
            viewManager.ManagerEvents = manager;
            viewManager.AddView(first);
            viewManager.AddView(second);
            DiagramEventController controller = new DiagramEventController();
            controller.ElementManager = manager;
            controller.RegisterForEvents(canvas);
            manager.CreateProject(new ProjectEventArgs());
            diagram = manager.Project.Diagrams[0];
        }

        /// <summary>
        /// Raises AddingElement at the given location, optionally inside a container. The manager
        /// writes the created element back into the args, and callers read it through
        /// GraphicalElement.
        /// </summary>
        private GraphicalElementEventArgs add(GraphicalElementDescriptor type, float x, float y, PrireNor.PM.BPMN.Object pool = null)
        {
            GraphicalElementEventArgs args = new GraphicalElementEventArgs(diagram.Id)
            {
                ElementType = type,
                GraphicalProperties = new GraphicalProperties { Location = new PointF(x, y) },
                NewContainerId = pool
            };
            canvas.Add(args);
            return args;
        }

        /// <summary>
        /// Leaves the activity kind at its default; the first test expects a Task from it.
        /// </summary>
        private static GraphicalElementDescriptor task()
        {
            GraphicalElementDescriptor type = new GraphicalElementDescriptor { Type = GraphicalElementType.FlowObject };
            type.FlowObjectDescription.Type = FlowObjectType.Activity;
            return type;
        }

        /// <summary>
        /// Flattens the elements of every pool's process. A task added with no container still
        /// shows up here, so the manager places it in a pool of the diagram.
        /// </summary>
        private List<GraphicalElement> elements()
        {
            return diagram.Pools.SelectMany(p => p.ProcessRef.GraphicalElements).ToList();
        }

        #endregion

        [Fact]
        public void AddElement_ReachesEveryViewAndUndoRedoFollow()
        {
            GraphicalElementEventArgs args = add(task(), 100, 50);

            Assert.IsType<Task>(args.GraphicalElement);
            Assert.Same(args.GraphicalElement, Assert.Single(elements()));
            // Both registered views get the new element.
            Assert.All(new[] { first, second }, v => Assert.Same(args.GraphicalElement, v.Added.Last()));
            Assert.True(manager.HaveChanged);

            manager.UndoList.DoUndo();
            Assert.Empty(elements());
            // After undo, each view has one removal with the same id; the check goes by id, not by
            // reference.
            Assert.All(new[] { first, second }, v => Assert.Equal(args.GraphicalElement.Id, v.Removed.Single().Id));
            // The undone command becomes the redo command and still names this diagram.
            Assert.Equal(diagram.Id, manager.UndoList.RedoCommand.DiagramId);

            manager.UndoList.DoRedo();
            Assert.Equal(args.GraphicalElement.Id, Assert.Single(elements()).Id);
            // Redo adds the element again, so the second view has now seen two additions.
            Assert.Equal(2, second.Added.Count);
        }

        [Fact]
        public void RemovePoolRecursive_UndoRestoresPoolLaneAndContents()
        {
            // Builds a pool holding a lane, two tasks and a sequence flow from the first task to
            // the second, all through canvas requests.
            Pool pool = (Pool)add(new GraphicalElementDescriptor { Type = GraphicalElementType.Swimlane, SwimlaneDescription = SwimlaneType.Pool }, 0, 0).GraphicalElement;
            add(new GraphicalElementDescriptor { Type = GraphicalElementType.Swimlane, SwimlaneDescription = SwimlaneType.Lane }, 0, 0, pool.Id);
            GraphicalElement start = add(task(), 50, 50, pool.Id).GraphicalElement;
            GraphicalElement end = add(task(), 250, 50, pool.Id).GraphicalElement;
            canvas.Add(new GraphicalElementEventArgs(diagram.Id)
            {
                ElementType = new GraphicalElementDescriptor { Type = GraphicalElementType.Connector, ConnectingObjectDescription = ConnectingObjectType.Sequence },
                StartElementId = start.Id,
                EndElementId = end.Id
            });

            // The removal request carries a clone of the pool, which has the same id, so the
            // manager finds the pool by id. Recursive asks for its contents to go too. Four
            // removal notices are expected at the first view.
            canvas.Remove(new GraphicalElementEventArgs(diagram.Id) { GraphicalElement = (Pool)pool.Clone(), Recursive = true });
            Assert.DoesNotContain(pool, diagram.Pools);
            Assert.Equal(4, first.Removed.Count);

            // Clearing Added first leaves only what undo adds: four elements, with the pool first.
            first.Added.Clear();
            manager.UndoList.DoUndo();
            Assert.Contains(pool, diagram.Pools);
            Assert.Single(pool.Lanes);
            // The two tasks and the flow are back in the process.
            Assert.Equal(3, pool.ProcessRef.GraphicalElements.Count);
            Assert.IsType<Pool>(first.Added[0]);
            Assert.Equal(4, first.Added.Count);
        }

        [Fact]
        public void Paste_ShiftsEachPasteByTheOffsetWithNewIds()
        {
            GraphicalElement original = add(task(), 100, 50).GraphicalElement;
            List<GraphicalElement> clipboard = new List<GraphicalElement> { (GraphicalElement)original.Clone() };

            // Pastes the same clipboard twice, at offsets 20 and 40.
            foreach (float offset in new[] { 20f, 40f })
            {
                canvas.Paste(new PasteEventArgs(diagram.Id) { Elements = clipboard, PasteOffset = new PointF(offset, offset) });
            }

            // Each paste shifts the clipboard's own position, not the last paste's: 100 + 20 gives
            // 120 and 100 + 40 gives 140.
            Assert.Equal(new[] { 100f, 120f, 140f }, elements().Select(e => e.GraphicalProperties.X));
            // All three ids differ, so pasting assigns new ids to its copies.
            Assert.Equal(3, elements().Select(e => e.Id).Distinct().Count());
            // The last thing the view heard is the paste notice.
            Assert.Equal("PasteDone", first.Heard.Last());
        }
    }
}
