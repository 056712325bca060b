/*
 * Loads, announces and disposes the AllianceCSWar bundle. Lua starts loading through the static
 * wrapper, and OnWarLoadEnd reports completion to the Lua function registered for
 * OnCustomBundleLoadEnd. DestroyWar disposes the bundle under the same name.
 */
using XLua;
using UnityEngine;
using UnityEngine.UI;

namespace LuaAllianceCSWarUtils
{
    [LuaCallCSharp(GenFlag.No)]
    public static class AllianceCSWarUtils
    {
        public static void StartLoadAllianceCSWar()
        {
            AllianceCSWarMgr.StartLoadAllianceCSWar();
        }
    }
}

public class AllianceCSWarMgr
{
    private static bool _isPreview;
    public static bool isPreview
    {
        get { return _isPreview; }
        private set { _isPreview = value; }
    }

    public static void OnRestart()
    {
    }

    public static void StartLoadAllianceCSWar()
    {
        BundleManager.Instance.LoadAllianceCSWar();
    }

    public static void OnWarLoadEnd()
    {
        LuaOnCustomBundleLoadEnd luaFun = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnCustomBundleLoadEnd>(LuaMessageID.OnCustomBundleLoadEnd);
        // No notification is sent when Lua has not registered the function.
        if (luaFun != null)
        {
            luaFun("AllianceCSWar", string.Empty);
        }
    }

    public static void DestroyWar()
    {
        BundleManager.Instance.DisposeBundleDeeply("AllianceCSWar");
    }
}
