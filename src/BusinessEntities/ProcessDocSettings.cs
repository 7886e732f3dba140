using System;
using System.Collections.Generic;

namespace PrireNor.PM.BusinessEntities
{
    /// <summary>
    /// Documentation settings of one process of a diagram: the elements to document.
    /// </summary>
    [Serializable]
    public class ProcessDocSettings
    {
        #region Fields

        private List<string> elements = new List<string>();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the ids (Guid text) of the elements to document.
        /// </summary>
        public List<string> Elements
        {
            get { return this.elements; }
        }

        #endregion
    }
}
