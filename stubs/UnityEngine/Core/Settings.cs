// Stand-in for Unity's QualitySettings: the values set are kept (nothing is drawn).
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static float shadowDistance { get; set; } = 150f;
        public static int shadowCascades { get; set; } = 4;
    }
}
