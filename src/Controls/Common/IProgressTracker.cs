namespace PrireNor.PM.UI.Controls.Common
{
    /// <summary>
    /// Lets a long task report how far it has come.
    /// </summary>
    public interface IProgressTracker
    {
        /// <summary>
        /// The steps done so far.
        /// </summary>
        int Value { get; set; }
    }
}
