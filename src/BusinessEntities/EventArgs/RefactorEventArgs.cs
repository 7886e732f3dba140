using System.Collections.Generic;

using PrireNor.PM.BPMN;

namespace PrireNor.PM.BusinessEntities.EventArgs
{
    /// <summary>
    /// A change of structure that replaces elements.
    /// </summary>
    public enum RefactorType
    {
        /// <summary>An embedded sub-process becomes a reusable one with its own diagram.</summary>
        EmbeddedToReusableProcess,
        /// <summary>A task becomes a sub-process.</summary>
        ChangeElementToSubProcess
    }

    /// <summary>
    /// A refactoring of elements.
    /// </summary>
    public class RefactorEventArgs : BaseElementEventArgs
    {
        #region Properties

        /// <summary>
        /// Gets or sets the refactoring to do.
        /// </summary>
        public RefactorType Type { get; set; }

        /// <summary>
        /// Gets or sets the elements refactored.
        /// </summary>
        public List<GraphicalElement> Elements { get; set; }

        #endregion
    }
}
