using PrireNor.PM.BPMN;

namespace PrireNor.PM.BusinessEntities.EventArgs
{
    /// <summary>
    /// A diagram added, changed or removed; no diagram asks for a new one.
    /// </summary>
    public class DiagramEventArgs : System.EventArgs
    {
        #region Constructors

        /// <summary>
        /// Creates arguments without a diagram.
        /// </summary>
        public DiagramEventArgs()
        {
        }

        /// <summary>
        /// Creates arguments for a diagram.
        /// </summary>
        /// <param name="diagram">The diagram.</param>
        public DiagramEventArgs(BusinessProcessDiagram diagram)
        {
            this.Diagram = diagram;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the diagram.
        /// </summary>
        public BusinessProcessDiagram Diagram { get; set; }

        #endregion
    }
}
