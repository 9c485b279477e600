namespace Wellezo.Zdk {
    /// <summary>
    /// Track segregation network IDs.
    /// </summary>
    public enum WellezoTrackSNID {
        /// <summary>
        /// Facebook SNID.
        /// </summary>
        Facebook = 1, 

        /// <summary>
        /// Official Wellezo SNID.
        /// </summary>
        Wellezo = 18,

        /// <summary>
        /// Wellezo with Friends SNID.
        /// WellezoWFN is 22 here, while WellezoWithFriends is 104 in the other Snid enums, so
        /// casting between them does not map this member.
        /// </summary>
        WellezoWFN = 22, 
        Anonymous = 24
    }
}
