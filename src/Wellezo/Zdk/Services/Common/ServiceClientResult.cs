/*
 * Declares a generic class over one type parameter, with no members.
 */
namespace Wellezo.Zdk.Services.Common {
    public class ServiceClientResult<T> {
    }
}
