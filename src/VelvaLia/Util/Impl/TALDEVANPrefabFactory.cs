/*
 * Plain IPrefabFactory that instantiates prefabs taken directly or by category from an IPrefabMap
 * and removes them through TALDEVANGameObject.Exterminate. Get, GetSpecific and GetRandom are
 * virtual and build on Create, so a subclass can substitute pooling, while the blueprint methods
 * read an IESPBlueprint off the prefab asset without instantiating it.
 */
using UnityEngine;
using VelvaLia.Util.API;
using VelvaLia.Extentions;

namespace VelvaLia.Util.Impl
{
    public class TALDEVANPrefabFactory : IPrefabFactory
    {
        protected IPrefabMap m_prefabMap;

        public TALDEVANPrefabFactory(IPrefabMap prefabMap)
        {
            m_prefabMap = prefabMap;
        }
        /// <summary>
        /// Empty hook for subclasses to prepare prefabs at startup.
        /// </summary>
        public virtual void LoadStartup()
        {

        }
        /// <summary>
        /// Instantiates with the prefab's own position and rotation.
        /// </summary>
        protected GameObject Create(GameObject prefab)
        {
            return GameObject.Instantiate(prefab);
        }
        protected GameObject Create(GameObject prefab, Vector3 position, Quaternion rotation)
        {
            return GameObject.Instantiate(prefab, position, rotation) as GameObject;
        }

        public virtual GameObject Get(GameObject prefab, Vector3 position = default(Vector3), Quaternion rotation = default(Quaternion))
        {
            // The default position is the world origin, and the all-zero default rotation is
            // swapped for identity before instantiating.
            return Create(prefab, position, rotation.Equals(default(Quaternion)) ? Quaternion.identity : rotation);
        }

        public virtual GameObject GetSpecific(string category, string name, Vector3 position = default(Vector3), Quaternion rotation = default(Quaternion))
        {
            GameObject toReturn = null;
            if (m_prefabMap != null)
            {
                GameObject prefab = m_prefabMap.GetPrefab(category, name);
                if (prefab != null)
                {
                    // This is a virtual call, so an overriding Get in a subclass is the one used
                    // here.
                    toReturn = Get(prefab, position, rotation);
                }
            }
            return toReturn;
        }

        public virtual GameObject GetRandom(string category, Vector3 position = default(Vector3), Quaternion rotation = default(Quaternion))
        {
            GameObject toReturn = null;
            if (m_prefabMap != null)
            {
                GameObject prefab = m_prefabMap.GetRandomPrefab(category);
                if (prefab != null)
                {
                    toReturn = Get(prefab, position, rotation);
                }
            }
            return toReturn;
        }

        public IESPBlueprint GetBlueprint(GameObject prefab)
        {
            return prefab.GetInterface<IESPBlueprint>();
        }

        public IESPBlueprint GetSpecificBlueprint(string category, string name)
        {
            // Stays null when the map is missing or the lookup finds no prefab.
            IESPBlueprint toReturn = null;
            if (m_prefabMap != null)
            {
                GameObject prefab = m_prefabMap.GetPrefab(category, name);
                if (prefab != null)
                {
                    toReturn = prefab.GetInterface<IESPBlueprint>();
                }
            }
            return toReturn;
        }

        public IESPBlueprint GetRandomBlueprint(string category)
        {
            // Stays null when the map is missing or no random prefab comes back for the category.
            IESPBlueprint toReturn = null;
            if (m_prefabMap != null)
            {
                GameObject prefab = m_prefabMap.GetRandomPrefab(category);
                if (prefab != null)
                {
                    toReturn = prefab.GetInterface<IESPBlueprint>();
                }
            }
            return toReturn;
        }

        public virtual void Exterminate(GameObject toDestroy, float _delay)
        {
            TALDEVANGameObject.Exterminate(toDestroy, _delay);
        }
    }
}
