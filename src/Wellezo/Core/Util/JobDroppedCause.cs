namespace Wellezo.Core.Util
{
    /// <summary>
    /// Cause that led to a job being dropped.
    /// </summary>
    public enum JobDroppedCause
    {
        /// <summary>
        /// The queue that holds this job exceeded its max size, so an overflow job was "dropped".
        /// </summary>
        QueueSizeExceeded,
        /// <summary>
        /// The queue kept retrying to run the job but the max number of retries was reached.
        /// </summary>
        MaxRetriesReached,
        /// <summary>
        /// The queue was purged and the job was dropped because of that.
        /// </summary>
        Canceled,
    }
}
