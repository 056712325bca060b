/*
 * Holds fixed static data for scripted tutorial battles: damage packages, troop and reinforcement
 * records, city and island placements, map coordinates, troop IDs and timing tables. The four
 * structs are plain value records whose constructors copy each argument into a field. The static
 * arrays and non-const fields are mutable, shared state, and a change made through one reader is
 * seen by all the others.
 */
using UnityEngine;

public class TutorialConfig {

    /// <summary>
    /// 战术教程数据结构体
    /// m_posIndex：伤害位置
    /// m_damageCount：伤害数量
    /// </summary>
    public struct DamagePackage
    {
        public int posIndex;
        public int damageCount;

        /// <summary>
        /// The fields are public and assignable, so the struct can also be built with its default
        /// constructor, which leaves both fields at 0.
        /// </summary>
        public DamagePackage(int index,int damage) {
            posIndex = index;
            damageCount = damage;
        }
    }

    /// <summary>
    /// 战役教程数据结构体
    /// m_troopid:军团id   m_soldiertype：部队类型   m_pos：部队位置(0-6)   m_atttacker：影响部队方向（0：上方、1：下方）
    /// m_ismonster：是否野怪（0：不是 1：是）  是否是新部队（是填1）  是否发包  军团的名字  军团的头像
    /// m_playerhead：玩家头像  m_playerid：玩家id  m_unionid：联盟id  m_troopnum：士兵数量数组  
    /// m_maxLevel：英雄的等级数组 m_mainShipID：母舰ID数组 m_bStation：是否驻扎数组（0：否，1：是）
    /// </summary>
    public struct TutorialTroopData
    {
        public long m_troopid;
        public int[] m_soldiertype;
        public int m_pos;
        public int m_isattacker;
        public int m_ismonster;
        public bool m_isnewtroop;
        public bool m_isstart;
        public string m_troopname;
        public int m_unionicon;
        public string m_playerhead;
        public long m_playerid;
        public long m_unionid;
        public int[] m_troopnum;
        public int m_primaryIndex;
        public int[] m_maxLevel;
        public int[] m_mainShipID;
        public int[] m_bStation;

        /// <summary>
        /// Array arguments are stored by reference, so later changes to the caller's arrays show
        /// through in this record.
        /// </summary>
        public TutorialTroopData(long troopid, int[] soldiertype, int pos, int isattacker, int ismonster,
            bool isnewtroop, bool isstart, string troopname, int unionicon, string playerhead,
            long playerid, long unionid, int[] troopnum, int primaryIndex, int[] maxLevel, int[] mainShipID, int[] bStation)
        {
            m_troopid = troopid;
            m_soldiertype = soldiertype;
            m_pos = pos;
            m_isattacker = isattacker;
            m_ismonster = ismonster;
            m_isnewtroop = isnewtroop;
            m_isstart = isstart;
            m_troopname = troopname;
            m_unionicon = unionicon;
            m_playerhead = playerhead;
            m_playerid = playerid;
            m_unionid = unionid;
            m_troopnum = troopnum;
            m_primaryIndex = primaryIndex;
            m_maxLevel = maxLevel;
            m_mainShipID = mainShipID;
            m_bStation = bStation;
        }
    }
    /// <summary>
    /// 这一版本，采用固定时间增援的方式
    /// </summary>
    public struct ReinforceData
    {
        public long m_troopid;
        public string m_troopname;
        public int m_soldiertype;
        public int m_pos;
        public int m_isattacker;
        public int m_ismonster;

        public int m_followcamera;

        public int m_istroopmine;

        /// <summary>
        /// followcamera defaults to -1 and istroopmine to 0, so entries that leave them out get
        /// those values.
        /// </summary>
        public ReinforceData(long troopid, string troopname, int soldiertype, int pos, int isattacker, int ismonster,
            int followcamera = -1,int istroopmine = 0)
        {
            m_troopid = troopid;
            m_troopname = troopname;
            m_soldiertype = soldiertype;
            m_pos = pos;
            m_isattacker = isattacker;
            m_ismonster = ismonster;

            m_followcamera = followcamera;

            m_istroopmine = istroopmine;
        }
    }

    public struct TutorialCityInfo
    {
        public string t_name;
        public Vector2 t_pos;
        public int t_level;
        public bool t_isBattleCity;

        public TutorialCityInfo(string name, Vector2 pos, int level,bool isBattleCity)
        {
            t_name = name;
            t_pos = pos;
            t_level = level;
            t_isBattleCity = isBattleCity;
        }
    }



	public const int boatsHP = 200;
    /// <summary>
    /// These are const, so their values are copied into the code that reads them at compile time,
    /// and any change needs that code rebuilt.
    /// </summary>
    public const int attackerID = 1;
	public const int defenderID = 2;
    public const int reinforceID = 3;
    public const string attackerName = "Ally";
	public const string defenderName = "Enemy";

    /// <summary>
    /// These static fields start at 0 and keep whatever value is later assigned to them.
    /// </summary>
    public static int fakeMTowerCoord;
    public static int fakeMTowerCoordX;
    public static int fakeMTowerCoordY;
    public static int selfAttackMainShip;
    public static int selfAttackMainShipSkill;
    public static int fakeTower2Coord;
    public static int fakeTower3Coord;

    /// <summary>
    /// Null until assigned.
    /// </summary>
    public static string[] m_atkNames;
    /// <summary>
    /// Of the nine entries, only the first passes istroopmine 1. Entries named Enemy have
    /// isattacker 0 and ismonster 1, and the rest have isattacker 1 and ismonster 0. followcamera
    /// is 0 for 1000 and 1007, 1 for 1002 and -1 for the others. The ally group is listed as 1007,
    /// 1005, 1006, 1008, so IDs do not follow array order.
    /// </summary>
    public static ReinforceData[] reinforces = new ReinforceData[]{
        // 我方部队
       new ReinforceData(1000L, "me", 4001001, 5,1,0,0,1),

        // 敌方增援
        new ReinforceData(1001L, "Enemy", 4003001, 4,0,1,-1),
        new ReinforceData(1002L, "Enemy", 4002001, 5,0,1,1),
        new ReinforceData(1003L, "Enemy", 4001002, 6,0,1,-1),
        new ReinforceData(1004L, "Enemy", 4004001, 7,0,1,-1),

        // 友军增援
        new ReinforceData(1007L, "Ally", 4003002, 7,1,0,0),
        new ReinforceData(1005L, "Ally", 4004001, 4,1,0,-1),
        new ReinforceData(1006L, "Ally", 4002002, 6,1,0,-1),
        new ReinforceData(1008L, "Ally", 4001002, 9,1,0,-1),
    };

    /// <summary>
    /// Nine ascending values, the same count as reinforces.
    /// </summary>
    public static float[] reinforceEnterTime = new float[] {3f,6f,6.5f,7f,7.5f,16f,17f,18f,19f };
    public static int[] attackTroopTypes = new int[] {4001001,4002001,4003001,4004001};
	public static int[] defendTroopTypes = new int[] {4001001,4002001,4003001,4004001};
	
    /// <summary>
    /// Seven packages, the same count as AttackerDamages2. Each gives a position index and a damage
    /// amount, and one attacker entry, at position 2, carries 0 damage.
    /// </summary>
    public static DamagePackage[] DefenderDamages2 = new DamagePackage[] {
        new DamagePackage(1, 75),
        new DamagePackage(3, 75),
        new DamagePackage(1,175),
        new DamagePackage(1,50),
        new DamagePackage(3,170),
        new DamagePackage(6,225),
        new DamagePackage(0,20)
    };
    public static DamagePackage[] AttackerDamages2 = new DamagePackage[] {
        new DamagePackage(3,50),
        new DamagePackage(2,50),
        new DamagePackage(3,50),
        new DamagePackage(0,50),
        new DamagePackage(2,0),
        new DamagePackage(6,125),
		new DamagePackage(5,75),
    };

    public static DamagePackage[] DefenderDamages = new DamagePackage[] {
        new DamagePackage(0, 250)
    };
    public static DamagePackage[] AttackerDamages = new DamagePackage[] {
        new DamagePackage(2,50),
    };
    /// <summary>
    /// Each skill table covers consecutive positions from 0: SkillDamages covers 0 to 7 at 225,
    /// EnemySkillDamages 0 to 4 at 150, EnemySkillDamagesUseless 0 to 8 at 1, and MySkillDamages 0
    /// to 8 at 300.
    /// </summary>
    public static DamagePackage[] SkillDamages = new DamagePackage[] {
        new DamagePackage(0,225),
        new DamagePackage(1,225),
        new DamagePackage(2,225),
        new DamagePackage(3,225),
        new DamagePackage(4,225),
        new DamagePackage(5,225),
        new DamagePackage(6,225),
        new DamagePackage(7,225),
    };
    public static DamagePackage[] EnemySkillDamages = new DamagePackage[] {
        new DamagePackage(0,150),
        new DamagePackage(1,150),
        new DamagePackage(2,150),
        new DamagePackage(3,150),
        new DamagePackage(4,150),
    };
    public static DamagePackage[] EnemySkillDamagesUseless = new DamagePackage[] {
        new DamagePackage(0,1),
        new DamagePackage(1,1),
        new DamagePackage(2,1),
        new DamagePackage(3,1),
        new DamagePackage(4,1),
        new DamagePackage(5,1),
        new DamagePackage(6,1),
        new DamagePackage(7,1),
        new DamagePackage(8,1),
    };
    public static DamagePackage[] MySkillDamages = new DamagePackage[] {
        new DamagePackage(0,300),
        new DamagePackage(1,300),
        new DamagePackage(2,300),
        new DamagePackage(3,300),
        new DamagePackage(4,300),
        new DamagePackage(5,300),
        new DamagePackage(6,300),
        new DamagePackage(7,300),
        new DamagePackage(8,300),
    };
    public static int[] BattlePauseRound = new int[] { 1, 2, 3, 6 };
    public static float[] BattlePauseTime = new float[] { 18.5f };
	public static float battleIntervalTime = 5f;

    /// <summary>
    /// Three cities; only the first has isBattleCity false, and each is placed by a Vector2
    /// position and given a level.
    /// </summary>
    public static TutorialCityInfo[] citys = new TutorialCityInfo[]{
        new TutorialCityInfo("MyBase", new Vector2(262, 520), 1,false),
        new TutorialCityInfo("Enemy", new Vector2(266, 520), 2,true),
        new TutorialCityInfo("Elite", new Vector2(257, 515), 2,true)
    };

    public static float myAllyOffX = -0.481F;
    public static float myAllyOffY = 0.169F;
    public static float enemyAllyOffX = -1.34F;
    public static float enemyAllyOffY = -1.31F;

    //战役地图岛屿部队需要的岛屿数据
    public static int islandID1 = 111;
    public static int islandID2 = 222;

    public static int battleCoordX = 547;
    public static int battleCoordY = 547;
    public static int myCityCoordX = 543;
    public static int myCityCoordY = 543;

    /// <summary>
    /// Static fields are initialized in textual order, so islandID1 and islandID2 must stay
    /// declared above this array; if moved below it, they would still read 0 here. The first island
    /// repeats the literals 543, 543 instead of reading myCityCoordX and myCityCoordY, so changing
    /// those fields does not move it.
    /// </summary>
    public static IslandInfo[] fakeIslands = new IslandInfo[]{
        new IslandInfo(islandID1, (int)ITEM_SUBTYPE.ITEMSUB_NONE, 543, 543, 1.0f),
        new IslandInfo(islandID2, (int)ITEM_SUBTYPE.ITEMSUB_NONE, 557, 553, 1.0f)
    };

    public static int fakeMyCityCoord = 5430543;
    public static int fakeBattleCoord = 5470547;
    public static int fakeAllyCityCoord = 5500552;

    public static long selfAttackTroopID = 111;
    public static long selfBackTroopID = 222;

    //每次攻击对应的troopid，依次对应每次攻击的troopid
    public static long[] allyAttackTroopIDs = new long[] { 100000, 100010, 100020, 100030, 100040, 100050, 100060, 10070, 10080, 10090, 10100, 10110, 10120,10130,10140 };
    public static long[] ally2AttackTroopIDs = new long[] { 10150, 10160, 10170, 10180, 10190 };
    public static long[] ally3AttackTroopIDs = new long[] { 100090, 100100, 100110, 100120, 100130};
    public static long[] enemyAttackTroopIDs = new long[] { 100140, 100150, 100160, 100170, 100180, 100190, 100200, 100210 };

    /// <summary>
    /// allyAttackTroopIDs, allyBoatType and allyBoatLevel hold 15 values each, while allyHeroIds
    /// holds 18.
    /// </summary>
    public static int[] allyHeroIds = new int[] { 1,3,5,6,1,3,1,3,5,6,1,3,1,3,5,6,1,3 };
    public static int[] allyBoatType = new int[] { 3, 0, 1, 2, 1, 3, 2, 3, 0, 1, 2, 1, 3, 2,2 };
    public static int[] allyBoatLevel = new int[] { 5, 2, 4, 3, 1, 2, 1, 5, 2, 4, 3, 1, 2, 1, 2 };

    //友军出生部队的偏移量
    public static Vector2[] allyOffSet = new Vector2[] { 
        new Vector2(-0.712f,0.938f),
        new Vector2(-0.865f,0.785f),
        new Vector2(-1.012f,0.633f),
        new Vector2(-1.17f,0.48f)
    };
    public static Vector2 selfOffSet = new Vector2(-0.261f, 1.066f);

    public static int allyTroopTime = 4500;
    /// <summary>
    /// A static flag shared by every reader; it keeps its value until it is assigned again.
    /// </summary>
    public static bool m_isInDefenceWall = false;
}
