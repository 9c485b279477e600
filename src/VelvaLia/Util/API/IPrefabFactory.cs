/*
 * Declares how to get a GameObject from a prefab, by category and name, or at random within a
 * category, the same three lookups for an IESPBlueprint, and removal of an object after a delay.
 */
using UnityEngine;

namespace VelvaLia.Util.API
{
    /// <summary>
    /// Makes and removes instances of the prefabs in its map.
    /// </summary>
    public interface IPrefabFactory
    {
        void LoadStartup();

        /// <summary>
        /// An omitted rotation is default(Quaternion), with all four parts zero, which is not
        /// Quaternion.identity.
        /// </summary>
        GameObject Get(GameObject prefab, Vector3 position = default(Vector3), Quaternion rotation = default(Quaternion));

        GameObject GetSpecific(string category, string name, Vector3 position = default(Vector3), Quaternion rotation = default(Quaternion));

        GameObject GetRandom(string category, Vector3 position = default(Vector3), Quaternion rotation = default(Quaternion));

        IESPBlueprint GetBlueprint(GameObject prefab);

        IESPBlueprint GetSpecificBlueprint(string category, string name);

        IESPBlueprint GetRandomBlueprint(string category);

        void Exterminate(GameObject toDestroy, float _delay);
    }
}
