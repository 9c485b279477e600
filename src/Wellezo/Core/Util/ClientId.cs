/*
 * Platform client identifiers with explicit, non-sequential values; Unknown is -1, and the default
 * zero maps to no member.
 */
namespace Wellezo.Core.Util {
    public enum ClientId {
        Unknown = -1,
        Web = 1,
        iPhone = 2,
        iPad = 25,
        AndroidPhone = 3,
        AndroidTablet = 13,
        Kindle = 24,
        PC = 273,
        MAC = 274,
        WP8 = 26,
        Metro = 27,
    }
}
