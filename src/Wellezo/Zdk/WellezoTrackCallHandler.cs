using System.Collections.Generic;

namespace Wellezo.Zdk
{
    /// <summary>
    /// Called when a method is tracked.
    /// </summary>
    /// <param name="name">The name of the method.</param>
    /// <param name="arguments">The arguments used.</param>
    /// <param name="category">Track category.</param>
    public delegate void WellezoTrackCallHandler(string name, Dictionary<string, object> arguments, string category);
}
