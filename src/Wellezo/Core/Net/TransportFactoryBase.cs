/*
 * Declares an abstract class with no members, so it cannot be instantiated itself.
 */
namespace Wellezo.Core.Net {
    public abstract class TransportFactoryBase {
    }
}
