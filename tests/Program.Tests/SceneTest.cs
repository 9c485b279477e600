using System;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene for the process, so tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does Unity's part for a test: a fresh scene before and after it, frames stepped at 60 per second.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected const float kFrame = 1f / 60f;

    protected SceneTest()
    {
        EngineHost.Reset();
    }

    public void Dispose()
    {
        EngineHost.Reset();
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; ++i)
            EngineHost.Step(kFrame);
    }

    protected static void Seconds(float seconds)
    {
        Frames((int)Math.Ceiling(seconds / kFrame - 0.001f));
    }

    // A prefab asset: built like a scene object, but it gets no messages until it is instantiated.
    protected static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        EngineHost.MarkPrefab(prefab);
        return prefab;
    }

    protected static FenroRiaSignalManager AddSignalManager()
    {
        return new GameObject("SignalManager").AddComponent<FenroRiaSignalManager>();
    }

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
    {
        Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + ", got " + actual);
    }

    // Sets a serialized private field, as the inspector does.
    protected static void Set(object target, string field, object value)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            var info = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            if (info != null)
            {
                info.SetValue(target, value);
                return;
            }
        }
        throw new ArgumentException("No field " + field + " on " + target.GetType().Name);
    }
}
