namespace Wellezo.Zdk.ZLocalization.Conjugator {
    /// <summary>
    /// A Conjugator is responsible to format a given word from one language to another.
    /// For example, if your game has a word Fish and you need to translate to pt-br, you will get the word
    /// Fish and format it using a conjugator, in this context, turning it plural.
    /// The conjugation itself is not provided by the interface, only the plugins will have to determine which conjugation
    /// will be made. Refer to POSTs documentation for more examples and information.
    /// </summary>
    public interface IConjugator {
        /// <summary>
        /// Combines the antecedent with the replacement. useSpace controls whether a space is put
        /// between them. The result depends on the plugin's conjugation rules.
        /// </summary>
        string Format(string antecedent, string replacement, bool useSpace);
    }
}
