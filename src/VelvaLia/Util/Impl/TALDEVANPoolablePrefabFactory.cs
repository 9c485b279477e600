/*
 * Prefab factory that sends prefabs with IPoolable through a shared TALDEVANPoolableManager and
 * leaves every other prefab to the instantiate-and-destroy behaviour of TALDEVANPrefabFactory.
 * LoadStartup pre-fills a pool for each such prefab in the map, Get, GetSpecific and GetRandom
 * take instances from the manager, and Exterminate hands them back through Repool.
 */
using UnityEngine;
using System.Collections.Generic;

using VelvaLia.Extentions;
using VelvaLia.Util.API;

namespace VelvaLia.Util.Impl
{
    public class TALDEVANPoolablePrefabFactory : TALDEVANPrefabFactory
    {
        public TALDEVANPoolableManager m_poolableManager;

        public TALDEVANPoolablePrefabFactory(IPrefabMap prefabMap, TALDEVANPoolableManager poolableManager)
            : base(prefabMap)
        {
            m_poolableManager = poolableManager;
        }
        public override void LoadStartup()
        {
            // Copies made here are appended to the pool the manager already keeps for the prefab,
            // so a prefab that is also in the manager's PoolablePrefabs list gets both initial
            // fills.
            List<GameObject> objectsWithPoolableComponent = m_prefabMap.GetPrefabsWithComponent<IPoolable>();

            foreach (GameObject objectWithPoolable in objectsWithPoolableComponent)
            {
                CreateAndPoolObjects(GetInitalPoolSizeFromPrefab(objectWithPoolable), objectWithPoolable);
            }
            base.LoadStartup();
        }

        /// <summary>
        /// Pooled objects are always parented under the manager's transform. The all-zero default
        /// rotation comes out as identity.
        /// </summary>
        public override GameObject Get(GameObject prefab, Vector3 position = default(Vector3), Quaternion rotation = default(Quaternion))
        {
            if (prefab.GetInterface<IPoolable>() == null)
                return base.Get(prefab, position, rotation);

            // Returns null when the pool is empty and the prefab's expand type is NONE.
            GameObject toReturn = m_poolableManager.Get(prefab, position, rotation, m_poolableManager.transform);

            return toReturn;
        }

        public override GameObject GetSpecific(string category, string name, Vector3 position = default(Vector3), Quaternion rotation = default(Quaternion))
        {
            GameObject toReturn = null;
            if (m_prefabMap != null)
            {
                // toReturn stays null when the map is missing or holds no such prefab.
                GameObject prefab = m_prefabMap.GetPrefab(category, name);
                if (prefab != null)
                {
                    if (prefab.GetInterface<IPoolable>() == null)
                        return base.Get(prefab, position, rotation);

                    GameObject poolable = m_poolableManager.Get(prefab, position, rotation, m_poolableManager.transform);
                    return poolable;
                }
            }
            return toReturn;
        }

        public override GameObject GetRandom(string category, Vector3 position = default(Vector3), Quaternion rotation = default(Quaternion))
        {
            GameObject toReturn = null;
            if (m_prefabMap != null)
            {
                GameObject prefab = m_prefabMap.GetRandomPrefab(category);
                if (prefab != null)
                {
                    if (prefab.GetInterface<IPoolable>() == null)
                        return base.Get(prefab, position, rotation);

                    GameObject poolable = m_poolableManager.Get(prefab, position, rotation, m_poolableManager.transform);

                    return poolable;
                }
            }
            return toReturn;
        }

        public override void Exterminate(GameObject toDestroy, float _delay = 0f)
        {
            if (toDestroy.GetInterface<IPoolable>() == null)
            {
                base.Exterminate(toDestroy, _delay);
                return;
            }
            
            // The manager finds the prefab in its live map at the moment of the call; an object it
            // never handed out gets OnRepool and is then destroyed.
            m_poolableManager.Repool(toDestroy, _delay);
        }

        public void CreateAndPoolObjects(int count, GameObject prefab)
        {
            for (int j = 0; j < count; ++j)
            {
                // Create instantiates at the prefab's own transform; Pool then deactivates the
                // copy and runs OnPoolCreate on it.
                m_poolableManager.Pool(Create(prefab), prefab);
            }
        }

        private void CreateAndPoolObjects(int count, GameObject prefab, Vector3 position, Quaternion rotation)
        {
            for (int j = 0; j < count; ++j)
            {
                m_poolableManager.Pool(Create(prefab, position, rotation), prefab);
            }
        }

        private PoolExpandType GetPoolExpandTypeFromPrefab(GameObject prefab)
        {
            // Only the first IPoolable is read, with INCREMENT as the fallback.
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
            int poolSize = 1;
            // Only the first IPoolable is read, with 1 as the fallback.
            foreach (IPoolable _interface in prefab.GetInterfaces<IPoolable>())
            {
                poolSize = _interface.GetInitialPoolSize();
                break;
            }
            return poolSize;
        }
    }
}
