/*
 * Each method passes its arguments unchanged to one of two singletons reached through
 * Singleton<T>.Instance. The class keeps no state of its own, so the managers see calls in the
 * same order Lua makes them. Camera, focus and selection calls reach ServerMapMgr, and record
 * bookkeeping reaches ServerMapDataMgr.
 */
using UnityEngine;
using XLuaStruct;

/// <summary>
/// Lua's entry to the server-selection map (CSObjectWrap/ServerMapBridgeWrap): the map calls go to ServerMapMgr,
/// the server records and count to ServerMapDataMgr.
/// </summary>
public static class ServerMapBridge
{
    public static void OpenServerMap()
    {
        Singleton<ServerMapMgr>.Instance.OpenMap();
    }

    public static void CloseServerMap()
    {
        Singleton<ServerMapMgr>.Instance.CloseMap();
    }

    /// <summary>
    /// Reset reaches ServerMapMgr only; stored server records are cleared separately through
    /// RemoveAllServerInfos.
    /// </summary>
    public static void Reset()
    {
        Singleton<ServerMapMgr>.Instance.Reset();
    }

    public static void SetMapSize(int size)
    {
        Singleton<ServerMapMgr>.Instance.SetMapSize(size);
    }

    public static void SetViewSize(int viewSize)
    {
        Singleton<ServerMapMgr>.Instance.SetViewSize(viewSize);
    }

    /// <summary>
    /// FocusOnBlock, FocusOnServer and MoveCameraTo jump at once unless Lua passes false for
    /// immediate.
    /// </summary>
    public static void FocusOnBlock(int serverId, bool immediate = true)
    {
        Singleton<ServerMapMgr>.Instance.FocusOnBlock(serverId, immediate);
    }

    public static void FocusOnServer(int serverId, bool immediate = true)
    {
        Singleton<ServerMapMgr>.Instance.FocusOnServer(serverId, immediate);
    }

    public static void MoveCameraTo(Vector3 location, bool immediate = true)
    {
        Singleton<ServerMapMgr>.Instance.MoveCameraTo(location, immediate);
    }

    public static void SelectServer(int serverId)
    {
        Singleton<ServerMapMgr>.Instance.SelectServer(serverId);
    }

    public static void UnselectServer(int serverId)
    {
        Singleton<ServerMapMgr>.Instance.UnselectServer(serverId);
    }

    public static void SelectBlockArea(int x, int z)
    {
        Singleton<ServerMapMgr>.Instance.SelectBlockArea(x, z);
    }

    public static void UnselectBlockArea(int x, int z)
    {
        Singleton<ServerMapMgr>.Instance.UnselectBlockArea(x, z);
    }

    public static void UnselectAllAreas()
    {
        Singleton<ServerMapMgr>.Instance.UnselectAllAreas();
    }

    /// <summary>
    /// The records Lua sends in answer to LuaSendServerInfoReq: kept, then shown on the blocks in view.
    /// </summary>
    public static void AddServerInfos(ServerInfo[] servers)
    {
        // The records are stored in ServerMapDataMgr before ServerMapMgr is asked to show them,
        // and the same array goes to both.
        Singleton<ServerMapDataMgr>.Instance.AddServerInfoArray(servers);
        Singleton<ServerMapMgr>.Instance.ShowServerInfos(servers);
    }

    /// <summary>
    /// Removal goes to ServerMapDataMgr only; nothing here asks ServerMapMgr to change what it
    /// already shows.
    /// </summary>
    public static void RemoveServerInfo(int serverId)
    {
        Singleton<ServerMapDataMgr>.Instance.RemoveServerInfo(serverId);
    }

    public static void RemoveAllServerInfos()
    {
        Singleton<ServerMapDataMgr>.Instance.RemoveAllServerInfos();
    }

    public static void SetServerCount(int count)
    {
        Singleton<ServerMapDataMgr>.Instance.SetServerCount(count);
    }
}
