using Object = PrireNor.PM.BPMN.Object;

namespace PrireNor.PM.BusinessEntities.EventArgs
{
    /// <summary>
    /// Names where a change happens: the diagram and, when one is open, the embedded sub-process.
    /// </summary>
    public class BaseElementEventArgs : System.EventArgs
    {
        #region Constructors

        /// <summary>
        /// Creates arguments that name no diagram yet.
        /// </summary>
        public BaseElementEventArgs()
        {
        }

        /// <summary>
        /// Creates arguments for the top level of a diagram.
        /// </summary>
        /// <param name="diagramId">Id of the diagram.</param>
        public BaseElementEventArgs(Object diagramId)
        {
            this.DiagramId = diagramId;
        }

        /// <summary>
        /// Creates arguments for a sub-process of a diagram.
        /// </summary>
        /// <param name="diagramId">Id of the diagram.</param>
        /// <param name="subProcessId">Id of the embedded sub-process, or null for the top level.</param>
        public BaseElementEventArgs(Object diagramId, Object subProcessId)
        {
            this.DiagramId = diagramId;
            this.SubProcessId = subProcessId;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the id of the diagram.
        /// </summary>
        public Object DiagramId { get; set; }

        /// <summary>
        /// Gets or sets the id of the embedded sub-process; null for the top level of the diagram.
        /// </summary>
        public Object SubProcessId { get; set; }

        #endregion
    }
}
