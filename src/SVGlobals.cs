using UnityEngine;

/// <summary>
/// Finds the game's managers.
/// </summary>
public static class SVGlobals
{
	/// <summary>
	/// The active manager of that type in the scene, or null when there is none.
	/// </summary>
	public static T GetManager<T>() where T : Object
	{
		return Object.FindObjectOfType<T>();
	}
}
