/*
 * Checks IAM3_MeteorManager with a TALDEVANPoolableManager. The pool makes eight meteor copies up
 * front. The manager takes one out at a spawn point, parents it under itself and lets it move. It
 * goes back to the pool, inactive, about four seconds later or when the spawner is destroyed.
 */
using UnityEngine;
using VelvaLia.Util.Impl;
using Xunit;

public class MeteorTests : SceneTest
{
    [Fact]
    public void MeteorsSpawnFromThePoolEveryThreeToSixSecondsAndGoBackAfterFourOrOnDestroy()
    {
        TALDEVANPoolableManager pool = new GameObject("Pool").AddComponent<TALDEVANPoolableManager>();
        GameObject prefab = Prefab("Meteor");
        prefab.AddComponent<Rigidbody>();
        prefab.AddComponent<IAM3_Meteor>();
        GameObject spawner = new GameObject("Meteors");
        IAM3_MeteorManager manager = spawner.AddComponent<IAM3_MeteorManager>();
        manager.meteors.Add(prefab);
        Vector3[] points = { new Vector3(-5, 0, 0), new Vector3(5, 0, 0) };
        foreach (Vector3 point in points)
        {
            GameObject spawnPoint = new GameObject("SpawnPoint");
            spawnPoint.transform.position = point;
            manager.spawnPoints.Add(spawnPoint.transform);
        }
        Frames(1);
        // After one frame the pool already holds eight meteors.
        Assert.Equal(8, pool.transform.childCount);

        // Polls for the first spawn, capped at 2.1 s so that a manager that never spawns fails the
        // range check instead of looping.
        while (spawner.transform.childCount == 0 && Time.time < 2.1f)
            Frames(1);
        float spawnTime = Time.time;
        Assert.InRange(spawnTime, 0.5f, 2.05f);
        GameObject meteor = spawner.transform.GetChild(0).gameObject;
        Assert.True(meteor.activeSelf);
        Assert.Contains(meteor.transform.position, points);
        // One frame later the meteor has moved off its spawn point.
        Frames(1);
        Assert.DoesNotContain(meteor.transform.position, points);

        // At 2.9 s after the spawn, still only this one meteor is out.
        Seconds(2.9f);
        Assert.Equal(1, spawner.transform.childCount);
        // By about 4.05 s the meteor is inactive and back under the pool.
        Seconds(1.15f);
        Assert.False(meteor.activeSelf);
        Assert.Equal(pool.transform, meteor.transform.parent);
        // Waits until 6.05 s after the first spawn, past the latest time the next spawn may come.
        Seconds(spawnTime + 6.05f - Time.time);
        Assert.True(spawner.transform.childCount > 0);

        GameObject live = spawner.transform.GetChild(0).gameObject;
        // Destroying the spawner returns its live meteor to the pool instead of destroying it, so
        // all eight remain.
        Object.Destroy(spawner);
        Frames(1);
        Assert.True(live != null);
        Assert.False(live.activeSelf);
        Assert.Equal(pool.transform, live.transform.parent);
        Assert.Equal(8, pool.transform.childCount);
    }
}
