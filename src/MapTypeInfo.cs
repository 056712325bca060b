/*
 * Plain data records for a map: island placements, troop move endpoints, cached navigation paths
 * and spawned island instances. MapTypeInfo groups per-tile lists in dictionaries keyed by Vector2
 * coordinates. Its constructor builds every dictionary with GameUtils.Vector2Comparer, so keys are
 * matched through that comparer and not through Vector2's default equality. It also starts the map
 * at 1024 by 512.
 */
using System.Collections.Generic;
using UnityEngine;

public struct IslandInfo 
{ 
	/// <summary>
	/// The mark offsets, mark type and temple level are optional, and any of them a caller leaves
	/// out stays zero.
	/// </summary>
	public IslandInfo(int id, int pref, float x, float y, float scale, float markoffx = 0f, float markoffy = 0f, int marktype = 0, byte templelevel = 0)
	{ 
		this.id = id; PrefIndex = pref; X = x; Y = y; Scale = scale; markOffX = markoffx; markOffY = markoffy; markType = marktype ;
        this.templeLevel = templelevel;
	}

    public int id;
    public int PrefIndex;
	public float X;
	public float Y;
	public float Scale;
	public float markOffX;
	public float markOffY;
	public int markType;
    public byte templeLevel;  //寺庙等级，寺庙才需要
}

public struct TroopMoveInfo
{
    /// <summary>
    /// pathLenAndTimePer defaults to null, so code that reads it must allow for a missing array.
    /// The struct holds the array reference, so copies of this struct share the same array.
    /// </summary>
    public TroopMoveInfo(Vector2 sP, Vector2 dP, Vector2 sC, Vector2 dC, int sPType = 0, int dPType = 0, float[] pathLenAndTimePer = null )
    {
        srcPos = sP;
        dstPos = dP;
        srcCoord = sC;
        dstCoord = dC;

        this.srcPosType = sPType;
        this.dstPosType = dPType;
        this.pathLenAndTimePer = pathLenAndTimePer;
    }
    public Vector2 srcPos;
    public Vector2 dstPos;
    public Vector2 srcCoord;
    public Vector2 dstCoord;
    public int srcPosType;
    public int dstPosType;
    public float[] pathLenAndTimePer;
}

/// <summary>
/// Holds a start point, an end point and the points between them. MapTypeInfo stores these in
/// NavCache, which starts as an empty list.
/// </summary>
public class NavCachedPath
{
	public Vector3              Start;
	public Vector3              End;
	public List<Vector3>        Path;
}

/// <summary>
/// Links an island id and prefab index to its spawned GameObject. Unlike IslandInfo this is a
/// class, so every holder of a reference sees the same instance.
/// </summary>
public class IslandInstanceInfo
{
    public IslandInstanceInfo(int id, GameObject gameObject, int PrefIndex)
    {
        this.id = id;
		this.gameObject = gameObject;
		this.PrefIndex = PrefIndex;
    }

    public int id;
    public GameObject gameObject;
    public int PrefIndex;
}

public class MapTypeInfo
{
	public Dictionary<Vector2, List<IslandInfo>> Tiles;
	public Dictionary<Vector2, List<STower>> Towers;
	public Dictionary<Vector2, List<SDarkSea>> DarkSea;
	public Dictionary<Vector2, List<SBorderPoint>> BorderPoints;
	public Dictionary<Vector2, List<SRectAreaDecorate>> RectAreaDecorates;
	public Dictionary<Vector2, List<ReefInfo>> ReefsDic;//初始化时所有触礁点
	public  Dictionary<Vector2, List<ReefInfo>> Borders;//默认全图可视状态，位于可视区域边缘的触礁点
	public Dictionary<Vector2, List<STradeIslandPoint>> TradePoint;
	 
	//new add for color
	public List<ReefInfo> Reefs;
	public List<string> IslandPrefabNames;
	public List<string> ReefPrefabNames;
	public List<Vector3> ColorOceans;
	public SIslandWaterMask islandWaterMask;

	public List<NavCachedPath> NavCache;

	
	public int Width;
	public int Height;

	public MapTypeInfo()
	{
		// Each Vector2-keyed dictionary gets the same comparer, so a key that matches in one
		// dictionary matches in the others.
		Tiles = new Dictionary<Vector2, List<IslandInfo>>(new GameUtils.Vector2Comparer());
		Borders = new Dictionary<Vector2, List<ReefInfo>>(new GameUtils.Vector2Comparer()); 
		ReefsDic = new Dictionary<Vector2, List<ReefInfo>>(new GameUtils.Vector2Comparer());
		Reefs = new List<ReefInfo>();
		IslandPrefabNames = new List<string>();
		ReefPrefabNames = new List<string>();
		NavCache = new List<NavCachedPath>();

		Towers = new Dictionary<Vector2, List<STower>>(new GameUtils.Vector2Comparer());
		DarkSea = new Dictionary<Vector2, List<SDarkSea>>(new GameUtils.Vector2Comparer());
		BorderPoints = new Dictionary<Vector2, List<SBorderPoint>>(new GameUtils.Vector2Comparer());
		RectAreaDecorates = new Dictionary<Vector2, List<SRectAreaDecorate>>(new GameUtils.Vector2Comparer());
		TradePoint = new Dictionary<Vector2, List<STradeIslandPoint>>(new GameUtils.Vector2Comparer());
		// These are fixed starting values; the constructor does not derive them from any tile
		// data.
		Width = 1024;
		Height = 512;

	}

}
