namespace Wellezo.Zdk {

    /// <summary>
    /// Milestones for Progressive Anonymous account creation flow.
    /// </summary>
    public enum ProgressiveLoginMilestone {
        //Anonymous milestones
        /// <summary>
        /// Not applicable.
        /// </summary>
        Anon = 0,

        /// <summary>
        /// loaded game
        /// </summary>
        AnonStep1 = 1,

        /// <summary>
        /// exited tutorial
        /// </summary>
        AnonStep2 = 2,

        /// <summary>
        /// 10m Mins Played
        /// </summary>
        AnonStep3a = 3,

        /// <summary>
        /// 20m Mins Played, Your POST Mins Played.
        /// COMBINED POST TOTAL (player was Anon
        /// </summary>
        AnonStep3b = 4,

        /// <summary>
        /// User has been anonymous for this NDAYS.(optional)
        /// </summary>
        AnonTime = 5,

        //Facebook milestones

        /// <summary>
        /// Not applicable.
        /// </summary>
        FB = 6,

        /// <summary>
        /// loaded game
        /// </summary>
        FBStep1 = 7,

        /// <summary>
        /// exited tutorial
        /// </summary>
        FBStep2 = 8,

        /// <summary>
        /// 10 Mins Played
        /// </summary>
        FBStep3 = 9,

        /// <summary>
        /// Friend has F days old
        /// </summary>
        FBStep4 = 10,

        /// <summary>
        /// Your friend is at level
        /// </summary>
        FBStep5a = 11,

        /// <summary>
        /// FB User has been friend for X days (optional)
        /// </summary>
        FBStep5b = 12,

        /// <summary>
        /// FB user has been friends for this NDAYS (optional)
        /// </summary>
        FBTime = 13
    }
}
