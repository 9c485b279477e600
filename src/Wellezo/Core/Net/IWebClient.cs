/*
 * Creates web requests, raises start, error and success events, and exposes a rewrite hook and a
 * completion hold flag.
 */
using System;
using System.Collections.Generic;

namespace Wellezo.Core.Net
{
    public interface IWebClient : IDisposable
    {
        event EventHandler<WebRequestEventArgs> OnRequestStarted;
        event EventHandler<WebRequestEventArgs> OnError;
        event EventHandler<WebRequestEventArgs> OnSuccess;

        Action<IWebRequest> RewriteHook { get; set; }
        bool HoldCompletion { get; set; }

        IWebRequest CreateRequest(string url, Dictionary<string, string> parameters);
        /// <summary>
        /// Overload that takes an explicit method and a raw byte payload instead of string
        /// parameters.
        /// </summary>
        IWebRequest CreateRequest(WebMethod method, string url, byte[] payload);
    }
}
