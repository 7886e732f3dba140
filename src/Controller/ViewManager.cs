/*
 * Relays change notifications from one IElementManagerEvents source to every registered
 * IDiagramView. Assigning ManagerEvents detaches the handlers from the previous source and
 * attaches them to the new one, so at most one source feeds the manager at a time. Each handler
 * takes a snapshot of the view list and calls the matching method on each view in registration
 * order. It passes the event arguments on and drops the sender. Views can be added, removed or
 * cleared independently of the subscription, and events raised before a view is added are not
 * replayed to it.
 */
using System;
using System.Collections.Generic;

using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.BusinessEntities.Interfaces;

namespace PrireNor.PM.UI.Controller
{
    /// <summary>
    /// Class that notifies when IElementManagerEvents are fired and then pass the request(Event) to
    /// the Diagrams-Views that are registered to receive events from the ViewManager
    /// </summary>
    public class ViewManager
    {
        #region Fields

        /// <summary>
        /// The single event source currently subscribed to; null means the handlers are attached
        /// nowhere.
        /// </summary>
        private IElementManagerEvents managerEvents;
        /// <summary>
        /// Registered views in the order they were added; AddView keeps this list free of
        /// duplicates as judged by Contains.
        /// </summary>
        private List<IDiagramView> views = new List<IDiagramView>();

        #endregion

        #region Constructors

        /// <summary>
        /// Starts with no event source and no views, so nothing is relayed until ManagerEvents is
        /// assigned and at least one view is added.
        /// </summary>
        public ViewManager()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the manager event.
        /// </summary>
        /// <value>
        /// The manager event.
        /// </value>
        public IElementManagerEvents ManagerEvents
        {
            get { return managerEvents; }
            set
            {
                // Detaching first means that reassigning the same instance leaves exactly one
                // subscription per event instead of doubling it, and that replacing the source
                // stops the old one from reaching the views.
                if (managerEvents != null)
                {
                    managerEvents.ConnectorChanged -= OnConnectorChanged;
                    managerEvents.DiagramAdded -= OnDiagramAdded;
                    managerEvents.DiagramPropertiesChanged -= OnDiagramPropertiesChanged;
                    managerEvents.DiagramRemoved -= OnDiagramRemoved;
                    managerEvents.ElementAdded -= OnElementAdded;
                    managerEvents.ElementContainerChanged -= OnElementContainerChanged;
                    managerEvents.ElementColorChanged -= OnElementColorChanged;
                    managerEvents.ElementFontChanged -= OnElementFontChanged;
                    managerEvents.ElementLocationChanged -= OnElementLocationChanged;
                    managerEvents.ElementPropertiesChanged -= OnElementPropertiesChanged;
                    managerEvents.ElementRemoved -= OnElementRemoved;
                    managerEvents.ElementSizeChanged -= OnElementSizeChanged;
                    managerEvents.ElementsTranslated -= OnElementsTranslated;
                    managerEvents.ElementTypeChanged -= OnElementTypeChanged;
                    managerEvents.EventAttached -= OnEventAttached;
                    managerEvents.LaneAdded -= OnLaneAdded;
                    managerEvents.PasteDone -= OnPasteDone;
                    managerEvents.PoolAdded -= OnPoolAdded;
                    managerEvents.ProjectCreated -= OnProjectCreated;

                    managerEvents = null;
                }

                // Assigning null leaves the manager detached from every source.
                managerEvents = value;

                // The attach list mirrors the detach list above. An event added to only one of the
                // two lists would either fire twice after a reassignment or keep the old source
                // calling in after a swap.
                if (managerEvents != null)
                {
                    managerEvents.ConnectorChanged += OnConnectorChanged;
                    managerEvents.DiagramAdded += OnDiagramAdded;
                    managerEvents.DiagramPropertiesChanged += OnDiagramPropertiesChanged;
                    managerEvents.DiagramRemoved += OnDiagramRemoved;
                    managerEvents.ElementAdded += OnElementAdded;
                    managerEvents.ElementContainerChanged += OnElementContainerChanged;
                    managerEvents.ElementColorChanged += OnElementColorChanged;
                    managerEvents.ElementFontChanged += OnElementFontChanged;
                    managerEvents.ElementLocationChanged += OnElementLocationChanged;
                    managerEvents.ElementPropertiesChanged += OnElementPropertiesChanged;
                    managerEvents.ElementRemoved += OnElementRemoved;
                    managerEvents.ElementSizeChanged += OnElementSizeChanged;
                    managerEvents.ElementsTranslated += OnElementsTranslated;
                    managerEvents.ElementTypeChanged += OnElementTypeChanged;
                    managerEvents.EventAttached += OnEventAttached;
                    managerEvents.LaneAdded += OnLaneAdded;
                    managerEvents.PasteDone += OnPasteDone;
                    managerEvents.PoolAdded += OnPoolAdded;
                    managerEvents.ProjectCreated += OnProjectCreated;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clears the views.
        /// </summary>
        public void ClearViews()
        {
            // Only the view list is emptied; the subscription to ManagerEvents stays, so later
            // events still run the handlers but reach no view.
            views.Clear();
        }

        /// <summary>
        /// Adds the view.
        /// </summary>
        /// <param name="diagramView">The diagram view.</param>
        public void AddView(IDiagramView diagramView)
        {
            // Duplicate registrations are ignored, so a view never receives the same event twice
            // from this manager.
            if (views.Contains(diagramView))
                return;

            views.Add(diagramView);
        }

        /// <summary>
        /// Removes the view.
        /// </summary>
        /// <param name="diagramView">The diagram view.</param>
        public void RemoveView(IDiagramView diagramView)
        {
            // Removing a view that was never added does nothing.
            if (views.Contains(diagramView))
            {
                views.Remove(diagramView);
            }
        }
        /// <summary>
        /// Iterating a ToArray copy lets a view add or remove views, including itself, while it is
        /// being notified without breaking the loop; such changes take effect from the next event.
        /// An exception thrown by one view ends the loop, and the views after it are not called for
        /// that event.
        /// </summary>
        protected virtual void OnConnectorChanged(object sender, ConnectingObjectEventArgs args)
        {
            foreach(IDiagramView diagramView in views.ToArray())
            {
                diagramView.OnConnectorChanged(args);
            }
        }

        /// <summary>
        /// Same snapshot-and-forward pattern as OnConnectorChanged. Each handler is virtual, so a
        /// subclass can filter or extend one event without touching the others.
        /// </summary>
        protected virtual void OnDiagramAdded(object sender, DiagramEventArgs args)
        {
            foreach (IDiagramView diagramView in views.ToArray())
            {
                diagramView.OnDiagramAdded(args);
            }
        }
        protected virtual void OnDiagramPropertiesChanged(object sender, DiagramEventArgs args)
        {
            foreach (IDiagramView diagramView in views.ToArray())
            {
                diagramView.OnDiagramPropertiesChanged(args);
            }
        }
        protected virtual void OnDiagramRemoved(object sender, DiagramEventArgs args)
        {
            foreach (IDiagramView diagramView in views.ToArray())
            {
                diagramView.OnDiagramRemoved(args);
            }
        }
        /// <summary>
        /// Views receive only the args; the sender is not passed on, so a view cannot tell which
        /// source raised the event.
        /// </summary>
        protected virtual void OnElementAdded(object sender, GraphicalElementEventArgs args)
        {
            foreach (IDiagramView diagramView in views.ToArray())
            {
                diagramView.OnElementAdded(args);
            }
        }
        protected virtual void OnElementContainerChanged(object sender, GraphicalElementEventArgs args)
        {
            foreach (IDiagramView diagramView in views.ToArray())
            {
                diagramView.OnElementContainerChanged(args);
            }
        }
        protected virtual void OnElementFontChanged(object sender, GraphicalElementEventArgs args)
        {
            foreach (IDiagramView diagramView in views.ToArray())
            {
                diagramView.OnElementFontChanged(args);
            }
        }
        protected virtual void OnElementLocationChanged(object sender, GraphicalElementEventArgs args)
        {
            foreach (IDiagramView diagramView in views.ToArray())
            {
                diagramView.OnElementLocationChanged(args);
            }
        }
        protected virtual void OnElementPropertiesChanged(object sender, GraphicalElementEventArgs args)
        {
            foreach (IDiagramView diagramView in views.ToArray())
            {
                diagramView.OnElementPropertiesChanged(args);
            }
        }
        protected virtual void OnElementRemoved(object sender, GraphicalElementEventArgs args)
        {
            foreach (IDiagramView diagramView in views.ToArray())
            {
                diagramView.OnElementRemoved(args);
            }
        }
        protected virtual void OnElementColorChanged(object sender, GraphicalElementEventArgs args)
        {
            foreach (IDiagramView diagramView in views.ToArray())
            {
                diagramView.OnElementColorChanged(args);
            }
        }
        protected virtual void OnElementSizeChanged(object sender, GraphicalElementEventArgs args)
        {
            foreach (IDiagramView diagramView in views.ToArray())
            {
                diagramView.OnElementSizeChanged(args);
            }
        }
        /// <summary>
        /// Translations carry their own args type, but they are forwarded exactly like the
        /// single-element events.
        /// </summary>
        protected virtual void OnElementsTranslated(object sender, TranslateElementsEventArgs args)
        {
            foreach (IDiagramView diagramView in views.ToArray())
            {
                diagramView.OnElementsTranslated(args);
            }
        }
        protected virtual void OnElementTypeChanged(object sender, GraphicalElementEventArgs args)
        {
            foreach (IDiagramView diagramView in views.ToArray())
            {
                diagramView.OnElementTypeChanged(args);
            }
        }
        protected virtual void OnEventAttached(object sender, AttachedEventEventArgs args)
        {
            foreach (IDiagramView diagramView in views.ToArray())
            {
                diagramView.OnEventAttached(args);
            }
        }
        protected virtual void OnLaneAdded(object sender, GraphicalElementEventArgs args)
        {
            foreach (IDiagramView diagramView in views.ToArray())
            {
                diagramView.OnLaneAdded(args);
            }
        }
        /// <summary>
        /// Paste results arrive as an element collection and go to each view unchanged.
        /// </summary>
        protected virtual void OnPasteDone(object sender, ElementCollectionEventArgs e)
        {
            foreach (IDiagramView diagramView in views.ToArray())
            {
                diagramView.OnPasteDone(e);
            }
        }
        protected virtual void OnPoolAdded(object sender, GraphicalElementEventArgs args)
        {
            foreach (IDiagramView diagramView in views.ToArray())
            {
                diagramView.OnPoolAdded(args);
            }
        }
        /// <summary>
        /// Project creation is relayed like the diagram and element events; the manager keeps no
        /// project state of its own.
        /// </summary>
        protected virtual void OnProjectCreated(object sender, ProjectEventArgs args)
        {
            foreach (IDiagramView diagramView in views.ToArray())
            {
                diagramView.OnProjectCreated(args);
            }
        }

        #endregion


    }
}
