/*
 * Spawns a set of prefabs when the object wakes and keeps them in step with it. Awake instantiates
 * the generic prefabs and, for each spline entry, its evaluator, tall and wide spline prefabs,
 * parenting them under a new "<name>_LOADED" object unless m_createAtRoot is set. Start moves that
 * container under "GameRoot" or this object, copies this object's layer down, and points the
 * evaluators at the spline that matches the screen shape. When width versus height flips, Update
 * tears everything down and rebuilds it over the next two frames.
 */
using UnityEngine;
using System.Collections.Generic;
using VelvaLia.Util.Impl;
using VelvaLia.Spline;

public class IAM3_VignettePrefabLoader : MonoBehaviour {
	/// <summary>
	/// Passed to every SetParent call, so when true, spawned objects keep their world position as
	/// they are reparented.
	/// </summary>
	[SerializeField] private bool m_keepWorldTransform = true;
	/// <summary>
	/// Ticking this in the inspector forces a rebuild on the next Update. Update also sets it
	/// itself when the orientation changes.
	/// </summary>
	[SerializeField] private bool m_reload;
	/// <summary>
	/// When true, no container is made, so each spawned object stays at the scene root and is
	/// handled one by one through m_instances.
	/// </summary>
	[SerializeField] private bool m_createAtRoot;
	[SerializeField] private List<GameObject> m_genericPrefabs;
	[SerializeField] private List<SplineEntry> m_splineEntries;
	/// <summary>
	/// One tall or wide spline pair and the evaluators that follow it. The instance properties are
	/// filled at spawn time.
	/// </summary>
	[System.Serializable] public class SplineEntry {
		public List<GameObject> m_evaluatorPrefabs;
		public GameObject m_tallSplinePrefab;
		public GameObject m_wideSplinePrefab;
		// instances
		private List<GameObject> m_evaluatorInstances = new List<GameObject>();
		public List<GameObject> EvaluatorInstances { get { return m_evaluatorInstances; } set { m_evaluatorInstances = value; } }
		private GameObject m_tallSplineInstance;
		public GameObject TallSplineInstance { get { return m_tallSplineInstance; } set { m_tallSplineInstance = value; } }
		private GameObject m_wideSplineInstance;
		public GameObject WideSplineInstance { get { return m_wideSplineInstance; } set { m_wideSplineInstance = value; } }
	}
	/// <summary>
	/// Holds every spawned object, including spline instances. A tall instance that is shared as
	/// the wide one is added only once.
	/// </summary>
	private List<GameObject> m_instances = new List<GameObject>();
	private GameObject m_loadedRoot;
	/// <summary>
	/// Holds the orientation last applied by SetOrientation. Update compares the live screen shape
	/// with this value.
	/// </summary>
	private bool m_wide = false;
	private bool m_reloadStart = false;
	public List<GameObject> Instances { get { return m_instances; } }

	void Awake() {
		if (!m_createAtRoot) {
			m_loadedRoot = new GameObject(name + "_LOADED");
		}
		InstatiateGenericPrefabs();
		InstantiateSplineEntries();
	}

	void Start() {
		// parent to GameRoot
		if (null != m_loadedRoot) {
			GameObject gameRoot = GameObject.Find("GameRoot");
			if (gameRoot != null) {
				m_loadedRoot.transform.SetParent(gameRoot.transform, m_keepWorldTransform);
			} else {    // make sure the layer gets set
				m_loadedRoot.transform.SetParent(transform, m_keepWorldTransform);
                m_loadedRoot.layer = gameObject.layer;
            }
		}
		SetLayers();
		// Screen 1920x1080 gives wide true, so each evaluator follows the wide spline.
		SetOrientation(Screen.width > Screen.height);
	}

	/// <summary>
	/// A rotation is handled over three frames. In frame N the changed shape sets m_reload. In
	/// frame N+1 ReloadAwake rebuilds and sets m_reloadStart. In frame N+2 ReloadStart runs the
	/// Start steps again, and SetOrientation updates m_wide so the check stops firing.
	/// </summary>
	void Update() {
        if (m_reload) {
            m_reload = false;
            ReloadAwake();
        } else if (m_reloadStart) {
            m_reloadStart = false;
            ReloadStart();
        } else {
            bool wide = Screen.width > Screen.height;
            if (wide != m_wide) {
                m_reload = true;
            }
        }
	}

    private void ReloadAwake() {
        // destroy existing
        if (m_loadedRoot == null) {
            for (int i = 0; i < m_instances.Count; ++i) {
                TALDEVANGameObject.ExterminateImmediate(m_instances[i], false);
            }
        } else {
            // Destroying the container also destroys all of its children. The immediate form
            // removes the old objects before the replacements are spawned.
            TALDEVANGameObject.ExterminateImmediate(m_loadedRoot, false);
        }
        // re-instantiate
        if (!m_createAtRoot) {
            m_loadedRoot = new GameObject(name + "_LOADED");
        }
        m_instances.Clear();
        // Without this, the evaluator lists would keep the destroyed objects from the previous
        // load next to the new ones.
        for (int i = 0; i < m_splineEntries.Count; ++i) { 
            m_splineEntries[i].EvaluatorInstances.Clear(); 
        }
        InstatiateGenericPrefabs();
        InstantiateSplineEntries();
        m_reloadStart = true;
	}

    private void ReloadStart() {
        for (int i = 0; i < m_instances.Count; ++i) {
            Animator[] anims = m_instances[i].GetComponentsInChildren<Animator>();
            for (int j = 0; j < anims.Length; ++j) {
                // Rebind makes each Animator on the new instances pick up its bindings again
                // before it is reparented.
                anims[j].Rebind();
            }
        }

        // parent to GameRoot
        if (null != m_loadedRoot) {
            GameObject gameRoot = GameObject.Find("GameRoot");
            if (gameRoot != null) {
                m_loadedRoot.transform.SetParent(gameRoot.transform, m_keepWorldTransform);
            } else {    // make sure the layer gets set
                m_loadedRoot.transform.SetParent(transform, m_keepWorldTransform);
                m_loadedRoot.layer = gameObject.layer;
            }
        }
        SetLayers();
        SetOrientation(Screen.width > Screen.height);
    }

	private void InstatiateGenericPrefabs() {
		if (null != m_genericPrefabs) {
			for (int i = 0; i < m_genericPrefabs.Count; ++i) {
				GameObject instance = Instantiate(m_genericPrefabs[i]) as GameObject;
				if (instance != null) {
					if (m_loadedRoot != null) {
						instance.transform.SetParent(m_loadedRoot.transform, m_keepWorldTransform);
					}
					m_instances.Add(instance);
				}
			}
		}
	}

	/// <summary>
	/// Spawning order within an entry is evaluators first, then tall, then wide. The wide branch
	/// needs TallSplineInstance to be set already.
	/// </summary>
	private void InstantiateSplineEntries() {
		if (null != m_splineEntries) {
			for (int i = 0; i < m_splineEntries.Count; ++i) {
				if (null != m_splineEntries[i].m_evaluatorPrefabs) {
					for (int j = 0; j < m_splineEntries[i].m_evaluatorPrefabs.Count; ++j) {
						GameObject instance = Instantiate(m_splineEntries[i].m_evaluatorPrefabs[j]) as GameObject;
						if (instance != null) {
							m_splineEntries[i].EvaluatorInstances.Add(instance);
							if (m_loadedRoot != null) {
								instance.transform.SetParent(m_loadedRoot.transform, m_keepWorldTransform);
							}
							m_instances.Add(instance);
						}
					}
				}
				if (m_splineEntries[i].m_tallSplinePrefab != null) {
					m_splineEntries[i].TallSplineInstance = Instantiate(m_splineEntries[i].m_tallSplinePrefab) as GameObject;
					if (m_splineEntries[i].TallSplineInstance != null) {
						if (m_loadedRoot != null) {
							m_splineEntries[i].TallSplineInstance.transform.SetParent(m_loadedRoot.transform, m_keepWorldTransform);
						}
						m_instances.Add(m_splineEntries[i].TallSplineInstance);
					}
				}
				if (m_splineEntries[i].m_wideSplinePrefab != null) {
					// When both slots hold the same prefab, one instance serves both orientations
					// and nothing extra is spawned.
					if (m_splineEntries[i].m_wideSplinePrefab != m_splineEntries[i].m_tallSplinePrefab) {
						m_splineEntries[i].WideSplineInstance = Instantiate(m_splineEntries[i].m_wideSplinePrefab) as GameObject;
						if (null != m_splineEntries[i].WideSplineInstance) {
							if (m_loadedRoot != null) {
								m_splineEntries[i].WideSplineInstance.transform.SetParent(m_loadedRoot.transform, m_keepWorldTransform);
							}
							m_instances.Add(m_splineEntries[i].WideSplineInstance);
						}
					} else { m_splineEntries[i].WideSplineInstance = m_splineEntries[i].TallSplineInstance; }
				}
			}
		}
	}

	private void SetOrientation(bool wide) {
		m_wide = wide;
		for (int i = 0; i < m_splineEntries.Count; ++i) {
			if (null != m_splineEntries[i].EvaluatorInstances) {
				for (int j = 0; j < m_splineEntries[i].EvaluatorInstances.Count; ++j) {
					// Only the first TALDEVANSplineEval found, inactive ones included, is pointed at
					// the spline; any others keep their setting.
					TALDEVANSplineEval[] evals = m_splineEntries[i].EvaluatorInstances[j].GetComponentsInChildren<TALDEVANSplineEval>(true);
					// The true argument includes inactive children in the search. An evaluator
					// instance with no TALDEVANSplineEval on it is left untouched.
					if (null != evals && evals.Length > 0) {
						if (m_wide) {
							// If the spline for the current orientation is missing, the evaluator
							// keeps whatever spline it had before.
							if (m_splineEntries[i].WideSplineInstance != null) {
								evals[0].SplineGameObject = m_splineEntries[i].WideSplineInstance;
							}
						} else {
							if (m_splineEntries[i].TallSplineInstance != null) {
								evals[0].SplineGameObject = m_splineEntries[i].TallSplineInstance;
							}
						}
					}
				}
			}
		}
	}

	private void SetLayers() {
		if (null == m_loadedRoot) {
			for (int i = 0; i < m_instances.Count; ++i) {
				Transform[] trans = m_instances[i].GetComponentsInChildren<Transform>(true);
				for (int j = 0; j < trans.Length; ++j) {
					trans[j].gameObject.layer = gameObject.layer;
				}
			}
		}
		else {
			// The result includes the container itself, so the container takes this object's layer
			// too.
			Transform[] trans = m_loadedRoot.GetComponentsInChildren<Transform>(true);
			for (int i = 0; i < trans.Length; ++i) {
				trans[i].gameObject.layer = gameObject.layer;
			}
		}
	}

	void OnEnable() {
		if (null == m_loadedRoot) {
			// OnEnable runs between Awake and Start, so on first enable the instances from Awake
			// already exist.
			for (int i = 0; i < m_instances.Count; ++i) { m_instances[i].SetActive(true); }
		} else {
			m_loadedRoot.SetActive(true);
		}
	}

	void OnDisable() {
		if (null == m_loadedRoot) {
			if (null != m_instances) {
				for (int i = 0; i < m_instances.Count; ++i) {
					if (m_instances[i] != null) { m_instances[i].SetActive(false); }
				}
			}
		} else {
			m_loadedRoot.SetActive(false);
		}
	}

	/// <summary>
	/// With a container, it goes with its children. With no container, each instance is destroyed
	/// on its own with zero delay.
	/// </summary>
	void OnDestroy() {
		if (null == m_loadedRoot) {
			for (int i = 0; i < m_instances.Count; ++i) { 
				TALDEVANGameObject.Exterminate(m_instances[i], 0f); 
			}
		} else {
			TALDEVANGameObject.Exterminate(m_loadedRoot, 0f);
		}
	}
	
	/// <summary>
	/// Collects prefab names, not instances. The HashSet merges duplicates, so a prefab used in
	/// both the tall and wide slots gives one name.
	/// </summary>
	public HashSet<string> GetListOfPrefabsUsed() {
		HashSet<string> allPrefabNames = new HashSet<string>();
		
		foreach (var prefab in m_genericPrefabs) {
			allPrefabNames.Add(prefab.name);
		}
		
		foreach (var splineEntry in m_splineEntries) {
			if (splineEntry.m_wideSplinePrefab != null) {
				allPrefabNames.Add(splineEntry.m_wideSplinePrefab.name);
			}
			if (splineEntry.m_tallSplinePrefab != null) {
				allPrefabNames.Add(splineEntry.m_tallSplinePrefab.name);
			}
			foreach (var prefab in splineEntry.m_evaluatorPrefabs) {
				allPrefabNames.Add(prefab.name);
			}
		}
		
		return allPrefabNames;
	}
}
