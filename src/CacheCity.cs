/*
 * Builds a cached city record by parsing one delimited string: tile key, position and player ID,
 * followed by any number of building entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CacheCity
{
    public long playerID; //玩家ID
    public int tileKey; //主城地块
    public int pos; //主堡初始化位置
    public ECityDetailLevel detailLevel;

    /// <summary>
    /// 初始化缓存城数据
    /// </summary>
    /// <param name="args"></param>
    /// <param name="seperator"></param>
    /// <returns></returns>
    public static CacheCity CreateCacheCity(string args, char seperator = '\x0001', ECityDetailLevel detailLevel = ECityDetailLevel.None)
    {
        // Field layout is tileKey, pos, playerID, then repeating id, tx, ty. For example the
        // fields 5, 12, 9001, 3, 4, 7 give tile 5, position 12, player 9001 and one building with
        // id 3 at (4, 7).
        string[] strs = args.Split(seperator);

        int index = 0;
        int tileKey = int.Parse(strs[index++]);
        int pos = int.Parse(strs[index++]);
        Int64 playerID = Int64.Parse(strs[index++]);
        var buildingList = new List<SMapBuildingInfo>();

        // Each pass reads three fields. If the number of fields after the third is not a multiple
        // of three, the index runs past the array and the call throws. An empty or non-numeric
        // field makes int.Parse throw.
        while (index < strs.Length)
        {
            int id = int.Parse(strs[index++]);
            int tx = int.Parse(strs[index++]);
            int ty = int.Parse(strs[index++]);
            var buildData = new SMapBuildingInfo()
            {
                id = id,
                tx = tx,
                ty = ty
            };
            buildingList.Add(buildData);
        }
        CacheCity city = new CacheCity();
        city.detailLevel = detailLevel;
        city.tileKey = tileKey;
        city.pos = pos;
        city.playerID = playerID;
        city.cityBuilding = buildingList;
        
        return city;
    }

    public List<SMapBuildingInfo> cityBuilding;
}
