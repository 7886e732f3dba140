namespace PrireNor.PM.Interop
{
    /// <summary>
    /// Interchange format of an <see cref="InteropManager"/>.
    /// </summary>
    public enum InteropMode
    {
        /// <summary>XPDL 2.1 of the Workflow Management Coalition.</summary>
        Xpdl
    }
}
