// Stand-in for UnityEngine.QualitySettings (Unity can't be had here): the members the project calls.
namespace UnityEngine
{
    public static class QualitySettings
    {
        internal const float kDefaultShadowDistance = 150f;

        public static float shadowDistance { get; set; } = kDefaultShadowDistance;
    }
}
