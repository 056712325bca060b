using UnityEngine;

/// <summary>
/// Fixed positions: where a hidden LOD object is parked, and where the stand-alone stages are
/// placed away from the world map.
/// </summary>
public static class GlobalConfig
{
    public static class LodConfig
    {
        public static readonly Vector3 k_InScreen = Vector3.zero;
        public static readonly Vector3 k_OutOfScreen = new Vector3(0f, -10000f, 0f);
    }

    public static class BattleChapterConfig
    {
        public static readonly Vector3 k_ShowPos = new Vector3(-10000f, 0f, -10000f);
    }

    public static class HeroHeadConfig
    {
        public static readonly Vector3 k_ShowPos = new Vector3(-20000f, 0f, -20000f);
    }
}
