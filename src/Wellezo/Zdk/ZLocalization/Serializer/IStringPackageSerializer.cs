namespace Wellezo.Zdk.ZLocalization.Serializer
{
    /// <summary>
    /// Serializes strings package.
    /// </summary>
    public interface IStringPackageSerializer {
        /// <summary>
        /// Deserializes a strings package.
        /// </summary>
        /// <param name="input">Input package of type <see cref="object"/>.</param>
        /// <returns><see cref="StringPackage"/>.</returns>
        StringPackage Deserialize(object input);

        /// <summary>
        /// Serializes a strings package.
        /// </summary>
        /// <param name="inputPackage">Input package of type <see cref="string"/>.</param>
        /// <returns><see cref="object"/>.</returns>
        object Serialize(string inputPackage);
    }
}
