using System.Collections.Generic;

using PrireNor.PM.BPMN;

namespace PrireNor.PM.BusinessEntities.EventArgs
{
    /// <summary>
    /// The process diagrams a new diagram is made of.
    /// </summary>
    public class DiagramListEventArgs : System.EventArgs
    {
        #region Properties

        /// <summary>
        /// Gets or sets the diagrams.
        /// </summary>
        public List<BusinessProcessDiagram> DiagramList { get; set; }

        #endregion
    }
}
