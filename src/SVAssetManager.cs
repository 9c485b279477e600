using UnityEngine;

/// <summary>
/// Loads the game's assets by path.
/// </summary>
public static class SVAssetManager
{
	/// <summary>
	/// The asset at that path of the Resources folder, or null when there is none. The flag is not
	/// read: every asset loads at once.
	/// </summary>
	public static T Load<T>(string path, bool unused) where T : Object
	{
		return Resources.Load<T>(path);
	}
}
