using System;
using System.Collections;
using System.Collections.Generic;

namespace PrireNor.PM.CustomProperties
{
    /// <summary>
    /// The custom properties of a project: the definitions per element type and the values per
    /// model element.
    /// </summary>
    [Serializable]
    public class ProjectCustomProperties
    {
        #region Fields

        private List<Element> elements = new List<Element>();
        private Hashtable elementCustomProperties = new Hashtable();

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the property definitions, one entry per element type.
        /// </summary>
        public List<Element> Elements
        {
            get { return this.elements; }
            set { this.elements = value; }
        }

        /// <summary>
        /// Gets or sets the values: key the element's Guid (<c>Id.Id</c>), value a
        /// <c>List&lt;CustomPropertyValue&gt;</c>. Reading a key that is absent gives null.
        /// </summary>
        public Hashtable ElementCustomProperties
        {
            get { return this.elementCustomProperties; }
            set { this.elementCustomProperties = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Finds the definitions of an element type.
        /// </summary>
        /// <param name="elementType">The element type.</param>
        /// <returns>The entry, or null when the type has none.</returns>
        public Element GetElement(string elementType)
        {
            foreach (Element element in this.elements)
            {
                if (string.Equals(element.ElementType, elementType, StringComparison.Ordinal))
                {
                    return element;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds the definitions of an element type that has none yet.
        /// </summary>
        /// <param name="element">The entry to add.</param>
        public void AddElement(Element element)
        {
            this.elements.Add(element);
        }

        #endregion
    }
}
