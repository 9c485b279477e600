namespace Wellezo.Zdk.Services.Common {
    /// <summary>
    /// Error codes for EcoTransport.
    /// </summary>
    public enum TransportError {
        /// <summary>
        /// No error.
        /// </summary>
        None = 1,

        /// <summary>
        /// Unknown error.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Internal error; that is server error.
        /// </summary>
        InternalError = -2,

        /// <summary>
        /// Could not serialize the request.
        /// </summary>
        CouldNotSerializeRequest = -3,

        /// <summary>
        /// Could not deserialize the response.
        /// </summary>
        CouldNotDeserializeResponse = -4,

        /// <summary>
        /// The operation timed out.
        /// </summary>
        Timeout = -5
    }
}
