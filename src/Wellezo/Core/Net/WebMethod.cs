/*
 * HTTP verbs a request can use; Get is the default, value zero.
 */
namespace Wellezo.Core.Net {
    public enum WebMethod {
        Get,
        Post,
        Put,
        Delete
    }
}
