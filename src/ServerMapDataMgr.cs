/*
 * Keeps the world-map server data shared across the game: three ServerMapData assets loaded from
 * the WorldMapUI bundle, ServerInfo records keyed by map ID, a server count set from outside, and
 * a cache of tinted area materials. Init loads the assets and must run before GetData or either
 * GetAreaData overload. OnRestart drops everything, destroys the cached materials and lets the
 * next Init load again.
 */
using UnityEngine;
using XLuaStruct;
using System.Collections.Generic;

public class ServerMapDataMgr : Singleton<ServerMapDataMgr>
{
    public const string dataPath = "Assets/ScriptableAsset";

    /// <summary>
    /// Block styles run from 1 to this value; style n is stored at mDatas[n - 1] and loaded from
    /// asset ServerMapData{n}.
    /// </summary>
    public const int BLOCK_STYLE_COUNT = 3;

    bool mInit = false;

    int mServerCount = 0;

    ServerMapData[] mDatas = null;

    Dictionary<int, ServerInfo> mServerInfoDict = new Dictionary<int, ServerInfo>();

    /// <summary>
    /// Outer key is block style, inner key is tint color; the cache owns these materials, and
    /// ClearAreaMaterials destroys them.
    /// </summary>
    Dictionary<int, Dictionary<Color, Material>> mAreaMaterial = new Dictionary<int, Dictionary<Color, Material>>();

    public void Init()
    {
        // Repeated calls return here; only OnRestart clears the flag, so only then is the bundle
        // read again.
        if (mInit)
            return;

        LoadData();
        mInit = true;
    }

    public void OnRestart()
    {
        mInit = false;
        mDatas = null;

        mServerCount = 0;
        mServerInfoDict.Clear();

        ClearAreaMaterials();
    }

    /////////////////////////////////////////////////////////
    public void AddServerInfo(ServerInfo info)
    {
        // Entries are keyed by mapID, so a later info with the same mapID replaces the earlier one
        // instead of throwing.
        int serverID = info.mapID;

        if (mServerInfoDict.ContainsKey(serverID))
        {
            mServerInfoDict[serverID] = info;
            return;
        }

        mServerInfoDict.Add(serverID, info);
    }

    public void AddServerInfoArray(ServerInfo[] infoArray)
    {
        if (infoArray == null)
            return;

        for (int i = 0, max = infoArray.Length; i < max; ++i)
            AddServerInfo(infoArray[i]);
    }

    public ServerInfo? GetServerInfo(int serverID)
    {
        ServerInfo info;
        if (mServerInfoDict.TryGetValue(serverID, out info))
            return info;

        return null;
    }

    public bool RemoveServerInfo(int serverID)
    {
        bool removed = mServerInfoDict.Remove(serverID);

        return removed;
    }

    public void RemoveAllServerInfos()
    {
        mServerInfoDict.Clear();
    }

    public void SetServerCount(int count)
    {
        mServerCount = count;
    }

    public int GetServerCount()
    {
        return mServerCount;
    }

    /////////////////////////////////////////////////////////
    void LoadData()
    {
        mDatas = new ServerMapData[BLOCK_STYLE_COUNT];

        for (int i = 0; i < BLOCK_STYLE_COUNT; i++)
        {
            ServerMapData mapData = null;

            int style = i + 1;

            object obj = BundleManager.Instance.GetObject("WorldMapUI", "ServerMapData" + style);
            mapData = obj as ServerMapData;

            // A missing asset is only logged; its slot stays null, and both GetAreaData overloads
            // then return null for that style.
            if (mapData == null)
            {
                Debug.LogError(string.Format("ServerMapData{0} not found!", style));
            }
            else
            {
                mDatas[i] = mapData;
            }
        }
    }

    public ServerMapData GetData(int blockStyle)
    {
        // There is no range check: a blockStyle outside 1..3 throws IndexOutOfRangeException, and
        // a call before Init throws because mDatas is still null.
        return mDatas[blockStyle - 1];
    }

    public SMArea GetAreaData(int blockStyle, int id)
    {
        ServerMapData mapData = GetData(blockStyle);

        if (mapData == null)
            return null;

        SMArea area = null;

        for (int i = 0, max = mapData.areas.Length; i < max; ++i)
        {
            SMArea a = mapData.areas[i];

            if (a.id == id)
            {
                area = a;
                break;
            }
        }

        return area;
    }

    public SMArea GetAreaData(int blockStyle, Vector2 pt)
    {
        ServerMapData mapData = GetData(blockStyle);

        if (mapData == null)
            return null;

        SMArea area = null;

        // Areas are tested in array order, so where polygons overlap the earlier area wins; uvs is
        // the polygon tested against pt.
        for (int i = 0, max = mapData.areas.Length; i < max; ++i)
        {
            SMArea a = mapData.areas[i];

            if (GameUtils.IsPointInPolygon(pt, a.uvs))
            {
                area = a;
                break;
            }
        }

        return area;
    }

    #region area material
    public Material GetAreaMaterial(int blockStyle, Color tintColor)
    {
        Dictionary<Color, Material> area;
        if (!mAreaMaterial.TryGetValue(blockStyle, out area))
            return null;

        Material m;
        if (area.TryGetValue(tintColor, out m))
            return m;

        return null;
    }

    public void AddAreaMaterial(int blockStyle, Color tintColor, Material mat)
    {
        // Unity's bool conversion rejects null and destroyed materials.
        if (!mat) return;

        Dictionary<Color, Material> area;
        if (!mAreaMaterial.TryGetValue(blockStyle, out area))
        {
            area = new Dictionary<Color, Material>();
            area.Add(tintColor, mat);
            mAreaMaterial.Add(blockStyle, area);
        }
        else
        {
            // The first material stored for a style and color stays; a later one is neither stored
            // nor destroyed here, so the caller still owns it.
            if (!area.ContainsKey(tintColor))
                area.Add(tintColor, mat);
        }
    }

    public void ClearAreaMaterials()
    {
        var iter = mAreaMaterial.GetEnumerator();
        while (iter.MoveNext())
        {
            var area = iter.Current.Value;

            var areaIter = area.GetEnumerator();
            while (areaIter.MoveNext())
            {
                // Object here is UnityEngine.Object, whose Destroy releases each cached material
                // before the dictionaries are emptied.
                Object.Destroy(areaIter.Current.Value);
            }
        }

        mAreaMaterial.Clear();
    }
    #endregion
}
