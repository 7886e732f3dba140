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
    public class CustomPropertyManager : ProjectCustomProperties
    {
        #region Fields

        private static readonly XmlSerializer serializer =
            new XmlSerializer(typeof(List<Element>), new XmlRootAttribute("CustomPropertyTemplate"));

        #endregion

        #region Methods

        /// <summary>
        /// Writes the definitions (<see cref="ProjectCustomProperties.Elements"/>) to an XML
        /// template file.
        /// </summary>
        /// <param name="file">The file to write; it is replaced when it exists.</param>
        public void export(string file)
        {
            using (FileStream stream = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                serializer.Serialize(stream, this.Elements ?? new List<Element>());
            }
        }

        /// <summary>
        /// Reads the definitions of an XML template file. A template holds no values, so the
        /// values per element are left empty.
        /// </summary>
        /// <param name="file">The template file.</param>
        /// <exception cref="System.InvalidOperationException">The file is not a template.</exception>
        public void import(string file)
        {
            using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                this.Elements = (List<Element>)serializer.Deserialize(stream);
            }
            this.ElementCustomProperties = new Hashtable();
        }

        #endregion
    }
}
