// The host surface of the Unity stand-in: what the Unity editor and player do for a scene, which the
// example and the tests call in their place (there is no Unity here).
namespace UnityEngine
{
    public static class EngineHost
    {
        // Runs one frame: Start where due, Update, the engine's components, Invokes, coroutines, then
        // the destroys that are due.
        public static void Step(float deltaTime)
        {
            Engine.Step(deltaTime);
        }

        // Unloads the scene (every object hears OnDisable and OnDestroy), drops the assets and puts
        // time and settings back to their defaults.
        public static void Reset()
        {
            Engine.Reset();
        }

        // Sends OnApplicationQuit to every running behaviour, as Unity does before it exits.
        public static void Quit()
        {
            Engine.Quit();
        }

        // A prefab asset: it and its children get no messages and are not found in the scene, and
        // Instantiate copies it into the scene.
        public static void MarkPrefab(GameObject prefab)
        {
            prefab.m_isPrefab = true;
        }

        // An asset under a path of the Resources folder, for Resources.Load.
        public static void AddResource(string path, Object asset)
        {
            Engine.s_resources[path] = asset;
        }

        public static void SetScreenSize(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
