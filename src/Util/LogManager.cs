using System;
using System.Globalization;
using System.IO;
using System.Text;
using PrireNor.PM.ApplicationInfo;

namespace PrireNor.PM.Util
{
    /// <summary>
    /// Writes the exceptions the window catches to PrireNorModeler.log in the user's settings
    /// folder, with the user interface settings in force.
    /// </summary>
    public class LogManager
    {
        #region Constants

        private const string LogFileName = "PrireNorModeler.log";

        #endregion

        #region Properties

        /// <summary>
        /// The style colour in use.
        /// </summary>
        public string Color { get; set; }

        /// <summary>
        /// The culture in use.
        /// </summary>
        public string Culture { get; set; }

        /// <summary>
        /// The edition mode in use.
        /// </summary>
        public string Mode { get; set; }

        /// <summary>
        /// The style in use.
        /// </summary>
        public string Style { get; set; }

        /// <summary>
        /// The view mode in use.
        /// </summary>
        public string WorkingMode { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Appends the exception to the log. Logging never throws: a log that cannot be written is
        /// skipped.
        /// </summary>
        public void LogException(Exception exception)
        {
            if (exception == null)
                return;

            StringBuilder entry = new StringBuilder();
            entry.AppendFormat(CultureInfo.InvariantCulture,
                "[{0:yyyy-MM-dd HH:mm:ss}] Culture={1} Mode={2} Style={3} Color={4} WorkingMode={5}",
                DateTime.Now, Culture, Mode, Style, Color, WorkingMode);
            entry.AppendLine();
            entry.AppendLine(exception.ToString());
            entry.AppendLine();

            try
            {
                File.AppendAllText(Path.Combine(UserSettingsProvider.LocalSettingsPath, LogFileName), entry.ToString(), new UTF8Encoding(false));
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        #endregion
    }
}
