namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// Working mode of the main window and of each diagram canvas.
    /// </summary>
    /// <remarks>
    /// The window and the canvas name the same states in two ways, so the names that mean one
    /// state share one value. Editing: the window sets CoreModeler (New, Open, a recent project,
    /// unlock) and Edit (leaving presentation), FrmModeler tests DesignMode (stencil drag, remove
    /// tab), and the canvas tests Design (rename, aura icons, element menus, pool and lane sizing),
    /// Builder (delete, cut, copy, paste), Pointer (moving and resizing with the mouse) and Diagram
    /// (background menu). All must hold together while the user edits, so they are one value, the
    /// default 0 that a diagram has before its first ChangeMode. Browsing: the window sets
    /// Presentation (presentation mode, lock) and StandardView (the browse box while locked); the
    /// canvas tests BrowsingAccess (no moving, open sub-processes) and re-applies UserView and
    /// RenderingOnly after recolouring, so these are the second value. Connector (drawing a
    /// connector), Documentation and Simulation are set by nothing in this version and stay apart.
    /// </remarks>
    public enum Modes
    {
        /// <summary>The user edits the diagram.</summary>
        Design = 0,
        /// <summary>Same as <see cref="Design"/>.</summary>
        CoreModeler = Design,
        /// <summary>Same as <see cref="Design"/>.</summary>
        DesignMode = Design,
        /// <summary>Same as <see cref="Design"/>.</summary>
        Edit = Design,
        /// <summary>Same as <see cref="Design"/>.</summary>
        Builder = Design,
        /// <summary>Same as <see cref="Design"/>.</summary>
        Pointer = Design,
        /// <summary>Same as <see cref="Design"/>.</summary>
        Diagram = Design,

        /// <summary>The user browses the diagram without changing it.</summary>
        BrowsingAccess = 1,
        /// <summary>Same as <see cref="BrowsingAccess"/>.</summary>
        Presentation = BrowsingAccess,
        /// <summary>Same as <see cref="BrowsingAccess"/>.</summary>
        StandardView = BrowsingAccess,
        /// <summary>Same as <see cref="BrowsingAccess"/>.</summary>
        UserView = BrowsingAccess,
        /// <summary>Same as <see cref="BrowsingAccess"/>.</summary>
        RenderingOnly = BrowsingAccess,

        /// <summary>A connector is being drawn.</summary>
        Connector = 2,
        /// <summary>Clicking a shape shows its documentation.</summary>
        Documentation = 3,
        /// <summary>The process is simulated.</summary>
        Simulation = 4
    }
}
