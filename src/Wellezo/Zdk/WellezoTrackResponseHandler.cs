namespace Wellezo.Zdk
{
    /// <summary>
    /// Sends events back as server responses just like calls.
    /// </summary>
    /// <param name="trackMethod">The tracking method name.</param>
    /// <param name="data">The track response.</param>
    /// <param name="errorMessage">The error message.</param>
    public delegate void WellezoTrackResponseHandler(string trackMethod, string data, string errorMessage);
}
