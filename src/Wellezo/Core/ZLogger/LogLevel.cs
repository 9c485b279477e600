namespace Wellezo.Core.ZLogger
{
    /// <summary>
    /// Log severity levels.
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// Trace logging.
        /// </summary>
        Trace = 0,

        /// <summary>
        /// Debug logging.
        /// </summary>
        Debug = 1,

        /// <summary>
        /// Information logging.
        /// </summary>
        Info = 2,

        /// <summary>
        /// Warning logging.
        /// </summary>
        Warn = 3,

        /// <summary>
        /// Error logging.
        /// </summary>
        Error = 4,
    }
}
