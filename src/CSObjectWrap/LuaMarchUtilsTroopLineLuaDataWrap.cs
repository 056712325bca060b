/*
 * Binds LuaMarchUtils.TroopLineLuaData for Lua, with a twelve-argument constructor and a getter
 * and a setter for each of its twelve members. __Register puts the accessors on the object
 * metatable and the constructor on the class table. Lua reads obj.srcX through get_srcX and writes
 * obj.srcX = v through set_srcX. Every accessor fetches the instance from stack slot 1. Setters
 * also read the new value from slot 2 and write the instance back with translator.Update.
 * Exceptions from any step become Lua errors prefixed with "c# exception:".
 */
using UnityEngine;
using System;
using XLua.LuaDLL;
using XLua;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters;
using LuaDLL = XLua.LuaDLL.Lua;


namespace CSObjectWrap
{
    public class LuaMarchUtilsTroopLineLuaDataWrap
    {
	    public static void __Register(IntPtr L)
        {
        	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(LuaMarchUtils.TroopLineLuaData);
			// The two zeros are the metamethod and method counts. The two 12s are the getter and
			// setter counts, and they match the RegisterFunc calls that follow, one getter and one
			// setter per member.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 12, 12);
			
			// The order of registration here is separate from the constructor's argument order:
			// extraArgs is listed first but is the eleventh constructor argument.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "extraArgs", get_extraArgs);
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "srcX", get_srcX);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "srcY", get_srcY);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "dstX", get_dstX);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "dstY", get_dstY);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "troopLineType", get_troopLineType);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "troopType", get_troopType);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "destType", get_destType);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "mainSrcIType", get_mainSrcIType);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "mainDesIType", get_mainDesIType);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "shipType", get_shipType);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "isDelete", get_isDelete);
			
			// Setters use the same names as the getters, so every member can be both read and
			// written from Lua.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "extraArgs", set_extraArgs);
			
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "srcX", set_srcX);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "srcY", set_srcY);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "dstX", set_dstX);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "dstY", set_dstY);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "troopLineType", set_troopLineType);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "troopType", set_troopType);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "destType", set_destType);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "mainSrcIType", set_mainSrcIType);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "mainDesIType", set_mainDesIType);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "shipType", set_shipType);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "isDelete", set_isDelete);
			
			Utils.EndObjectRegister(type, L, translator, null, null, 
			    null, null, null);

		    // Only one class entry, UnderlyingSystemType, is registered. Construction goes through
		    // __CreateInstance instead.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaMarchUtils.TroopLineLuaData));
			
			
			Utils.EndClassRegister(type, L, translator);
        }
        
        
        /// <summary>
        /// Builds a TroopLineLuaData when Lua calls the class table. Slot 1 holds the called table
        /// itself, so a valid call has 13 stack slots, with the twelve constructor arguments in
        /// slots 2 to 13.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // Every slot is type-checked before any conversion. Slots 2 to 10 and 13 must be
                // numbers, slot 11 must be a string or nil, and slot 12 must be something the
                // translator can assign to int[]. For example, a call with eleven arguments gives
                // gettop 12, skips this branch and ends in the invalid-arguments error below.
                if(LuaDLL.lua_gettop(L) == 13 && LuaDLL.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && LuaDLL.lua_type(L, 3) == LuaTypes.LUA_TNUMBER && LuaDLL.lua_type(L, 4) == LuaTypes.LUA_TNUMBER && LuaDLL.lua_type(L, 5) == LuaTypes.LUA_TNUMBER && LuaDLL.lua_type(L, 6) == LuaTypes.LUA_TNUMBER && LuaDLL.lua_type(L, 7) == LuaTypes.LUA_TNUMBER && LuaDLL.lua_type(L, 8) == LuaTypes.LUA_TNUMBER && LuaDLL.lua_type(L, 9) == LuaTypes.LUA_TNUMBER && LuaDLL.lua_type(L, 10) == LuaTypes.LUA_TNUMBER && (LuaDLL.lua_isnil(L, 11) || LuaDLL.lua_type(L, 11) == LuaTypes.LUA_TSTRING) && translator.Assignable<int[]>(L, 12) && LuaDLL.lua_type(L, 13) == LuaTypes.LUA_TNUMBER)
                {
                    int _srcX = LuaDLL.xlua_tointeger(L, 2);
                    int _srcY = LuaDLL.xlua_tointeger(L, 3);
                    int _dstX = LuaDLL.xlua_tointeger(L, 4);
                    int _dstY = LuaDLL.xlua_tointeger(L, 5);
                    int _troopLineType = LuaDLL.xlua_tointeger(L, 6);
                    int _troopType = LuaDLL.xlua_tointeger(L, 7);
                    int _destType = LuaDLL.xlua_tointeger(L, 8);
                    int _mainSrcIType = LuaDLL.xlua_tointeger(L, 9);
                    int _mainDesIType = LuaDLL.xlua_tointeger(L, 10);
                    // A nil ship type passes the check above and reaches the constructor as null.
                    string _shipType = LuaDLL.lua_tostring(L, 11);
                    // The array argument is converted by the translator rather than read as a
                    // primitive, which is why the check above uses Assignable<int[]> for this
                    // slot.
                    int[] _extraArgs = (int[])translator.GetObject(L, 12, typeof(int[]));
                    int _isDelete = LuaDLL.xlua_tointeger(L, 13);
                    
                    // The constructor takes shipType tenth, extraArgs eleventh and isDelete last,
                    // the same order the Lua caller must use.
                    LuaMarchUtils.TroopLineLuaData gen_ret = new LuaMarchUtils.TroopLineLuaData(_srcX, _srcY, _dstX, _dstY, _troopLineType, _troopType, _destType, _mainSrcIType, _mainDesIType, _shipType, _extraArgs, _isDelete);
                    // Push hands the new instance to Lua. Returning 1 reports that single result.
                    translator.Push(L, gen_ret);
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached when the argument count or any slot type fails the check. A mismatched call
            // raises a Lua error instead of building an object from partly converted values.
            return LuaDLL.luaL_error(L, "invalid arguments to LuaMarchUtils.TroopLineLuaData constructor!");
        }
        
        /// <summary>
        /// Unlike the integer getters, this one pushes the int[] through translator.Push, so Lua
        /// receives the translator's representation of the array rather than a number.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int get_extraArgs(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				// Slot 1 is the object being indexed from Lua. An exception from this conversion
				// or from the member read is reported by the catch below.
				translator.Get(L, 1, out gen_to_be_invoked);
                translator.Push(L, gen_to_be_invoked.extraArgs);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            // A getter always pushes exactly one value, so it returns 1.
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int get_srcX(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
                // Coordinates and type codes are C# ints and are pushed as Lua integers.
                LuaDLL.xlua_pushinteger(L, gen_to_be_invoked.srcX);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int get_srcY(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.xlua_pushinteger(L, gen_to_be_invoked.srcY);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int get_dstX(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
                // Same pattern as get_srcX, reading dstX.
                LuaDLL.xlua_pushinteger(L, gen_to_be_invoked.dstX);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int get_dstY(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.xlua_pushinteger(L, gen_to_be_invoked.dstY);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int get_troopLineType(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.xlua_pushinteger(L, gen_to_be_invoked.troopLineType);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int get_troopType(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
                // troopType is returned as a plain integer. Its meaning is left to the Lua code
                // that reads it.
                LuaDLL.xlua_pushinteger(L, gen_to_be_invoked.troopType);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int get_destType(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.xlua_pushinteger(L, gen_to_be_invoked.destType);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int get_mainSrcIType(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
                // mainSrcIType and mainDesIType are separate members with mirrored source and
                // destination names. Each has its own getter and setter.
                LuaDLL.xlua_pushinteger(L, gen_to_be_invoked.mainSrcIType);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int get_mainDesIType(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.xlua_pushinteger(L, gen_to_be_invoked.mainDesIType);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int get_shipType(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
                // shipType is the only string member, so it is pushed with lua_pushstring rather
                // than as an integer.
                LuaDLL.lua_pushstring(L, gen_to_be_invoked.shipType);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int get_isDelete(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
                // isDelete is an int, not a bool, so Lua sees a number. In Lua even 0 is truthy,
                // so script code has to compare the value rather than test it directly.
                LuaDLL.xlua_pushinteger(L, gen_to_be_invoked.isDelete);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Replaces the whole array reference. Individual elements are not edited through this
        /// setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int set_extraArgs(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				// The value being assigned sits in slot 2, after the instance in slot 1, and is
				// converted to int[] by the translator.
				gen_to_be_invoked.extraArgs = (int[])translator.GetObject(L, 2, typeof(int[]));
				
				// translator.Get can give back a copy of the Lua-side value. Update stores the
				// changed instance back into slot 1, and without it an edit made to a copy would
				// not be seen by Lua.
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            // Setters push nothing, so they return 0.
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int set_srcX(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				// The new integer is read from slot 2 and assigned before the write-back below.
				gen_to_be_invoked.srcX = LuaDLL.xlua_tointeger(L, 2);
				
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int set_srcY(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				gen_to_be_invoked.srcY = LuaDLL.xlua_tointeger(L, 2);
				
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int set_dstX(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				// Same read, assign and write-back sequence as set_srcX, for dstX.
				gen_to_be_invoked.dstX = LuaDLL.xlua_tointeger(L, 2);
				
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int set_dstY(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				gen_to_be_invoked.dstY = LuaDLL.xlua_tointeger(L, 2);
				
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int set_troopLineType(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				// troopLineType is stored as whatever integer Lua assigns. No range is enforced
				// here.
				gen_to_be_invoked.troopLineType = LuaDLL.xlua_tointeger(L, 2);
				
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int set_troopType(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				gen_to_be_invoked.troopType = LuaDLL.xlua_tointeger(L, 2);
				
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int set_destType(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				// destType follows the same setter sequence: slot 2 is read, assigned and written
				// back to slot 1.
				gen_to_be_invoked.destType = LuaDLL.xlua_tointeger(L, 2);
				
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int set_mainSrcIType(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				gen_to_be_invoked.mainSrcIType = LuaDLL.xlua_tointeger(L, 2);
				
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int set_mainDesIType(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				// Update must come after the assignment, so the stored instance already holds the
				// new value.
				gen_to_be_invoked.mainDesIType = LuaDLL.xlua_tointeger(L, 2);
				
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int set_shipType(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				// Read with lua_tostring, so assigning nil from Lua stores null, just as the
				// constructor accepts nil for this member.
				gen_to_be_invoked.shipType = LuaDLL.lua_tostring(L, 2);
				
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int set_isDelete(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
                LuaMarchUtils.TroopLineLuaData gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				// The flag is stored as an int. Lua has to assign a number here, matching what the
				// constructor requires in slot 13.
				gen_to_be_invoked.isDelete = LuaDLL.xlua_tointeger(L, 2);
				
				// The write-back applies here too, so the new isDelete value is seen on later
				// reads from Lua.
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
		
		
    }
}
