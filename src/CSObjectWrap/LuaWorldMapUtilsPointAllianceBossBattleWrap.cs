/*
 * Exposes LuaWorldMapUtils.PointAllianceBossBattle to Lua through xLua: Lua scripts can construct
 * it by calling its class table and can read or assign its six fields. __Register must run against
 * a Lua state before any of the other callbacks are reachable; it binds each getter and setter
 * below to a field name in the object's getter and setter tables. Every callback finds the
 * ObjectTranslator tied to the same state pointer L, converts Lua stack values to C# types, and
 * turns any C# exception into a Lua error instead of letting it cross the native boundary.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL;

namespace CSObjectWrap
{
    /// <summary>
    /// Holds only static callbacks; the instance constructor does nothing, and an instance carries
    /// no state the callbacks use.
    /// </summary>
    public class LuaWorldMapUtilsPointAllianceBossBattleWrap 
    {
		public LuaWorldMapUtilsPointAllianceBossBattleWrap()
		{
		}
		
		/// <summary>
		/// Builds both the per-object metatable (field access on instances) and the class table
		/// (construction and static members) for the wrapped type in the given Lua state.
		/// </summary>
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(LuaWorldMapUtils.PointAllianceBossBattle);
			
			// The trailing counts size the tables: no metamethods, no methods, six getters and six
			// setters, matching the twelve RegisterFunc calls that follow; adding a field here
			// means raising both of the last two numbers.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 6, 6);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "pointCommon", get_pointCommon);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "point", get_point);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "prefab", get_prefab);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "viewKey", get_viewKey);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "objName", get_objName);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "beToPos", get_beToPos);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "pointCommon", set_pointCommon);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "point", set_point);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "prefab", set_prefab);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "viewKey", set_viewKey);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "objName", set_objName);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "beToPos", set_beToPos);
			
			// No extra metamethods or fallback handlers are supplied, so unknown field names fall
			// through to xLua's default lookup.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

			// One class field is reserved, used by the single RegisterObject call below;
			// __CreateInstance becomes the handler for calling the class table.
			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaWorldMapUtils.PointAllianceBossBattle));
			
			Utils.EndClassRegister(type, L, translator);
		}
		
        /// <summary>
        /// Lua invokes this with the class table in slot 1, so the eight constructor arguments
        /// occupy slots 2 through 9 and the stack top must be exactly 9.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try 
			{
				// Accepts only one exact shape: strings may be nil, integer slots must be Lua
				// numbers, and the long in slot 5 may also be an int64 value; for example
				// PointAllianceBossBattle("p", 1, 2, 3, nil, "k", "o", 4) passes, while leaving
				// off the last argument makes the top 8 and skips straight to the
				// invalid-arguments error.
				if(LuaDLL.Lua.lua_gettop(L) == 9 && (LuaDLL.Lua.lua_isnil(L, 2) || LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& LuaDLL.Lua.lua_type(L, 3) == LuaTypes.LUA_TNUMBER && LuaDLL.Lua.lua_type(L, 4) == LuaTypes.LUA_TNUMBER && (LuaDLL.Lua.lua_type(L, 5) == LuaTypes.LUA_TNUMBER || LuaDLL.Lua.lua_isint64(L, 5)) && (LuaDLL.Lua.lua_isnil(L, 6) || LuaDLL.Lua.lua_type(L, 6) == LuaTypes.LUA_TSTRING)&& (LuaDLL.Lua.lua_isnil(L, 7) || LuaDLL.Lua.lua_type(L, 7) == LuaTypes.LUA_TSTRING)&& (LuaDLL.Lua.lua_isnil(L, 8) || LuaDLL.Lua.lua_type(L, 8) == LuaTypes.LUA_TSTRING)&& LuaDLL.Lua.lua_type(L, 9) == LuaTypes.LUA_TNUMBER)
				{
					string _point = LuaDLL.Lua.lua_tostring(L, 2);
					int _num = LuaDLL.Lua.xlua_tointeger(L, 3);
					int _time = LuaDLL.Lua.xlua_tointeger(L, 4);
					// Slot 5 is read as a 64-bit value so ids above the 32-bit range survive the
					// crossing intact.
					long _killUser = LuaDLL.Lua.lua_toint64(L, 5);
					string _prefab = LuaDLL.Lua.lua_tostring(L, 6);
					string _viewKey = LuaDLL.Lua.lua_tostring(L, 7);
					string _objName = LuaDLL.Lua.lua_tostring(L, 8);
					int _beToPos = LuaDLL.Lua.xlua_tointeger(L, 9);
					
					// num, time and killUser go only into the constructor; this wrapper registers
					// no field under those names.
					LuaWorldMapUtils.PointAllianceBossBattle gen_ret = new LuaWorldMapUtils.PointAllianceBossBattle(_point, _num, _time, _killUser, _prefab, _viewKey, _objName, _beToPos);
					translator.Push(L, gen_ret);
					return 1;
				}
				
			}
			catch(Exception gen_e) 
			{
				// Any exception thrown while converting or constructing is reported as a Lua error
				// whose text includes the exception's full ToString output.
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
			}
			// Reached when the type checks fail; luaL_error raises a Lua error rather than truly
			// returning, so the Lua caller sees the failure as an error.
			return LuaDLL.Lua.luaL_error(L, "invalid arguments to LuaWorldMapUtils.PointAllianceBossBattle constructor!");
        }
        
        
        /// <summary>
        /// Slot 1 holds the instance being indexed; the getter pushes one value and returns 1 to
        /// report one result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_pointCommon(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceBossBattle gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // pointCommon is pushed as a translated object, unlike the string and integer
                // fields, which are pushed as plain Lua values.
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
                LuaWorldMapUtils.PointAllianceBossBattle gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // A null string field is handed to lua_pushstring as is; the string getters do no
                // conversion of their own.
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
                LuaWorldMapUtils.PointAllianceBossBattle gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.prefab);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_viewKey(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceBossBattle gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.viewKey);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_objName(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceBossBattle gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.objName);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// beToPos is pushed as a Lua integer through xLua's integer helper.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_beToPos(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceBossBattle gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.beToPos);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Setters take the instance in slot 1 and the new value in slot 2, push nothing, and so
        /// return 0.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_pointCommon(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceBossBattle gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				// The new value is converted from whatever translated object sits in slot 2.
				LuaWorldMapUtils.PointCommon gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.pointCommon = gen_value;
				// Writes the changed instance back into stack slot 1 so the Lua-side object
				// reflects the assignment even when the translator handed out a copy; every setter
				// in this class ends this way.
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
                LuaWorldMapUtils.PointAllianceBossBattle gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				// A nil in slot 2 is read through lua_tostring, so string fields can be cleared
				// from Lua.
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
                LuaWorldMapUtils.PointAllianceBossBattle gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				gen_to_be_invoked.prefab = LuaDLL.Lua.lua_tostring(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_viewKey(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceBossBattle gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				gen_to_be_invoked.viewKey = LuaDLL.Lua.lua_tostring(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_objName(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceBossBattle gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				gen_to_be_invoked.objName = LuaDLL.Lua.lua_tostring(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Same pattern as the other setters, but slot 2 is read as an int.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_beToPos(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceBossBattle gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				// The Lua value is converted to a C# int before being stored in the field.
				gen_to_be_invoked.beToPos = LuaDLL.Lua.xlua_tointeger(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
