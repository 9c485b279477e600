namespace Wellezo.Zdk
{
    /// <summary>
    /// Orchestrates communications between the client (Unity game) and server.
    /// </summary>
    /// <param name="dapiClient">The created Dapi client.</param>
    public delegate void DapiClientListener(DapiClientV2 dapiClient);
}
