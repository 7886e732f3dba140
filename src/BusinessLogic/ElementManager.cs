using System;
using System.Collections.Generic;
using System.Drawing;

using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.BusinessEntities.Interfaces;
using PrireNor.PM.BusinessLogic.Command;

using Object = PrireNor.PM.BPMN.Object;

namespace PrireNor.PM.BusinessLogic
{
    /// <summary>
    /// The one place where the model changes. Each request changes the project, raises the
    /// matching <see cref="IElementManagerEvents"/> events and is kept on the undo list as a
    /// snapshot command; undo and redo restore a snapshot and raise the events of the difference,
    /// so every view follows.
    /// </summary>
    public partial class ElementManager : IElementManagerEvents
    {
        #region Fields

        private Project project;
        private readonly CommandList undoList = new CommandList();

        #endregion

        #region Events

        /// <summary>A connector's ends or route changed.</summary>
        public event EventHandler<ConnectingObjectEventArgs> ConnectorChanged;
        /// <summary>A diagram was added.</summary>
        public event EventHandler<DiagramEventArgs> DiagramAdded;
        /// <summary>A diagram's properties changed.</summary>
        public event EventHandler<DiagramEventArgs> DiagramPropertiesChanged;
        /// <summary>A diagram was removed.</summary>
        public event EventHandler<DiagramEventArgs> DiagramRemoved;
        /// <summary>An element was added.</summary>
        public event EventHandler<GraphicalElementEventArgs> ElementAdded;
        /// <summary>An element moved to another container.</summary>
        public event EventHandler<GraphicalElementEventArgs> ElementContainerChanged;
        /// <summary>An element's colours changed.</summary>
        public event EventHandler<GraphicalElementEventArgs> ElementColorChanged;
        /// <summary>An element's font changed.</summary>
        public event EventHandler<GraphicalElementEventArgs> ElementFontChanged;
        /// <summary>An element moved.</summary>
        public event EventHandler<GraphicalElementEventArgs> ElementLocationChanged;
        /// <summary>An element's properties changed.</summary>
        public event EventHandler<GraphicalElementEventArgs> ElementPropertiesChanged;
        /// <summary>An element was removed.</summary>
        public event EventHandler<GraphicalElementEventArgs> ElementRemoved;
        /// <summary>An element was resized.</summary>
        public event EventHandler<GraphicalElementEventArgs> ElementSizeChanged;
        /// <summary>Elements moved together.</summary>
        public event EventHandler<TranslateElementsEventArgs> ElementsTranslated;
        /// <summary>An element's type changed.</summary>
        public event EventHandler<GraphicalElementEventArgs> ElementTypeChanged;
        /// <summary>An intermediate event was attached to an activity.</summary>
        public event EventHandler<AttachedEventEventArgs> EventAttached;
        /// <summary>A lane was added to a pool.</summary>
        public event EventHandler<GraphicalElementEventArgs> LaneAdded;
        /// <summary>Elements were pasted.</summary>
        public event EventHandler<ElementCollectionEventArgs> PasteDone;
        /// <summary>A pool was added.</summary>
        public event EventHandler<GraphicalElementEventArgs> PoolAdded;
        /// <summary>A project was created.</summary>
        public event EventHandler<ProjectEventArgs> ProjectCreated;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the shift of the next paste; the views move it on with each paste.
        /// </summary>
        public static PointF PasteOffset { get; set; }

        /// <summary>
        /// Gets or sets the project; setting it forgets the undo list and clears HaveChanged.
        /// </summary>
        public Project Project
        {
            get { return project; }
            set
            {
                project = value;
                HaveChanged = false;
                undoList.Clear();
            }
        }

        /// <summary>
        /// Gets or sets whether the project changed since it was last saved.
        /// </summary>
        public bool HaveChanged { get; set; }

        /// <summary>
        /// Gets the undo and redo list.
        /// </summary>
        public CommandList UndoList
        {
            get { return undoList; }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Ends an operation begun with <paramref name="before"/> = capture(): raises the events
        /// of the change and keeps it on the undo list. With echo the view that asked already
        /// shows the new connector route, so connectors only raise ConnectorChanged.
        /// </summary>
        private void commit(ModelState before, Object diagramId, bool echo)
        {
            ModelState after = capture();
            HaveChanged = true;
            raiseChanges(before, after, echo);
            undoList.Add(new SnapshotCommand(diagramId, () => restore(before), () => restore(after)));
        }

        private void restore(ModelState state)
        {
            ModelState current = capture();
            apply(state);
            HaveChanged = true;
            raiseChanges(current, state, false);
        }

        private void raise<T>(EventHandler<T> handler, T args) where T : System.EventArgs
        {
            if (handler != null)
            {
                handler(this, args);
            }
        }

        #endregion
    }
}
