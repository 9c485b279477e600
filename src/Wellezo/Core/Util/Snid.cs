/*
 * Network identifiers with explicit values, where two obsolete members alias newer ones.
 */
namespace Wellezo.Core.Util
{
    public enum Snid
    {
        Facebook = 1,
        Twitter = 13,
        Wellezo = 18,
        /// <summary>
        /// An alias shares its target's value, so Google equals GooglePlay (21), and converting 21
        /// to text may yield either name.
        /// </summary>
        [System.Obsolete("Use Snid.GooglePlay instead.")]
        Google = GooglePlay,
        Email = 19,
        GooglePlay = 21,
        Anonymous = 24,
        WindowsPhone = 33,
        /// <summary>
        /// Same alias pattern: GameCenter equals AppleGameCenter, 36.
        /// </summary>
        [System.Obsolete("Use Snid.AppleGameCenter instead.")]
        GameCenter = AppleGameCenter,
        AppleGameCenter = 36,
        Steam = 37,
        AmazonGameCircle = 38,
        WellezoWithFriends = 104
    }
}
