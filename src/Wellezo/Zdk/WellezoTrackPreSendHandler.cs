using System.Collections.Generic;

namespace Wellezo.Zdk
{
    /// <summary>
    /// Pre-processes track call before being dispatched.
    /// </summary>
    /// <param name="arguments">The track call arguments.</param>
    public delegate void WellezoTrackPreSendHandler(Dictionary<string, object> arguments);
}
