// Stand-in for UnityEngine.Screen (Unity can't be had here): the host sets the size.
namespace UnityEngine
{
    public static class Screen
    {
        internal const int kDefaultWidth = 1920;
        internal const int kDefaultHeight = 1080;

        public static int width { get; internal set; } = kDefaultWidth;

        public static int height { get; internal set; } = kDefaultHeight;
    }
}
