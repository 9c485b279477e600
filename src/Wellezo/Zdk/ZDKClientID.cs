namespace Wellezo.Zdk {
    /// <summary>
    /// Client ID values.
    /// </summary>
    public enum ZDKClientID {
        Web = 1,
        iPhone = 2,
        /// <summary>
        /// iPad is 8 here but 25 in the other ClientId enums. Convert between them by name, not by
        /// cast.
        /// </summary>
        iPad = 8,
        AndroidPhone = 3,
        AndroidTablet = 13,
        Kindle = 24
    }
}
