/*
 * Exposes the LuaWorldMapUtils.PointKVEBoss struct to xLua. __Register installs a constructor plus
 * getter and setter callbacks for its pointCommon and phase fields, and each callback reads its
 * arguments off the Lua stack, works on the struct and pushes any result back. Every callback
 * first looks up the ObjectTranslator for the calling state, and turns any C# exception into a Lua
 * error carrying the exception text. Setters take a copy of the struct, change the copy and hand
 * it back through translator.Update, because a struct read by Get is a separate value.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace CSObjectWrap
{
    public class LuaWorldMapUtilsPointKVEBossWrap
    {
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The two 2 arguments match the two getters and two setters registered below, and the
            // zeros mean no metamethods and no methods are added on the object side.
            Utils.BeginObjectRegister(typeof(LuaWorldMapUtils.PointKVEBoss), L, translator, 0, 0, 2, 2, -1);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "pointCommon", get_pointCommon);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "phase", get_phase);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "pointCommon", set_pointCommon);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "phase", set_phase);
            Utils.EndObjectRegister(typeof(LuaWorldMapUtils.PointKVEBoss), L, translator, null, null, null, null, null);
            // The class side makes __CreateInstance the constructor, so calling the class from Lua
            // builds a new PointKVEBoss; UnderlyingSystemType is its only static entry.
            Utils.BeginClassRegister(typeof(LuaWorldMapUtils.PointKVEBoss), L, __CreateInstance, 1, 0, 0);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaWorldMapUtils.PointKVEBoss));
            Utils.EndClassRegister(typeof(LuaWorldMapUtils.PointKVEBoss), L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // Only a stack of exactly 11 values is accepted: slot 1 is not read and slots 2 to
                // 11 carry the ten constructor arguments. Any other count, such as a Lua call with
                // nine arguments, falls through to the invalid-arguments error.
                if (LuaAPI.lua_gettop(L) == 11)
                {
                    // The string slots (2, 6, 8) also accept nil, the 64-bit slots (5, 7, 10)
                    // accept either a plain number or an int64 value, and the int slots (3, 4, 9,
                    // 11) must be numbers. A single mismatch skips construction and ends in the
                    // invalid-arguments error.
                    if((LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 4) && (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 5) || LuaAPI.lua_isint64(L, 5))&& (LuaAPI.lua_isnil(L, 6) || LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TSTRING)&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 7) || LuaAPI.lua_isint64(L, 7))&& (LuaAPI.lua_isnil(L, 8) || LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TSTRING)&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 9) && (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 10) || LuaAPI.lua_isint64(L, 10)) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 11))
                    {
                        string _pointType = LuaAPI.lua_tostring(L, 2);
                        int _tileKey = LuaAPI.xlua_tointeger(L, 3);
                        int _pos = LuaAPI.xlua_tointeger(L, 4);
                        long _playerID = LuaAPI.lua_toint64(L, 5);
                        string _name = LuaAPI.lua_tostring(L, 6);
                        long _unionID = LuaAPI.lua_toint64(L, 7);
                        string _unionFlag = LuaAPI.lua_tostring(L, 8);
                        int _owner = LuaAPI.xlua_tointeger(L, 9);
                        long _battleID = LuaAPI.lua_toint64(L, 10);
                        int _phase = LuaAPI.xlua_tointeger(L, 11);
                        
                            LuaWorldMapUtils.PointKVEBoss gen_ret = new LuaWorldMapUtils.PointKVEBoss(_pointType, _tileKey, _pos, _playerID, _name, _unionID, _unionFlag, _owner, _battleID, _phase);
                            // The new struct is pushed as the only return value, which is why the
                            // callback returns 1.
                            translator.Push(L, gen_ret);
                        return 1;
                    }
                    
                }
            } catch(System.Exception gen_e) {
                // Any exception thrown while reading arguments or running the constructor becomes
                // a Lua error whose message starts with "c# exception:".
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LuaWorldMapUtils.PointKVEBoss constructor!");
            
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_pointCommon(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				// Slot 1 holds the PointKVEBoss whose field is read, and its pointCommon is pushed
				// through the translator.
				LuaWorldMapUtils.PointKVEBoss gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				
                translator.Push(L, gen_to_be_invoked.pointCommon);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_phase(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointKVEBoss gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // phase is pushed directly as a Lua integer without going through the translator.
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.phase);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_pointCommon(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // gen_to_be_invoked is a copy of the struct in slot 1, so assigning to it alone
                // would leave the Lua-side value unchanged. translator.Update below passes the
                // modified copy back for slot 1.
                LuaWorldMapUtils.PointKVEBoss gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaWorldMapUtils.PointCommon gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.pointCommon = gen_value;
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Setters return 0 because they leave no results for Lua.
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_phase(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointKVEBoss gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // The new value in slot 2 is read with xlua_tointeger, without the type checks the
                // constructor applies.
                gen_to_be_invoked.phase = LuaAPI.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
