namespace PrireNor.PM.UI.Logic
{
    /// <summary>
    /// Enumeration that defines the formating attribute
    /// </summary>
    public enum FormattingAttribute
    {
        /// <summary>
        /// Alignment attribute
        /// </summary>
        Alignment,
        /// <summary>
        /// Font name attibute
        /// </summary>
        FontName,
        /// <summary>
        /// Font size attribute
        /// </summary>
        FontSize,
        /// <summary>
        /// Font Bold attribute
        /// </summary>
        Bold,
        /// <summary>
        /// Font Italic attribute
        /// </summary>
        Italic,
        /// <summary>
        /// Font strikeout attribute
        /// </summary>
        Strikeout,
        /// <summary>
        /// Font underline attribute
        /// </summary>
        Underline,
        /// <summary>
        /// Font color
        /// </summary>
        FontColor,
        /// <summary>
        /// All attributes
        /// </summary>
        All
    }
}
