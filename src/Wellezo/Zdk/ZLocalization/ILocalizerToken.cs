namespace Wellezo.Zdk.ZLocalization {
    /// <summary>
    /// Represents a the translation of a string content.
    /// </summary>
    public interface ILocalizerToken {
        /// <summary>
        /// Returns all attributes
        /// </summary>
        string Attributes { get; }

        /// <summary>
        /// Decode is the inverse of Encode. It restores the token's state from a string made by
        /// Encode.
        /// </summary>
        void Decode(string encodedString);

        /// <summary>
        /// Encodes the token into a string.
        /// </summary>
        /// <returns>encoded string</returns>
        string Encode();
    }
}
