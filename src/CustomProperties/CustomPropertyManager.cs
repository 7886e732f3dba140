using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace PrireNor.PM.CustomProperties
{
    /// <summary>
    /// Writes the custom property definitions of a project to an XML template and reads a
    /// template back, so that another project can use the same definitions.
    /// </summary>
    public class CustomPropertyManager
    {
        #region Fields

        private static readonly XmlSerializer serializer =
            new XmlSerializer(typeof(List<Element>), new XmlRootAttribute("CustomPropertyTemplate"));

        private List<Element> elements = new List<Element>();
        private Hashtable elementCustomProperties = new Hashtable();

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the property definitions, one entry per element type (the type of
        /// <see cref="ProjectCustomProperties.Elements"/>).
        /// </summary>
        public List<Element> Elements
        {
            get { return this.elements; }
            set { this.elements = value; }
        }

        /// <summary>
        /// Gets or sets the values per element (the type of
        /// <see cref="ProjectCustomProperties.ElementCustomProperties"/>). A template holds no
        /// values, so <see cref="import"/> leaves this empty.
        /// </summary>
        public Hashtable ElementCustomProperties
        {
            get { return this.elementCustomProperties; }
            set { this.elementCustomProperties = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes <see cref="Elements"/> to an XML template file.
        /// </summary>
        /// <param name="file">The file to write; it is replaced when it exists.</param>
        public void export(string file)
        {
            using (FileStream stream = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                serializer.Serialize(stream, this.elements ?? new List<Element>());
            }
        }

        /// <summary>
        /// Reads the definitions of an XML template file into <see cref="Elements"/>.
        /// </summary>
        /// <param name="file">The template file.</param>
        /// <exception cref="System.InvalidOperationException">The file is not a template.</exception>
        public void import(string file)
        {
            using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                this.elements = (List<Element>)serializer.Deserialize(stream);
            }
            this.elementCustomProperties = new Hashtable();
        }

        #endregion
    }
}
