using System;
using System.Collections.Generic;

using PrireNor.PM.BPMN;

namespace PrireNor.PM.BusinessEntities
{
    /// <summary>
    /// Documentation settings of one diagram: per process, the elements to document.
    /// </summary>
    [Serializable]
    public class DocumentationSettings
    {
        #region Fields

        private List<ProcessDocSettings> settings = new List<ProcessDocSettings>();

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the diagram the settings belong to.
        /// </summary>
        public BPMNElement Element { get; set; }

        /// <summary>
        /// Gets the settings of each process of the diagram.
        /// </summary>
        public List<ProcessDocSettings> Settings
        {
            get { return this.settings; }
        }

        #endregion
    }
}
