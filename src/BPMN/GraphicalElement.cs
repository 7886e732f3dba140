using System;

namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// Element drawn on a diagram, with its current and default geometry, colours and font.
    /// </summary>
    [Serializable]
    public abstract class GraphicalElement : BPMNElement
    {
        #region Fields

        private GraphicalProperties graphicalProperties = new GraphicalProperties();
        private GraphicalProperties defaultGraphicalProperties = new GraphicalProperties();

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the current position, size, colours and formatting.
        /// </summary>
        public GraphicalProperties GraphicalProperties
        {
            get { return this.graphicalProperties; }
            set { this.graphicalProperties = value; }
        }

        /// <summary>
        /// Gets or sets the values the element was created with (its default size among them).
        /// </summary>
        public GraphicalProperties DefaultGraphicalProperties
        {
            get { return this.defaultGraphicalProperties; }
            set { this.defaultGraphicalProperties = value; }
        }

        #endregion
    }
}
