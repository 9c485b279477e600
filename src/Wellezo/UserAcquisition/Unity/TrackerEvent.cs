namespace Wellezo.UserAcquisition.Unity
{
    /// <summary>
    /// Events that we track.
    /// </summary>
    internal enum TrackerEvent
    {
        /// <summary>
        /// Ritual app-open.
        /// </summary>
        AppOpen = 1,

        /// <summary>
        /// The user registration.
        /// </summary>
        Registration = 2,

        /// <summary>
        /// The first-time-user-experience.
        /// </summary>
        FTUEComplete = 3,

        /// <summary>
        /// Version upgrade (e.g. 1.0 - 1.1).
        /// </summary>
        GameUpdated = 4,

        /// <summary>
        /// Initiated when an In-App Purchase is verified (or not).
        /// </summary>
        Purchase = 5,

        /// <summary>
        /// The tutorial was completed.
        /// </summary>
        TutorialComplete = -1000,

        /// <summary>
        /// The player leveled up.
        /// </summary>
        LeveledUp = -999
    }
}
