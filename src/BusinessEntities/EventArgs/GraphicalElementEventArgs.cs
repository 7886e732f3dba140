using System.Collections.Generic;
using System.Drawing;

using PrireNor.PM.BPMN;

using Object = PrireNor.PM.BPMN.Object;

namespace PrireNor.PM.BusinessEntities.EventArgs
{
    /// <summary>
    /// A change of one graphical element: the element (or what to create), its geometry and the
    /// elements it joins.
    /// </summary>
    public class GraphicalElementEventArgs : BaseElementEventArgs
    {
        #region Constructors

        /// <summary>
        /// Creates arguments that name no diagram yet.
        /// </summary>
        public GraphicalElementEventArgs()
        {
        }

        /// <summary>
        /// Creates arguments for the top level of a diagram.
        /// </summary>
        /// <param name="diagramId">Id of the diagram.</param>
        public GraphicalElementEventArgs(Object diagramId)
            : base(diagramId)
        {
        }

        /// <summary>
        /// Creates arguments for a sub-process of a diagram.
        /// </summary>
        /// <param name="diagramId">Id of the diagram.</param>
        /// <param name="subProcessId">Id of the embedded sub-process, or null.</param>
        public GraphicalElementEventArgs(Object diagramId, Object subProcessId)
            : base(diagramId, subProcessId)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the element; for an addition the handler sets the created element.
        /// </summary>
        public GraphicalElement GraphicalElement { get; set; }

        /// <summary>
        /// Gets or sets the position, size and formatting to give the element.
        /// </summary>
        public GraphicalProperties GraphicalProperties { get; set; }

        /// <summary>
        /// Gets or sets the kind of element to create or to change to.
        /// </summary>
        public GraphicalElementDescriptor ElementType { get; set; }

        /// <summary>
        /// Gets or sets the new container: a pool, a lane's or milestone's pool, or a target diagram.
        /// </summary>
        public Object NewContainerId { get; set; }

        /// <summary>
        /// Gets or sets the source element of a connector, or the connector a new element is dropped on.
        /// </summary>
        public Object StartElementId { get; set; }

        /// <summary>
        /// Gets or sets the target element of a connector.
        /// </summary>
        public Object EndElementId { get; set; }

        /// <summary>
        /// Gets or sets the route points of a connector.
        /// </summary>
        public List<PointF> ConnectorPoints { get; set; }

        /// <summary>
        /// Gets or sets whether the change also applies to the contained elements.
        /// </summary>
        public bool Recursive { get; set; }

        /// <summary>
        /// Gets or sets the text to replace.
        /// </summary>
        public string OldText { get; set; }

        /// <summary>
        /// Gets or sets the replacing text.
        /// </summary>
        public string NewText { get; set; }

        /// <summary>
        /// Gets or sets the elements whose text is replaced.
        /// </summary>
        public List<GraphicalElement> ElementsToReplace { get; set; }

        #endregion
    }
}
