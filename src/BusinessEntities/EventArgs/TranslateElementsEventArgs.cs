using Object = PrireNor.PM.BPMN.Object;

namespace PrireNor.PM.BusinessEntities.EventArgs
{
    /// <summary>
    /// Elements moved together; their new positions are in their graphical properties.
    /// </summary>
    public class TranslateElementsEventArgs : ElementCollectionEventArgs
    {
        #region Constructors

        /// <summary>
        /// Creates arguments for the top level of a diagram.
        /// </summary>
        /// <param name="diagramId">Id of the diagram.</param>
        public TranslateElementsEventArgs(Object diagramId)
            : base(diagramId)
        {
        }

        #endregion
    }
}
