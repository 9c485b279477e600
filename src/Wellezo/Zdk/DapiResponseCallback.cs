namespace Wellezo.Zdk
{
    /// <summary>
    /// Procedure called when DapiResponse is complete.
    /// </summary>
    /// <param name="response">The DAPI response.</param>
    public delegate void DapiResponseCallback(DapiResponse response);
}
