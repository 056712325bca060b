/*
 * Value struct naming one selected main-ship equipment item by group, type, part, index, quality
 * and position; it is exposed to Lua and passed by copy.
 */
using UnityEngine;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
[XLua.GCOptimize]
public struct MainShipEquData
{
    public int group;
    public int type;
    public int part;
    public int index;
    public int quality;
    public int pos;
    public bool isFull;
    /// <summary>
    /// Only the first four values are required; quality and pos fall back to -1.
    /// </summary>
    public MainShipEquData(int group, int type, int part, int index, int quality = -1, int pos = -1, bool isFull = false)
    {
        this.group = group;
        this.type = type;
        this.part = part;
        this.index = index;
        this.quality = quality;
        this.pos = pos;
        this.isFull = isFull;
    }
}
