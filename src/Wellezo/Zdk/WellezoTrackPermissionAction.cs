namespace Wellezo.Zdk {
    /// <summary>
    /// Track permission actions.
    /// </summary>
    public enum WellezoTrackPermissionAction {
        /// <summary>
        /// Permission granted.
        /// </summary>
        WellezoTrackPermissionActionGrant, 

        /// <summary>
        /// Permission denied.
        /// </summary>
        WellezoTrackPermissionActionDeny
    }
}
