/*
 * Declares a class that has no fields, properties or methods.
 */
namespace Wellezo.Zdk.Services.Common {
    public class ServiceSession {
    }
}
