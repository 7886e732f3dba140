using System;

namespace PrireNor.PM.BusinessEntities.Exceptions
{
    /// <summary>
    /// A file attached to the project is open in another program, so the project cannot be saved.
    /// </summary>
    public class OpenedAttachFileException : Exception
    {
        #region Constructors

        /// <summary>
        /// Creates the exception with a message.
        /// </summary>
        /// <param name="message">The message.</param>
        public OpenedAttachFileException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Creates the exception with a message and the exception that caused it.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The cause.</param>
        public OpenedAttachFileException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        #endregion
    }
}
