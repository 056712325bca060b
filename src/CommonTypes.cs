/// <summary>
/// Holds field-only structs for prefab and sound settings, with xLua attributes only on
/// SPrefabConfig, and a delegate that takes a SkeletonRenderer.
/// </summary>
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
[XLua.GCOptimize]
public struct SPrefabConfig
{
    public string name;
    public int PreAlloc;
    public int AllocBlock;
    public bool PreloadObject;
}

public struct SoundProperty
{
    public string name;
    public bool isBGM;
    public bool isLoop;
    public bool is2D;
    public int priority;
    public int channel;
}

public delegate void UpdateBonesDelegate(SkeletonRenderer skeletonRenderer);
