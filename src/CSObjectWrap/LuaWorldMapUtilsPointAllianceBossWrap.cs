/*
 * Exposes LuaWorldMapUtils.PointAllianceBoss to Lua through xLua, letting Lua scripts construct it
 * from thirteen arguments and read or assign five of its fields. __Register has to run for a Lua
 * state first; it records each getter and setter under its field name and installs
 * __CreateInstance as the class's constructor. Each callback looks up the ObjectTranslator for the
 * state pointer L, reads arguments from fixed stack slots, and converts any C# exception into a
 * Lua error. Setters write the modified instance back to the Lua stack after assigning.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL;

namespace CSObjectWrap
{
    /// <summary>
    /// Carries no state; only the static callbacks and registration matter.
    /// </summary>
    public class LuaWorldMapUtilsPointAllianceBossWrap 
    {
		public LuaWorldMapUtilsPointAllianceBossWrap()
		{
		}
		
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(LuaWorldMapUtils.PointAllianceBoss);
			
			// Five getters and five setters, no metamethods and no methods; these counts must stay
			// in step with the RegisterFunc calls below.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 5, 5);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "pointCommon", get_pointCommon);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "point", get_point);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "prefab", get_prefab);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "hpPercent", get_hpPercent);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "level", get_level);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "pointCommon", set_pointCommon);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "point", set_point);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "prefab", set_prefab);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "hpPercent", set_hpPercent);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "level", set_level);
			
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

			// Reserves one class field for UnderlyingSystemType and makes calling the class table
			// run __CreateInstance.
			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaWorldMapUtils.PointAllianceBoss));
			
			Utils.EndClassRegister(type, L, translator);
		}
		
        /// <summary>
        /// The class table sits in slot 1, so the thirteen constructor arguments fill slots 2
        /// through 14 and the stack top must be exactly 14.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try 
			{
				// String slots accept nil or a string, int slots require a Lua number, and the
				// three long slots (5, 7, 10) accept a number or an int64 value; a call with
				// twelve arguments leaves the top at 13 and goes straight to the invalid-arguments
				// error.
				if(LuaDLL.Lua.lua_gettop(L) == 14 && (LuaDLL.Lua.lua_isnil(L, 2) || LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& LuaDLL.Lua.lua_type(L, 3) == LuaTypes.LUA_TNUMBER && LuaDLL.Lua.lua_type(L, 4) == LuaTypes.LUA_TNUMBER && (LuaDLL.Lua.lua_type(L, 5) == LuaTypes.LUA_TNUMBER || LuaDLL.Lua.lua_isint64(L, 5)) && (LuaDLL.Lua.lua_isnil(L, 6) || LuaDLL.Lua.lua_type(L, 6) == LuaTypes.LUA_TSTRING)&& (LuaDLL.Lua.lua_type(L, 7) == LuaTypes.LUA_TNUMBER || LuaDLL.Lua.lua_isint64(L, 7)) && (LuaDLL.Lua.lua_isnil(L, 8) || LuaDLL.Lua.lua_type(L, 8) == LuaTypes.LUA_TSTRING)&& LuaDLL.Lua.lua_type(L, 9) == LuaTypes.LUA_TNUMBER && (LuaDLL.Lua.lua_type(L, 10) == LuaTypes.LUA_TNUMBER || LuaDLL.Lua.lua_isint64(L, 10)) && (LuaDLL.Lua.lua_isnil(L, 11) || LuaDLL.Lua.lua_type(L, 11) == LuaTypes.LUA_TSTRING)&& (LuaDLL.Lua.lua_isnil(L, 12) || LuaDLL.Lua.lua_type(L, 12) == LuaTypes.LUA_TSTRING)&& LuaDLL.Lua.lua_type(L, 13) == LuaTypes.LUA_TNUMBER && LuaDLL.Lua.lua_type(L, 14) == LuaTypes.LUA_TNUMBER)
				{
					string _point = LuaDLL.Lua.lua_tostring(L, 2);
					int _num = LuaDLL.Lua.xlua_tointeger(L, 3);
					int _time = LuaDLL.Lua.xlua_tointeger(L, 4);
					// The 64-bit reads for killUser, objKey and playerIndex keep values beyond the
					// 32-bit range intact.
					long _killUser = LuaDLL.Lua.lua_toint64(L, 5);
					string _prefab = LuaDLL.Lua.lua_tostring(L, 6);
					// objKey is a long here, so a Lua string in slot 7 fails the type check rather
					// than being converted.
					long _objKey = LuaDLL.Lua.lua_toint64(L, 7);
					string _objName = LuaDLL.Lua.lua_tostring(L, 8);
					int _beToPos = LuaDLL.Lua.xlua_tointeger(L, 9);
					long _playerIndex = LuaDLL.Lua.lua_toint64(L, 10);
					string _allianceName = LuaDLL.Lua.lua_tostring(L, 11);
					string _allianceFlag = LuaDLL.Lua.lua_tostring(L, 12);
					int _hpPercent = LuaDLL.Lua.xlua_tointeger(L, 13);
					int _level = LuaDLL.Lua.xlua_tointeger(L, 14);
					
					// Only pointCommon, point, prefab, hpPercent and level are reachable as fields
					// from Lua; the other constructor arguments have no registered getter or
					// setter in this wrapper.
					LuaWorldMapUtils.PointAllianceBoss gen_ret = new LuaWorldMapUtils.PointAllianceBoss(_point, _num, _time, _killUser, _prefab, _objKey, _objName, _beToPos, _playerIndex, _allianceName, _allianceFlag, _hpPercent, _level);
					translator.Push(L, gen_ret);
					return 1;
				}
				
			}
			catch(Exception gen_e) 
			{
				// The exception text, stack trace included, becomes the message of the Lua error.
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
			}
			// luaL_error raises the error in Lua, so the Lua caller sees any argument mismatch as
			// a failed call.
			return LuaDLL.Lua.luaL_error(L, "invalid arguments to LuaWorldMapUtils.PointAllianceBoss constructor!");
        }
        
        
        /// <summary>
        /// Reads the instance from slot 1 and pushes pointCommon as a translated object, returning
        /// one result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_pointCommon(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceBoss gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                translator.Push(L, gen_to_be_invoked.pointCommon);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_point(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceBoss gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.point);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_prefab(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceBoss gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.prefab);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// hpPercent is pushed as a Lua integer; no range is enforced here, so whatever int the
        /// field holds reaches Lua unchanged.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_hpPercent(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceBoss gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.hpPercent);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_level(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceBoss gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.level);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Expects the instance in slot 1 and a translated object in slot 2; returns 0 because
        /// nothing is pushed.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_pointCommon(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceBoss gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				// The value in slot 2 is converted by the translator into the field's type before
				// assignment.
				LuaWorldMapUtils.PointCommon gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.pointCommon = gen_value;
				// Pushes the modified instance back into slot 1 so the Lua-side object sees the
				// new field value even if the translator returned a copy.
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_point(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceBoss gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				gen_to_be_invoked.point = LuaDLL.Lua.lua_tostring(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_prefab(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceBoss gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				gen_to_be_invoked.prefab = LuaDLL.Lua.lua_tostring(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores slot 2 as an int with no clamping, so values outside 0..100 are kept as given.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_hpPercent(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceBoss gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				gen_to_be_invoked.hpPercent = LuaDLL.Lua.xlua_tointeger(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Mirrors set_hpPercent for the level field.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_level(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceBoss gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				// Converts the Lua value in slot 2 to a C# int, assigns it to level, and relies on
				// the Update call that follows to write the change back.
				gen_to_be_invoked.level = LuaDLL.Lua.xlua_tointeger(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
