namespace com.adjust.sdk
{
    /// <summary>
    /// Wrapper over the Adjust SDK calls. start must run with a config before events are tracked.
    /// </summary>
    public interface IAdjust
    {

        /// <summary>
        /// Determines whether this instance is enabled.
        /// </summary>
        /// <returns><c>true</c> if enabled; otherwise <c>false</c>.</returns>
        bool isEnabled();

        /// <summary>
        /// Raises the pause event.
        /// </summary>
        void onPause();

        /// <summary>
        /// Raises the resume event.
        /// </summary>
        void onResume();

        /// <summary>
        /// Sets the enabled.
        /// </summary>
        void setEnabled(bool enabled);

        /// <summary>
        /// Sets the offline mode.
        /// </summary>
        void setOfflineMode(bool enabled);

        /// <summary>
        /// Starts the background tracking.
        /// </summary>
        void start(AdjustConfig adjustConfig);

        /// <summary>
        /// Tracks the event.
        /// </summary>
        void trackEvent(AdjustEvent adjustEvent);

        /// <summary>
        /// Sets the device token.
        /// </summary>
        void setDeviceToken(string deviceToken);

        /// <summary>
        /// Sets the referrer.
        /// </summary>
        void setReferrer(string referrer);
    }
}
