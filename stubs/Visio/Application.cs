// Stand-in for Microsoft Visio reached through its automation (Microsoft.Office.Interop.Visio): a small replacement written from this program's calls.

namespace Microsoft.Office.Interop.Visio
{
    /// <summary>
    /// A running Visio: it holds the documents it has open.
    /// </summary>
    public class Application
    {
        #region Fields

        private readonly Documents documents;

        #endregion

        #region Constructors

        /// <summary>
        /// Starts Visio with no document open.
        /// </summary>
        public Application()
        {
            this.documents = new Documents();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the open documents (drawings and stencils).
        /// </summary>
        public Documents Documents
        {
            get { return this.documents; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Closes every open document without saving and ends Visio.
        /// </summary>
        public void Quit()
        {
            this.documents.CloseAll();
        }

        #endregion
    }

    /// <summary>
    /// Flags of <see cref="Documents.OpenEx"/>.
    /// </summary>
    public enum VisOpenSaveArgs
    {
        /// <summary>Opens the document read-only.</summary>
        visOpenRO = 2,
        /// <summary>Opens a stencil docked in the drawing window.</summary>
        visOpenDocked = 4
    }
}
