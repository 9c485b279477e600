using UnityEngine;

// The start: does Unity's part for one scene. It builds the scene, steps its frames and exits.
public static class Program
{
    public static int Main(string[] args)
    {
        new GameObject("SignalManager").AddComponent<FenroRiaSignalManager>();
        for (int i = 0; i < 60; ++i)
            EngineHost.Step(1f / 60f);
        EngineHost.Quit();
        EngineHost.Reset();
        return 0;
    }
}
