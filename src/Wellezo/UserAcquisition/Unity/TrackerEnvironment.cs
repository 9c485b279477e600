namespace Wellezo.UserAcquisition.Unity
{
    /// <summary>
    /// Environments the tracker can run in.
    /// </summary>
    public enum TrackerEnvironment
    {
        /// <summary>
        /// In testing mode.
        /// </summary>
        Sandbox = 0,

        /// <summary>
        /// The main mode (normal operations).
        /// </summary>
        Production = 1
    }
}
