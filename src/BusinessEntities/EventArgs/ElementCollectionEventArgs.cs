using System.Collections.Generic;

using PrireNor.PM.BPMN;

using Object = PrireNor.PM.BPMN.Object;

namespace PrireNor.PM.BusinessEntities.EventArgs
{
    /// <summary>
    /// A change of several elements at once (cut, paste).
    /// </summary>
    public class ElementCollectionEventArgs : BaseElementEventArgs
    {
        #region Constructors

        /// <summary>
        /// Creates arguments for the top level of a diagram.
        /// </summary>
        /// <param name="diagramId">Id of the diagram.</param>
        public ElementCollectionEventArgs(Object diagramId)
            : base(diagramId)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the elements.
        /// </summary>
        public List<GraphicalElement> Elements { get; set; }

        #endregion
    }
}
