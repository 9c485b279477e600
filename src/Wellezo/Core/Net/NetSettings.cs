/*
 * Declares a class that has no fields, properties or methods.
 */
namespace Wellezo.Core.Net {
    public class NetSettings {
    }
}
