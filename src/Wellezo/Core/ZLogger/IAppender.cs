using System;

namespace Wellezo.Core.ZLogger {
    /// <summary>
    /// Sinks log messages for debugging and developers.
    /// </summary>
    public interface IAppender {
        /// <summary>
        /// Writes a message.
        /// </summary>
        /// <param name="name">The identifying object name.</param>
        /// <param name="message">The log message.</param>
        /// <param name="e">The exception.</param>
        void WriteMessage(LogLevel level, string name, string message, Exception e = null);
    }
}
