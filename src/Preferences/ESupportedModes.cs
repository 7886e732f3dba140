using Microsoft.Win32;
using System.Windows.Forms;

namespace PrireNor.PM.UI.Preferences
{
    /// <summary>
    /// Supported edition modes
    /// </summary>
    public enum ESupportedModes
    {
        /// <summary>
        /// Basic has the value 0, so it is the default.
        /// </summary>
        Basic = 0,
        Advanced
    }
}
