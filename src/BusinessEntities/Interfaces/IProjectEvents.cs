using System;

using PrireNor.PM.BusinessEntities.EventArgs;

namespace PrireNor.PM.BusinessEntities.Interfaces
{
    /// <summary>
    /// Requests on the project as a whole (raised by the main window).
    /// </summary>
    public interface IProjectEvents
    {
        /// <summary>
        /// Asks for a new, empty diagram.
        /// </summary>
        event EventHandler<DiagramEventArgs> AddingDiagram;

        /// <summary>
        /// Asks for a new diagram made of the given process diagrams.
        /// </summary>
        event EventHandler<DiagramListEventArgs> AddingDiagramFromProcesses;

        /// <summary>
        /// Asks for a new process diagram.
        /// </summary>
        event EventHandler<DiagramEventArgs> AddingProcess;

        /// <summary>
        /// Asks for a new project.
        /// </summary>
        event EventHandler<ProjectEventArgs> CreatingProject;

        /// <summary>
        /// Asks to remove a diagram.
        /// </summary>
        event EventHandler<DiagramEventArgs> RemovingDiagram;

        /// <summary>
        /// Asks to replace a text in the given elements.
        /// </summary>
        event EventHandler<GraphicalElementEventArgs> ReplacingText;
    }
}
