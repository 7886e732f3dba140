using System.IO;

using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.CustomProperties;

namespace PrireNor.PM.UI.Controls.CustomProperties
{
    /// <summary>
    /// The file property of an element: makes the value that attaches a file to the element.
    /// The caller stores the value in the project's custom properties.
    /// </summary>
    public class AttachmentProperty
    {
        #region Properties

        /// <summary>
        /// Gets or sets the element the file is attached to.
        /// </summary>
        public GraphicalElement Element { get; set; }

        /// <summary>
        /// Gets or sets the project that holds the element.
        /// </summary>
        public Project Project { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Makes the attachment value of a file: its content is the file's full path.
        /// </summary>
        /// <param name="path">The chosen file.</param>
        /// <returns>The value, or null with no element or when the file does not exist.</returns>
        public AttachmentPropertyValue GetAttachedFile(string path)
        {
            if (this.Element == null || string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return null;
            }

            AttachmentPropertyValue value = new AttachmentPropertyValue();
            value.Content = Path.GetFullPath(path);
            return value;
        }

        #endregion
    }
}
