namespace Wellezo.Zdk
{
    /// <summary>
    /// Interface for classes that can self load JSON.
    /// </summary>
    public interface ILoadJson
    {
        /// <summary>
        /// Loads object from JSON.
        /// </summary>
        /// <param name="obj">The object to load.</param>
        /// <returns>True if succeeded.</returns>
        bool LoadJson(object obj);
    }
}
