namespace PrireNor.PM.BusinessEntities.EventArgs
{
    /// <summary>
    /// A project asked for (empty) or created (set by the handler).
    /// </summary>
    public class ProjectEventArgs : System.EventArgs
    {
        #region Properties

        /// <summary>
        /// Gets or sets the project.
        /// </summary>
        public Project Project { get; set; }

        #endregion
    }
}
