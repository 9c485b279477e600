using System.Collections.Generic;

namespace Wellezo.Zdk.ZLocalization {
    /// <summary>
    /// Context Object. It returns strings encoded with tokens.
    /// </summary>
    public interface ILocalizerContext {
        /// <see cref="Localizer.T(string, string, Dictionary<string, object>)"/>
        ///
        string @get(
            string key,
            Dictionary<string, object> replacements = null);

        /// <see cref="IToken"/>
        object token(string key, string attributes = "", int count = -1);

        /// Creates a token for the key with the given count.
        object pluralize(string key, int count);

        /// <see cref="Localizer.TN"/>
        object name(string value, string gender = "masc");

        /// <see cref="Localizer.Seperator"/>
        string separator { get; set; }

        /// <see cref="Localizer.Suffix"/>
        string suffix { get; set; }

        /// <see cref="Localizer.Prefix"/>
        string prefix { get; set; }

        /// Resets the token states
        void reset();
    }
}
