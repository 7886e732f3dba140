using System;

namespace PrireNor.PM.BusinessEntities
{
    /// <summary>
    /// Page margins of the printed diagram, in hundredths of an inch.
    /// </summary>
    [Serializable]
    public class Margins
    {
        #region Properties

        /// <summary>Gets or sets the top margin.</summary>
        public int Top { get; set; }

        /// <summary>Gets or sets the left margin.</summary>
        public int Left { get; set; }

        /// <summary>Gets or sets the right margin.</summary>
        public int Right { get; set; }

        /// <summary>Gets or sets the bottom margin.</summary>
        public int Bottom { get; set; }

        #endregion
    }
}
