/*
 * Exposes LuaBattleDispatcherUtils.LuaMapWeaponData to Lua through xLua. __Register registers a
 * getter and a setter for each of its eleven fields, plus a constructor. Lua code builds instances
 * through __CreateInstance, which checks the argument count and types before calling the C#
 * constructor, and it reads or writes fields through the get_ and set_ callbacks. Every callback
 * first looks up the ObjectTranslator for the Lua state L, takes the target object from stack slot
 * 1, and turns any C# exception into a Lua error carrying the exception text. The callbacks are
 * private and referenced only from __Register, so that method must run for a Lua state before Lua
 * can reach any of them.
 */
using System;
using UnityEngine;
using XLua;
using LuaDLL = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace CSObjectWrap
{
    /// <summary>
    /// Holds only static callbacks. It keeps no state of its own: each call gets the translator
    /// that belongs to the Lua state it is given.
    /// </summary>
    public class LuaBattleDispatcherUtilsLuaMapWeaponDataWrap 
    {
        
		/// <summary>
		/// Registers the instance side of the type first (field getters and setters between
		/// BeginObjectRegister and EndObjectRegister), then the class side (constructor and class
		/// fields between BeginClassRegister and EndClassRegister). Each Begin call is paired with
		/// its End call, and registrations made between them belong to that pair.
		/// </summary>
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(LuaBattleDispatcherUtils.LuaMapWeaponData);
			// The two 11s equal the eleven getters and eleven setters registered below, and the
			// zeros match the absence of registered methods. Keep these counts in step with the
			// lists whenever a field is added or removed.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 11, 11, -1);
			
			
			// Each getter is registered under the C# field name, so a Lua read such as
			// data.troopID runs get_troopID with data in slot 1.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "troopID", get_troopID);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "battleID", get_battleID);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "isAttacker", get_isAttacker);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "isTemp", get_isTemp);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "msID", get_msID);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "targetTroopID", get_targetTroopID);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "targetPos", get_targetPos);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "targetMSID", get_targetMSID);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "delHp", get_delHp);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "targetBuffs", get_targetBuffs);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "selfBuffs", get_selfBuffs);
			
			// Setters use the same names as the getters. A Lua assignment such as data.msID = 5
			// runs set_msID with data in slot 1 and 5 in slot 2.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "troopID", set_troopID);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "battleID", set_battleID);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "isAttacker", set_isAttacker);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "isTemp", set_isTemp);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "msID", set_msID);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "targetTroopID", set_targetTroopID);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "targetPos", set_targetPos);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "targetMSID", set_targetMSID);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "delHp", set_delHp);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "targetBuffs", set_targetBuffs);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "selfBuffs", set_selfBuffs);
			
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

			// __CreateInstance becomes the constructor. The 1 equals the single class field
			// registered below, and the zeros match the absence of static getters and setters.
			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			// Lets Lua code reach the System.Type of the wrapped class through the class table.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", type);
			
			Utils.EndClassRegister(type, L, translator);
		}
		
		/// <summary>
		/// MonoPInvokeCallback marks each static callback as callable from native Lua code, which
		/// ahead-of-time compiled platforms require.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                // Constructor arguments start at slot 2, so the eleven arguments make a stack of
                // 12. For example, a call with ten arguments gives a top of 11 and falls through
                // to the invalid-arguments error. troopID and battleID accept either a Lua number
                // or an int64 value. msID must be a plain Lua number, and the six array slots must
                // be assignable to the listed array types.
                if(LuaDLL.lua_gettop(L) == 12 && (LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 2) || LuaDLL.lua_isint64(L, 2)) && (LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 3) || LuaDLL.lua_isint64(L, 3)) && LuaTypes.LUA_TBOOLEAN == LuaDLL.lua_type(L, 4) && LuaTypes.LUA_TBOOLEAN == LuaDLL.lua_type(L, 5) && LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 6) && translator.Assignable<long[]>(L, 7) && translator.Assignable<int[]>(L, 8) && translator.Assignable<int[]>(L, 9) && translator.Assignable<long[]>(L, 10) && translator.Assignable<int[]>(L, 11) && translator.Assignable<int[]>(L, 12)) 
                {
                    // The conversions below run only after the type checks above have passed, so
                    // each slot already holds a value of the expected kind.
                    long _troopID = LuaDLL.lua_toint64(L, 2);
                    long _battleID = LuaDLL.lua_toint64(L, 3);
                    bool _isAttacker = LuaDLL.lua_toboolean(L, 4);
                    bool _isTemp = LuaDLL.lua_toboolean(L, 5);
                    // msID is read as a 32-bit integer, unlike the two 64-bit IDs above.
                    int _msID = LuaDLL.xlua_tointeger(L, 6);
                    // The arrays are converted by the translator. Their element types decide which
                    // check above they had to pass: long[] for targetTroopID and delHp, int[] for
                    // the rest.
                    long[] _targetTroopID = (long[])translator.GetObject(L, 7, typeof(long[]));
                    int[] _targetPos = (int[])translator.GetObject(L, 8, typeof(int[]));
                    int[] _targetMSID = (int[])translator.GetObject(L, 9, typeof(int[]));
                    long[] _delHp = (long[])translator.GetObject(L, 10, typeof(long[]));
                    int[] _targetBuffs = (int[])translator.GetObject(L, 11, typeof(int[]));
                    int[] _selfBuffs = (int[])translator.GetObject(L, 12, typeof(int[]));
                    
                    LuaBattleDispatcherUtils.LuaMapWeaponData gen_ret = new LuaBattleDispatcherUtils.LuaMapWeaponData(_troopID, _battleID, _isAttacker, _isTemp, _msID, _targetTroopID, _targetPos, _targetMSID, _delHp, _targetBuffs, _selfBuffs);
                    // The new object is pushed as the single return value, which is why the
                    // function returns 1.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // Exceptions thrown by the translator or by the constructor reach Lua as an error
                // whose message begins with "c# exception:" followed by the exception text.
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached only when the count or type checks fail. No constructor is called, and Lua
            // gets this fixed message instead.
            return LuaDLL.luaL_error(L, "invalid arguments to LuaBattleDispatcherUtils.LuaMapWeaponData constructor!");
            
        }
        
		
		
		
		
		
		/// <summary>
		/// Each getter reads the object in slot 1 and pushes one field, so it returns 1 result. An
		/// exception while fetching the object or reading the field becomes a Lua error instead.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_troopID(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				LuaBattleDispatcherUtils.LuaMapWeaponData gen_to_be_invoked;
			    // Slot 1 is the object the field was read from, as in data.troopID.
			    translator.Get(L, 1, out gen_to_be_invoked);
                // The 64-bit IDs are pushed with lua_pushint64 so that Lua gets the full long
                // value.
                LuaDLL.lua_pushint64(L, gen_to_be_invoked.troopID);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_battleID(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				LuaBattleDispatcherUtils.LuaMapWeaponData gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.lua_pushint64(L, gen_to_be_invoked.battleID);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_isAttacker(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				LuaBattleDispatcherUtils.LuaMapWeaponData gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.lua_pushboolean(L, gen_to_be_invoked.isAttacker);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_isTemp(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				LuaBattleDispatcherUtils.LuaMapWeaponData gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.lua_pushboolean(L, gen_to_be_invoked.isTemp);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_msID(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				LuaBattleDispatcherUtils.LuaMapWeaponData gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                // msID is an int, so it goes through the integer push rather than the int64 one.
                LuaDLL.xlua_pushinteger(L, gen_to_be_invoked.msID);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_targetTroopID(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				LuaBattleDispatcherUtils.LuaMapWeaponData gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                // Array fields are handed to the translator, which picks the Lua representation
                // for a long[] or an int[].
                translator.Push(L, gen_to_be_invoked.targetTroopID);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_targetPos(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				LuaBattleDispatcherUtils.LuaMapWeaponData gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                translator.Push(L, gen_to_be_invoked.targetPos);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_targetMSID(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				LuaBattleDispatcherUtils.LuaMapWeaponData gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                translator.Push(L, gen_to_be_invoked.targetMSID);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_delHp(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				LuaBattleDispatcherUtils.LuaMapWeaponData gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                translator.Push(L, gen_to_be_invoked.delHp);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_targetBuffs(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				LuaBattleDispatcherUtils.LuaMapWeaponData gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                translator.Push(L, gen_to_be_invoked.targetBuffs);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_selfBuffs(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				LuaBattleDispatcherUtils.LuaMapWeaponData gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                translator.Push(L, gen_to_be_invoked.selfBuffs);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Each setter takes the object from slot 1 and the new value from slot 2, assigns the
        /// field, and returns 0 because an assignment gives back no results.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_troopID(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LuaBattleDispatcherUtils.LuaMapWeaponData gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                // Unlike the constructor, the setters do not check the type of slot 2 before
                // converting it.
                gen_to_be_invoked.troopID = LuaDLL.lua_toint64(L, 2);
				// Writes the changed object back to the Lua value in slot 1. Without this step, a
				// change made to a copy returned by Get would not reach Lua.
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_battleID(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LuaBattleDispatcherUtils.LuaMapWeaponData gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.battleID = LuaDLL.lua_toint64(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_isAttacker(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LuaBattleDispatcherUtils.LuaMapWeaponData gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.isAttacker = LuaDLL.lua_toboolean(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_isTemp(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LuaBattleDispatcherUtils.LuaMapWeaponData gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.isTemp = LuaDLL.lua_toboolean(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_msID(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LuaBattleDispatcherUtils.LuaMapWeaponData gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                // msID is read as a 32-bit integer, matching how the constructor reads it.
                gen_to_be_invoked.msID = LuaDLL.xlua_tointeger(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_targetTroopID(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LuaBattleDispatcherUtils.LuaMapWeaponData gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                // Int64[] is the same type as the long[] the constructor accepts, and the
                // translator converts slot 2 to it.
                gen_to_be_invoked.targetTroopID = (Int64[])translator.GetObject(L, 2, typeof(Int64[]));
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_targetPos(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LuaBattleDispatcherUtils.LuaMapWeaponData gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.targetPos = (Int32[])translator.GetObject(L, 2, typeof(Int32[]));
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_targetMSID(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LuaBattleDispatcherUtils.LuaMapWeaponData gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.targetMSID = (Int32[])translator.GetObject(L, 2, typeof(Int32[]));
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_delHp(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LuaBattleDispatcherUtils.LuaMapWeaponData gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                // delHp holds 64-bit values like targetTroopID, so it also converts to Int64[];
                // the other array setters use Int32[].
                gen_to_be_invoked.delHp = (Int64[])translator.GetObject(L, 2, typeof(Int64[]));
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_targetBuffs(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LuaBattleDispatcherUtils.LuaMapWeaponData gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.targetBuffs = (Int32[])translator.GetObject(L, 2, typeof(Int32[]));
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_selfBuffs(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LuaBattleDispatcherUtils.LuaMapWeaponData gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.selfBuffs = (Int32[])translator.GetObject(L, 2, typeof(Int32[]));
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
