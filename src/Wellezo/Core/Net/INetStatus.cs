/*
 * Tracks online state: events announce transitions and checks, tasks let callers wait for
 * connectivity, and request notifications feed the tracking.
 */
using System;
using System.Threading.Tasks;

namespace Wellezo.Core.Net
{
    public interface INetStatus : IDisposable
    {
        event EventHandler WentOnline;
        event EventHandler WentOffline;
        event EventHandler StatusChanged;
        event EventHandler ConnectionUpdated;
        event EventHandler FirstCheckPerformed;

        /// <summary>
        /// Writable, so callers can set the online state directly, unlike IsLagging, which is
        /// read-only.
        /// </summary>
        bool IsOnline { get; set; }
        bool IsLagging { get; }

        Task WaitUntilOnline();
        Task RunWhenOnline(Action<bool> action, float timeout = 0.0f);
        Task WaitForFirstCheck();
        [Obsolete("Replaced by WaitForFirstCheck.")]
        void AfterFirstCheckPerformed(Action<bool> action);
        void StartPeriodicCheck();
        void StopPeriodicCheck();

        /// <summary>
        /// Request lifecycle hooks: the start call carries that request's timeout, followed by a
        /// success or an error report.
        /// </summary>
        void NotifyRequestStarted(float timeout);
        void NotifyRequestSuccess();
        void NotifyRequestError();
    }
}
