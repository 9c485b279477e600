/*
 * Describes one configurable web request (URL, method, headers, timeouts and body) that is sent
 * asynchronously to produce a WebResult and raises lifecycle events.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Wellezo.Core.Net
{
    public interface IWebRequest : IDisposable
    {
        event EventHandler<WebRequestEventArgs> OnRequestStarted;
        event EventHandler<WebRequestEventArgs> OnError;
        event EventHandler<WebRequestEventArgs> OnSuccess;

        string Url { get; set; }
        WebMethod Method { get; set; }
        Dictionary<string, string> Headers { get; }
        float Age { get; }
        float Timeout { get; set; }
        /// <summary>
        /// Kept separate from Timeout, and WebError has matching Timeout and ProgressTimeout codes
        /// for the two cases.
        /// </summary>
        float ProgressTimeout { get; set; }
        byte[] Bytes { get; set; }
        string Text { get; set; }
        bool HoldCompletion { get; set; }
        bool LeaveTextEmpty { get; set; }

        /// <summary>
        /// Send returns a task that yields a WebResult rather than raw response data.
        /// </summary>
        Task<WebResult> Send();
        bool HasSent();

        // Below features may or may not be implemented by various
        // platforms!
        float Progress { get; }
        float UploadProgress { get; }
    }
}
