namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// How connected objects are shown while browsing.
    /// </summary>
    /// <remarks>
    /// The browse check box writes Snap (checked) or Smart, the preference stores true only for
    /// Diagram and reads back Diagram or ElementsList, and the box starts checked for Browse. For
    /// the box to read back what the user chose, Snap, Diagram and Browse are one value and Smart
    /// and ElementsList the other. ActionsMonitoring (shapes with a pending action get a red border)
    /// is set by nothing in this version and stays apart.
    /// </remarks>
    public enum ViewMode
    {
        /// <summary>Connected objects are shown on the diagram.</summary>
        Diagram = 0,
        /// <summary>Same as <see cref="Diagram"/>.</summary>
        Snap = Diagram,
        /// <summary>Same as <see cref="Diagram"/>.</summary>
        Browse = Diagram,

        /// <summary>Connected objects are shown as a list.</summary>
        ElementsList = 1,
        /// <summary>Same as <see cref="ElementsList"/>.</summary>
        Smart = ElementsList,

        /// <summary>Shapes with a pending action are marked.</summary>
        ActionsMonitoring = 2
    }
}
