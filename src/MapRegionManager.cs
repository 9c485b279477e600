using UnityEngine;

/// <summary>
/// The map's region loader; the vignette it has loaded is its setting. The one that woke last is
/// the instance.
/// </summary>
public class MapRegionManager : MonoBehaviour
{
	[SerializeField]
	private string m_loadedVignetteName;

	private static MapRegionManager s_instance;

	public static MapRegionManager Instance
	{
		get { return s_instance; }
	}

	public string LoadedVignetteName
	{
		get { return m_loadedVignetteName; }
		set { m_loadedVignetteName = value; }
	}

	private void Awake()
	{
		s_instance = this;
	}
}
