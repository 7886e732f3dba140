using System;
using System.Collections.Generic;

namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// Process run by a pool: its flow objects, artifacts and connecting objects.
    /// </summary>
    [Serializable]
    public class Process : BPMNElement
    {
        private List<GraphicalElement> graphicalElements = new List<GraphicalElement>();

        /// <summary>Gets the elements of the process.</summary>
        public List<GraphicalElement> GraphicalElements
        {
            get { return this.graphicalElements; }
        }
    }
}
