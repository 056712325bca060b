/*
 * Field-only structs and enums for the world map: reef and building placement, symbols with a tile
 * lookup, UI marker kinds, water quality, hero markers, and zoom direction and state.
 */
using System.Collections.Generic;
using UnityEngine;

public struct ReefInfo
{
    public int PrefIndex;
    public Vector3 Pos;
    public Vector3 Rot;
    public Vector3 Scale;
}

public struct SMapBuildingInfo
{
    public int id;
    public int tx;
    public int ty;
}

public struct SymbleInfo
{
    public int prefIndex;
    public float x;
    public float y;
    /// <summary>
    /// The dictionary keys compare by exact Vector2 components, so a lookup must use the same float
    /// values that were stored; in a default struct this field is null.
    /// </summary>
    public Dictionary<Vector2, bool> inBigTiles;
}

public enum UIType
{
    none = -1,
    tipPos = 0,
    superMine = 1,
    bTower = 2,
    cityRes = 3,
    mapMark = 4,
    cityEmbassy = 5,
    oceanPoint = 6,
    marchProgressBar = 7,
    pet = 8,
    petBuild = 9,
    scoutBuild = 10,
    fort = 11,
    UnionHelp = 12,
    UnknowMapPoint = 13,
}

public enum WaterQuality
{
    /// <summary>
    /// High is listed first, but Low is 0, so better quality has the larger value and the default
    /// is Low.
    /// </summary>
    High = 2,
    Medium = 1,
    Low = 0,
}

public struct heroInfo
{
    public long marchId;
    public int heroId;
    public int isStatic;
    public int posKey;
    public int state;
    public string icon;
    public bool isSquareIcon;
    public int pointType;
}

public enum zoomdir
{
    zoom_in = 1,
    zoom_none = 0,
    zoom_out = -1,
}

public enum zoomstate
{
    start = 1,
    stop = 0,
    reverse = 2,
}
