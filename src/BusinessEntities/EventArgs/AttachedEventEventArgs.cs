using PrireNor.PM.BPMN;

using Object = PrireNor.PM.BPMN.Object;

namespace PrireNor.PM.BusinessEntities.EventArgs
{
    /// <summary>
    /// An intermediate event attached to the boundary of an activity.
    /// </summary>
    public class AttachedEventEventArgs : GraphicalElementEventArgs
    {
        #region Constructors

        /// <summary>
        /// Creates arguments for the top level of a diagram.
        /// </summary>
        /// <param name="diagramId">Id of the diagram.</param>
        public AttachedEventEventArgs(Object diagramId)
            : base(diagramId)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the activity the event is attached to.
        /// </summary>
        public Activity Target { get; set; }

        /// <summary>
        /// Gets or sets the key of the activity's port the event sits on.
        /// </summary>
        public string StartPort { get; set; }

        #endregion
    }
}
