/*
 * Network identifiers with explicit values.
 */
namespace Wellezo.Zdk.Services.Common
{
    public enum Snid
    {
        Facebook = 1,
        Twitter = 13,
        Wellezo = 18,
        Google = 21,
        Anonymous = 24,
        WellezoWithFriends = 104,
        GameCenter = 36,
        /// <summary>
        /// GooglePlay repeats Google's value, 21, so the two compare equal and can't be told apart
        /// at runtime.
        /// </summary>
        GooglePlay = 21
    }
}
