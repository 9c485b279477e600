using System.Collections.Generic;
using UnityEngine;

namespace VelvaLia.Util.API
{
    /// <summary>
    /// The prefabs a factory can make, by category and name; the factory's caller hands it in.
    /// </summary>
    public interface IPrefabMap
    {
        GameObject GetPrefab(string category, string name);

        GameObject GetRandomPrefab(string category);

        List<GameObject> GetPrefabsWithComponent<T>();
    }
}
