/*
 * Owns the single on-screen server map: OpenMap instantiates the ServerMap prefab from the
 * WorldMapUI bundle and keeps both the root object and its ServerMap component, and CloseMap
 * destroys the root and clears both references. Each remaining method forwards to that component
 * while the map is open and otherwise does nothing, with getters falling back to 0 or 1. Opening
 * and closing also switch camera flags through LuaMessageMgr.EnableCamera, and closing sets its
 * first argument back to true.
 */
using UnityEngine;
using XLuaStruct;

public class ServerMapMgr : Singleton<ServerMapMgr>
{
    ServerMap mServerMap = null;

    GameObject mServerMapGo = null;

    public void OpenMap()
    {
        // Returns while a component is held, so a second OpenMap does not create another map.
        if (mServerMap)
            return;

        mServerMapGo = Object.Instantiate(BundleManager.Instance.GetObject("WorldMapUI", "ServerMap")) as GameObject;
        // Searches the whole instantiated hierarchy, so the ServerMap component need not sit on
        // the root.
        mServerMap = mServerMapGo.GetComponentInChildren<ServerMap>();

        LuaMessageMgr.EnableCamera(false,true,false);
    }

    public void CloseMap()
    {
        // Checks the root rather than the component, so the instance is destroyed even when no
        // ServerMap component was found in it.
        if (mServerMapGo)
        {
            Object.Destroy(mServerMapGo);
            mServerMapGo = null;
            mServerMap = null;

            LuaMessageMgr.EnableCamera(true,true,false);
        }
    }

    public void Reset()
    {
        if (!mServerMap)
            return;

        mServerMap.Reset();
    }

    /// <summary>
    /// 地图大小（像素映射）
    /// </summary>
    public void SetMapSize(int size)
    {
        if (!mServerMap)
            return;

        mServerMap.SetMapSize(size);
    }

    /// <summary>
    /// 地图大小（像素映射）
    /// </summary>
    public int GetMapSize()
    {
        // Unity's overloaded == also treats a destroyed ServerMap as null, so the getter returns 0
        // once the map object is gone.
        return mServerMap == null ? 0 : mServerMap.mapSize;
    }

    /// <summary>
    /// 可视范围（像素映射）
    /// </summary>
    public void SetViewSize(int size)
    {
        if (!mServerMap)
            return;

        mServerMap.SetViewSize(size);
    }

    /// <summary>
    /// 可视范围（像素映射）
    /// </summary>
    public int GetViewSize()
    {
        return mServerMap == null ? 0 : mServerMap.viewSize;
    }

    public float GetCameraOrthographicSize()
    {
        // Falls back to 1 rather than 0 when no map is open.
        return      mServerMap == null ? 1f : mServerMap.GetCameraOrthographicSize();
    }

    /// <summary>
    /// color为null时为server默认的颜色
    /// </summary>
    public void SelectServer(int serverID, Color? c = null)
    {
        if (!mServerMap)
            return;

        mServerMap.SelectServer(serverID, c);
    }

    public void UnselectServer(int serverID)
    {
        if (!mServerMap)
            return;

        mServerMap.UnselectServer(serverID);
    }

    public void SelectBlockArea(int blockID, int areaID, Color? c = null)
    {
        if (!mServerMap)
            return;

        mServerMap.SelectBlockArea(blockID, areaID, c);
    }

    public void UnselectBlockArea(int blockID, int areaID)
    {
        if (!mServerMap)
            return;

        mServerMap.UnselectBlockArea(blockID, areaID);
    }

    public void UnselectAllAreas()
    {
        if (!mServerMap)
            return;

        mServerMap.UnselectAllAreas();
    }

    public void FocusOnBlock(int blockID, bool immediate = true)
    {
        if (!mServerMap)
            return;

        mServerMap.FocusOnBlock(blockID, immediate);
    }

    public void FocusOnServer(int serverID, bool immediate = true)
    {
        if (!mServerMap)
            return;

        mServerMap.FocusOnServer(serverID, immediate);
    }

    // 镜头移动到指定位置（世界坐标系）
    public void MoveCameraTo(Vector3 pos, bool immediate = true)
    {
        if (!mServerMap)
            return;

        mServerMap.MoveCameraTo(pos, immediate);
    }

    public void UpdateServerView()
    {
        if (!mServerMap)
            return;

        mServerMap.UpdateServerView();
    }

    public void ShowServerInfos(ServerInfo[] infoArray)
    {
        if (!mServerMap)
            return;

        mServerMap.ShowServerInfos(infoArray);
    }
}
