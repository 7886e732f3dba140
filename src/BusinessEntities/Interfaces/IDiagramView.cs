using PrireNor.PM.BusinessEntities.EventArgs;

namespace PrireNor.PM.BusinessEntities.Interfaces
{
    /// <summary>
    /// A view that shows the changes the element manager has made (see
    /// <see cref="IElementManagerEvents"/>).
    /// </summary>
    public interface IDiagramView
    {
        /// <summary>A connector's ends or route changed.</summary>
        void OnConnectorChanged(ConnectingObjectEventArgs args);

        /// <summary>A diagram was added.</summary>
        void OnDiagramAdded(DiagramEventArgs args);

        /// <summary>A diagram's properties changed.</summary>
        void OnDiagramPropertiesChanged(DiagramEventArgs args);

        /// <summary>A diagram was removed.</summary>
        void OnDiagramRemoved(DiagramEventArgs args);

        /// <summary>An element was added.</summary>
        void OnElementAdded(GraphicalElementEventArgs args);

        /// <summary>An element moved to another container.</summary>
        void OnElementContainerChanged(GraphicalElementEventArgs args);

        /// <summary>An element's font changed.</summary>
        void OnElementFontChanged(GraphicalElementEventArgs args);

        /// <summary>An element moved.</summary>
        void OnElementLocationChanged(GraphicalElementEventArgs args);

        /// <summary>An element's properties changed.</summary>
        void OnElementPropertiesChanged(GraphicalElementEventArgs args);

        /// <summary>An element was removed.</summary>
        void OnElementRemoved(GraphicalElementEventArgs args);

        /// <summary>An element's colours changed.</summary>
        void OnElementColorChanged(GraphicalElementEventArgs args);

        /// <summary>An element was resized.</summary>
        void OnElementSizeChanged(GraphicalElementEventArgs args);

        /// <summary>Elements moved together.</summary>
        void OnElementsTranslated(TranslateElementsEventArgs args);

        /// <summary>An element's type changed.</summary>
        void OnElementTypeChanged(GraphicalElementEventArgs args);

        /// <summary>An intermediate event was attached to an activity.</summary>
        void OnEventAttached(AttachedEventEventArgs args);

        /// <summary>A lane was added to a pool.</summary>
        void OnLaneAdded(GraphicalElementEventArgs args);

        /// <summary>Elements were pasted.</summary>
        void OnPasteDone(ElementCollectionEventArgs args);

        /// <summary>A pool was added.</summary>
        void OnPoolAdded(GraphicalElementEventArgs args);

        /// <summary>A project was created.</summary>
        void OnProjectCreated(ProjectEventArgs args);
    }
}
