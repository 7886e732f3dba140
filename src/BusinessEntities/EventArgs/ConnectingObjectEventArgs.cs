using System.Collections.Generic;
using System.Drawing;

using PrireNor.PM.BPMN;

using Object = PrireNor.PM.BPMN.Object;

namespace PrireNor.PM.BusinessEntities.EventArgs
{
    /// <summary>
    /// A connector whose ends or route changed.
    /// </summary>
    public class ConnectingObjectEventArgs : BaseElementEventArgs
    {
        #region Properties

        /// <summary>
        /// Gets or sets the connector (a copy carrying the new state).
        /// </summary>
        public ConnectingObject ConnectingObject { get; set; }

        /// <summary>
        /// Gets or sets the element the connector starts at; null when the start is free.
        /// </summary>
        public Object StartElementId { get; set; }

        /// <summary>
        /// Gets or sets the element the connector ends at; null when the end is free.
        /// </summary>
        public Object EndElementId { get; set; }

        /// <summary>
        /// Gets or sets the key of the start port.
        /// </summary>
        public string StartPort { get; set; }

        /// <summary>
        /// Gets or sets the key of the end port.
        /// </summary>
        public string EndPort { get; set; }

        /// <summary>
        /// Gets or sets the route points.
        /// </summary>
        public List<PointF> ConnectorPoints { get; set; }

        #endregion
    }
}
