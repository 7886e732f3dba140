namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// Format of generated process documentation.
    /// </summary>
    public enum DocumentationGenerationType
    {
        /// <summary>HTML pages.</summary>
        Html,
        /// <summary>Pages published to SharePoint.</summary>
        SharePoint,
        /// <summary>Pages published to a wiki.</summary>
        Wiki,
        /// <summary>A Word document.</summary>
        Word,
        /// <summary>A PDF document.</summary>
        Pdf
    }
}
