/*
 * Exercises pooled prefabs through TALDEVANPoolableManager directly and through the two prefab
 * factories, which read prefabs from a Map filled in the test. Poolable puts a
 * TALDEVANPoolable_Generic on a prefab. Its expand type and initial size decide how many copies
 * are made up front and how the pool grows once it is empty. Delayed repools are checked by
 * stepping time to just before and just after the delay, and pool.ObjectPool is read to count the
 * idle copies of each prefab.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VelvaLia.Util.API;
using VelvaLia.Util.Impl;
using Xunit;

// Pooling and the prefab factories.
public class PoolingTests : SceneTest
{
    /// <summary>
    /// Empty marker component. The blueprint lookups are expected to return it from Spark and null
    /// from Rock, which has none.
    /// </summary>
    public class Blueprint : MonoBehaviour, IESPBlueprint
    {
    }

    /// <summary>
    /// Categories map to prefab arrays. In GetPrefab and GetRandomPrefab an unknown category throws
    /// KeyNotFoundException from the dictionary indexer.
    /// </summary>
    class Map : IPrefabMap
    {
        public Dictionary<string, GameObject[]> m_categories = new Dictionary<string, GameObject[]>();

        public GameObject GetPrefab(string category, string name)
        {
            // FirstOrDefault gives null for a name not in the category, which is how
            // GetSpecific("fx", "Nothing") can return null.
            return m_categories[category].FirstOrDefault(p => p.name == name);
        }

        public GameObject GetRandomPrefab(string category)
        {
            GameObject[] prefabs = m_categories[category];
            // The integer overload of Random.Range excludes its upper bound, so the index runs
            // from 0 to Length - 1. With one prefab per category here, the pick is always that
            // prefab.
            return prefabs[Random.Range(0, prefabs.Length)];
        }

        public List<GameObject> GetPrefabsWithComponent<T>()
        {
            // Flattens all categories and keeps the prefabs whose GetComponent<T> is non-null.
            return m_categories.Values.SelectMany(p => p).Where(p => p.GetComponent<T>() != null).ToList();
        }
    }

    /// <summary>
    /// The component is added to the asset, which gets no messages, so its settings are in place
    /// before any copy is made from it.
    /// </summary>
    static GameObject Poolable(string name, PoolExpandType expandType, int initialSize)
    {
        GameObject prefab = Prefab(name);
        TALDEVANPoolable_Generic poolable = prefab.AddComponent<TALDEVANPoolable_Generic>();
        poolable._ExpandType = expandType;
        poolable._InitialPoolSize = initialSize;
        return prefab;
    }

    /// <summary>
    /// The host starts inactive so PoolablePrefabs holds the meteor before the manager's first
    /// messages, and activating it prewarms two hidden copies. Repool with a 0.5 s delay leaves the
    /// object active at 0.4 s and returns it by 0.6 s. It comes back parented under the host with
    /// the prefab's local y of 1 and scale of 2, undoing the scale set to one.
    /// </summary>
    [Fact]
    public void ManagerPrewarmsHandsOutRepoolsLaterWithItsLocalTransformAndReuses()
    {
        GameObject meteor = Poolable("Meteor", PoolExpandType.NONE, 2);
        meteor.transform.localPosition = new Vector3(0f, 1f, 0f);
        meteor.transform.localScale = new Vector3(2f, 2f, 2f);
        GameObject host = new GameObject("Pool");
        host.SetActive(false);
        TALDEVANPoolableManager pool = host.AddComponent<TALDEVANPoolableManager>();
        pool.PoolablePrefabs.Add(meteor);
        host.SetActive(true);
        Transform sky = new GameObject("Sky").transform;

        Assert.Equal(2, pool.ObjectPool[meteor].Count);
        Assert.All(pool.ObjectPool[meteor], h => Assert.False(h.PoolableObject.activeSelf));
        GameObject first = pool.Get(meteor, new Vector3(5f, 5f, 0f), Quaternion.identity, sky);
        Assert.Same(sky, first.transform.parent);
        Assert.Equal(5f, first.transform.position.x);
        first.transform.localScale = Vector3.one;
        pool.Repool(first, 0.5f);
        Seconds(0.4f);
        Assert.True(first.activeSelf);
        Seconds(0.2f);

        Assert.False(first.activeSelf);
        Assert.Same(host.transform, first.transform.parent);
        Assert.Equal(1f, first.transform.localPosition.y);
        Assert.Equal(2f, first.transform.localScale.x);
        // The untouched copy is handed out before the returned one, so second is the other copy
        // and the following Get gives first.
        GameObject second = pool.Get(meteor, sky);
        Assert.Same(first, pool.Get(meteor, sky));
        // Both live copies go back at once, so the count is 2 again and second is hidden in the
        // same frame.
        pool.RepoolAllLiveObjectsOfType(meteor);
        Assert.Equal(2, pool.ObjectPool[meteor].Count);
        Assert.False(second.activeSelf);
    }

    /// <summary>
    /// NONE with size 1 serves one Get and then returns null. INCREMENT with size 2 serves a third
    /// Get by adding a copy, which leaves no idle one. DOUBLE with size 2 leaves one idle copy
    /// after three Gets, which fits growing from two copies to four.
    /// </summary>
    [Fact]
    public void EmptyPoolGrowsByItsExpandTypeAndADoubleRepoolPoolsOnce()
    {
        TALDEVANPoolableManager pool = new GameObject("Pool").AddComponent<TALDEVANPoolableManager>();
        GameObject none = Poolable("None", PoolExpandType.NONE, 1);
        GameObject increment = Poolable("Increment", PoolExpandType.INCREMENT, 2);
        GameObject twice = Poolable("Double", PoolExpandType.DOUBLE, 2);
        foreach (GameObject prefab in new[] { none, increment, twice })
            pool.AddPoolablePrefab(prefab);

        Assert.NotNull(pool.Get(none));
        Assert.Null(pool.Get(none));
        List<GameObject> got = Enumerable.Range(0, 3).Select(i => pool.Get(increment)).ToList();
        Assert.Equal(3, got.Distinct().Count(g => g != null));
        Assert.Empty(pool.ObjectPool[increment]);
        for (int i = 0; i < 3; ++i)
            Assert.NotNull(pool.Get(twice));
        Assert.Single(pool.ObjectPool[twice]);

        // Repooling the same object twice must pool it once. A frame later there is one idle copy,
        // the next Get returns it, and the Get after that needs a new copy.
        pool.Repool(got[0], increment);
        pool.Repool(got[0], increment);
        Frames(1);
        Assert.Single(pool.ObjectPool[increment]);
        Assert.Same(got[0], pool.Get(increment));
        Assert.NotSame(got[0], pool.Get(increment));
    }

    /// <summary>
    /// LoadStartup prewarms only prefabs that carry a poolable component, so Rock gets its two
    /// copies and Spark is not pooled. For Spark, GetSpecific instantiates a Spark(Clone) at the
    /// given position. For Rock, GetRandom takes a pooled copy parented under the pool, leaving one
    /// idle. TALDEVANPrefabFactory instantiates without pooling, with no parent and identity
    /// rotation.
    /// </summary>
    [Fact]
    public void FactoriesMakeFromTheCallersMapPoolingPoolablesAndFindBlueprints()
    {
        GameObject spark = Prefab("Spark");
        Blueprint blueprint = spark.AddComponent<Blueprint>();
        GameObject rock = Poolable("Rock", PoolExpandType.INCREMENT, 2);
        Map map = new Map();
        map.m_categories["fx"] = new[] { spark };
        map.m_categories["rocks"] = new[] { rock };
        TALDEVANPoolableManager pool = new GameObject("Pool").AddComponent<TALDEVANPoolableManager>();
        TALDEVANPoolablePrefabFactory factory = new TALDEVANPoolablePrefabFactory(map, pool);

        factory.LoadStartup();
        Assert.Equal(2, pool.ObjectPool[rock].Count);
        Assert.False(pool.IsPrefabPooled(spark));
        GameObject sparkCopy = factory.GetSpecific("fx", "Spark", new Vector3(1f, 2f, 3f), Quaternion.identity);
        GameObject rockCopy = factory.GetRandom("rocks", new Vector3(4f, 0f, 0f), Quaternion.identity);
        GameObject plainRock = new TALDEVANPrefabFactory(map).GetSpecific("rocks", "Rock");

        Assert.Equal("Spark(Clone)", sparkCopy.name);
        Assert.Equal(2f, sparkCopy.transform.position.y);
        Assert.Null(factory.GetSpecific("fx", "Nothing"));
        Assert.Same(pool.transform, rockCopy.transform.parent);
        Assert.Equal(4f, rockCopy.transform.position.x);
        Assert.Single(pool.ObjectPool[rock]);
        Assert.Null(plainRock.transform.parent);
        Assert.Equal(Quaternion.identity, plainRock.transform.rotation);
        Assert.Same(blueprint, factory.GetSpecificBlueprint("fx", "Spark"));
        Assert.Same(blueprint, factory.GetRandomBlueprint("fx"));
        Assert.Null(factory.GetBlueprint(rock));

        // After 0.4 s both copies remain. By 0.6 s the Spark copy is destroyed, as Unity's null
        // comparison shows, while the rock is hidden and back in the pool.
        factory.Exterminate(sparkCopy, 0.5f);
        factory.Exterminate(rockCopy, 0.5f);
        Seconds(0.4f);
        Assert.True(sparkCopy != null && rockCopy.activeSelf);
        Seconds(0.2f);
        Assert.True(sparkCopy == null);
        Assert.False(rockCopy.activeSelf);
        Assert.Equal(2, pool.ObjectPool[rock].Count);
        // A rock handed out again keeps identity rotation.
        Assert.Equal(Quaternion.identity, factory.GetSpecific("rocks", "Rock").transform.rotation);
    }
}
