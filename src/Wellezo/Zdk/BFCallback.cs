using System.Collections.Generic;

namespace Wellezo.Zdk {
    /// <summary>
    /// Blackfoot API call.
    /// </summary>
    /// <param name="data">The BF Dictionary.</param>
    /// <param name="errorMessage">The error message.</param>
    public delegate void BFCallback(Dictionary<string, object> data, string errorMessage);
}
