using XLua;

/// <summary>
/// Entry point for Lua to push the pool configuration (SPrefabConfig per prefab name).
/// </summary>
[LuaCallCSharp(XLua.GenFlag.No)]
public class XLuaPoolManager
{
    public static void SetPrefabConfig(SPrefabConfig[] configs)
    {
        PoolManager.Instance.SetConfig(configs);
    }
}
