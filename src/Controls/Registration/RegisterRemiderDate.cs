namespace PrireNor.PM.UI.Controls.Registration
{
    /// <summary>
    /// When to ask again after "register later".
    /// </summary>
    public enum RegisterRemiderDate
    {
        /// <summary>In one day.</summary>
        Tomorrow,
        /// <summary>In seven days.</summary>
        NextWeek,
        /// <summary>In fifteen days.</summary>
        FortNight
    }
}
