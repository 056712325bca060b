/*
 * Static methods, exposed to Lua through XLua, that pass territory data to the world map manager's
 * show and clear calls. The manager's display is picked by an integer: 0 for the local large map,
 * and 1 or 2 picked by the isMyMap flag. A show and a later clear or root display must pass the
 * same flag to reach the same display.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;



[LuaCallCSharp(GenFlag.No)]
public static class BaseMapUtils
{
    /// <summary>
    /// Should be public
    /// lua 层调用完毕后 myAll 本地大地图显示，另一个都不显示
    /// </summary>
    /// <param name="sendInfo"></param>
    public static void SetMapTerritoryDatas(XLuaStruct.MapTerritoryData[] sendInfo)
    {
        WorldMapMgr.getInstance().ShowMapTerritory(0, sendInfo);  //本地大地图只显示这个

    }

    /// <summary>
    /// Display 1 when isMyMap is true and display 2 otherwise. Every isMyMap method in this class
    /// uses the same mapping, so ClearMapAllTerritoryDatas with the same flag reaches what this
    /// filled.
    /// </summary>
    public static void SetMapAllTerritoryDatas(XLuaStruct.MapTerritoryData[] sendInfo, bool isMyMap)
    {
        WorldMapMgr.getInstance().ShowMapTerritory(isMyMap ? 1 : 2, sendInfo);
    }

    /// <summary>
    /// Uses the same display choice as SetMapAllTerritoryDatas and also passes per-point data along
    /// with the territories.
    /// </summary>
    public static void SetMapAllTerritoryDatasAndPointData(XLuaStruct.MapTerritoryData[] sendInfo, bool isMyMap, XLuaStruct.MapTerritoryPointData[] pointData)
    {
        WorldMapMgr.getInstance().ShowMapTerritory(isMyMap ? 1 : 2, sendInfo, pointData);
    }

    /// <summary>
    /// Takes one territory record rather than an array, plus point data and an int array of
    /// territory keys. It sends them to the server-territory display in slot 1 or 2.
    /// </summary>
    public static void SetMapServerAllTerritoryDatas(XLuaStruct.MapTerritoryData sendInfo, bool isMyMap, XLuaStruct.MapTerritoryPointData[] pointData, int[] terrKeyDatas)
    {
        WorldMapMgr.getInstance().ShowMapServerTerritory(isMyMap ? 1 : 2, sendInfo, pointData, terrKeyDatas);
    }

    /// <summary>
    /// lua调用方法，正在显示地图砖块更新的时候停止更新，那么就隐藏第一个
    /// </summary>
    public static void ClearMapTerritoryDatas()
    {
        // Display 0 is the one filled by SetMapTerritoryDatas, so this undoes that call alone.
        WorldMapMgr.getInstance().ClearMapTerritory(0);
    }

    public static void ClearMapAllTerritoryDatas(bool isMyMap)
    {
        //所有的都隐藏
        WorldMapMgr.getInstance().ClearMapTerritory(isMyMap ? 1 : 2);
    }

    /// <summary>
    /// 展示当前状态的根节点
    /// </summary>
    /// <param name="isMyMap"></param>
    public static void ShowMapTerritoryRoot(bool isMyMap)
    {
        WorldMapMgr.getInstance().ShowMapTerritoryRoot(isMyMap ? 1 : 2);
    }

    /// <summary>
    /// 新的边界创造(按照长度分段)
    /// </summary>
    /// <param name="pointList"></param>
    /// <returns></returns>
    public static Mesh CreateBorderMesh2(List<Vector3> pointList, int[] pointsIndex,
    float k_lineWidth1 = 0.1f, float k_lineWidth2 = 0.1f, float k_lineWidth3 = 0.1f)
    {
        var mesh = new Mesh();
        return mesh;
    }

    //按照长度对边界进行分组
    public static int[][] GetTrianglesIndexsByLength(int groupCount)
    {
        int[][] triangleGroups = new int[1][];
        return triangleGroups;
    }

    public static Mesh CreateBorderMesh(List<Vector3> pointList, int[] pointsIndex, float[] k_lineWidthArr,
        float k_lineWidth1 = 0.1f, float k_lineWidth2 = 0.1f, float k_lineWidth3 = 0.1f, float k_lineWidth4 = -0.99f)
    {
        return new Mesh();
    }
}
