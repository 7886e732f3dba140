// Stand-in for the Infragistics UltraWinToolbars library: a small replacement written from this program's calls.

namespace Infragistics.Win
{
    /// <summary>
    /// A boolean setting that can also defer to the value of its owner.
    /// </summary>
    public enum DefaultableBoolean
    {
        /// <summary>Use the owner's value.</summary>
        Default,
        /// <summary>On.</summary>
        True,
        /// <summary>Off.</summary>
        False
    }
}
