using System.Drawing;

using Object = PrireNor.PM.BPMN.Object;

namespace PrireNor.PM.BusinessEntities.EventArgs
{
    /// <summary>
    /// Elements to paste and where: at a clicked point, or shifted by an offset.
    /// </summary>
    public class PasteEventArgs : ElementCollectionEventArgs
    {
        #region Constructors

        /// <summary>
        /// Creates arguments for the top level of a diagram.
        /// </summary>
        /// <param name="diagramId">Id of the diagram.</param>
        public PasteEventArgs(Object diagramId)
            : base(diagramId)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether the elements go to <see cref="PasteLocation"/>.
        /// </summary>
        public bool PasteInPlace { get; set; }

        /// <summary>
        /// Gets or sets the point to paste at, when <see cref="PasteInPlace"/> is set.
        /// </summary>
        public PointF PasteLocation { get; set; }

        /// <summary>
        /// Gets or sets the shift from the copied position, when <see cref="PasteInPlace"/> is not set.
        /// </summary>
        public PointF PasteOffset { get; set; }

        #endregion
    }
}
