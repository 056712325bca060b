/*
 * Recycles map point data objects by type name. A lazily built singleton maps each type name to a
 * creation function and keeps one stack of released objects per type. Spawn pops from that type's
 * stack or creates a new object through the factory; Clone spawns a point and copies fields into
 * it from a source; Despawn pushes an object back onto the stack for its pointType. The Clear
 * overloads despawn every non-null point held in a caller's dictionary and then empty it. A type's
 * stack exists only after Spawn has been called for that type at least once, so Despawn depends on
 * that earlier call.
 */
using System.Collections.Generic;
using UnityEngine;

public class PointPoolMgr
{

    /// <summary>
    /// Signature shared by the static New methods registered in Init; each returns a fresh point of
    /// one concrete type.
    /// </summary>
    private delegate CPointBase PointCreateFunc();
    
    /// <summary>
    /// Counts points made through the factory across the whole process. It rises on each successful
    /// creation and never falls here, so reuse from a pool does not change it.
    /// </summary>
    public static int totalCount = 0;

    /// <summary>
    /// Type name to creation function; filled once in Init and only read afterwards.
    /// </summary>
    private Dictionary<string, PointCreateFunc> pointFactory;
    /// <summary>
    /// Type name to stack of released points. An entry is added the first time Spawn is asked for
    /// that type, even if creation then fails.
    /// </summary>
    private Dictionary<string, Stack<CPointBase>> pool;

    private static PointPoolMgr _instance;
    public static PointPoolMgr Instance
    {
        get
        {
            // Init runs right after construction and before the instance is returned, so both
            // dictionaries are ready on first access.
            if (_instance == null)
            {
                _instance = new PointPoolMgr();
                _instance.Init();
            }
            return _instance;
        }
    }
    private void Init()
    {
        pointFactory = new Dictionary<string, PointCreateFunc>();
        // Dictionary.Add throws on a repeated key, so each type name may be registered only once.
        pointFactory.Add("AllianceBoss", CPointAllianceBoss.New);
        pointFactory.Add("AllianceBossBattle", CPointAllianceBossBattle.New);
        pointFactory.Add("BTower", CPointBTower.New);
        pointFactory.Add("City", CPointCity.New);
        pointFactory.Add("EmptyCity", CPointEmptyCity.New);
        pointFactory.Add("Fort", CPointFort.New);
        pointFactory.Add("IslandRes", CPointIslandRes.New);
        pointFactory.Add("Monster", CPointMonster.New);
        pointFactory.Add("MTower", CPointMTower.New);
        pointFactory.Add("NPC", CPointNPC.New);
        pointFactory.Add("Res", CPointRes.New);
        pointFactory.Add("Treasure", CPointTreasure.New);
        pointFactory.Add("TreasureMap", CPointTreasureMap.New);
        pointFactory.Add("PetTrade", CPointPetTrade.New);
        pointFactory.Add("GveBoss", CPointGveBoss.New);
        pointFactory.Add("AllianceFortress", CPointAllianceFortress.New);
        pointFactory.Add("AllianceFlag", CPointAllianceFlag.New);
        pointFactory.Add("AllianceDepot", CPointAllianceDepot.New);
        pointFactory.Add("AllianceRes", CPointAllianceRes.New);
        pointFactory.Add("NPCAttackCityTower", CPointNPCAttackCityTower.New);
        pointFactory.Add("AllianceTurret", CPointAllianceTurret.New);
        pointFactory.Add("Swirl", CPointSwirl.New);
        pointFactory.Add("SwirlMonster", CPointSwirlMonster.New);
        pointFactory.Add("RelicCenter", CPointRelicCenter.New);
        pointFactory.Add("RelicNPC", CPointRelicNPC.New);
        pointFactory.Add("NPCDepotM", CPointNPCDepotM.New);
        pointFactory.Add("NPCDepotB", CPointNPCDepotB.New);
        pointFactory.Add("AllianceCSWar", CPointAllianceCSWar.New);
        pointFactory.Add("AllianceCSAirDrop", CPointAllianceCSAirDrop.New);
        pointFactory.Add("ResourceMonster", CPointResourceMonster.New);
        pointFactory.Add("Invader", CPointInvader.New);
        pointFactory.Add("WorldBoss", CPointWorldBoss.New);
        pointFactory.Add("BossDare", CPointBossDare.New);
        pointFactory.Add("AllianceDock", CPointAllianceDock.New);
        pointFactory.Add("AllianceEliteBoss", CPointAllianceEliteBoss.New);
        pointFactory.Add("PumpkinMonster", CPointPumpkinMonster.New);
        pointFactory.Add("PumpkinClown", CPointPumpkinClown.New);
        pointFactory.Add("ThanksGivingMonster", CPointThanksGivingMonster.New);
        pointFactory.Add("Unknow", CPointUnknow.New);

        pool = new Dictionary<string, Stack<CPointBase>>();
    }


    /// <summary>
    /// Returns null and logs an error for an unregistered type name; totalCount is raised only when
    /// a function was found.
    /// </summary>
    private CPointBase CreatePoint(string pointType)
    {
        CPointBase point = null;
        PointCreateFunc func;
        if (pointFactory.TryGetValue(pointType, out func))
        {
            point = func();
            totalCount += 1;
        }
        else
        {
            Debug.LogError("Could not find create function for pointType: " + pointType);
        }
        return point;
    }

    /// <summary>
    /// Returns null for a null source or when Spawn yields nothing. Otherwise the result is a
    /// pooled or new point of the same pointType with Copy applied from the source.
    /// </summary>
    public CPointBase Clone(CPointBase point)
    {
        if (point == null)
            return null;
        CPointBase newPoint = Spawn(point.pointType);
        if (newPoint != null)
        {
            newPoint.Copy(point);
        }
        return newPoint;
    }

    /// <summary>
    /// Pops the most recently despawned point of this type when one is waiting. Nothing here resets
    /// its fields, so the returned object may carry old values until the caller overwrites them.
    /// </summary>
    public CPointBase Spawn(string pointType)
    {
        Stack<CPointBase> poolStack = null;
        CPointBase point = null;
        if (pool.TryGetValue(pointType, out poolStack))
        {
            if (poolStack.Count > 0)
            {
                point = poolStack.Pop();
            }
            else
            {
                point = CreatePoint(pointType);
            }
        }
        else
        {
            // On the first request for a type, the empty stack is registered before creation so a
            // later Despawn of this type finds it. For an unknown name the stack is still added
            // and null is returned.
            poolStack = new Stack<CPointBase>();
            pool.Add(pointType, poolStack);
            point = CreatePoint(pointType);
        }
        return point;
    }

    public void Despawn(CPointBase point)
    {
        if (point == null)
            return;
        Stack<CPointBase> poolStack = null;
        if (pool.TryGetValue(point.pointType, out poolStack))
        {
            // Contains walks the whole stack, so a point released twice is pushed only once and
            // cannot be handed out to two callers.
            if (poolStack.Contains(point) == false)
            {
                poolStack.Push(point);
            }
        }
        else
        {
            // Reached when no Spawn for this pointType has run yet; the point is then not kept.
            Debug.LogError("Could not find pool stack for point type: " + point.pointType);
        }
    }

    // Clear all points in infoDict, and despawn them.
    public void Clear(Dictionary<int, Dictionary<int, CPointBase>> infoDict)
    {
        // A null or empty outer dictionary returns at once. The inner dictionaries are not cleared
        // themselves; they are only removed from infoDict at the end.
        if (infoDict == null || infoDict.Count == 0)
            return;
        foreach (var childDict in infoDict.Values)
        {
            foreach (CPointBase point in childDict.Values)
            {
                if (point != null)
                {
                    Despawn(point);
                }
            }
        }
        infoDict.Clear();
    }

    /// <summary>
    /// Null entries are skipped, every other value goes back to its type's pool, and the dictionary
    /// is then emptied.
    /// </summary>
    public void Clear(Dictionary<int, CPointBase> infoDict)
    {
        if (infoDict == null || infoDict.Count == 0)
            return;
        foreach (CPointBase point in infoDict.Values)
        {
            if (point != null)
            {
                Despawn(point);
            }
        }
        infoDict.Clear();
    }
}
