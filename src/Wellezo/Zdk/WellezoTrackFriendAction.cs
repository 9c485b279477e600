namespace Wellezo.Zdk {
    /// <summary>
    /// List of social friends action.
    /// </summary>
    public enum WellezoTrackFriendAction {
        /// <summary>
        /// Adding action.
        /// </summary>
        WellezoTrackFriendActionAdd,

        /// <summary>
        /// Removeing action.
        /// </summary>
        WellezoTrackFriendActionRemove
    }
}
