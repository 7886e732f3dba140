using System;

using PrireNor.PM.BusinessEntities.EventArgs;

namespace PrireNor.PM.BusinessEntities.Interfaces
{
    /// <summary>
    /// Requests a diagram view makes on its diagram.
    /// </summary>
    public interface IDiagramEvents
    {
        /// <summary>
        /// Asks to add an element; the handler sets the created element in the arguments.
        /// </summary>
        event EventHandler<GraphicalElementEventArgs> AddingElement;

        /// <summary>
        /// Asks to attach an intermediate event to an activity.
        /// </summary>
        event EventHandler<AttachedEventEventArgs> AttachingEvent;

        /// <summary>
        /// Asks to change a connector's ends or route.
        /// </summary>
        event EventHandler<ConnectingObjectEventArgs> ChangingConnector;

        /// <summary>
        /// Asks to change the diagram's properties.
        /// </summary>
        event EventHandler<DiagramEventArgs> ChangingDiagramProperties;

        /// <summary>
        /// Asks to change an element's colours.
        /// </summary>
        event EventHandler<GraphicalElementEventArgs> ChangingElementColor;

        /// <summary>
        /// Asks to change an element's font.
        /// </summary>
        event EventHandler<GraphicalElementEventArgs> ChangingElementFont;

        /// <summary>
        /// Asks to move an element.
        /// </summary>
        event EventHandler<GraphicalElementEventArgs> ChangingElementLocation;

        /// <summary>
        /// Asks to resize an element.
        /// </summary>
        event EventHandler<GraphicalElementEventArgs> ChangingElementSize;

        /// <summary>
        /// Asks to change an element's type.
        /// </summary>
        event EventHandler<GraphicalElementEventArgs> ChangingElementType;

        /// <summary>
        /// Asks to cut elements.
        /// </summary>
        event EventHandler<ElementCollectionEventArgs> DoingCut;

        /// <summary>
        /// Asks to paste elements.
        /// </summary>
        event EventHandler<PasteEventArgs> DoingPaste;

        /// <summary>
        /// Asks for a refactoring.
        /// </summary>
        event EventHandler<RefactorEventArgs> DoingRefactor;

        /// <summary>
        /// Asks to move a pool's process to another diagram.
        /// </summary>
        event EventHandler<GraphicalElementEventArgs> MovingProcess;

        /// <summary>
        /// Asks to remove an element.
        /// </summary>
        event EventHandler<GraphicalElementEventArgs> RemovingElement;

        /// <summary>
        /// Asks to remove a process.
        /// </summary>
        event EventHandler<GraphicalElementEventArgs> RemovingProcess;
    }
}
