using System;
using PrireNor.PM.BPMN;

namespace PrireNor.PM.UI.Controls.Stencil
{
    /// <summary>
    /// Data of a mouse down on an item of the <see cref="BpmnStencil"/>: the kind of element the
    /// item creates.
    /// </summary>
    public class StencilItemEventArgs : EventArgs
    {
        #region Fields

        private readonly GraphicalElementDescriptor itemType;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes the event data with the descriptor of the pressed item.
        /// </summary>
        /// <param name="itemType">Descriptor of the element the item creates.</param>
        public StencilItemEventArgs(GraphicalElementDescriptor itemType)
        {
            this.itemType = itemType;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the descriptor of the element the pressed item creates.
        /// </summary>
        public GraphicalElementDescriptor ItemType
        {
            get { return this.itemType; }
        }

        #endregion
    }
}
