namespace PrireNor.PM.CustomProperties
{
    /// <summary>
    /// Kind of value a custom property holds.
    /// </summary>
    public enum CustomPropertyType
    {
        /// <summary>A file attached to the element; the value is the file path.</summary>
        File
    }
}
