namespace Wellezo.UserAcquisition.Unity
{
    /// <summary>
    /// Types of user registration methods.
    /// </summary>
    public enum RegistrationMethod : int
    {
        /// <summary>
        /// User registered using an existing Facebook account.
        /// </summary>
        Facebook = 1,

        /// <summary>
        /// User registered using an existing Twitter account.
        /// </summary>
        Twitter = 13,

        /// <summary>
        /// User registered using an existing Wellezo.com account.
        /// </summary>
        Wellezo = 18,

        /// <summary>
        /// User registered using an existing Google account.
        /// </summary>
        Google = 21,

        /// <summary>
        /// User registered automatically via an anonymous login.
        /// </summary>
        Anonymous = 24,

        /// <summary>
        /// User registered using an existing Wellezo with Friends account.
        /// </summary>
        WellezoWithFriends = 104,

        /// <summary>
        /// The user logged in with game center.
        /// </summary>
        GameCenter = 36,

        /// <summary>
        /// The user logged in with google play.
        /// </summary>
        GooglePlay = Google,

        /// <summary>
        /// The user logged in with an email address.
        /// </summary>
        Email = 22
    }
}
