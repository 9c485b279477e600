namespace Wellezo.Core.ZLogger
{
    /// <summary>
    /// Installation settings load error types.
    /// </summary>
    public enum ZLoggerLoadError
    {
        /// <summary>
        /// No error.
        /// </summary>
        None = 1,

        /// <summary>
        /// Unknown error.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Event not found configuration.
        /// </summary>
        NotFound = -2,

        /// <summary>
        /// File has an invalid format.
        /// </summary>
        InvalidFormat = -3,
    }
}
