using System;
using System.Collections.Generic;
using XLuaStruct;
using Random = UnityEngine.Random;

// Repeats the record structs of namespace LuaBattleDispatcherUtils (BattleDispatcher.cs, the fuller copy
// the wraps build on) and clashes with that namespace: not built.
#if REPEATED_TYPES
public class LuaBattleDispatcherUtils
{
    #region 战场玩家船数据
    /// <summary>
    /// Ship record passed from Lua for battle display. Only the keys named in its converter are
    /// read into it, and missing keys keep their defaults.
    /// </summary>
    public struct LuaMainShipDisplayData
    {
        public long troopID;
        public int msID;
        public bool isMaxStar;
        public int pos;
        public long hp;
        public long maxhp;
        public bool isattacker;
        public bool ismonster;
        public bool isStart;
        public int[] buffs;
        public long[] buffsInfo;
        public string playerName;
        public int icon;
        public int srcPos;
        public int owner;
        public int srcPosType;
        public int dstPosType;
        public bool isShowInBattleAnim;
        public bool isMiss;
        public long atkShowHp;
        public MainShipEquData equData;
        public MainShipEquData equDataTemp;
    }
    #endregion

    #region 战场主船血量变化
    /// <summary>
    /// Hit point update for a troop in one battle. maxHp and curHp are read as longs.
    /// </summary>
    public struct LuaTroopHpData
    {
        /// <summary>
        /// 战斗编号
        /// </summary>
        public long battleID;
        /// <summary>
        /// 是否进攻方
        /// </summary>
        public bool isAttack;
        /// <summary>
        /// 造成伤害的舰船编号
        /// </summary>
        public long troopID;
        /// <summary>
        /// 血量上限
        /// </summary>
        public long maxHp;
        /// <summary>
        /// 血量
        /// </summary>
        public long curHp;
    }
    #endregion

    #region 战场怪船数据
    /// <summary>
    /// Record for an enemy troop shown in battle. It is filled from the Lua table by the matching
    /// converter.
    /// </summary>
    public struct LuaDefTroppInfo
    {
        /// <summary>
        /// 战斗序号
        /// </summary>
        public long battleID;
        /// <summary>
        /// 名称
        /// </summary>
        public string name;
        /// <summary>
        /// 图标
        /// </summary>
        public int icon;
        /// <summary>
        /// 主船所属位置
        /// </summary>
        public int owner;
        /// <summary>
        /// 是否文物入侵怪物船
        /// </summary>
        public bool isRelicsMonster;
    }
    #endregion

    #region 文物附加BUFF
    /// <summary>
    /// Two parallel int arrays sent from Lua. The converter does not check that their lengths
    /// match.
    /// </summary>
    public struct LuaRelicsBuffs
    {
        /// <summary>
        /// 模型Buffs
        /// </summary>
        public int[] buffs;
        /// <summary>
        /// 模型身体坐标
        /// </summary>
        public int[] pos;
    }
    #endregion
}
#endif

#region 任务玩家地图数据
namespace XLuaStruct
{
    /// <summary>
    /// 地图图标数据
    /// </summary>
    public class LuaBattleChapterUtils
    {
        /// <summary>
        /// Chapter item for the battle chapter map. It holds one nested env record.
        /// </summary>
        public struct ChapterItemData
        {
            public int index;
            public int id;
            public int starCnt;
            public int state;
            public int level;
            public string color;
            public string colorShadow;
            public ChapterEnvData env;
        }

        public struct ChapterEnvData
        {
            public string name;
            public float[] position;
            public float[] rotation;
            public float[] scale;
        }

        /// <summary>
        /// Whole chapter map payload. Each array may be null if its key is absent.
        /// </summary>
        public struct ChapterData
        {
            public int mainShipModel;
            public int current;
            public string shipPrefix;
            public ChapterItemData[] items;
            public ChapterEnvData[] reefs;
            public ChapterEnvData[] clouds;
            public ChapterEnvData[] env;
            public ChapterEnvData[] dots;
        }
    }

    /// <summary>
    /// 海图上的东西
    /// </summary>
    public class LuaMSChapterUtils
    {
        /// <summary>
        /// 挑战图标数据
        /// </summary>
        public struct ChapterItemData
        {
            public int index;     //索引
            public int id;     //任务ID
            //data
            public string txt;
            public int type;   //图标类型
            public int state;  //状态  0:已完成  1:追踪  2:显示  3:隐藏
        };

        /// <summary>
        /// 海图滚动的图片内容
        /// </summary>
        public struct ChapterScrollData
        {
            public int id;       //海图ID
            public int unlock;   //解锁id
            public ChapterItemData[] items; //挑战点
        };
    }
}
#endregion

#region 宠物公共数据
namespace XLuaStruct
{
    /// <summary>
    /// Holder for the pet settings record.
    /// </summary>
    public class LuaPetUtils
    {
        public struct PetCommon
        {
            public float rotateAngleSpeed;
            public float rotateMoveSpeed;
            public float moveSpeedMax;
            public float moveSpeedMin;
            public float moveAcc;
            public float collideRadius;
            public string name;
        }
    }
}
#endregion

#region 服务器数据
namespace XLuaStruct
{
    /// <summary>
    /// One server list entry read from a Lua table. Missing keys leave fields at zero, false or
    /// null.
    /// </summary>
    public struct ServerInfo
    {
        /// <summary>
        /// 大海战地图ID
        /// </summary>
        public int mapID;
        /// <summary>
        /// 国家名
        /// </summary>
        public string unionName;
        /// <summary>
        /// 服务器名
        /// </summary>
        public string serverName;
        /// <summary>
        /// 服务器图标
        /// </summary>
        public int iconID;
        /// <summary>
        /// 服务器开服时间
        /// </summary>
        public long createTime;
        /// <summary>
        /// 服务器人数
        /// </summary>
        public int cnt;
        /// <summary>
        /// 是否已创角
        /// </summary>
        public bool hasRole;
        /// <summary>
        /// 是否新服
        /// </summary>
        public bool isNew;
    }
}
#endregion

#region 地图城域数据
// Repeats MapTerritoryEgde/Data/PointData of XLuaStruct/MapStructs.cs (the fuller copy, structs with
// their GCOptimize attributes): not built.
#if REPEATED_TYPES
namespace XLuaStruct
{
    /// <summary>
    /// Edge entry of a territory. It is a class, so references are shared when passed as userdata.
    /// </summary>
    public class MapTerritoryEgde
    {
        public int pos; // 边缘海域的位置信息
        public string[] edgeTypes; // 边缘海域类型
    }


    /// <summary>
    /// 领地的数据
    /// </summary>
    public class MapTerritoryData
    {
        public int centerPos;//领地中心海域
        public long unionID;//归属名字
        public bool isUnionArea;//是否国家共享

        public bool isSelf;//领地是否自己国家的
        /// <summary>
        /// 是否激活领土，处于连续安全保护之中
        /// </summary>
        public bool isActive;

        public string color;//领土颜色

        public bool isBuildDone;
        public int ubType;

        public bool isSelect;//是否被选中

        public MapTerritoryEgde[] edges;

        /// <summary>
        /// 国徽图标
        /// </summary>
        public int unionIcon;
    }

    /// <summary>
    /// Point data for one territory, built in Lua and read here in a single conversion.
    /// </summary>
    public struct MapTerritoryPointData
    {
        public int terrKey;//对应的MapTerritoryData所在list内部的key，方便查找
        public int centerPos;//领地中心海域
        public int[] pointIndex;//点索引集合   lua内部组织好数据，就不需要同lua交互很多回了
        public int[] pointIndex_noAccess;//无权限的点索引集合
        public List<int> pointList;//所有解锁海域的海域位置  lua内部组织好数据，就不需要同lua交互很多回了
        public List<int> pointList_noAccess;//无权限的海域的位置集合
    }
}
#endif
#endregion

#region XLua.ObjectTranslator的方法
namespace XLua
{
    public partial class ObjectTranslator
    {
        /// <summary>
        /// Converts the Lua value at index into a LuaMainShipDisplayData. Userdata is treated as an
        /// already boxed C# value. A table is copied field by field. Any other Lua type goes to the
        /// caster registered for this type. index must be an absolute, positive stack slot: a
        /// negative relative index would point at the pushed field once LoadField runs.
        /// </summary>
        public void Get(IntPtr L, int index, out LuaBattleDispatcherUtils.LuaMainShipDisplayData val)
        {
            if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
            {
                // Unboxing copies the struct, so later edits to val do not reach the object held
                // on the Lua side. A userdata of any other type makes this cast throw.
                val = (LuaBattleDispatcherUtils.LuaMainShipDisplayData)FastGetCSObj(L, index);
            }
            else if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TTABLE)
            {
                // Starts from the default struct. A key absent from the table leaves its field at
                // zero, false or null rather than failing, so Lua code can send partial tables.
                val = new LuaBattleDispatcherUtils.LuaMainShipDisplayData();

                // Each field below is read the same way. LoadField pushes exactly one value at
                // oldTop + 1, even when the key is missing, so every read is followed by one pop
                // whether or not the branch ran. This returns the stack to oldTop after each
                // field. Dropping a pop leaves junk on the Lua stack, and every later field would
                // then be read from the wrong slot.
                int oldTop = LuaDLL.Lua.lua_gettop(L);

                // Key strings must match the Lua table keys exactly, including case. This struct
                // uses "maxhp", while LuaTroopHpData uses "maxHp"; renaming a field here without
                // changing the Lua side silently leaves it at its default.
                if (Utils.LoadField(L, index, "troopID"))
                {
                    Get(L, oldTop + 1, out val.troopID);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "msID"))
                {
                    Get(L, oldTop + 1, out val.msID);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "isMaxStar"))
                {
                    Get(L, oldTop + 1, out val.isMaxStar);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "pos"))
                {
                    Get(L, oldTop + 1, out val.pos);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "hp"))
                {
                    Get(L, oldTop + 1, out val.hp);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "maxhp"))
                {
                    Get(L, oldTop + 1, out val.maxhp);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "isattacker"))
                {
                    Get(L, oldTop + 1, out val.isattacker);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "ismonster"))
                {
                    Get(L, oldTop + 1, out val.ismonster);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "isStart"))
                {
                    Get(L, oldTop + 1, out val.isStart);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                // Array fields go through the matching array overload. A missing key leaves the
                // array null, not empty, so readers must check for null.
                if (Utils.LoadField(L, index, "buffs"))
                {
                    Get(L, oldTop + 1, out val.buffs);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "buffsInfo"))
                {
                    Get(L, oldTop + 1, out val.buffsInfo);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "playerName"))
                {
                    Get(L, oldTop + 1, out val.playerName);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "icon"))
                {
                    Get(L, oldTop + 1, out val.icon);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "srcPos"))
                {
                    Get(L, oldTop + 1, out val.srcPos);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "owner"))
                {
                    Get(L, oldTop + 1, out val.owner);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "srcPosType"))
                {
                    Get(L, oldTop + 1, out val.srcPosType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "dstPosType"))
                {
                    Get(L, oldTop + 1, out val.dstPosType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "isShowInBattleAnim"))
                {
                    Get(L, oldTop + 1, out val.isShowInBattleAnim);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "isMiss"))
                {
                    Get(L, oldTop + 1, out val.isMiss);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "atkShowHp"))
                {
                    Get(L, oldTop + 1, out val.atkShowHp);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                // Nested records are read by the recursive overload at oldTop + 1, which is an
                // absolute slot. The inner call keeps its own stack balanced, so the pop below
                // still removes only this field.
                if (Utils.LoadField(L, index, "equData"))
                {
                    Get(L, oldTop + 1, out val.equData);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                // equData and equDataTemp are filled independently from two keys. Sending only one
                // leaves the other at its default.
                if (Utils.LoadField(L, index, "equDataTemp"))
                {
                    Get(L, oldTop + 1, out val.equDataTemp);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            }
            else
            {
                // Reached for nil and for every non-table, non-userdata value. What comes back is
                // decided entirely by the caster registered for this type.
                val = (LuaBattleDispatcherUtils.LuaMainShipDisplayData)objectCasters.GetCaster(typeof(LuaBattleDispatcherUtils.LuaMainShipDisplayData))(L, index, null);
            }
        }


        /// <summary>
        /// Same three-way conversion for LuaTroopHpData: boxed userdata, table copied by key,
        /// otherwise the registered caster. index must be absolute.
        /// </summary>
        public void Get(IntPtr L, int index, out LuaBattleDispatcherUtils.LuaTroopHpData val)
        {
            if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaBattleDispatcherUtils.LuaTroopHpData)FastGetCSObj(L, index);
            }
            else if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TTABLE)
            {
                val = new LuaBattleDispatcherUtils.LuaTroopHpData();

                // Every field push lands at oldTop + 1 and is popped straight away, so the top is
                // back at oldTop when the method returns.
                int oldTop = LuaDLL.Lua.lua_gettop(L);

                if (Utils.LoadField(L, index, "battleID"))
                {
                    Get(L, oldTop + 1, out val.battleID);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "isAttack"))
                {
                    Get(L, oldTop + 1, out val.isAttack);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "troopID"))
                {
                    Get(L, oldTop + 1, out val.troopID);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "maxHp"))
                {
                    // The key here is "maxHp" with a capital H, unlike "maxhp" in the ship display
                    // record.
                    Get(L, oldTop + 1, out val.maxHp);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "curHp"))
                {
                    Get(L, oldTop + 1, out val.curHp);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            }
            else
            {
                val = (LuaBattleDispatcherUtils.LuaTroopHpData)objectCasters.GetCaster(typeof(LuaBattleDispatcherUtils.LuaTroopHpData))(L, index, null);
            }
        }


        /// <summary>
        /// Converts a LuaDefTroppInfo the same way. A missing isRelicsMonster key reads as false.
        /// </summary>
        public void Get(IntPtr L, int index, out LuaBattleDispatcherUtils.LuaDefTroppInfo val)
        {
            if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaBattleDispatcherUtils.LuaDefTroppInfo)FastGetCSObj(L, index);
            }
            else if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TTABLE)
            {
                val = new LuaBattleDispatcherUtils.LuaDefTroppInfo();

                int oldTop = LuaDLL.Lua.lua_gettop(L);

                if (Utils.LoadField(L, index, "battleID"))
                {
                    Get(L, oldTop + 1, out val.battleID);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "name"))
                {
                    Get(L, oldTop + 1, out val.name);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "icon"))
                {
                    Get(L, oldTop + 1, out val.icon);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "owner"))
                {
                    Get(L, oldTop + 1, out val.owner);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "isRelicsMonster"))
                {
                    Get(L, oldTop + 1, out val.isRelicsMonster);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            }
            else
            {
                val = (LuaBattleDispatcherUtils.LuaDefTroppInfo)objectCasters.GetCaster(typeof(LuaBattleDispatcherUtils.LuaDefTroppInfo))(L, index, null);
            }
        }


        /// <summary>
        /// Converts LuaRelicsBuffs. buffs and pos are separate arrays read from separate keys.
        /// Nothing here checks that their lengths agree.
        /// </summary>
        public void Get(IntPtr L, int index, out LuaBattleDispatcherUtils.LuaRelicsBuffs val)
        {
            if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaBattleDispatcherUtils.LuaRelicsBuffs)FastGetCSObj(L, index);
            }
            else if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TTABLE)
            {
                val = new LuaBattleDispatcherUtils.LuaRelicsBuffs();

                int oldTop = LuaDLL.Lua.lua_gettop(L);

                if (Utils.LoadField(L, index, "buffs"))
                {
                    Get(L, oldTop + 1, out val.buffs);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "pos"))
                {
                    Get(L, oldTop + 1, out val.pos);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            }
            else
            {
                val = (LuaBattleDispatcherUtils.LuaRelicsBuffs)objectCasters.GetCaster(typeof(LuaBattleDispatcherUtils.LuaRelicsBuffs))(L, index, null);
            }
        }


        /// <summary>
        /// Converts the battle chapter item. Its env field is a single nested ChapterEnvData table
        /// read through the overload below.
        /// </summary>
        public void Get(IntPtr L, int index, out LuaBattleChapterUtils.ChapterItemData val)
        {
            if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaBattleChapterUtils.ChapterItemData)FastGetCSObj(L, index);
            }
            else if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TTABLE)
            {
                val = new LuaBattleChapterUtils.ChapterItemData();

                int oldTop = LuaDLL.Lua.lua_gettop(L);

                if (Utils.LoadField(L, index, "index"))
                {
                    Get(L, oldTop + 1, out val.index);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "id"))
                {
                    Get(L, oldTop + 1, out val.id);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "starCnt"))
                {
                    Get(L, oldTop + 1, out val.starCnt);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "state"))
                {
                    Get(L, oldTop + 1, out val.state);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "level"))
                {
                    Get(L, oldTop + 1, out val.level);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "color"))
                {
                    Get(L, oldTop + 1, out val.color);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "colorShadow"))
                {
                    Get(L, oldTop + 1, out val.colorShadow);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                // env is a single nested table here, but an array of the same record in
                // ChapterData. Lua must send the shape that matches each key.
                if (Utils.LoadField(L, index, "env"))
                {
                    Get(L, oldTop + 1, out val.env);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            }
            else
            {
                val = (LuaBattleChapterUtils.ChapterItemData)objectCasters.GetCaster(typeof(LuaBattleChapterUtils.ChapterItemData))(L, index, null);
            }
        }


        /// <summary>
        /// Converts ChapterEnvData. position, rotation and scale are float arrays of whatever
        /// length Lua sends. No count is checked here, and an absent key leaves the array null.
        /// </summary>
        public void Get(IntPtr L, int index, out LuaBattleChapterUtils.ChapterEnvData val)
        {
            if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaBattleChapterUtils.ChapterEnvData)FastGetCSObj(L, index);
            }
            else if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TTABLE)
            {
                val = new LuaBattleChapterUtils.ChapterEnvData();

                int oldTop = LuaDLL.Lua.lua_gettop(L);

                if (Utils.LoadField(L, index, "name"))
                {
                    Get(L, oldTop + 1, out val.name);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "position"))
                {
                    Get(L, oldTop + 1, out val.position);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "rotation"))
                {
                    Get(L, oldTop + 1, out val.rotation);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "scale"))
                {
                    Get(L, oldTop + 1, out val.scale);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            }
            else
            {
                val = (LuaBattleChapterUtils.ChapterEnvData)objectCasters.GetCaster(typeof(LuaBattleChapterUtils.ChapterEnvData))(L, index, null);
            }
        }


        /// <summary>
        /// Converts the whole battle chapter map. The four ChapterEnvData arrays and the item array
        /// are each built through their own array overload, one key at a time.
        /// </summary>
        public void Get(IntPtr L, int index, out LuaBattleChapterUtils.ChapterData val)
        {
            if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaBattleChapterUtils.ChapterData)FastGetCSObj(L, index);
            }
            else if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TTABLE)
            {
                val = new LuaBattleChapterUtils.ChapterData();

                int oldTop = LuaDLL.Lua.lua_gettop(L);

                if (Utils.LoadField(L, index, "mainShipModel"))
                {
                    Get(L, oldTop + 1, out val.mainShipModel);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "current"))
                {
                    Get(L, oldTop + 1, out val.current);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "shipPrefix"))
                {
                    Get(L, oldTop + 1, out val.shipPrefix);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                // items is an array of the chapter item record. Each element is converted by the
                // ChapterItemData overload, so a missing element key gets that record's defaults.
                if (Utils.LoadField(L, index, "items"))
                {
                    Get(L, oldTop + 1, out val.items);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "reefs"))
                {
                    Get(L, oldTop + 1, out val.reefs);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "clouds"))
                {
                    Get(L, oldTop + 1, out val.clouds);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "env"))
                {
                    Get(L, oldTop + 1, out val.env);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "dots"))
                {
                    Get(L, oldTop + 1, out val.dots);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            }
            else
            {
                val = (LuaBattleChapterUtils.ChapterData)objectCasters.GetCaster(typeof(LuaBattleChapterUtils.ChapterData))(L, index, null);
            }
        }


        /// <summary>
        /// Converts the item record nested in LuaMSChapterUtils. It shares its name with the battle
        /// chapter item, but it is a separate type with its own keys, including txt and type.
        /// </summary>
        public void Get(IntPtr L, int index, out LuaMSChapterUtils.ChapterItemData val)
        {
            if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaMSChapterUtils.ChapterItemData)FastGetCSObj(L, index);
            }
            else if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TTABLE)
            {
                val = new LuaMSChapterUtils.ChapterItemData();

                int oldTop = LuaDLL.Lua.lua_gettop(L);

                if (Utils.LoadField(L, index, "index"))
                {
                    Get(L, oldTop + 1, out val.index);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "id"))
                {
                    Get(L, oldTop + 1, out val.id);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "txt"))
                {
                    Get(L, oldTop + 1, out val.txt);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "type"))
                {
                    Get(L, oldTop + 1, out val.type);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "state"))
                {
                    Get(L, oldTop + 1, out val.state);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            }
            else
            {
                val = (LuaMSChapterUtils.ChapterItemData)objectCasters.GetCaster(typeof(LuaMSChapterUtils.ChapterItemData))(L, index, null);
            }
        }


        /// <summary>
        /// Converts a scrolling chart page. Its items array uses the LuaMSChapterUtils item
        /// overload, not the battle chapter one.
        /// </summary>
        public void Get(IntPtr L, int index, out LuaMSChapterUtils.ChapterScrollData val)
        {
            if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaMSChapterUtils.ChapterScrollData)FastGetCSObj(L, index);
            }
            else if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TTABLE)
            {
                val = new LuaMSChapterUtils.ChapterScrollData();

                int oldTop = LuaDLL.Lua.lua_gettop(L);

                if (Utils.LoadField(L, index, "id"))
                {
                    Get(L, oldTop + 1, out val.id);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "unlock"))
                {
                    Get(L, oldTop + 1, out val.unlock);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "items"))
                {
                    Get(L, oldTop + 1, out val.items);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            }
            else
            {
                val = (LuaMSChapterUtils.ChapterScrollData)objectCasters.GetCaster(typeof(LuaMSChapterUtils.ChapterScrollData))(L, index, null);
            }
        }


        /// <summary>
        /// Converts MainShipEquData, which is used by both equipment fields of the ship display
        /// record. Its seven keys are read in the same push, read, pop pattern.
        /// </summary>
        public void Get(IntPtr L, int index, out MainShipEquData val)
        {
            if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
            {
                // The cast expects a boxed MainShipEquData. Any other userdata type throws here.
                val = (MainShipEquData)FastGetCSObj(L, index);
            }
            else if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TTABLE)
            {
                val = new MainShipEquData();

                int oldTop = LuaDLL.Lua.lua_gettop(L);

                if (Utils.LoadField(L, index, "group"))
                {
                    Get(L, oldTop + 1, out val.group);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "type"))
                {
                    Get(L, oldTop + 1, out val.type);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "part"))
                {
                    Get(L, oldTop + 1, out val.part);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "index"))
                {
                    Get(L, oldTop + 1, out val.index);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "quality"))
                {
                    Get(L, oldTop + 1, out val.quality);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "pos"))
                {
                    Get(L, oldTop + 1, out val.pos);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "isFull"))
                {
                    Get(L, oldTop + 1, out val.isFull);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            }
            else
            {
                val = (MainShipEquData)objectCasters.GetCaster(typeof(MainShipEquData))(L, index, null);
            }
        }


        /// <summary>
        /// Converts the shared pet settings. All numeric fields are floats, and a missing key reads
        /// as 0. A missing name reads as null.
        /// </summary>
        public void Get(IntPtr L, int index, out LuaPetUtils.PetCommon val)
        {
            if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaPetUtils.PetCommon)FastGetCSObj(L, index);
            }
            else if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TTABLE)
            {
                val = new LuaPetUtils.PetCommon();

                int oldTop = LuaDLL.Lua.lua_gettop(L);

                if (Utils.LoadField(L, index, "rotateAngleSpeed"))
                {
                    Get(L, oldTop + 1, out val.rotateAngleSpeed);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "rotateMoveSpeed"))
                {
                    Get(L, oldTop + 1, out val.rotateMoveSpeed);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "moveSpeedMax"))
                {
                    Get(L, oldTop + 1, out val.moveSpeedMax);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "moveSpeedMin"))
                {
                    Get(L, oldTop + 1, out val.moveSpeedMin);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "moveAcc"))
                {
                    Get(L, oldTop + 1, out val.moveAcc);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "collideRadius"))
                {
                    Get(L, oldTop + 1, out val.collideRadius);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "name"))
                {
                    Get(L, oldTop + 1, out val.name);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            }
            else
            {
                val = (LuaPetUtils.PetCommon)objectCasters.GetCaster(typeof(LuaPetUtils.PetCommon))(L, index, null);
            }
        }


        /// <summary>
        /// Converts one server list entry. createTime is read as a long, and a missing key leaves
        /// it at 0.
        /// </summary>
        public void Get(IntPtr L, int index, out ServerInfo val)
        {
            if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
            {
                val = (ServerInfo)FastGetCSObj(L, index);
            }
            else if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TTABLE)
            {
                val = new ServerInfo();

                int oldTop = LuaDLL.Lua.lua_gettop(L);

                if (Utils.LoadField(L, index, "mapID"))
                {
                    Get(L, oldTop + 1, out val.mapID);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "unionName"))
                {
                    Get(L, oldTop + 1, out val.unionName);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "serverName"))
                {
                    Get(L, oldTop + 1, out val.serverName);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "iconID"))
                {
                    Get(L, oldTop + 1, out val.iconID);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "createTime"))
                {
                    Get(L, oldTop + 1, out val.createTime);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "cnt"))
                {
                    Get(L, oldTop + 1, out val.cnt);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "hasRole"))
                {
                    Get(L, oldTop + 1, out val.hasRole);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "isNew"))
                {
                    Get(L, oldTop + 1, out val.isNew);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            }
            else
            {
                val = (ServerInfo)objectCasters.GetCaster(typeof(ServerInfo))(L, index, null);
            }
        }


        /// <summary>
        /// Converts a territory edge. It is a class, so the userdata path hands back the same
        /// instance Lua holds rather than a copy.
        /// </summary>
        public void Get(IntPtr L, int index, out MapTerritoryEgde val)
        {
            if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
            {
                val = (MapTerritoryEgde)FastGetCSObj(L, index);
            }
            else if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TTABLE)
            {
                // A table always produces a new instance, so changes made on the C# side do not
                // flow back into the Lua table.
                val = new MapTerritoryEgde();

                int oldTop = LuaDLL.Lua.lua_gettop(L);

                if (Utils.LoadField(L, index, "pos"))
                {
                    Get(L, oldTop + 1, out val.pos);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "edgeTypes"))
                {
                    // edgeTypes is read as a string array. If the key is absent, it stays null.
                    Get(L, oldTop + 1, out val.edgeTypes);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            }
            else
            {
                val = (MapTerritoryEgde)objectCasters.GetCaster(typeof(MapTerritoryEgde))(L, index, null);
            }
        }


        /// <summary>
        /// Converts territory data. Being a class, the userdata path shares the instance with Lua,
        /// while the table path builds a new one.
        /// </summary>
        public void Get(IntPtr L, int index, out MapTerritoryData val)
        {
            if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
            {
                val = (MapTerritoryData)FastGetCSObj(L, index);
            }
            else if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TTABLE)
            {
                val = new MapTerritoryData();

                int oldTop = LuaDLL.Lua.lua_gettop(L);

                if (Utils.LoadField(L, index, "centerPos"))
                {
                    Get(L, oldTop + 1, out val.centerPos);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "unionID"))
                {
                    Get(L, oldTop + 1, out val.unionID);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "isUnionArea"))
                {
                    Get(L, oldTop + 1, out val.isUnionArea);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "isSelf"))
                {
                    Get(L, oldTop + 1, out val.isSelf);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "isActive"))
                {
                    Get(L, oldTop + 1, out val.isActive);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "color"))
                {
                    Get(L, oldTop + 1, out val.color);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "isBuildDone"))
                {
                    Get(L, oldTop + 1, out val.isBuildDone);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "ubType"))
                {
                    Get(L, oldTop + 1, out val.ubType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "isSelect"))
                {
                    Get(L, oldTop + 1, out val.isSelect);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                // edges is an array of the edge class. Each element is converted by the
                // MapTerritoryEgde overload above.
                if (Utils.LoadField(L, index, "edges"))
                {
                    Get(L, oldTop + 1, out val.edges);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "unionIcon"))
                {
                    Get(L, oldTop + 1, out val.unionIcon);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            }
            else
            {
                val = (MapTerritoryData)objectCasters.GetCaster(typeof(MapTerritoryData))(L, index, null);
            }
        }


        /// <summary>
        /// Converts the point data for one territory. The int arrays and the List&lt;int&gt; fields
        /// are read from separate keys, so pointIndex and pointList may differ in length and are
        /// never cross-checked.
        /// </summary>
        public void Get(IntPtr L, int index, out MapTerritoryPointData val)
        {
            if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
            {
                val = (MapTerritoryPointData)FastGetCSObj(L, index);
            }
            else if (LuaDLL.Lua.lua_type(L, index) == LuaTypes.LUA_TTABLE)
            {
                val = new MapTerritoryPointData();

                int oldTop = LuaDLL.Lua.lua_gettop(L);

                if (Utils.LoadField(L, index, "terrKey"))
                {
                    Get(L, oldTop + 1, out val.terrKey);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "centerPos"))
                {
                    Get(L, oldTop + 1, out val.centerPos);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "pointIndex"))
                {
                    Get(L, oldTop + 1, out val.pointIndex);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "pointIndex_noAccess"))
                {
                    Get(L, oldTop + 1, out val.pointIndex_noAccess);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                // pointList and pointList_noAccess go through the List<int> overload. A missing
                // key leaves the list null rather than empty.
                if (Utils.LoadField(L, index, "pointList"))
                {
                    Get(L, oldTop + 1, out val.pointList);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "pointList_noAccess"))
                {
                    Get(L, oldTop + 1, out val.pointList_noAccess);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            }
            else
            {
                // Reached for nil and for any non-table, non-userdata value. The result depends on
                // the caster registered for this struct.
                val = (MapTerritoryPointData)objectCasters.GetCaster(typeof(MapTerritoryPointData))(L, index, null);
            }
        }
    }
}
#endregion
