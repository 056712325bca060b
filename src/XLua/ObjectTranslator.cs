/*
 * Moves UnityEngine value types and several battle data types between C# and a Lua stack. Push
 * methods reserve a fixed-size struct userdata tagged with a type id and pack the value into it.
 * Get methods read a stack slot back into C#: a matching userdata is unpacked or unwrapped, a Lua
 * table is read field by field, and any other Lua type goes to a registered caster for the target
 * type. Update methods overwrite an existing userdata in place. Each struct type's id is cached in
 * a field that holds -1 until the first push fills it, and Get and Update compare a userdata's id
 * against that same field.
 */
using System;

using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua
{
    public partial class ObjectTranslator
    {
        /// <summary>
        /// Writes val over a Quaternion userdata already on the stack instead of pushing a new one.
        /// The stack slot must hold a userdata whose type id equals UnityEngineQuaternion_TypeID.
        /// Any other Lua type, or a userdata of another type, raises an exception and leaves the
        /// slot unchanged.
        /// </summary>
        public void UpdateUnityEngineQuaternion(RealStatePtr L, int index, UnityEngine.Quaternion val)
        {
            if (LuaAPI.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
            {
                // The id check runs before any bytes are written, so Pack never writes a
                // Quaternion layout into a block that was allocated for another struct.
                if (LuaAPI.xlua_gettypeid(L, index) != UnityEngineQuaternion_TypeID)
                {
                    throw new Exception("invalid userdata for UnityEngine.Quaternion");
                }

                // The pointer is the userdata's own memory. Packing at offset 0 changes that block
                // in place, so every Lua reference to this userdata sees the new value, and the
                // stack is left as it was.
                IntPtr buff = LuaAPI.lua_touserdata(L, index);
                // Pack reports failure by returning false, and that becomes an exception carrying
                // the value's text. At that point the userdata may already be partly written.
                if (!CopyByValue.Pack(buff, 0, val))
                {
                    throw new Exception("pack fail for UnityEngine.Quaternion ,value=" + val);
                }
            }
            else
            {
                // Tables, numbers, nil and all other non-userdata values cannot be updated in
                // place. The message includes the numeric LuaTypes value that was found, for
                // example LUA_TTABLE for a Lua table.
                throw new Exception("try to update a data with lua type:" + LuaAPI.lua_type(L, index));
            }
        }
        
        /// <summary>
        /// Pushes a Ray as a new struct userdata on top of the stack, so the stack grows by one.
        /// Get(L, index, out Ray) and UpdateUnityEngineRay accept that userdata because it carries
        /// the same cached type id.
        /// </summary>
        public void PushUnityEngineRay(RealStatePtr L, UnityEngine.Ray val)
        {
            // getTypeId needs this out argument, but its value is not read here.
            bool is_first;
            // The id is looked up only on the first push, while the field still holds -1. Later
            // pushes reuse the cached value.
            if (UnityEngineRay_TypeID == -1)
            {
                UnityEngineRay_TypeID = getTypeId(L, typeof(UnityEngine.Ray), out is_first);
            }
            // A Ray is two Vector3 values, origin and direction, so it takes six 4-byte floats,
            // which is 24 bytes. The size passed here must cover everything Pack writes from
            // offset 0.
            IntPtr buff = LuaAPI.xlua_pushstruct(L, 24, UnityEngineRay_TypeID);
            // The userdata has already been pushed when Pack runs. If Pack fails, the exception is
            // thrown with that new userdata still on the stack.
            if (!CopyByValue.Pack(buff, 0, val))
            {
                throw new Exception("pack fail fail for UnityEngine.Ray ,value=" + val);
            }
        }

        /// <summary>
        /// Reads a Ray from the stack slot at index and does not pop it. A userdata must carry the
        /// Ray type id. A table goes to the table overload of CopyByValue.UnPack. Every other Lua
        /// type is handed to the caster registered for Ray.
        /// </summary>
        public void Get(RealStatePtr L, int index, out UnityEngine.Ray val)
        {
            // The Lua type is read once and reused by every branch below, so the value is not
            // queried again for each test.
            LuaTypes lua_type = LuaAPI.lua_type(L, index);
            if (lua_type == LuaTypes.LUA_TUSERDATA)
            {
                // Another struct's userdata, for example a Bounds passed where a Ray is expected,
                // is rejected here and is never reinterpreted as a Ray.
                if (LuaAPI.xlua_gettypeid(L, index) != UnityEngineRay_TypeID)
                {
                    throw new Exception("invalid userdata for UnityEngine.Ray");
                }

                IntPtr buff = LuaAPI.lua_touserdata(L, index);
                // UnPack copies the bytes into val, so val is a separate copy. Later changes on
                // the Lua side do not reach it.
                if (!CopyByValue.UnPack(buff, 0, out val))
                {
                    throw new Exception("unpack fail for UnityEngine.Ray");
                }
            }
            else if (lua_type == LuaTypes.LUA_TTABLE)
            {
                // This overload receives the translator and reads the Ray from the table's fields.
                // Its return value is not checked in this method.
                CopyByValue.UnPack(this, L, index, out val);
            }
            else
            {
                // The fallback casts the caster's object result to Ray. The caster is called with
                // null as its third argument.
                val = (UnityEngine.Ray)objectCasters.GetCaster(typeof(UnityEngine.Ray))(L, index, null);
            }
        }

        /// <summary>
        /// Same in-place update as the Quaternion method, for Ray. Calling it on a Ray userdata
        /// made by PushUnityEngineRay replaces both vectors at once, since all 24 bytes are packed
        /// from offset 0.
        /// </summary>
        public void UpdateUnityEngineRay(RealStatePtr L, int index, UnityEngine.Ray val)
        {
            if (LuaAPI.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
            {
                if (LuaAPI.xlua_gettypeid(L, index) != UnityEngineRay_TypeID)
                {
                    throw new Exception("invalid userdata for UnityEngine.Ray");
                }

                IntPtr buff = LuaAPI.lua_touserdata(L, index);
                // Reaching this line means the userdata carries the Ray type id, so its block was
                // allocated by PushUnityEngineRay with 24 bytes.
                if (!CopyByValue.Pack(buff, 0, val))
                {
                    throw new Exception("pack fail for UnityEngine.Ray ,value=" + val);
                }
            }
            else
            {
                // Only a userdata can be updated in place. A Lua table holding a Ray goes to this
                // exception rather than having its fields rewritten.
                throw new Exception("try to update a data with lua type:" + LuaAPI.lua_type(L, index));
            }
        }
        
        /// <summary>
        /// Pushes a Bounds as a new struct userdata and caches the Bounds type id on the first
        /// call, in the same way as PushUnityEngineRay.
        /// </summary>
        public void PushUnityEngineBounds(RealStatePtr L, UnityEngine.Bounds val)
        {
            bool is_first;
            if (UnityEngineBounds_TypeID == -1)
            {
                // The cached id is shared with Get and UpdateUnityEngineBounds, which both compare
                // against this field.
                UnityEngineBounds_TypeID = getTypeId(L, typeof(UnityEngine.Bounds), out is_first);
            }
            // A Bounds is stored as two Vector3 values, center and extents. Six floats at 4 bytes
            // each give the 24 bytes reserved here.
            IntPtr buff = LuaAPI.xlua_pushstruct(L, 24, UnityEngineBounds_TypeID);
            if (!CopyByValue.Pack(buff, 0, val))
            {
                throw new Exception("pack fail fail for UnityEngine.Bounds ,value=" + val);
            }
        }

        /// <summary>
        /// Converts the slot at index to a Bounds using three sources, in this order: a userdata
        /// with the Bounds type id, then a Lua table, then the registered caster for Bounds.
        /// </summary>
        public void Get(RealStatePtr L, int index, out UnityEngine.Bounds val)
        {
            LuaTypes lua_type = LuaAPI.lua_type(L, index);
            if (lua_type == LuaTypes.LUA_TUSERDATA)
            {
                // Ray and Bounds blocks are both 24 bytes, so only this id comparison stops a Ray
                // userdata from being unpacked as a Bounds.
                if (LuaAPI.xlua_gettypeid(L, index) != UnityEngineBounds_TypeID)
                {
                    throw new Exception("invalid userdata for UnityEngine.Bounds");
                }

                IntPtr buff = LuaAPI.lua_touserdata(L, index);
                if (!CopyByValue.UnPack(buff, 0, out val))
                {
                    throw new Exception("unpack fail for UnityEngine.Bounds");
                }
            }
            else if (lua_type == LuaTypes.LUA_TTABLE)
            {
                // Table input is decoded by the CopyByValue overload that takes the translator, so
                // the table's contents are read from their fields rather than copied from raw
                // bytes.
                CopyByValue.UnPack(this, L, index, out val);
            }
            else
            {
                // Nil, numbers, strings and other non-table values reach the caster, and its
                // result is cast straight to Bounds.
                val = (UnityEngine.Bounds)objectCasters.GetCaster(typeof(UnityEngine.Bounds))(L, index, null);
            }
        }

        /// <summary>
        /// Overwrites a Bounds userdata in place with val. The id check comes first, so a
        /// mismatched userdata is never written.
        /// </summary>
        public void UpdateUnityEngineBounds(RealStatePtr L, int index, UnityEngine.Bounds val)
        {
            if (LuaAPI.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
            {
                if (LuaAPI.xlua_gettypeid(L, index) != UnityEngineBounds_TypeID)
                {
                    throw new Exception("invalid userdata for UnityEngine.Bounds");
                }

                IntPtr buff = LuaAPI.lua_touserdata(L, index);
                // The same block and the same offset 0 are used as in PushUnityEngineBounds, so
                // the layout that Pack writes here matches the one it writes when the value is
                // first pushed.
                if (!CopyByValue.Pack(buff, 0, val))
                {
                    throw new Exception("pack fail for UnityEngine.Bounds ,value=" + val);
                }
            }
            else
            {
                // Any non-userdata slot ends here, and the exception names the Lua type number
                // that was found.
                throw new Exception("try to update a data with lua type:" + LuaAPI.lua_type(L, index));
            }
        }
        
        /// <summary>
        /// Pushes a Ray2D as a new struct userdata. The Ray2D type id is looked up on the first
        /// call and cached for Get and UpdateUnityEngineRay2D.
        /// </summary>
        public void PushUnityEngineRay2D(RealStatePtr L, UnityEngine.Ray2D val)
        {
            bool is_first;
            if (UnityEngineRay2D_TypeID == -1)
            {
                UnityEngineRay2D_TypeID = getTypeId(L, typeof(UnityEngine.Ray2D), out is_first);
            }
            // Ray2D holds two Vector2 values, origin and direction. Four 4-byte floats give the 16
            // bytes reserved here, against 24 for Ray and Bounds.
            IntPtr buff = LuaAPI.xlua_pushstruct(L, 16, UnityEngineRay2D_TypeID);
            if (!CopyByValue.Pack(buff, 0, val))
            {
                throw new Exception("pack fail fail for UnityEngine.Ray2D ,value=" + val);
            }
        }

        /// <summary>
        /// Reads a Ray2D from the slot at index. A matching userdata is unpacked, a table is
        /// decoded by CopyByValue, and any other Lua type goes through the Ray2D caster.
        /// </summary>
        public void Get(RealStatePtr L, int index, out UnityEngine.Ray2D val)
        {
            LuaTypes lua_type = LuaAPI.lua_type(L, index);
            if (lua_type == LuaTypes.LUA_TUSERDATA)
            {
                // A 24-byte Ray userdata fails this id test, so a 16-byte unpack is never applied
                // to a block of the wrong type.
                if (LuaAPI.xlua_gettypeid(L, index) != UnityEngineRay2D_TypeID)
                {
                    throw new Exception("invalid userdata for UnityEngine.Ray2D");
                }

                IntPtr buff = LuaAPI.lua_touserdata(L, index);
                if (!CopyByValue.UnPack(buff, 0, out val))
                {
                    throw new Exception("unpack fail for UnityEngine.Ray2D");
                }
            }
            else if (lua_type == LuaTypes.LUA_TTABLE)
            {
                // A table is decoded by the table overload of CopyByValue.UnPack, just as for Ray
                // and Bounds.
                CopyByValue.UnPack(this, L, index, out val);
            }
            else
            {
                val = (UnityEngine.Ray2D)objectCasters.GetCaster(typeof(UnityEngine.Ray2D))(L, index, null);
            }
        }

        /// <summary>
        /// Writes val over an existing Ray2D userdata. It throws for any other Lua type and for a
        /// userdata with a different id.
        /// </summary>
        public void UpdateUnityEngineRay2D(RealStatePtr L, int index, UnityEngine.Ray2D val)
        {
            if (LuaAPI.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
            {
                if (LuaAPI.xlua_gettypeid(L, index) != UnityEngineRay2D_TypeID)
                {
                    throw new Exception("invalid userdata for UnityEngine.Ray2D");
                }

                IntPtr buff = LuaAPI.lua_touserdata(L, index);
                // All 16 bytes of the Ray2D block are repacked from offset 0.
                if (!CopyByValue.Pack(buff, 0, val))
                {
                    throw new Exception("pack fail for UnityEngine.Ray2D ,value=" + val);
                }
            }
            else
            {
                throw new Exception("try to update a data with lua type:" + LuaAPI.lua_type(L, index));
            }
        }

        /// <summary>
        /// Builds a LuaTargetData from the slot at index. A userdata is taken as the C# object it
        /// wraps. A table gives a new instance with seven fields read by name. Anything else goes
        /// to the registered caster.
        /// </summary>
        public void Get(RealStatePtr L, int index, out LuaBattleDispatcherUtils.LuaTargetData val)
        {
            LuaTypes lua_type = LuaAPI.lua_type(L, index);
            if (lua_type == LuaTypes.LUA_TUSERDATA)
            {
                // FastGetCSObj returns the object behind the userdata, and the cast throws if that
                // object is not a LuaTargetData.
                val = (LuaBattleDispatcherUtils.LuaTargetData)FastGetCSObj(L, index);
            }
            else if (lua_type == LuaTypes.LUA_TTABLE)
            {
                // The table path starts from a freshly constructed instance. A key missing from
                // the table leaves that field at its constructed value.
                val = new LuaBattleDispatcherUtils.LuaTargetData();
                {
                    // The stack height is saved before the load, so the loaded value can be
                    // addressed by an absolute index. For example, with 3 values on the stack, the
                    // field is read from index 4, whatever index refers to.
                    int _gen_top = LuaAPI.lua_gettop(L);
                    // When LoadField returns true, the field's value sits on top of the stack.
                    // That value is converted by whichever Get overload matches the field's
                    // declared type.
                    if (Utils.LoadField(L, index, "isAttacker"))
                    {
                        Get(L, _gen_top + 1, out val.isAttacker);
                    }
                    // One value is popped whether or not LoadField returned true. This returns the
                    // stack to _gen_top only if LoadField leaves exactly one value in both cases.
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "battleID"))
                    {
                        Get(L, _gen_top + 1, out val.battleID);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "selfPos"))
                    {
                        // selfPos goes through the Get overload for its own type, so a position
                        // written as a Lua table is itself read field by field.
                        Get(L, _gen_top + 1, out val.selfPos);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "selfIndex"))
                    {
                        Get(L, _gen_top + 1, out val.selfIndex);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "targetPos"))
                    {
                        Get(L, _gen_top + 1, out val.targetPos);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "targetIndex"))
                    {
                        Get(L, _gen_top + 1, out val.targetIndex);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "atkPer"))
                    {
                        // atkPer is the last key read. A conversion error in any earlier field
                        // throws before the later keys are looked up.
                        Get(L, _gen_top + 1, out val.atkPer);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
            }
            else
            {
                // This branch receives every Lua type other than userdata and table, nil included,
                // and casts the caster's result to LuaTargetData.
                val = (LuaBattleDispatcherUtils.LuaTargetData)objectCasters.GetCaster(typeof(LuaBattleDispatcherUtils.LuaTargetData))(L, index, null);
            }
        }
        /// <summary>
        /// Reads a LuaSkillData with the same three-way dispatch as LuaTargetData. Its table keys
        /// match the first six of LuaTargetData, and delHp is read in place of atkPer.
        /// </summary>
        public void Get(RealStatePtr L, int index, out LuaBattleDispatcherUtils.LuaSkillData val)
        {
            LuaTypes lua_type = LuaAPI.lua_type(L, index);
            if (lua_type == LuaTypes.LUA_TUSERDATA)
            {
                // A userdata is unwrapped to its C# object and cast, without checking any struct
                // type id.
                val = (LuaBattleDispatcherUtils.LuaSkillData)FastGetCSObj(L, index);
            }
            else if (lua_type == LuaTypes.LUA_TTABLE)
            {
                // A new instance is created before any key is read, so keys that are absent keep
                // its constructed defaults.
                val = new LuaBattleDispatcherUtils.LuaSkillData();
                {
                    // Every key block saves the stack top, loads one field, converts it from
                    // _gen_top + 1 and pops one value, so the blocks can run in any order without
                    // disturbing each other.
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "isAttacker"))
                    {
                        Get(L, _gen_top + 1, out val.isAttacker);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "battleID"))
                    {
                        Get(L, _gen_top + 1, out val.battleID);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "selfPos"))
                    {
                        Get(L, _gen_top + 1, out val.selfPos);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "selfIndex"))
                    {
                        Get(L, _gen_top + 1, out val.selfIndex);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "targetPos"))
                    {
                        Get(L, _gen_top + 1, out val.targetPos);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "targetIndex"))
                    {
                        Get(L, _gen_top + 1, out val.targetIndex);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "delHp"))
                    {
                        // delHp is converted by the Get overload for its declared type. A Lua
                        // value that overload cannot handle makes it throw, after the earlier
                        // fields have already been set.
                        Get(L, _gen_top + 1, out val.delHp);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
            }
            else
            {
                // The caster fallback covers all non-table, non-userdata input for LuaSkillData.
                val = (LuaBattleDispatcherUtils.LuaSkillData)objectCasters.GetCaster(typeof(LuaBattleDispatcherUtils.LuaSkillData))(L, index, null);
            }
        }
        /// <summary>
        /// Reads a LuaMapTargetData. It uses the same userdata, table and caster dispatch, and
        /// reads ten named keys when given a table.
        /// </summary>
        public void Get(RealStatePtr L, int index, out LuaBattleDispatcherUtils.LuaMapTargetData val)
        {
            LuaTypes lua_type = LuaAPI.lua_type(L, index);
            if (lua_type == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaBattleDispatcherUtils.LuaMapTargetData)FastGetCSObj(L, index);
            }
            else if (lua_type == LuaTypes.LUA_TTABLE)
            {
                // Fields are filled one at a time on this instance. If a later key throws, the
                // method ends without producing a value.
                val = new LuaBattleDispatcherUtils.LuaMapTargetData();
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "troopID"))
                    {
                        // troopID is read first here, although in the LuaTargetData and
                        // LuaSkillData tables it is not a key at all.
                        Get(L, _gen_top + 1, out val.troopID);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "isAttacker"))
                    {
                        Get(L, _gen_top + 1, out val.isAttacker);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "battleID"))
                    {
                        Get(L, _gen_top + 1, out val.battleID);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "selfPos"))
                    {
                        Get(L, _gen_top + 1, out val.selfPos);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "msID"))
                    {
                        // msID is fetched with the same load, convert, pop pattern, so a table
                        // without it leaves the field at its default.
                        Get(L, _gen_top + 1, out val.msID);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "targetTroopID"))
                    {
                        // targetTroopID and targetMSID are separate keys, each read in its own
                        // block, so either one may be missing without affecting the other.
                        Get(L, _gen_top + 1, out val.targetTroopID);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "targetPos"))
                    {
                        Get(L, _gen_top + 1, out val.targetPos);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "targetMSID"))
                    {
                        Get(L, _gen_top + 1, out val.targetMSID);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "atkPer"))
                    {
                        Get(L, _gen_top + 1, out val.atkPer);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "delHp"))
                    {
                        // delHp is the last of the ten keys and the final step before the table
                        // branch ends.
                        Get(L, _gen_top + 1, out val.delHp);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
            }
            else
            {
                // Non-table, non-userdata values for LuaMapTargetData are converted by the
                // registered caster.
                val = (LuaBattleDispatcherUtils.LuaMapTargetData)objectCasters.GetCaster(typeof(LuaBattleDispatcherUtils.LuaMapTargetData))(L, index, null);
            }
        }
        /// <summary>
        /// Reads a LuaMapSkillData with the shared dispatch. In table form it takes eleven keys,
        /// from troopID and skillID through delHp and state.
        /// </summary>
        public void Get(RealStatePtr L, int index, out LuaBattleDispatcherUtils.LuaMapSkillData val)
        {
            LuaTypes lua_type = LuaAPI.lua_type(L, index);
            if (lua_type == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaBattleDispatcherUtils.LuaMapSkillData)FastGetCSObj(L, index);
            }
            else if (lua_type == LuaTypes.LUA_TTABLE)
            {
                // The instance exists before the first key is read, so a table with none of the
                // keys yields a default-constructed object.
                val = new LuaBattleDispatcherUtils.LuaMapSkillData();
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "troopID"))
                    {
                        Get(L, _gen_top + 1, out val.troopID);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "skillID"))
                    {
                        // skillID appears among these table readers only here, and it is read
                        // through the Get overload for its declared type.
                        Get(L, _gen_top + 1, out val.skillID);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "isAttacker"))
                    {
                        Get(L, _gen_top + 1, out val.isAttacker);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "battleID"))
                    {
                        Get(L, _gen_top + 1, out val.battleID);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "selfPos"))
                    {
                        Get(L, _gen_top + 1, out val.selfPos);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "msID"))
                    {
                        Get(L, _gen_top + 1, out val.msID);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "targetTroopID"))
                    {
                        Get(L, _gen_top + 1, out val.targetTroopID);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "targetPos"))
                    {
                        Get(L, _gen_top + 1, out val.targetPos);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "targetMSID"))
                    {
                        Get(L, _gen_top + 1, out val.targetMSID);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "delHp"))
                    {
                        Get(L, _gen_top + 1, out val.delHp);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "state"))
                    {
                        // state is the last key, and each block restores the stack height after
                        // its read, so this one starts at the same height as the first.
                        Get(L, _gen_top + 1, out val.state);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
            }
            else
            {
                // Any Lua type other than userdata and table uses the caster registered for
                // LuaMapSkillData.
                val = (LuaBattleDispatcherUtils.LuaMapSkillData)objectCasters.GetCaster(typeof(LuaBattleDispatcherUtils.LuaMapSkillData))(L, index, null);
            }
        }
        /// <summary>
        /// Reads a LuaCityTowerData. A table supplies five keys: battleID, asssetID, pos,
        /// allDurable and attackTroops.
        /// </summary>
        public void Get(RealStatePtr L, int index, out LuaBattleDispatcherUtils.LuaCityTowerData val)
        {
            LuaTypes lua_type = LuaAPI.lua_type(L, index);
            if (lua_type == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaBattleDispatcherUtils.LuaCityTowerData)FastGetCSObj(L, index);
            }
            else if (lua_type == LuaTypes.LUA_TTABLE)
            {
                val = new LuaBattleDispatcherUtils.LuaCityTowerData();
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "battleID"))
                    {
                        Get(L, _gen_top + 1, out val.battleID);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    // Table keys are matched exactly, so the Lua table must use the spelling
                    // asssetID for this field to be filled.
                    if (Utils.LoadField(L, index, "asssetID"))
                    {
                        Get(L, _gen_top + 1, out val.asssetID);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "pos"))
                    {
                        Get(L, _gen_top + 1, out val.pos);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "allDurable"))
                    {
                        Get(L, _gen_top + 1, out val.allDurable);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "attackTroops"))
                    {
                        // attackTroops is converted by the Get overload for its declared type. A
                        // nil or missing entry is handled entirely by that overload or by
                        // LoadField.
                        Get(L, _gen_top + 1, out val.attackTroops);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
            }
            else
            {
                // Values that are neither userdata nor table become a LuaCityTowerData through the
                // registered caster.
                val = (LuaBattleDispatcherUtils.LuaCityTowerData)objectCasters.GetCaster(typeof(LuaBattleDispatcherUtils.LuaCityTowerData))(L, index, null);
            }
        }
        /// <summary>
        /// Reads a LuaMapWeaponData. A table supplies eleven keys, including isTemp and the two
        /// buff fields.
        /// </summary>
        public void Get(RealStatePtr L, int index, out LuaBattleDispatcherUtils.LuaMapWeaponData val)
        {
            LuaTypes lua_type = LuaAPI.lua_type(L, index);
            if (lua_type == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaBattleDispatcherUtils.LuaMapWeaponData)FastGetCSObj(L, index);
            }
            else if (lua_type == LuaTypes.LUA_TTABLE)
            {
                // Each field starts at its constructed value and is overwritten only when
                // LoadField reports the key.
                val = new LuaBattleDispatcherUtils.LuaMapWeaponData();
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "troopID"))
                    {
                        Get(L, _gen_top + 1, out val.troopID);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "battleID"))
                    {
                        Get(L, _gen_top + 1, out val.battleID);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "isAttacker"))
                    {
                        Get(L, _gen_top + 1, out val.isAttacker);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "isTemp"))
                    {
                        Get(L, _gen_top + 1, out val.isTemp);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "msID"))
                    {
                        Get(L, _gen_top + 1, out val.msID);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "targetTroopID"))
                    {
                        Get(L, _gen_top + 1, out val.targetTroopID);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "targetPos"))
                    {
                        Get(L, _gen_top + 1, out val.targetPos);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "targetMSID"))
                    {
                        Get(L, _gen_top + 1, out val.targetMSID);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "delHp"))
                    {
                        Get(L, _gen_top + 1, out val.delHp);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "targetBuffs"))
                    {
                        // targetBuffs and selfBuffs are separate keys. Each is handed to the Get
                        // overload for its field type.
                        Get(L, _gen_top + 1, out val.targetBuffs);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "selfBuffs"))
                    {
                        Get(L, _gen_top + 1, out val.selfBuffs);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
            }
            else
            {
                // The caster path applies to every Lua type apart from userdata and table.
                val = (LuaBattleDispatcherUtils.LuaMapWeaponData)objectCasters.GetCaster(typeof(LuaBattleDispatcherUtils.LuaMapWeaponData))(L, index, null);
            }
        }
        /// <summary>
        /// Reads a LuaDisplayData. A table supplies twenty-two keys, covering troop state, ship
        /// levels, buffs, the player's name and icon, positions, and flags.
        /// </summary>
        public void Get(RealStatePtr L, int index, out LuaBattleDispatcherUtils.LuaDisplayData val)
        {
            LuaTypes lua_type = LuaAPI.lua_type(L, index);
            if (lua_type == LuaTypes.LUA_TUSERDATA)
            {
                val = (LuaBattleDispatcherUtils.LuaDisplayData)FastGetCSObj(L, index);
            }
            else if (lua_type == LuaTypes.LUA_TTABLE)
            {
                // A table that lacks some of the twenty-two keys still produces an instance, with
                // those fields left at their constructed values.
                val = new LuaBattleDispatcherUtils.LuaDisplayData();
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "troopID"))
                    {
                        Get(L, _gen_top + 1, out val.troopID);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "soldiertype"))
                    {
                        Get(L, _gen_top + 1, out val.soldiertype);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "hp"))
                    {
                        Get(L, _gen_top + 1, out val.hp);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "maxhp"))
                    {
                        Get(L, _gen_top + 1, out val.maxhp);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "isattacker"))
                    {
                        // Lua keys are case-sensitive, and this reader asks for isattacker in
                        // lowercase. A table written with isAttacker, the key the other readers
                        // use, leaves this field unset.
                        Get(L, _gen_top + 1, out val.isattacker);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "ismonster"))
                    {
                        Get(L, _gen_top + 1, out val.ismonster);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "isStart"))
                    {
                        Get(L, _gen_top + 1, out val.isStart);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "shipLevel"))
                    {
                        Get(L, _gen_top + 1, out val.shipLevel);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "shipLCount"))
                    {
                        Get(L, _gen_top + 1, out val.shipLCount);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "maxLevel"))
                    {
                        Get(L, _gen_top + 1, out val.maxLevel);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "buffs"))
                    {
                        // buffs and buffsInfo are two separate keys, each converted by the
                        // overload for its own field type.
                        Get(L, _gen_top + 1, out val.buffs);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "buffsInfo"))
                    {
                        Get(L, _gen_top + 1, out val.buffsInfo);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "playerName"))
                    {
                        Get(L, _gen_top + 1, out val.playerName);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "icon"))
                    {
                        Get(L, _gen_top + 1, out val.icon);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "srcPos"))
                    {
                        Get(L, _gen_top + 1, out val.srcPos);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "owner"))
                    {
                        Get(L, _gen_top + 1, out val.owner);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "pos"))
                    {
                        // pos and srcPos are separate keys, with types srcPosType and dstPosType
                        // read as their own keys further down.
                        Get(L, _gen_top + 1, out val.pos);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "srcPosType"))
                    {
                        Get(L, _gen_top + 1, out val.srcPosType);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "dstPosType"))
                    {
                        Get(L, _gen_top + 1, out val.dstPosType);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "isShowInBattleAnim"))
                    {
                        Get(L, _gen_top + 1, out val.isShowInBattleAnim);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "isMiss"))
                    {
                        Get(L, _gen_top + 1, out val.isMiss);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
                {
                    int _gen_top = LuaAPI.lua_gettop(L);
                    if (Utils.LoadField(L, index, "atkShowHp"))
                    {
                        // atkShowHp is the last of the twenty-two reads. After its pop, the stack
                        // is back at the height it had before the table branch began.
                        Get(L, _gen_top + 1, out val.atkShowHp);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
            }
            else
            {
                // Nil and the other non-table, non-userdata values go to the caster for
                // LuaDisplayData, and its result is cast to that type.
                val = (LuaBattleDispatcherUtils.LuaDisplayData)objectCasters.GetCaster(typeof(LuaBattleDispatcherUtils.LuaDisplayData))(L, index, null);
            }
        }
    }
}
