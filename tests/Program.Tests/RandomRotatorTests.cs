/*
 * IAM3_RandomRotator is added to an inactive object with its Target already set, so the turn
 * happens on activation. The target must end up turned about z only, to a whole degree from 0 to
 * 358, and forty runs must give more than five distinct angles.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RandomRotatorTests : SceneTest
{
    [Fact]
    public void AwakeTurnsTheTargetToAWholeDegreeBelow359AboutZ()
    {
        HashSet<float> angles = new HashSet<float>();
        for (int i = 0; i < 40; ++i)
        {
            GameObject rotator = new GameObject("Rotator");
            rotator.SetActive(false);
            GameObject target = new GameObject("Target");
            rotator.AddComponent<IAM3_RandomRotator>().Target = target.transform;

            rotator.SetActive(true);

            Vector3 euler = target.transform.localEulerAngles;
            Assert.Equal(0f, euler.x, 3);
            Assert.Equal(0f, euler.y, 3);
            Assert.InRange(euler.z, 0f, 358.01f);
            Assert.Equal((float)System.Math.Round(euler.z), euler.z, 2);
            angles.Add((float)System.Math.Round(euler.z));
        }
        Assert.True(angles.Count > 5);
    }
}
