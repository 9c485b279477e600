namespace com.adjust.sdk
{
    /// <summary>
    /// Log levels.
    /// </summary>
    public enum AdjustLogLevel
    {
        /// <summary>
        /// Detailed logging.
        /// </summary>
        Verbose = 1,

        /// <summary>
        /// More logging.
        /// </summary>
        Debug = 2,

        /// <summary>
        /// Some.
        /// </summary>
        Info = 3,

        /// <summary>
        /// Not much.
        /// </summary>
        Warn = 4,

        /// <summary>
        /// Locally printed error messages.
        /// </summary>
        Error = 5,

        /// <summary>
        /// Locally printed error messages.
        /// </summary>
        Assert = 6
    }
}
