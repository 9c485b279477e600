namespace Wellezo.Zdk.ZLocalization.Substituter {
    /// <summary>
    /// Represents a "Substituter". Responsible to format a given word into possessive.
    /// Make's possessive is a static utility in Wellezo code across many languages, we had to extend it
    /// in order to support multi-locale possessive.
    /// </summary>
    public interface ISubstituter {
        /// <summary>
        /// Formats the given input into its possessive version according to the Locale.
        /// </summary>
        /// <param name="input">String to be formatted</param>
        /// <returns>Possessive version</returns>
        string MakePossessive(string input);
    }
}
