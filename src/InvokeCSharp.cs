using UnityEngine;

/// <summary>
/// Calls Lua makes into C# for the map area of a position and the screen and flash-layer
/// resolutions (bound by CSObjectWrap/InvokeCSharpWrap).
/// </summary>
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class InvokeCSharp
{
    /// <summary>
    /// Size the flash (swf) layer was last set to by Lua; 0 until then.
    /// </summary>
    public static int swfWidth;
    public static int swfHeight;

    /// <summary>
    /// pos is a map key, x * 10000 + y.
    /// </summary>
    public static int GetAreaIDByPos(int pos)
    {
        int x, y;
        WorldMapConfig.DecMapKey(pos, out x, out y);
        return TerrainManager.getInstance().GetAreaIDByPos(x, y);
    }

    /// <summary>
    /// Renders at the given height, keeping the screen's aspect ratio.
    /// </summary>
    public static void SetResolution(int height)
    {
        int width = Screen.width * height / Screen.height;
        Screen.SetResolution(width, height, true);
    }

    public static void SetUnityResolution(int width, int height)
    {
        Screen.SetResolution(width, height, true);
    }

    public static void SetSwfResolution(int width, int height)
    {
        swfWidth = width;
        swfHeight = height;
    }
}
