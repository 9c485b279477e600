namespace Wellezo.Zdk
{
    /// <summary>
    /// Callback for login requests.
    /// </summary>
    /// <param name="session">The active session.</param>
    /// <param name="errorMessage">The error message.</param>
    public delegate void WellezoUsersessionCallback(WellezoUsersession session, string errorMessage);
}
