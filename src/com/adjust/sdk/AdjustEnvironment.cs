namespace com.adjust.sdk
{
    /// <summary>
    /// We have two environments - production and sandbox.
    /// </summary>
    public enum AdjustEnvironment
    {
        /// <summary>
        /// For testing (streamlined flow).
        /// </summary>
        Sandbox,

        /// <summary>
        /// For normal flow (binned).
        /// </summary>
        Production
    }
}
