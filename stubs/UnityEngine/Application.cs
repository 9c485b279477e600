// Stand-in for UnityEngine.Application (Unity can't be had here): the members the project calls.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal const int kDefaultTargetFrameRate = 60;

        public static int targetFrameRate { get; set; } = kDefaultTargetFrameRate;

        // A writable folder of this machine's, made on first use.
        public static string persistentDataPath
        {
            get
            {
                string path = Path.Combine(Path.GetTempPath(), "Program", "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
