using System;
using System.Collections.Generic;

namespace Wellezo.Core.Util
{
    // These delegate types are provided for the convenience of readability of
    // the dealloper's (or Unity's) editor. Though, these delegates aren't
    // actually interchangeable.
    public delegate void RunJobDelegate<T>(IEnumerable<T> jobs, Action callback);
    /// <summary>
    /// The bool tells the queue whether to retry the batch.
    /// </summary>
    public delegate void RunJobRetryDelegate<T>(IEnumerable<T> jobs, Action<bool> callbackWithRetry);
    /// <summary>
    /// This variant passes a BatchRetryType instead, which also selects counted or uncounted retry.
    /// </summary>
    public delegate void RunJobRetryTypeDelegate<T>(IEnumerable<T> jobs, Action<BatchRetryType> callbackWithRetry);
}
