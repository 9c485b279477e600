namespace Wellezo.Zdk.Services.Common {
    /// <summary>
    /// Client IDs.
    /// </summary>
    public enum ClientId {
        Web = 1,
        /// <summary>
        /// iPhone and AndroidPhone cover tablets too, so a tablet may report these phone IDs.
        /// </summary>
        iPhone = 2, // could be phone or tablet
        iPad = 25,
        AndroidPhone = 3, // could be phone or tablet
        AndroidTablet = 13,
        Kindle = 24,
        PC = 273,
        MAC = 274,
        WP8 = 26,
        Metro = 27
    }
}
