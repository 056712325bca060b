/*
 * Defines the Lua-facing minimap snapshot struct and a static bridge that Lua calls to push
 * minimap state and icon lists into the C# minimap managers. Each bridge method makes a single
 * forwarding call, at most adding a fortress type. The point update is the exception: it stores
 * the data on MiniMapMgr and then dispatches by name.
 */
using UnityEngine;
using XLuaStruct;

namespace XLuaStruct
{
    /// <summary>
    /// 更新mini地图整体数据
    /// </summary>
    [XLua.GCOptimize]
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public struct MiniMapLuaData
    {
        public int state;//0关闭地图，1主地图，2浓缩地图
        public int selectArea;//所选的区域，选中为1-10，不选为0
        public XLuaStruct.MiniTowerData  centerTower;
        public XLuaStruct.MiniTowerData[] normalTower;
        /// <summary>
        /// Mixes state, selectArea, the centre tower and each normal tower with multiplier 314159;
        /// e.g. state 1 and selectArea 2 give 1 + 314159 + 2 = 314162 before the towers. Arithmetic
        /// wraps on overflow by default, and a null normalTower throws.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = this.state;
            hashCode += hashCode * 314159 + this.selectArea;
            hashCode += hashCode * 314159 + this.centerTower.GetHashCode();

            for (int i = 0; i < this.normalTower.Length; i++)
            {
                hashCode = hashCode * 314159 + this.normalTower[i].GetHashCode();
            }
            return hashCode;
        }
    }
}
/// <summary>
/// ui更新，按钮触发，初始化界面，as/lua更新数据接口
/// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
public static class MiniMapUtils
{
    //更新头部数据
    public static void SetMiniMapData(MiniMapLuaData data)
    {
        // The snapshot is a struct, so SetData receives a copy of what Lua passed.
        NewMiniMapMgr.Instance.SetData(data);
    }

    //联盟成员
    public static void SetMapMembersIcons(XLuaStruct.MiniMapIcon[] sendInfo)
    {
        NewMiniMapMgr.Instance.ShowMiniMapMembersIcons2(sendInfo);
    }

    //联盟堡垒
    public static void SetMapLowFortressIcons(XLuaStruct.MiniMapIcon[] sendInfo)
    {        
        // Alliance fortresses use the LowMiniMap type; the holy-site fortresses below use
        // HighMiniMap.
        NewMiniMapMgr.Instance.SetMapFortressIcons(NewMiniMapMgr.EFortressType.LowMiniMap, sendInfo);
    }

    //圣地堡垒
    public static void SetMapHighFortressIcons(XLuaStruct.MiniMapIcon[] sendInfo)
    {
        NewMiniMapMgr.Instance.SetMapFortressIcons(NewMiniMapMgr.EFortressType.HighMiniMap, sendInfo);
    }

    public static void SetMiniMapAFortressIcons(XLuaStruct.MiniMapIcon[] sendInfo)
    {
        NewMiniMapMgr.Instance.SetMiniMapAFortressIcons(sendInfo);
    }

    //点图标更新
    public static void UpdateMiniMapPointInfo(XLuaStruct.MiniMapIconData s, string funType)
    {
        // Stored before dispatch, so the handler that funType selects can read this call's data
        // from mapDataInfo.
        Singleton<MiniMapMgr>.getInstance().mapDataInfo = s;
        Singleton<MiniMapMgr>.getInstance().HandleMapDataFunctionByType(funType);
    }

    //更新海神图标
    public static void UpdateOceanPointsEnd(int viewTileKey)
    {
        // The ocean point refresh goes through CoroutineMgr rather than a minimap manager.
        CoroutineMgr.GetInstance().UpdateOceanMiniMapPointsEnd(viewTileKey);
    }

    // 海神删除
    public static void OnOceanPointDeleted(string pointType, int viewTileKey, int pos, long battleID)
    {
        Singleton<MiniMapMgr>.getInstance().OnOceanMiniMapPointDeleted(pointType, viewTileKey, pos, battleID);
    }

    //创建图标
    public static void CreateAllTowerIcons(XLuaStruct.MiniMapIconData[] sendInfo)
    {
        NewMiniMapMgr.Instance.CreateAllTowerIcons(sendInfo);
    }
    //设置塔阵、传送门图标
    public static void SetMiniMapTowerIcons(XLuaStruct.MiniMapIconData[] sendInfo)
    {
        NewMiniMapMgr.Instance.SetMiniMapTowerIcons(sendInfo);
    }
    //设置顶部图标
    public static void SetTopMiniMapIcons(XLuaStruct.MiniMapIconData[] sendInfo)
    {
        NewMiniMapMgr.Instance.SetTopMiniMapIcons(sendInfo);
    }

    //更新顶部图标
    public static void UpdateTopMiniMapIcons(XLuaStruct.MiniMapIconData data, bool isDelete)
    {
        NewMiniMapMgr.Instance.UpdateTopMiniMapIcons(data, isDelete);
    }
    
}
