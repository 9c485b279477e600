namespace Wellezo.Zdk {
    /// <summary>
    /// Segregation network IDs, also stands from login type.
    /// </summary>
    public enum ZDKSNID{
        Facebook = 1,
        Twitter = 13,
        Wellezo = 18,
        Google = 21,
        Anonymous = 24,
        WellezoWithFriends = 104,
        GameCenter = 36,
        /// <summary>
        /// GooglePlay and Google are both 21, so they are one value. Enum.ToString and switch cases
        /// cannot tell them apart.
        /// </summary>
        GooglePlay = 21
    }
}
