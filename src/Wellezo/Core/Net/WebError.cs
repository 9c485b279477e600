/*
 * Web request outcome codes in which None is the only positive value and every failure code is
 * negative.
 */
namespace Wellezo.Core.Net
{
    public enum WebError
    {
        None = 1,
        UnknownError = -1,
        NoInternet = -2,
        NoDns = -3,
        Timeout = -4,
        [System.Obsolete("This has been replaced by NetworkingError, covering all low-level networking errors that occur even after retrying.")]
        ConnectionLost = -5,
        Status = -6,
        ProgressTimeout = -7,
        BadRequest = -8,
        SslError = -9,
        /// <summary>
        /// NetworkingError is the replacement that the obsolete ConnectionLost attribute names.
        /// </summary>
        NetworkingError = -10
    }
}
