/*
 * Keeps per-prefab pools of inactive instances so objects can be handed out and taken back instead
 * of being created and destroyed. Awake and AddPoolablePrefab pre-fill pools through
 * CreateAndPoolObjects, which instantiates copies and passes each one to Pool. Get grows an empty
 * pool by the prefab's expand type, pops the oldest holder and records the instance in
 * m_liveObjects against its prefab. Repool runs the OnRepool callbacks and hands the object to
 * Pool, which deactivates it, parents it under the manager and moves it from the live map to the
 * inactive set. Only objects carrying IPoolable are pooled; Get instantiates any other prefab
 * outright and Pool destroys any other object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using VelvaLia.Extentions;
using VelvaLia.Util.API;

namespace VelvaLia.Util.Impl
{
    public class TALDEVANPoolableManager : MonoBehaviour
    {
        /// <summary>
        /// Awake pre-fills a pool for each of these prefabs, sized by the initial size its first
        /// IPoolable reports, or 1 when it has none.
        /// </summary>
        public List<GameObject> PoolablePrefabs = new List<GameObject>();
        public Dictionary<GameObject, List<PoolableHolder>> ObjectPool
        {
            get
            {
                return m_objectPool;
            }
        }
        /// <summary>
        /// Maps each prefab to its pooled, inactive holders; Pool appends and PopFromPool takes
        /// from the front, so the longest-pooled instance is reused first.
        /// </summary>
        private Dictionary<GameObject, List<PoolableHolder>> m_objectPool = new Dictionary<GameObject, List<PoolableHolder>>();
        /// <summary>
        /// Maps each instance currently handed out to the prefab it came from; Repool without a
        /// prefab argument and RepoolAllLiveObjectsOfType both depend on it.
        /// </summary>
        private Dictionary<GameObject, GameObject> m_liveObjects = new Dictionary<GameObject, GameObject>();
        /// <summary>
        /// Used as a set with null values, holding instances that went out through Get and came
        /// back; freshly created instances are never entered here.
        /// </summary>
        private Dictionary<GameObject, GameObject> m_inactiveObjects = new Dictionary<GameObject, GameObject>();
        /// <summary>
        /// Being a struct, the holder PopFromPool edits is its own copy, which is enough because
        /// that holder has already been removed from the list.
        /// </summary>
        public struct PoolableHolder
        {
            public GameObject PoolableObject;
            /// <summary>
            /// True for holders put back by Repool and false for newly created ones; Get uses it to
            /// run OnPoolStart only when an instance is reused.
            /// </summary>
            public bool HasStarted;
            public PoolableHolder(GameObject poolableObject, bool hasStarted)
            {
                this.PoolableObject = poolableObject;
                this.HasStarted = hasStarted;
            }
        }
        
        /// <summary>
        /// Only an instance that went out through Get and was returned reports true; one that has
        /// sat in the pool since creation reports false.
        /// </summary>
        public bool IsObjectPooledAndInactive(GameObject obj)
        {
            if(m_inactiveObjects.ContainsKey(obj))
                return true;

            return false;
        }
        /// <summary>
        /// Set by OnApplicationQuit; from then on Repool returns without doing anything.
        /// </summary>
        private bool isApplicationQuitting = false;

        void Awake()
        {
            for (int i = 0; i < PoolablePrefabs.Count; ++i)
            {
                CreateAndPoolObjects(GetInitalPoolSizeFromPrefab(PoolablePrefabs[i]), PoolablePrefabs[i]);
            }
        }

        void OnApplicationQuit()
        {
            isApplicationQuitting = true;
        }

        public void AddPoolablePrefab(GameObject _prefab)
        {
            // GetObjectPoolList registers a key on any lookup, even when nothing is created, so a
            // prefab that was only queried before is also skipped here.
            if (m_objectPool.ContainsKey(_prefab))
                return;

            IPoolable _interface = _prefab.GetComponent<IPoolable>();
            if (_interface != null)
                CreateAndPoolObjects(_interface.GetInitialPoolSize(), _prefab);
        }

        private bool IsPooledObjectAvailable(GameObject prefab)
        {
            return GetObjectPoolList(prefab).Count > 0;
        }

        public bool IsPrefabPooled(GameObject prefab)
        {
            return m_objectPool.ContainsKey(prefab);
        }

        public GameObject Get(GameObject prefab)
        {
            // Uses the prefab asset's own position and rotation, and parents the instance under
            // the manager.
            return Get(prefab, prefab.transform.position, prefab.transform.rotation, transform);
        }

        public GameObject Get(GameObject prefab, Transform parent)
        {
            return Get(prefab, prefab.transform.position, prefab.transform.rotation, parent);
        }

        /// <summary>
        /// Prefabs without IPoolable are plainly instantiated at the world root, untracked, and the
        /// parent argument is ignored. Returns null when the pool is empty and the expand type is
        /// NONE. An all-zero rotation, the factories' default, stands for identity.
        /// </summary>
        public GameObject Get(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent)
        {
            if (rotation.Equals(default(Quaternion)))
                rotation = Quaternion.identity;
            if (prefab.GetComponent<IPoolable>() == null)
                return Instantiate(prefab, position, rotation) as GameObject;

            // Any new copies are created at the requested position and rotation, then deactivated
            // by Pool before one of them is popped below.
            int createExpand = GetPoolExpandNeeded(prefab);
            if (createExpand > 0)
                CreateAndPoolObjects(createExpand, prefab, position, rotation);

            // The pool can still be empty here only under NONE, or under DOUBLE with an initial
            // size of zero, since both add no copies.
            if (!IsPooledObjectAvailable(prefab))
                return null;

            PoolableHolder poolableHolder = PopFromPool(prefab);
            GameObject poolableObject = poolableHolder.PoolableObject;

            // The object is activated before it is moved, so its enable callbacks run while it is
            // still at the position it was pooled at.
            poolableObject.SetActive(true);
            poolableObject.transform.position = position;
            poolableObject.transform.rotation = rotation;
            poolableObject.transform.parent = parent;
            
            // OnPoolStart fires only for an instance that has been out and returned before, while
            // OnPoolGet follows on every Get.
            if (poolableHolder.HasStarted)
                OnPoolStart(poolableObject);

            OnPoolGet(poolableObject);

            return poolableObject;
        }

        private PoolableHolder PopFromPool(GameObject prefab)
        {
            List<PoolableHolder> poolableObjects = GetObjectPoolList(prefab);
            // Get has already checked that the list is non-empty; index 0 is the oldest entry.
            PoolableHolder poolableObject = poolableObjects[0];
            poolableObjects.RemoveAt(0);
            // A pooled object destroyed elsewhere compares equal to null in Unity, so a fresh copy
            // is made in its place; that copy gets no OnPoolCreate call.
            if (poolableObject.PoolableObject == null)
                poolableObject.PoolableObject = GameObject.Instantiate(prefab);

            // Dictionary.Add throws if this instance is already recorded as live.
            m_liveObjects.Add(poolableObject.PoolableObject, prefab);
            m_inactiveObjects.Remove(poolableObject.PoolableObject);
            return poolableObject;
        }

        public void Pool(GameObject poolObject, GameObject prefab, bool fromLive = false)
        {
            if (poolObject.GetComponent<IPoolable>() == null)
            {
                GameObject.Destroy(poolObject);
                return;
            }
            // A null prefab comes from Repool when the object was never handed out by this
            // manager, so the object is destroyed rather than pooled.
            if (prefab == null)
            {
                GameObject.Destroy(poolObject);
                return;
            }

            bool alreadyPooled = false;
            List<PoolableHolder> poolableObjects = GetObjectPoolList(prefab);
            // A linear scan by instance ID, so repooling the same object twice before it is taken
            // out again still leaves only one entry.
            foreach (PoolableHolder poolableObject in poolableObjects)
            {
                if (poolableObject.PoolableObject.GetInstanceID() == poolObject.GetInstanceID())
                    alreadyPooled = true;
            }
            if (alreadyPooled)
                return;

            poolObject.SetActive(false);
            // Reparenting keeps the world position, so local transform values read later in
            // OnPoolCreate are relative to the manager.
            poolObject.transform.parent = transform;
            GetObjectPoolList(prefab).Add(new PoolableHolder(poolObject, fromLive));
            // Only instances that came from Get move into the inactive set.
            if (m_liveObjects.ContainsKey(poolObject))
            {
                m_liveObjects.Remove(poolObject);
                m_inactiveObjects.Add(poolObject, null);
            }

            // OnPoolCreate runs once per fresh instance, after it has been deactivated and
            // parented.
            if (!fromLive)
                OnPoolCreate(poolObject);
        }

        public void Repool(GameObject poolObject)
        {
            // The prefab is looked up in m_liveObjects; an object this manager never handed out
            // gets null, is passed through OnRepool and is then destroyed by Pool.
            Repool(poolObject, GetPrefabFromLiveObject(poolObject));
        }

        public void Repool(GameObject poolObject, GameObject prefab)
        {
            if(isApplicationQuitting)
            {
                return;
            }
            // OnRepool runs while the object is still active and under its current parent, before
            // Pool deactivates and reparents it.
            OnRepool(poolObject);
            Pool(poolObject, prefab, true);
        }

        public void Repool(GameObject poolObject, float delay)
        {
            // The prefab is looked up now, when the call is made, not when the delay ends.
            Repool(poolObject, GetPrefabFromLiveObject(poolObject), delay);
        }

        public void Repool(GameObject poolObject, GameObject prefab, float delay)
        {
            // A zero or negative delay repools at once; otherwise a coroutine on this manager
            // waits in scaled time before repooling.
            if (delay <= 0)
                Repool(poolObject, prefab);
            else
                StartCoroutine(RepoolDelayed(poolObject, prefab, delay));
        }

        public void RepoolAllLiveObjectsOfType(GameObject prefab)
        {
            // Matches are collected first because Repool removes entries from m_liveObjects, and
            // changing a dictionary while enumerating it throws.
            List<GameObject> objToRepool = new List<GameObject>();
            foreach (KeyValuePair<GameObject, GameObject> entry in m_liveObjects)
            {
                if (entry.Value == prefab)
                {
                    objToRepool.Add(entry.Key);
                }
            }
            foreach(GameObject obj in objToRepool)
            {
                Repool(obj, prefab);
            }
        }

        private IEnumerator RepoolDelayed(GameObject poolObject, GameObject prefab, float delay)
        {
            yield return new WaitForSeconds(delay);
            Repool(poolObject, prefab);
        }

        private void OnPoolCreate(GameObject poolObject)
        {
            foreach (IPoolable _interface in poolObject.GetInterfaces<IPoolable>())
                _interface.OnPoolCreate();
        }

        private void OnPoolStart(GameObject poolObject)
        {
            foreach (IPoolable _interface in poolObject.GetInterfaces<IPoolable>())
                _interface.OnPoolStart();
        }

        private void OnPoolGet(GameObject poolObject)
        {
            foreach (IPoolable _interface in poolObject.GetInterfaces<IPoolable>())
                _interface.OnPoolGet();
        }

        private void OnRepool(GameObject poolObject)
        {
            foreach (IPoolable _interface in poolObject.GetInterfaces<IPoolable>())
                _interface.OnRepool();
        }

        private int GetPoolExpandNeeded(GameObject prefab)
        {
            int createExpand = 0;
            // The pool grows only when it is empty. For example, with an initial size of 8 under
            // DOUBLE and all 8 live, the next Get makes 8 more for 16; once all 16 are out it adds
            // 8 again for 24, so it grows by the initial size each time.
            if(!IsPooledObjectAvailable(prefab))
            {
                switch (GetPoolExpandTypeFromPrefab(prefab))
                {
                    case PoolExpandType.INCREMENT:
                        createExpand = 1;
                        break;
                    case PoolExpandType.DOUBLE:
                        createExpand = GetInitalPoolSizeFromPrefab(prefab);
                        break;
                    // NONE adds nothing, so Get returns null for this prefab.
                    case PoolExpandType.NONE:
                    default:
                        break;
                }
            }
            return createExpand;
        }

        private void CreateAndPoolObjects(int count, GameObject prefab)
        {
            CreateAndPoolObjects(count, prefab, prefab.transform.position, prefab.transform.rotation);
        }

        private void CreateAndPoolObjects(int count, GameObject prefab, Vector3 position, Quaternion rotation)
        {
            for (int j = 0; j < count; ++j)
            {
                Pool(Instantiate(prefab, position, rotation) as GameObject, prefab);
            }
        }

        private List<PoolableHolder> GetObjectPoolList(GameObject prefabKey)
        {
            // Any lookup registers an empty list for an unknown prefab, which makes IsPrefabPooled
            // report true from then on.
            if (!m_objectPool.ContainsKey(prefabKey))
                m_objectPool.Add(prefabKey, new List<PoolableHolder>());
            return m_objectPool[prefabKey];
        }

        private GameObject GetPrefabFromLiveObject(GameObject liveObject)
        {
            if(!m_liveObjects.ContainsKey(liveObject))
            {
                return null;
            }
            return m_liveObjects[liveObject];
        }

        private PoolExpandType GetPoolExpandTypeFromPrefab(GameObject prefab)
        {
            // Only the first IPoolable yielded is read; INCREMENT is the fallback when there is
            // none.
            PoolExpandType expandType = PoolExpandType.INCREMENT;
            foreach (IPoolable _interface in prefab.GetInterfaces<IPoolable>())
            {
                expandType = _interface.GetPoolExpandType();
                break;
            }
            return expandType;
        }

        private int GetInitalPoolSizeFromPrefab(GameObject prefab)
        {
            // Falls back to 1 when the prefab has no IPoolable.
            int poolSize = 1;
            foreach (IPoolable _interface in prefab.GetInterfaces<IPoolable>())
            {
                poolSize = _interface.GetInitialPoolSize();
                break;
            }
            return poolSize;
        }
    }
}
