using System;

namespace PrireNor.PM.BusinessEntities.Exceptions
{
    /// <summary>
    /// The project file was written by an older version of the program and cannot be read as it is.
    /// </summary>
    public class OldVersionFileException : Exception
    {
        #region Constructors

        /// <summary>
        /// Creates the exception with a message.
        /// </summary>
        /// <param name="message">The message.</param>
        public OldVersionFileException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Creates the exception with a message and the exception that caused it.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The cause.</param>
        public OldVersionFileException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        #endregion
    }
}
