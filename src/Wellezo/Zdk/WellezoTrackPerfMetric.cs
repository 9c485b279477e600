namespace Wellezo.Zdk
{
    /// <summary>
    /// Performance metrics for ZTrack.
    /// </summary>
    public enum WellezoTrackPerfMetric
    {
        /// <summary>
        /// The ap.
        /// </summary>
        WellezoTrackPerfMetricAPI,
        /// <summary>
        /// The fps.
        /// </summary>
        WellezoTrackPerfMetricFPS,
        /// <summary>
        /// The bandwidth.
        /// </summary>
        WellezoTrackPerfMetricBandwidth,
        /// <summary>
        /// The mem usage.
        /// </summary>
        WellezoTrackPerfMetricMemUsage,
        /// <summary>
        /// The transition.
        /// </summary>
        WellezoTrackPerfMetricTransition,
        /// <summary>
        /// The request.
        /// </summary>
        WellezoTrackPerfMetricRequest,
        /// <summary>
        /// The load.
        /// </summary>
        WellezoTrackPerfMetricLoad,
        /// <summary>
        /// The error.
        /// </summary>
        WellezoTrackPerfMetricError,
        /// <summary>
        /// The timing.
        /// </summary>
        WellezoTrackPerfMetricTiming
    }
}
