using System.Collections.Generic;

namespace Wellezo.Zdk.ZLocalization.Conjugator {
    /// <summary>
    /// This is the interface that provides the conjugation mechanisms.
    /// </summary>
    public interface IConjugatorPlugin {
        /// <summary>
        /// This returns all supported conjugations for a plugin. It needs to be on the following format:
        /// { "feminine-s" : { "endsWith" : "a", "begin" : 0, "end" : 1, "use" : "s" } }
        /// The top level key is the conjugation name. Inside the conjugation, the informations are:
        /// endsWith: string     --> the word must end with this
        /// begin: int           --> where to start the ending
        /// end: int             --> where to finish the ending
        /// use: object          --> the new ending for the word. Can be literally anything. Castings should be made inside the conjugators for sanity.
        /// </summary>
        Dictionary<string, Dictionary<string, object>> Conjugations { get; }

        /// <summary>
        /// Conjugates a word into the format you want
        /// </summary>
        /// <param name="conjugation">the object conjugation (can be anything). See <see cref="Conjugations"/> for more information.</param>
        /// <param name="value">the conjugated word.</param>
        string Conjugate(object conjugation, string value);
    }
}
