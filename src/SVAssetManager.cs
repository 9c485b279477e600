using UnityEngine;

/// <summary>
/// Loads the game's assets.
/// </summary>
public static class SVAssetManager
{
    /// <summary>
    /// The asset of that type under the path in Resources, or null when there is none.
    /// </summary>
    public static T Load<T>(string path, bool unused) where T : UnityEngine.Object
    {
        return Resources.Load<T>(path);
    }
}
