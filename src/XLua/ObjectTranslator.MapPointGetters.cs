/*
 * Converts a Lua value on the stack into one of ten LuaWorldMapUtils point values, with one Get
 * overload per type added to the partial ObjectTranslator. Each overload picks its path from the
 * Lua type alone: userdata gives back the C# object already wrapped behind it, a table is read key
 * by key into a default value, and any other type is handed to the caster that objectCasters holds
 * for that type. On the table path each field is pushed, passed to the Get overload that matches
 * the field's own type (pointCommon always comes first), then popped. The table path therefore
 * returns with the stack at the height it had on entry.
 */
using System;
using XLua;
using RealStatePtr = System.IntPtr;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public partial class ObjectTranslator
    {
        /// LuaWorldMapUtils.PointMTower原型为:LuaWorldMapUtils+PointMTower
        public void Get(RealStatePtr L, int index, out LuaWorldMapUtils.PointMTower val)
        {
            // Only the Lua type at index chooses the path. A table and a userdata that describe
            // the same point are converted by different routes, and nil, numbers or strings fall
            // through to the caster at the end.
            LuaTypes type = LuaAPI.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA)
            {
                // Userdata path: FastGetCSObj returns the C# object behind the userdata, and the
                // cast turns it back into PointMTower. No table keys are read. If the stored
                // object is of another type, the cast throws rather than converting.
                val = (LuaWorldMapUtils.PointMTower)FastGetCSObj(L, index);
            }
            else if (type == LuaTypes.LUA_TTABLE)
            {
                // Table path: val starts at default, so every field whose key is missing keeps its
                // zero, false or null value. A partial table such as { point = p } still converts,
                // leaving the other twelve of the thirteen fields at their defaults.
                val = default(LuaWorldMapUtils.PointMTower);
                // oldTop is the height before any field is pushed, so each loaded value sits at
                // oldTop + 1. Example: with the table alone at slot 1, oldTop is 1, a field lands
                // at slot 2, and the pop brings the height back to 1 before the next key.
                int oldTop = LuaAPI.lua_gettop(L);
                // The pop after this block runs whether LoadField returns true or false. The stack
                // only stays balanced if a value is pushed in both cases, and the code relies on
                // that.
                if( Utils.LoadField(L, index, "pointCommon") )
                {
                    // The field goes to the Get overload that matches pointCommon's type, which
                    // may read a nested table of its own. It receives the absolute slot oldTop + 1
                    // rather than -1, so anything that nested call pushes cannot move the value it
                    // is reading.
                    Get(L, oldTop + 1, out val.pointCommon);
                }
                // Popping after every key returns the height to oldTop. That keeps index pointing
                // at the same table even when the caller passed a negative, top-relative index.
                LuaAPI.lua_pop(L, 1);
                // Keys are matched as exact, case-sensitive Lua strings. A key spelled any other
                // way is never seen, its field stays default, and keys in the table that are not
                // listed here are ignored.
                if( Utils.LoadField(L, index, "point") )
                {
                    Get( L, oldTop + 1, out val.point);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "prefab") )
                {
                    Get( L, oldTop + 1, out val.prefab);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "unionIcon") )
                {
                    Get( L, oldTop + 1, out val.unionIcon);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "objName") )
                {
                    Get( L, oldTop + 1, out val.objName);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "checkPoint") )
                {
                    Get( L, oldTop + 1, out val.checkPoint);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "holeNpcID") )
                {
                    Get( L, oldTop + 1, out val.holeNpcID);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "towerName") )
                {
                    Get( L, oldTop + 1, out val.towerName);
                }
                LuaAPI.lua_pop(L, 1);
                // occTime, endTime and recoveryTime are each converted on their own. No value read
                // here is checked against another, so the result holds whatever the table supplied
                // for each.
                if( Utils.LoadField(L, index, "occTime") )
                {
                    Get( L, oldTop + 1, out val.occTime);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "endTime") )
                {
                    Get( L, oldTop + 1, out val.endTime);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "recoveryTime") )
                {
                    Get( L, oldTop + 1, out val.recoveryTime);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "battleAtkCnt") )
                {
                    Get( L, oldTop + 1, out val.battleAtkCnt);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "extraArgs") )
                {
                    Get( L, oldTop + 1, out val.extraArgs);
                }
                // After this last pop the stack is back at oldTop, the height the caller had on
                // entry.
                LuaAPI.lua_pop(L, 1);
            }
            else
            {
                // Any other Lua type, including nil, goes to the caster registered for
                // PointMTower. The delegate is called with the state, the slot and null as its
                // third argument, and its object result is cast to PointMTower.
                val = (LuaWorldMapUtils.PointMTower)objectCasters.GetCaster(typeof(LuaWorldMapUtils.PointMTower))(L, index, null);
            }
        }
        
        /// LuaWorldMapUtils.PointBTower原型为:LuaWorldMapUtils+PointBTower
        public void Get(RealStatePtr L, int index, out LuaWorldMapUtils.PointBTower val)
        {
            // Uses the same three-way dispatch as the PointMTower reader: userdata is unwrapped, a
            // table is read key by key, and anything else is sent to the registered caster.
            LuaTypes type = LuaAPI.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaWorldMapUtils.PointBTower)FastGetCSObj(L, index);
            }
            else if (type == LuaTypes.LUA_TTABLE)
            {
                // Ten keys are read. An empty table {} loads nothing, so the result equals
                // default(PointBTower).
                val = default(LuaWorldMapUtils.PointBTower);
                int oldTop = LuaAPI.lua_gettop(L);
                // pointCommon comes first here, as in every reader in this file. The order carries
                // no dependency, because each value is pushed, converted and popped before the
                // next key is looked up.
                if( Utils.LoadField(L, index, "pointCommon") )
                {
                    Get(L, oldTop + 1, out val.pointCommon);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "point") )
                {
                    Get( L, oldTop + 1, out val.point);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "prefab") )
                {
                    Get( L, oldTop + 1, out val.prefab);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "viewKey") )
                {
                    Get( L, oldTop + 1, out val.viewKey);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "objName") )
                {
                    Get( L, oldTop + 1, out val.objName);
                }
                LuaAPI.lua_pop(L, 1);
                // beToPos, like every field, is converted by whichever Get overload matches its
                // declared type. Changing a field's type changes which converter runs, with no
                // edit to this method.
                if( Utils.LoadField(L, index, "beToPos") )
                {
                    Get( L, oldTop + 1, out val.beToPos);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "endTime") )
                {
                    Get( L, oldTop + 1, out val.endTime);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "scoutState") )
                {
                    Get( L, oldTop + 1, out val.scoutState);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "checkPoint") )
                {
                    Get( L, oldTop + 1, out val.checkPoint);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "holeNpcID") )
                {
                    Get( L, oldTop + 1, out val.holeNpcID);
                }
                LuaAPI.lua_pop(L, 1);
            }
            else
            {
                // Non-table, non-userdata values are converted only by the caster found for
                // PointBTower, with null passed as the third argument.
                val = (LuaWorldMapUtils.PointBTower)objectCasters.GetCaster(typeof(LuaWorldMapUtils.PointBTower))(L, index, null);
            }
        }
        
        /// LuaWorldMapUtils.PointNPC原型为:LuaWorldMapUtils+PointNPC
        public void Get(RealStatePtr L, int index, out LuaWorldMapUtils.PointNPC val)
        {
            // This dispatch is identical to the other readers. Only the list of keys differs per
            // type.
            LuaTypes type = LuaAPI.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaWorldMapUtils.PointNPC)FastGetCSObj(L, index);
            }
            else if (type == LuaTypes.LUA_TTABLE)
            {
                // Twelve keys are read, including the capitalised TipType, TipArgs and TipTime.
                // Lua lookup is case-sensitive, so a table that sets tipType leaves TipType at its
                // default.
                val = default(LuaWorldMapUtils.PointNPC);
                // Every field below is read at oldTop + 1 and popped, so this method never holds
                // more than one extra value above the table.
                int oldTop = LuaAPI.lua_gettop(L);
                if( Utils.LoadField(L, index, "pointCommon") )
                {
                    Get(L, oldTop + 1, out val.pointCommon);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "point") )
                {
                    Get( L, oldTop + 1, out val.point);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "prefab") )
                {
                    Get( L, oldTop + 1, out val.prefab);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "isInMission") )
                {
                    Get( L, oldTop + 1, out val.isInMission);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "TipType") )
                {
                    Get( L, oldTop + 1, out val.TipType);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "TipArgs") )
                {
                    Get( L, oldTop + 1, out val.TipArgs);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "TipTime") )
                {
                    Get( L, oldTop + 1, out val.TipTime);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "npcEffect") )
                {
                    Get( L, oldTop + 1, out val.npcEffect);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "patrol") )
                {
                    // If patrol's Get overload reads a nested table, that read works on slot
                    // oldTop + 1 while the outer table stays untouched at index.
                    Get( L, oldTop + 1, out val.patrol);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "extParams") )
                {
                    // extParams follows the same cycle: a present key is converted, and an absent
                    // key leaves the default.
                    Get( L, oldTop + 1, out val.extParams);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "objName") )
                {
                    Get( L, oldTop + 1, out val.objName);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "playerIcon") )
                {
                    Get( L, oldTop + 1, out val.playerIcon);
                }
                LuaAPI.lua_pop(L, 1);
            }
            else
            {
                // Anything that is neither userdata nor a table is converted by the caster stored
                // for PointNPC.
                val = (LuaWorldMapUtils.PointNPC)objectCasters.GetCaster(typeof(LuaWorldMapUtils.PointNPC))(L, index, null);
            }
        }
        
        /// LuaWorldMapUtils.PointEmptyCity原型为:LuaWorldMapUtils+PointEmptyCity
        public void Get(RealStatePtr L, int index, out LuaWorldMapUtils.PointEmptyCity val)
        {
            // Takes the same three paths as the other readers, over seven keys.
            LuaTypes type = LuaAPI.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaWorldMapUtils.PointEmptyCity)FastGetCSObj(L, index);
            }
            else if (type == LuaTypes.LUA_TTABLE)
            {
                // Seven keys are read. A table that sets only state, for example, yields a value
                // with the other six fields at default.
                val = default(LuaWorldMapUtils.PointEmptyCity);
                int oldTop = LuaAPI.lua_gettop(L);
                if( Utils.LoadField(L, index, "pointCommon") )
                {
                    Get(L, oldTop + 1, out val.pointCommon);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "state") )
                {
                    // state is read before point and prefab here, unlike the other readers. Each
                    // read is independent, so the order has no effect on the result.
                    Get( L, oldTop + 1, out val.state);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "point") )
                {
                    Get( L, oldTop + 1, out val.point);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "prefab") )
                {
                    Get( L, oldTop + 1, out val.prefab);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "stype") )
                {
                    // stype and si are filled like every other field: a present key is converted
                    // by the matching Get overload, and an absent key leaves the default.
                    Get( L, oldTop + 1, out val.stype);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "si") )
                {
                    Get( L, oldTop + 1, out val.si);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "holeNpcID") )
                {
                    Get( L, oldTop + 1, out val.holeNpcID);
                }
                LuaAPI.lua_pop(L, 1);
            }
            else
            {
                // Other Lua types go to the caster for PointEmptyCity, and its object result is
                // cast back.
                val = (LuaWorldMapUtils.PointEmptyCity)objectCasters.GetCaster(typeof(LuaWorldMapUtils.PointEmptyCity))(L, index, null);
            }
        }
        
        /// LuaWorldMapUtils.PointRes原型为:LuaWorldMapUtils+PointRes
        public void Get(RealStatePtr L, int index, out LuaWorldMapUtils.PointRes val)
        {
            // Takes the same three-way dispatch as above, covering thirteen keys for PointRes.
            LuaTypes type = LuaAPI.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaWorldMapUtils.PointRes)FastGetCSObj(L, index);
            }
            else if (type == LuaTypes.LUA_TTABLE)
            {
                // isGarrison, isBooty and isInMission stay at their defaults when the table omits
                // them. A Lua table therefore only needs the keys whose values differ from
                // default.
                val = default(LuaWorldMapUtils.PointRes);
                // The oldTop + 1 slot is fixed for the whole method, because each key's value is
                // popped before the next LoadField.
                int oldTop = LuaAPI.lua_gettop(L);
                if( Utils.LoadField(L, index, "pointCommon") )
                {
                    Get(L, oldTop + 1, out val.pointCommon);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "level") )
                {
                    Get( L, oldTop + 1, out val.level);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "resType") )
                {
                    Get( L, oldTop + 1, out val.resType);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "strategySide") )
                {
                    Get( L, oldTop + 1, out val.strategySide);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "playerIcon") )
                {
                    Get( L, oldTop + 1, out val.playerIcon);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "isGarrison") )
                {
                    Get( L, oldTop + 1, out val.isGarrison);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "isBooty") )
                {
                    Get( L, oldTop + 1, out val.isBooty);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "protectEndTime") )
                {
                    // protectEndTime, like every field here, is copied as converted, with no
                    // comparison to any other field.
                    Get( L, oldTop + 1, out val.protectEndTime);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "isInMission") )
                {
                    Get( L, oldTop + 1, out val.isInMission);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "TipType") )
                {
                    Get( L, oldTop + 1, out val.TipType);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "TipArgs") )
                {
                    Get( L, oldTop + 1, out val.TipArgs);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "TipTime") )
                {
                    Get( L, oldTop + 1, out val.TipTime);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "scoutState") )
                {
                    // scoutState is the last key, and its pop returns the stack to oldTop.
                    Get( L, oldTop + 1, out val.scoutState);
                }
                LuaAPI.lua_pop(L, 1);
            }
            else
            {
                // Values that are neither userdata nor tables are converted by the caster for
                // PointRes.
                val = (LuaWorldMapUtils.PointRes)objectCasters.GetCaster(typeof(LuaWorldMapUtils.PointRes))(L, index, null);
            }
        }
        
        /// LuaWorldMapUtils.PointFort原型为:LuaWorldMapUtils+PointFort
        public void Get(RealStatePtr L, int index, out LuaWorldMapUtils.PointFort val)
        {
            // Takes the same dispatch as the other readers, over eight keys.
            LuaTypes type = LuaAPI.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaWorldMapUtils.PointFort)FastGetCSObj(L, index);
            }
            else if (type == LuaTypes.LUA_TTABLE)
            {
                // Fields absent from the table keep the values default(PointFort) gives them.
                val = default(LuaWorldMapUtils.PointFort);
                int oldTop = LuaAPI.lua_gettop(L);
                if( Utils.LoadField(L, index, "pointCommon") )
                {
                    Get(L, oldTop + 1, out val.pointCommon);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "strategySide") )
                {
                    Get( L, oldTop + 1, out val.strategySide);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "fortState") )
                {
                    Get( L, oldTop + 1, out val.fortState);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "scoutState") )
                {
                    Get( L, oldTop + 1, out val.scoutState);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "slotType") )
                {
                    // This reader looks up slotType and then slotID with a capital D. The
                    // PointCity reader looks up slotId, so each table must use the spelling its
                    // own reader expects, or the field stays default.
                    Get( L, oldTop + 1, out val.slotType);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "slotID") )
                {
                    Get( L, oldTop + 1, out val.slotID);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "needBurnState") )
                {
                    Get( L, oldTop + 1, out val.needBurnState);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "shieldEndTime") )
                {
                    // shieldEndTime is the last key read. Its pop brings the height back to
                    // oldTop.
                    Get( L, oldTop + 1, out val.shieldEndTime);
                }
                LuaAPI.lua_pop(L, 1);
            }
            else
            {
                // Other Lua types are converted by the caster registered for PointFort.
                val = (LuaWorldMapUtils.PointFort)objectCasters.GetCaster(typeof(LuaWorldMapUtils.PointFort))(L, index, null);
            }
        }
        
        /// LuaWorldMapUtils.PointCity原型为:LuaWorldMapUtils+PointCity
        public void Get(RealStatePtr L, int index, out LuaWorldMapUtils.PointCity val)
        {
            // This is the longest reader in the file, with thirty keys. Each key goes through the
            // same push, convert, pop cycle, so the stack never holds more than one value above
            // oldTop at this level, however many fields the table has.
            LuaTypes type = LuaAPI.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaWorldMapUtils.PointCity)FastGetCSObj(L, index);
            }
            else if (type == LuaTypes.LUA_TTABLE)
            {
                // A table that sets only pointCommon and level converts to a value whose other
                // twenty-eight fields are default.
                val = default(LuaWorldMapUtils.PointCity);
                int oldTop = LuaAPI.lua_gettop(L);
                if( Utils.LoadField(L, index, "pointCommon") )
                {
                    Get(L, oldTop + 1, out val.pointCommon);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "unionSubName") )
                {
                    Get( L, oldTop + 1, out val.unionSubName);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "islandType") )
                {
                    Get( L, oldTop + 1, out val.islandType);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "slotId") )
                {
                    // The key slotId uses a lowercase d here, whereas the PointFort reader uses
                    // slotID. A Lua table must match this exact spelling.
                    Get( L, oldTop + 1, out val.slotId);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "level") )
                {
                    Get( L, oldTop + 1, out val.level);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "strategySide") )
                {
                    Get( L, oldTop + 1, out val.strategySide);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "cityStatus") )
                {
                    Get( L, oldTop + 1, out val.cityStatus);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "defenceLv") )
                {
                    Get( L, oldTop + 1, out val.defenceLv);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "cityPrefab") )
                {
                    Get( L, oldTop + 1, out val.cityPrefab);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "unionIcon") )
                {
                    Get( L, oldTop + 1, out val.unionIcon);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "simpleBuildingInfo") )
                {
                    // simpleBuildingInfo is converted by the Get overload for its own type. This
                    // method only supplies the slot and does not inspect the value.
                    Get( L, oldTop + 1, out val.simpleBuildingInfo);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "playerIcon") )
                {
                    Get( L, oldTop + 1, out val.playerIcon);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "needBurnState") )
                {
                    Get( L, oldTop + 1, out val.needBurnState);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "scoutState") )
                {
                    Get( L, oldTop + 1, out val.scoutState);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "cityLev") )
                {
                    Get( L, oldTop + 1, out val.cityLev);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "hasPet") )
                {
                    Get( L, oldTop + 1, out val.hasPet);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "allPetUnlock") )
                {
                    Get( L, oldTop + 1, out val.allPetUnlock);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "habitatFTEClose") )
                {
                    Get( L, oldTop + 1, out val.habitatFTEClose);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "islandPos") )
                {
                    Get( L, oldTop + 1, out val.islandPos);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "flagId") )
                {
                    Get( L, oldTop + 1, out val.flagId);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "titleIcon") )
                {
                    Get( L, oldTop + 1, out val.titleIcon);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "militaryIcon") )
                {
                    Get( L, oldTop + 1, out val.militaryIcon);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "mainShipID") )
                {
                    Get( L, oldTop + 1, out val.mainShipID);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "equipData") )
                {
                    // equipData is handled the same way: the matching overload reads slot oldTop +
                    // 1, and the pop below removes whatever LoadField left there.
                    Get( L, oldTop + 1, out val.equipData);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "isMaxStar") )
                {
                    Get( L, oldTop + 1, out val.isMaxStar);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "skinIndex") )
                {
                    Get( L, oldTop + 1, out val.skinIndex);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "unionSide") )
                {
                    Get( L, oldTop + 1, out val.unionSide);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "portalIndex") )
                {
                    Get( L, oldTop + 1, out val.portalIndex);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "ZVZRelation") )
                {
                    // ZVZRelation and hallowmasExpression are ordinary keys. A missing key only
                    // means that field keeps its default.
                    Get( L, oldTop + 1, out val.ZVZRelation);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "hallowmasExpression") )
                {
                    Get( L, oldTop + 1, out val.hallowmasExpression);
                }
                LuaAPI.lua_pop(L, 1);
            }
            else
            {
                // Values that are neither userdata nor tables are converted by the caster for
                // PointCity.
                val = (LuaWorldMapUtils.PointCity)objectCasters.GetCaster(typeof(LuaWorldMapUtils.PointCity))(L, index, null);
            }
        }
        
        /// LuaWorldMapUtils.PointMonster原型为:LuaWorldMapUtils+PointMonster
        public void Get(RealStatePtr L, int index, out LuaWorldMapUtils.PointMonster val)
        {
            // Takes the same three paths as the other readers, with ten keys for PointMonster.
            LuaTypes type = LuaAPI.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaWorldMapUtils.PointMonster)FastGetCSObj(L, index);
            }
            else if (type == LuaTypes.LUA_TTABLE)
            {
                // The ten keys read here appear in the same order at the start of the
                // PointAllianceEliteBoss reader, which adds playerIcon and extraArgs after them.
                val = default(LuaWorldMapUtils.PointMonster);
                int oldTop = LuaAPI.lua_gettop(L);
                if( Utils.LoadField(L, index, "pointCommon") )
                {
                    Get(L, oldTop + 1, out val.pointCommon);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "level") )
                {
                    Get( L, oldTop + 1, out val.level);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "strategySide") )
                {
                    Get( L, oldTop + 1, out val.strategySide);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "isElite") )
                {
                    Get( L, oldTop + 1, out val.isElite);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "isInMission") )
                {
                    Get( L, oldTop + 1, out val.isInMission);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "TipType") )
                {
                    Get( L, oldTop + 1, out val.TipType);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "TipArgs") )
                {
                    Get( L, oldTop + 1, out val.TipArgs);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "TipTime") )
                {
                    Get( L, oldTop + 1, out val.TipTime);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "displayArray") )
                {
                    // displayArray is converted by the Get overload that matches its type. This
                    // method does not look into it.
                    Get( L, oldTop + 1, out val.displayArray);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "scoutState") )
                {
                    Get( L, oldTop + 1, out val.scoutState);
                }
                LuaAPI.lua_pop(L, 1);
            }
            else
            {
                // Non-table, non-userdata values go to the caster for PointMonster.
                val = (LuaWorldMapUtils.PointMonster)objectCasters.GetCaster(typeof(LuaWorldMapUtils.PointMonster))(L, index, null);
            }
        }
        
        /// LuaWorldMapUtils.PointAllianceEliteBoss原型为:LuaWorldMapUtils+PointAllianceEliteBoss
        public void Get(RealStatePtr L, int index, out LuaWorldMapUtils.PointAllianceEliteBoss val)
        {
            // Takes the same dispatch as the PointMonster reader. The table path reads the same
            // ten keys plus two more.
            LuaTypes type = LuaAPI.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaWorldMapUtils.PointAllianceEliteBoss)FastGetCSObj(L, index);
            }
            else if (type == LuaTypes.LUA_TTABLE)
            {
                // Twelve keys are read. Any the table lacks keep their
                // default(PointAllianceEliteBoss) values.
                val = default(LuaWorldMapUtils.PointAllianceEliteBoss);
                int oldTop = LuaAPI.lua_gettop(L);
                if( Utils.LoadField(L, index, "pointCommon") )
                {
                    Get(L, oldTop + 1, out val.pointCommon);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "level") )
                {
                    Get( L, oldTop + 1, out val.level);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "strategySide") )
                {
                    Get( L, oldTop + 1, out val.strategySide);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "isElite") )
                {
                    Get( L, oldTop + 1, out val.isElite);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "isInMission") )
                {
                    Get( L, oldTop + 1, out val.isInMission);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "TipType") )
                {
                    Get( L, oldTop + 1, out val.TipType);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "TipArgs") )
                {
                    Get( L, oldTop + 1, out val.TipArgs);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "TipTime") )
                {
                    Get( L, oldTop + 1, out val.TipTime);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "displayArray") )
                {
                    Get( L, oldTop + 1, out val.displayArray);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "scoutState") )
                {
                    Get( L, oldTop + 1, out val.scoutState);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "playerIcon") )
                {
                    // playerIcon and extraArgs are the two keys this reader adds after the
                    // PointMonster list. They are read and popped the same way as the rest.
                    Get( L, oldTop + 1, out val.playerIcon);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "extraArgs") )
                {
                    Get( L, oldTop + 1, out val.extraArgs);
                }
                LuaAPI.lua_pop(L, 1);
            }
            else
            {
                // Other Lua types are converted by the caster registered for
                // PointAllianceEliteBoss.
                val = (LuaWorldMapUtils.PointAllianceEliteBoss)objectCasters.GetCaster(typeof(LuaWorldMapUtils.PointAllianceEliteBoss))(L, index, null);
            }
        }
        
        /// LuaWorldMapUtils.PointPumpkinMonster原型为:LuaWorldMapUtils+PointPumpkinMonster
        public void Get(RealStatePtr L, int index, out LuaWorldMapUtils.PointPumpkinMonster val)
        {
            // Takes the same three-way dispatch, over the shortest key list in the file.
            LuaTypes type = LuaAPI.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaWorldMapUtils.PointPumpkinMonster)FastGetCSObj(L, index);
            }
            else if (type == LuaTypes.LUA_TTABLE)
            {
                // Only four keys are read. prefab comes before point here, the reverse of the
                // other readers. This has no effect, because each key is looked up, converted and
                // popped on its own.
                val = default(LuaWorldMapUtils.PointPumpkinMonster);
                int oldTop = LuaAPI.lua_gettop(L);
                if( Utils.LoadField(L, index, "pointCommon") )
                {
                    Get(L, oldTop + 1, out val.pointCommon);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "allChatContents") )
                {
                    // allChatContents is converted by the Get overload for its own type, at slot
                    // oldTop + 1.
                    Get( L, oldTop + 1, out val.allChatContents);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "prefab") )
                {
                    Get( L, oldTop + 1, out val.prefab);
                }
                LuaAPI.lua_pop(L, 1);
                if( Utils.LoadField(L, index, "point") )
                {
                    Get( L, oldTop + 1, out val.point);
                }
                // This final pop leaves the stack at oldTop, so the caller sees the height it had
                // on entry.
                LuaAPI.lua_pop(L, 1);
            }
            else
            {
                // Anything that is neither userdata nor a table goes to the caster for
                // PointPumpkinMonster, and its result is cast back.
                val = (LuaWorldMapUtils.PointPumpkinMonster)objectCasters.GetCaster(typeof(LuaWorldMapUtils.PointPumpkinMonster))(L, index, null);
            }
        }
    }
    
}
