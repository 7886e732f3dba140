using System;

using PrireNor.PM.BusinessEntities.EventArgs;

namespace PrireNor.PM.BusinessEntities.Interfaces
{
    /// <summary>
    /// Changes the element manager has made to the model, for the views to show.
    /// </summary>
    public interface IElementManagerEvents
    {
        /// <summary>A connector's ends or route changed.</summary>
        event EventHandler<ConnectingObjectEventArgs> ConnectorChanged;

        /// <summary>A diagram was added.</summary>
        event EventHandler<DiagramEventArgs> DiagramAdded;

        /// <summary>A diagram's properties changed.</summary>
        event EventHandler<DiagramEventArgs> DiagramPropertiesChanged;

        /// <summary>A diagram was removed.</summary>
        event EventHandler<DiagramEventArgs> DiagramRemoved;

        /// <summary>An element was added.</summary>
        event EventHandler<GraphicalElementEventArgs> ElementAdded;

        /// <summary>An element moved to another container.</summary>
        event EventHandler<GraphicalElementEventArgs> ElementContainerChanged;

        /// <summary>An element's colours changed.</summary>
        event EventHandler<GraphicalElementEventArgs> ElementColorChanged;

        /// <summary>An element's font changed.</summary>
        event EventHandler<GraphicalElementEventArgs> ElementFontChanged;

        /// <summary>An element moved.</summary>
        event EventHandler<GraphicalElementEventArgs> ElementLocationChanged;

        /// <summary>An element's properties changed.</summary>
        event EventHandler<GraphicalElementEventArgs> ElementPropertiesChanged;

        /// <summary>An element was removed.</summary>
        event EventHandler<GraphicalElementEventArgs> ElementRemoved;

        /// <summary>An element was resized.</summary>
        event EventHandler<GraphicalElementEventArgs> ElementSizeChanged;

        /// <summary>Elements moved together.</summary>
        event EventHandler<TranslateElementsEventArgs> ElementsTranslated;

        /// <summary>An element's type changed.</summary>
        event EventHandler<GraphicalElementEventArgs> ElementTypeChanged;

        /// <summary>An intermediate event was attached to an activity.</summary>
        event EventHandler<AttachedEventEventArgs> EventAttached;

        /// <summary>A lane was added to a pool.</summary>
        event EventHandler<GraphicalElementEventArgs> LaneAdded;

        /// <summary>Elements were pasted.</summary>
        event EventHandler<ElementCollectionEventArgs> PasteDone;

        /// <summary>A pool was added.</summary>
        event EventHandler<GraphicalElementEventArgs> PoolAdded;

        /// <summary>A project was created.</summary>
        event EventHandler<ProjectEventArgs> ProjectCreated;
    }
}
