// Stand-in for UnityEngine.Random (Unity can't be had here): an integer range excludes its maximum,
// a float range includes it.
namespace UnityEngine
{
    public static class Random
    {
        const int kSteps = 1 << 24;

        static readonly System.Random s_random = new System.Random();

        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = s_random.Next(0, kSteps + 1) / (float)kSteps;
            return minInclusive + (maxInclusive - minInclusive) * t;
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive)
                return minInclusive;
            return s_random.Next(minInclusive, maxExclusive);
        }
    }
}
