using System;

namespace PrireNor.PM.CustomProperties
{
    /// <summary>
    /// Definition of a custom property offered for one element type.
    /// </summary>
    [Serializable]
    public class CustomProperty
    {
        #region Properties

        /// <summary>
        /// Gets or sets the identifier the values of this property refer to.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name shown to the user.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the kind of value the property holds.
        /// </summary>
        public CustomPropertyType CustomPropertyType { get; set; }

        #endregion
    }
}
