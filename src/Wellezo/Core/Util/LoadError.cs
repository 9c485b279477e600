/*
 * Load outcome codes: None is 1 and every failure is negative.
 */
namespace Wellezo.Core.Util
{
    public enum LoadError
    {
        None = 1,
        Unknown = -1,
        NotFound = -2,
        InvalidFormat = -3
    }
}
