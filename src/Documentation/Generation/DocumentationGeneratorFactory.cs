using System;

using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities.Interfaces;

namespace PrireNor.PM.Documentation.Generation
{
    /// <summary>
    /// Creates the documentation generator of a format.
    /// </summary>
    public class DocumentationGeneratorFactory
    {
        /// <summary>
        /// Creates the generator of a format.
        /// </summary>
        /// <param name="type">The format.</param>
        /// <param name="owner">The window holding the project.</param>
        /// <returns>The generator.</returns>
        public DocumentationGenerator createDocumentationGenerator(DocumentationGenerationType type, IProjectManager owner)
        {
            switch (type)
            {
                case DocumentationGenerationType.Word:
                    return new WordDocumentationGenerator(owner);
                case DocumentationGenerationType.Pdf:
                    return new PdfDocumentationGenerator(owner);
                case DocumentationGenerationType.Html:
                    return new HtmlDocumentationGenerator(owner);
                case DocumentationGenerationType.SharePoint:
                    return new SharePointDocumentationGenerator(owner);
                case DocumentationGenerationType.Wiki:
                    return new WikiDocumentationGenerator(owner);
                default:
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }
    }
}
