/*
 * Deserialization outcomes: NoError is 1, failures are negative, and zero names no member.
 */
namespace Wellezo.Core.Util
{
    public enum DeserializationError
    {
        NoError = 1,
        InvalidFormat = -1,
        WrongVersion = -2
    }
}
