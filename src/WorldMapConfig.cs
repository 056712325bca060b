/*
 * Holds world-map constants and static conversions between Unity world positions, diamond-grid map
 * coordinates and packed integer map keys (x * 10000 + y). SetMapSize sets the half-size that
 * anchors every conversion. SetMapLimit decodes keys into the map bounds. PosToCoordinate and the
 * Vector2 CoordinateToPos invert each other, while CalcGridViewCenter and PosToViewTile group
 * coordinates into GridWidth by GridHeight view tiles.
 */
using UnityEngine;
using System;


public class WorldMapConfig {
    /// <summary>
    /// Four battle directions, indexed 0 to 3 and named by angle in degrees.
    /// </summary>
    public const int MapBattleDirCount = 4;
    public const int MapBattleDir_0 = 0;
    public const int MapBattleDir_90 = 1;
    public const int MapBattleDir_180 = 2;
    public const int MapBattleDir_270 = 3;

    public const int MapTroopBoatsCount = 4;
    public const int BattleTroopBoatsCount = 4;
    public const float MapTroopBoatsSpaceMax = 0.09f;
    public const float MapTroopBoatsSpaceMin = 0.06f;
    public const float MapTroopBoatsFront = 0.1f;
    public const float MapTroopBoatsInside = 0.1f;
    public const float MapTroopBoatsOutside = 0.15f;
    public const float BattleTroopBoatsFront = 0.09f;
    public const float BattleTroopBoatsInside = 0.03f;
    public const float BattleTroopBoatsOutside = 0.05f;


    public const float MapEnemyIdleMaxT = 10;
    public const float MapEnemyIdleMinT = 3;
    public const int MAP_CITY_TILE_WIDTH = 5;
    public const int MAP_ALIANCE_BUILDING_TILE_WIDTH = 5;
    public const int MAP_RELIC_CENTER_TILE_WIDTH = 19;
    public const int MAP_SWIRL_TILE_WIDTH = 9;

    public const float MapTroopBoatCheckDis = 2f;
    public const float MapTroopBoatCheckSquareDis = 1f;
    public const float MapTroopBoatStopDis = 0.5f;
    public const int MapPointTypeCity = 0;//玩家城市
    public const int MapPointTypeRes = 1;//资源点
    public const int MapPointTypeFort = 2;//玩家驻扎点
    public const int MapPointTypeMonster = 3;//野怪点
    public const int MapPointTypeMTower = 4;//主堡
    public const int MapPointTypeNPC = 5;//联盟远征NPC
    public const int MapPointTypeTreasure = 6;//联盟远征宝箱
    public const int MapPointTypeBTower = 7;//联盟远征炮塔
    public const int MapPointTypeAllianceBoss = 9;//联盟BOSS
    public const int MapPointTypeAllianceBossBattle = 10;//联盟BOSS（战斗中的）
    public const int MapPointTypeGveBossBattle = 11;//GVE副本（战斗中的）
    public const int MapPointTypeAllianceFortress = 12;//联盟要塞
    public const int MapPointTypeAllianceTurret = 13;//联盟炮塔、哨岗
    public const int MapPointTypeAllianceDepot = 14;//联盟资源仓库
    public const int MapPointTypeAllianceRes = 15;//联盟矿农场等资源
    public const int MapPointTypeAllianceFlag = 16;//联盟旗子
    public const int MapPointTypeRelicCenter = 17;//联盟遗迹
    public const int MapPointTypeRelicNPC = 18;//联盟遗迹NPC
    public const int MapPointTypeNPCDepotM = 19;//资源仓库——中
    public const int MapPointTypeNPCDepotB = 20;//资源仓库——大
    public const int MapPointTypeAllianceCSWar = 21;//联盟圣战建筑
    public const int MapPointTypeAllianceCSAirDrop = 22;//联盟圣战空投建筑
    public const int MapPointTypeResourceMonster = 23;//产出资源的野蛮人

    public const int MapPointTypeWorldBoss = 24;  // 世界BOSS（战斗中的）
    public const int MapPointTypeInvader    = 25  ;  // 入侵者(攻击城市的野蛮人)
    public const int MapPointTypeAllianceEliteBoss = 26;  // 联盟精英怪
    public const int MapPointTypeBossDare       = 27;     // 宝箱大作战
    public const int MapPointTypePumpkinMonster = 28;     // 巨南瓜(万圣节野怪)
    public const int MapPointTypePumpkinClown = 29;     // 产出南瓜的小丑
    public const int MapPointTypeThanksGivingMonster = 30;     // 火鸡(感恩节野怪)

    public const int MapOverViewNormal = 0;
    public const int MapOverViewNear = 1;

    public const int ResPointTroopID = 99999;//玩家点击资源点时送物的部队ID

    public static Transform mainCamera;


    static public int IslandTypeCount = 9;
    static public int ReefTypeCount = 4;

    static public float IslandsPer = 5.0f;
    static public float ReffsPer = 25.0f;

    // 格子的大小
    static public int GridWidth = 10;
    // 格子的大小
    static public int GridHeight = 20;

    /// <summary>
    /// Static initializers run in textual order, so the limit fields below read these origins;
    /// moving these lines after the limits would leave xLimitMin at 0 and xLimitMax at 150.
    /// </summary>
    static public int OriginX = 181;
    static public int OriginY = 362;
    /// <summary>
    /// Half the map size in coordinate units, and also the coordinate that world position (0, 0)
    /// maps to; SetMapSize overwrites both.
    /// </summary>
    static private int coordWidth = 1146;
    static private int coordHeight = 1146;

    public static int xLimitMin = OriginX;
    public static int xLimitMax = OriginX + 150;
    public static int yLimitMin = OriginY;
    public static int yLimitMax = OriginY + 300;
    public static int borderLimit = 0;
    public static bool isBorderSetDone = false;

    /// <summary>
    /// Per-boat offsets, one entry for each of the BattleTroopBoatsCount boats.
    /// </summary>
    public static float[] BattleTroopBoatsFrontOff = {-0.08f, 0.08f, 0.08f,-0.08f };
    public static float[] BattleTroopBoatsSideOff = {-0.12f, 0.12f, -0.12f, 0.12f };


    /// <summary>
    /// Integer division, so a width of 1147 gives 573.
    /// </summary>
    static public void SetMapSize(int mapWidth, int mapHeight) {
        coordWidth = mapWidth / 2;
        coordHeight = mapHeight / 2;
    }

    /// <summary>
    /// Both arguments are packed map keys. The first call only records the limits; every later call
    /// also regenerates the terrain border.
    /// </summary>
    static public void SetMapLimit(int minLimit, int maxLimit, int _borderLimit) {
        int xMin;
        int yMin;
        DecMapKey(minLimit, out xMin, out yMin);
        int xMax;
        int yMax;
        DecMapKey(maxLimit, out xMax, out yMax);
        xLimitMin = xMin;
        xLimitMax = xMax;
        yLimitMin = yMin;
        yLimitMax = yMax;
        borderLimit = _borderLimit;

        if (isBorderSetDone)
        {
            TerrainManager.getInstance().GenerateBorder();
        }
        isBorderSetDone = true;

    }

    static public Vector2 PosToCoordinate(Vector2 position) {
        return PosToCoordinate(position.x, position.y);
    }

    // Transfer unity 3d position to mapkey position.
    static public Vector2 PosToCoordinate(float x, float y) {
        
        // Each axis rounds to the nearest integer, with exact halves going toward zero: 1.5 gives
        // 1, 1.6 gives 2, -1.5 gives -1.
        int diffX;
        int diffY;
        int coordX = coordWidth;
        int coordY = coordHeight;

        if ( Mathf.Abs(x) <= 0.5f) {
            diffX = 0;
        } else if (x > 0) {
            diffX = Mathf.CeilToInt(x - 0.5f);
        } else {
            diffX = Mathf.FloorToInt(x + 0.5f);
        }
        if ( Mathf.Abs(y) <= 0.5f ) {
            diffY = 0;
        } else if (y > 0) {
            diffY = Mathf.CeilToInt(y - 0.5f);
        } else {
            diffY = Mathf.FloorToInt(y + 0.5f);
        }
        
        // The result is coordX = W - dx - dy and coordY = H - dx + dy. With both half-sizes 1146
        // and position (2, 1), this gives (1143, 1145). Every result has x + y of the same parity
        // as coordWidth + coordHeight.
        coordX -= diffX;
        coordY -= diffX;
        coordX -= diffY;
        coordY += diffY;
        
        return new Vector2(coordX, coordY);
    }

    /// <summary>
    /// Inverse of PosToCoordinate: (1143, 1145) gives back (2, 1) when both half-sizes are 1146.
    /// Integer division truncates, so an odd sum loses the half step that the float overload keeps.
    /// </summary>
    static public Vector2 CoordinateToPos(int x, int y) {
        int rx = (coordWidth - x + (coordHeight - y)) / 2;
        int ry = (coordWidth - x - (coordHeight - y)) / 2;
        return new Vector2(rx, ry);
    }

    static public Vector2 CoordinateToPos(Vector2 coordinate) {
        float rx = (coordWidth - coordinate.x + (coordHeight - coordinate.y)) / 2.0f;
        float ry = (coordWidth - coordinate.x - (coordHeight - coordinate.y)) / 2.0f;
        return new Vector2(rx, ry);
    }

    /// <summary>
    /// Unpacks a map key before converting; posKey / 10000 is already integer division.
    /// </summary>
    static public Vector2 CoordinateToPos(int posKey) {
        int x;
        int y;
        x = (int) Mathf.Floor(posKey / 10000);
        y = posKey % 10000;
        return CoordinateToPos(x, y);
    }

    /// <summary>
    /// Packs (123, 456) as 1230456; y must stay within 0 to 9999 for DecMapKey to recover it.
    /// </summary>
    static public void GenMapKey(int x, int y, out int pos) {
        pos = x * 10000 + y;
    }

    static public int GetMapKey(int x, int y) {
        return x * 10000 + y;
    }

    /// <summary>
    /// Each float is truncated toward zero before packing.
    /// </summary>
    static public int GetMapKey(float x, float y) {
        return (int)x*10000+(int)y;
    }

    static public void DecMapKey(int pos, out int x, out int y) {
        x = pos / 10000;
        y = pos % 10000;
    }

    static public void DecMapKey(int pos, out float x, out float y) {
        x = pos / 10000;
        y = pos % 10000;
    }

    static public int GetCenterCoordinate()
    {
        return coordWidth * 10000 + coordHeight;
    }

    /// <summary>
    /// Reseeds the global UnityEngine.Random from the clock plus i * j, so later Random calls
    /// continue from this seed. Truncating the float range gives one of 0 to 3.
    /// </summary>
    public static int generateRotate(int i, int j) {
        UnityEngine.Random.seed = (int)DateTime.Now.Ticks + i * j;
        return (int)UnityEngine.Random.Range(0, 3.9f);
    }

    /// <summary>
    /// Rounds with the same halves-toward-zero rule as PosToCoordinate, but returns the rounded
    /// position without converting it.
    /// </summary>
    static public Vector2 CalcTileCenterPoint(float x, float y) {
        int xT;
        if (Mathf.Abs(x) <= 0.5f) {
            xT = 0;
        } else if (x > 0) {
            xT = Mathf.CeilToInt(x - 0.5f);
        } else {
            xT = Mathf.FloorToInt(x + 0.5f);
        }

        int yT;
        if (Mathf.Abs(y) <= 0.5f) {
            yT = 0;
        } else if ( y > 0) {
            yT = Mathf.CeilToInt(y - 0.5f);
        } else {
            yT = Mathf.FloorToInt(y + 0.5f);
        }

        return new Vector2(xT, yT);
    }

    /// <summary>
    /// Snaps a coordinate to its view cell and returns the cell centre, adding 1 to y when x and y
    /// differ in parity. With the default 10 by 20 grid, (37, 45) gives (35, 50), then (35, 51).
    /// </summary>
    static public Vector2 CalcGridViewCenter(Vector2 coord) {
        int xGrid = Mathf.FloorToInt(coord.x / GridWidth) * GridWidth;
        int yGrid = Mathf.FloorToInt(coord.y / GridHeight) * GridHeight;
        int xT = GridWidth / 2;
        int yT = GridHeight / 2;
        xGrid += xT;
        yGrid += yT;
        if ( xGrid % 2 != yGrid % 2) {
            yGrid += 1;
        }
        return new Vector2(xGrid, yGrid);
    }

    /// <summary>
    /// Returns the packed index of the view tile that holds a map key, clamped to the grid. With
    /// half-sizes of 1146 the map spans 2292, so the largest tile index is 228 on x and 113 on y;
    /// integer division runs before CeilToInt.
    /// </summary>
    static public int PosToViewTile(int pos) {
        int x = pos / 10000;
        int y = pos % 10000;

        int xGrid = Mathf.FloorToInt(x / GridWidth);
        int yGrid = Mathf.FloorToInt(y / GridHeight);

        int maxX = coordWidth * 2;
        int maxY = coordHeight * 2;
        int maxTileX = Mathf.CeilToInt(maxX / GridWidth)-1;
        int maxTileY = Mathf.CeilToInt(maxY / GridHeight)-1;

        if (xGrid > maxTileX)
            xGrid = maxTileX;
        if (yGrid > maxTileY)
            yGrid = maxTileY;

        if (xGrid < 0)
            xGrid = 0;
        if (yGrid < 0)
            yGrid = 0;

        return xGrid * 10000 + yGrid;
    }

    /// <summary>
    /// Casts a ray through the centre of the main camera's viewport and returns where it meets the
    /// plane y = 0. dis is the ray length that brings its y to zero.
    /// </summary>
    public static Vector3 CalcSeaLevelPos() {
        Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        float dis = -ray.origin.y / ray.direction.y;

        float x = ray.origin.x + ray.direction.x * dis;
        float z = ray.origin.z + ray.direction.z * dis;

        return new Vector3(x, 0, z);
    }

}
