using System;
using System.Collections.Generic;

namespace PrireNor.PM.CustomProperties
{
    /// <summary>
    /// The custom properties defined for one element type.
    /// </summary>
    [Serializable]
    public class Element
    {
        #region Fields

        private List<CustomProperty> customProperties = new List<CustomProperty>();

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the element type the properties apply to (the name given by
        /// <c>EnumStrings.GetElementType</c>).
        /// </summary>
        public string ElementType { get; set; }

        /// <summary>
        /// Gets the property definitions of the element type.
        /// </summary>
        public List<CustomProperty> CustomProperties
        {
            get { return this.customProperties; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Tells whether a property of the given kind is defined.
        /// </summary>
        /// <param name="type">The kind looked for.</param>
        /// <returns>True when at least one property has that kind.</returns>
        public bool ExistCustomPropertyByType(CustomPropertyType type)
        {
            foreach (CustomProperty property in this.customProperties)
            {
                if (property.CustomPropertyType == type)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
