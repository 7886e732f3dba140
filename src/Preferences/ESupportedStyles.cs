/*
 * Lists five selectable styles, numbered from zero, with Custom last.
 */
namespace PrireNor.PM.UI.Preferences
{
    /// <summary>
    /// Supported Styles
    /// </summary>
    public enum ESupportedStyles
    {
        Blue = 0,
        Dark,
        Silver,
        VistaGlass,
        Custom
    }
}
