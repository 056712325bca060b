/*
 * Shared battle constants and helpers for launch point names, boat counts, battle position tests,
 * and loading halo and player info objects. k_bombpred is computed once as sqrt(abs(1 / -1.6)) *
 * 1.0, about 0.79. In TroopDict, ids in each block of seven share one value from 0 to 3, and the
 * last four share 12. Nested classes hold integer state codes.
 */
using UnityEngine;
using System.Collections.Generic;

public static class BattleConfig
{

	public const bool k_UseOld3DCombat = false;

    //战斗船只高度
    public const float uvCombatShipHeight = 0.1f;

    //我方建筑开火速度
    public const float k_myCityFireTime = 10.0f;

    //轰炸机飞机高度
    public const float k_bomberHeight = 0.5f;
    //轰炸机飞行距离
    public const float k_bomberDisMultiple = 2.3f;

    //炸弹自由落体的加速度  3000*9.8
    public const float k_bombv_acc = -1.6f;
    //炸弹水平移动速度
    public const float k_bombhorispeed = 1.0f;
    //计算炸弹投掷范围的最大半径
    public const float k_throwBombRadius = 0.1f;
    //炸弹伤害范围
    public const float k_bombDamageRadius = 0.1f;

    //轰炸机飞行时间
    public const float k_bomberFlyTime = 2.0f;   

    //炸弹预测时间 时间换算高度 水平时间根据长度计算
    public static float k_bombpred = Mathf.Sqrt(Mathf.Abs(1.0f / k_bombv_acc)) * k_bombhorispeed;

    //关闭特效计算
    public const float HaloOff = 0.2f;  

    //显式特效比例
    public const float HaloScale = 1.6f;

    public const float FarIconThreshold = 220f;



	//兵种对应的编号 同时维护了船数量是否是合法的
	public static Dictionary<int, int> TroopDict = new Dictionary<int, int>
	{
		{ 4001001, 0 }, { 4001002, 0 }, {4001003, 0 },{ 4001004, 0 },{ 4001005, 0 }, {4001006, 0 },{ 4001007, 0 },
		{ 4002001, 1 }, { 4002002, 1 }, {4002003, 1 },{ 4002004, 1 },{ 4002005, 1 }, {4002006, 1 },{ 4002007, 1 },
		{ 4003001, 2 }, { 4003002, 2 }, {4003003, 2 },{ 4003004, 2 },{ 4003005, 2 }, {4003006, 2 },{ 4003007, 2 },
		{ 4004001, 3 }, { 4004002, 3 }, {4004003, 3 },{ 4004004, 3 },{ 4004005, 3 }, {4004006, 3 },{ 4004007, 3 },
		{ 4901001, 12 }, { 4901002, 12 }, {4901003, 12 },{ 4901004, 12 }
	};

    public static string GetShootPoint(string boatname)
    {
        // Checks run in this order and the first substring match wins, so a name containing both
        // "destroyer" and "gunboat" gets "Missiles Launch"; a name matching none returns null.
        if(boatname.Contains("destroyer"))
        {
            return "Missiles Launch";
        }
        else if(boatname.Contains("gunboat"))
        {
            return "Cannon Launch";
        }
        else if(boatname.Contains("submarine"))
        {
            return "Torpedo Launch";
        }
        else if(boatname.Contains("hovercraft"))
        {
            return "Rifle Launch";
        }
        return null;
    }


    public static int GetBoatCost(UVAnimBoatType boatType)
	{
		// Every boat type costs 1, so GetBoatNum returns the cost unchanged.
		return 1;
	}

	//cost换算成数量，兼容老模式
	public static int GetBoatNum(int type, int cost)
	{
		// Integer division: a cost of 7 at unit cost 1 gives 7 boats.
		return cost / GetBoatCost((UVAnimBoatType)type);
	}

	//pos在主体战斗一方
	public static bool isPosPrimary(int pos)
	{
		// True for 0 to 3 and 12 to 15; e.g. 13 is primary and 5 is not.
		return (pos >= 0 && pos < 4) || (pos >= 12 && pos < 16);
	}

	//pos是P2位置
	public static bool isPosP2(int pos)
	{
		// Any position from 12 upward counts as P2, including positions outside the primary range.
		return pos >= 12;
	}

	//返回攻击目标对应的后排位置
	public static int getBackPosByTargetIndex(int targetindex)
	{
		// Even indexes map to back position 0 and odd ones to 1, e.g. 7 gives 1; a negative odd
		// index leaves remainder -1 and also gives 1.
		if(targetindex % 2 == 0)
		{
			return 0;
		}
		else
		{
			return 1;
		}
	}

	public static UnityEngine.GameObject getMarchHalo(bool isAttacker)
    {
		string prefabName = string.Empty;
		if(isAttacker)
        {
			prefabName = "GroupHaloAtk";
        }
        else
        {
			prefabName = "GroupHaloDef";
		}
		
        // Each call instantiates a new copy, which the caller owns.
        return UnityEngine.GameObject.Instantiate(TerrainManager.getInstance().GetMapBattlePrefabByName(prefabName)) as UnityEngine.GameObject;       
    }

    public static UnityEngine.GameObject GetPlayInfoObj()
    {
        // Loads the PlayerInfo prefab from the WorldMapRes bundle and renames the clone, dropping
        // Unity's "(Clone)" suffix.
        var obj = GameObject.Instantiate(BundleManager.Instance.GetObject("WorldMapRes", "PlayerInfo", true)) as GameObject;
        obj.name = "PlayerInfo";
        return obj;
    }

	//portal medic用了
	//effectCom用了
	//portal windowgroup用了
	public class PlaneState
	{
		public const int k_FaceToTarget = 1;
		public const int k_FlyToTarget = 2;
		public const int k_FaceToParent = 3;
		public const int k_FlyBackToParent = 4;
		public const int k_FlyAroundParent = 5;
	}

	//generate用了 portal用了 
	public class BoatType
	{
		//包含城墙
		public const int k_Attack = 1;
		public const int k_Attack_Backup = 2;
		public const int k_Defend = 3;
		public const int k_Defend_Backup = 4;
	}
	//skillFog.cs用了
	public class SkillFogState
	{
		public const int k_None = 0;
		public const int k_In = 1;
		public const int k_Keep = 2;
		public const int k_Out = 3;
	}

	//CombatSkillBug用了
	public class GasBombState
	{
		public const int k_BombStop = 0;
		public const int k_BombUp = 1;
		public const int k_BombReleaseGas = 2;
		public const int k_BombGasAround = 3;
		public const int k_BombLight = 4;
		public const int k_BombShake = 5;
	}

	//effectCom用了
	public class PveDisplayState
	{
		public const int k_Show = 0; // max
		public const int k_ShowToHide = 1;
		public const int k_Hide = 2; // min
		public const int k_HideToShow = 3; 
	}
	//PVE攻击方 挥舞砸中
	public class BattleTime
	{
		public const float RoundTime = 5f; //毫秒
		public const float RoundAttackTime = 3.5f;	//毫秒
	}
	public class BaseAnimState
	{
		public const int Normal = 0;	//正常
		public const int NormalToBattle = 1;	//进入战斗
		public const int Battle = 2;	//战斗中
		public const int BattleToNormal = 3;	//结束战斗
	}
}
