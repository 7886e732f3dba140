using System;

namespace PrireNor.PM.CustomProperties
{
    /// <summary>
    /// Value of a custom property for one model element.
    /// </summary>
    [Serializable]
    public class CustomPropertyValue
    {
        #region Properties

        /// <summary>
        /// Gets or sets the <see cref="CustomProperty.Id"/> of the property this value belongs to.
        /// </summary>
        public Guid CustomPropertyId { get; set; }

        /// <summary>
        /// Gets or sets the value as text (for a file, its path).
        /// </summary>
        public string Content { get; set; }

        #endregion
    }
}
