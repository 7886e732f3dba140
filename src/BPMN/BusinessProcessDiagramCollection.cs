using System;
using System.Collections.Generic;

namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// Diagrams of a project, in order, also reachable by diagram id.
    /// </summary>
    [Serializable]
    public class BusinessProcessDiagramCollection : List<BusinessProcessDiagram>
    {
        /// <summary>
        /// Gets the diagram with the given id; null when absent.
        /// </summary>
        public BusinessProcessDiagram this[Object id]
        {
            get
            {
                foreach (BusinessProcessDiagram diagram in this)
                {
                    if (diagram.Id == id)
                    {
                        return diagram;
                    }
                }
                return null;
            }
        }
    }
}
