namespace Wellezo.Core.Util
{
    /// <summary>
    /// Retry type used in batch jobs.
    /// </summary>
    public enum BatchRetryType
    {
        /// <summary>
        /// No retry.
        /// </summary>
        None,

        /// <summary>
        /// This retry uses the exponential backoff and increments the retry count of the job.
        /// </summary>
        CountedRetry,

        /// <summary>
        /// This retry does not increment the retry count. However, it keeps track of time
        /// and calculates the subsequent retry interval using the exponential backoff.
        /// </summary>
        UncountedRetry,
    }
}
