/*
 * Makes the LuaWorldMapUtils.PointAllianceCSWar type usable from Lua through xLua. __Register
 * fills the instance getter and setter tables with eight field accessors, then makes the class
 * table callable through __CreateInstance. Each callback first finds the ObjectTranslator for the
 * calling Lua state and turns stack values into C# values or back. Getters and setters take the
 * instance from stack index 1; setters read the new value from index 2. Any C# exception thrown
 * inside a callback is turned into a Lua error rather than crossing the native boundary.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL;

namespace CSObjectWrap
{
    /// <summary>
    /// Holds no state. Everything is reached through the static callbacks that __Register hands to
    /// the Lua state.
    /// </summary>
    public class LuaWorldMapUtilsPointAllianceCSWarWrap
    {
        public LuaWorldMapUtilsPointAllianceCSWarWrap()
        {
        }

        public static void __Register(IntPtr L)
        {
            // The pool maps each Lua state pointer to its translator, so registration and every
            // callback must use the same L to share object bookkeeping.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The trailing 0, 0, 8, 8 are the meta-method, method, getter and setter counts used
            // to size the tables. They match the eight getters and eight setters registered below
            // and must change with them when a field is added or removed.
            Utils.BeginObjectRegister(typeof(LuaWorldMapUtils.PointAllianceCSWar), L, translator, 0, 0, 8, 8);

            // Reading obj.pointCommon in Lua looks up this getter table and calls
            // _g_get_pointCommon with the instance at index 1. The same holds for each field name
            // below.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "pointCommon", _g_get_pointCommon);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "point", _g_get_point);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "prefab", _g_get_prefab);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "unionIcon", _g_get_unionIcon);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "unionName", _g_get_unionName);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "state", _g_get_state);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "npcType", _g_get_npcType);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "extraArgs", _g_get_extraArgs);
            
			// Assigning obj.field = v in Lua calls the matching _s_set_ callback with the instance
			// at index 1 and v at index 2.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "pointCommon", _s_set_pointCommon);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "point", _s_set_point);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "prefab", _s_set_prefab);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "unionIcon", _s_set_unionIcon);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "unionName", _s_set_unionName);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "state", _s_set_state);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "npcType", _s_set_npcType);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "extraArgs", _s_set_extraArgs);
            
			// No method, meta-method or custom index and newindex handlers are passed, so field
			// access goes only through the tables filled above.
			Utils.EndObjectRegister(typeof(LuaWorldMapUtils.PointAllianceCSWar), L, translator, null, null,
			    null, null, null);

            // Calling the class table from Lua, for example PointAllianceCSWar(...), runs
            // __CreateInstance. The 1 matches the single class field registered next, with no
            // static getters or setters.
            Utils.BeginClassRegister(typeof(LuaWorldMapUtils.PointAllianceCSWar), L, __CreateInstance, 1, 0, 0);
            // Exposes the System.Type object so Lua code can get the reflected type from the class
            // table.
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaWorldMapUtils.PointAllianceCSWar));
            
            Utils.EndClassRegister(typeof(LuaWorldMapUtils.PointAllianceCSWar), L, translator);
        }

        /// <summary>
        /// The attribute lets AOT platforms such as IL2CPP marshal this static method as a native
        /// Lua C function. Each callback in this class carries it.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                // Index 1 holds the class table, so a top of 17 means exactly 16 user arguments,
                // and a call with 15 arguments (top 16) fails here. String slots 2, 6, 8 and 11 to
                // 14 also accept nil. Slots 5, 7 and 10 accept a Lua number or an int64 userdata.
                // Slots 3, 4, 9, 15 and 16 must be plain numbers, and slot 17 must be something
                // the translator can assign to double[]. Any mismatch skips to the
                // invalid-arguments error below.
                if(LuaDLL.Lua.lua_gettop(L) == 17 && (LuaDLL.Lua.lua_isnil(L, 2) || LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TSTRING) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 3) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 4) && (LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 5) || LuaDLL.Lua.lua_isint64(L, 5)) && (LuaDLL.Lua.lua_isnil(L, 6) || LuaDLL.Lua.lua_type(L, 6) == LuaTypes.LUA_TSTRING) && (LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 7) || LuaDLL.Lua.lua_isint64(L, 7)) && (LuaDLL.Lua.lua_isnil(L, 8) || LuaDLL.Lua.lua_type(L, 8) == LuaTypes.LUA_TSTRING) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 9) && (LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 10) || LuaDLL.Lua.lua_isint64(L, 10)) && (LuaDLL.Lua.lua_isnil(L, 11) || LuaDLL.Lua.lua_type(L, 11) == LuaTypes.LUA_TSTRING) && (LuaDLL.Lua.lua_isnil(L, 12) || LuaDLL.Lua.lua_type(L, 12) == LuaTypes.LUA_TSTRING) && (LuaDLL.Lua.lua_isnil(L, 13) || LuaDLL.Lua.lua_type(L, 13) == LuaTypes.LUA_TSTRING) && (LuaDLL.Lua.lua_isnil(L, 14) || LuaDLL.Lua.lua_type(L, 14) == LuaTypes.LUA_TSTRING) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 15) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 16) && translator.Assignable<System.Double[]>(L, 17))
                {
                    // Lua arguments map by position to constructor parameters. Index 2 goes to the
                    // first parameter, indices 3 through 9 supply the pointCommon parts, and so on
                    // up to index 17.
                    string _point = LuaDLL.Lua.lua_tostring(L, 2);
                    int _pointCommon_idx = LuaDLL.Lua.xlua_tointeger(L, 3);
                    int _pointCommon_idy = LuaDLL.Lua.xlua_tointeger(L, 4);
                    // lua_toint64 reads both plain numbers and int64 userdata, which is why slots
                    // 5, 7 and 10 passed the check in either form.
                    long _pointCommon_pointType = LuaDLL.Lua.lua_toint64(L, 5);
                    string _pointCommon_prefab = LuaDLL.Lua.lua_tostring(L, 6);
                    long _pointCommon_level = LuaDLL.Lua.lua_toint64(L, 7);
                    string _pointCommon_name = LuaDLL.Lua.lua_tostring(L, 8);
                    int _pointCommon_power = LuaDLL.Lua.xlua_tointeger(L, 9);
                    long _npcType = LuaDLL.Lua.lua_toint64(L, 10);
                    string _unionIcon = LuaDLL.Lua.lua_tostring(L, 11);
                    string _unionName = LuaDLL.Lua.lua_tostring(L, 12);
                    string _prefab = LuaDLL.Lua.lua_tostring(L, 13);
                    string _point1 = LuaDLL.Lua.lua_tostring(L, 14);
                    int _state = LuaDLL.Lua.xlua_tointeger(L, 15);
                    int _npcType1 = LuaDLL.Lua.xlua_tointeger(L, 16);
                    // GetObject converts whatever passed the Assignable check at index 17, such as
                    // a Lua table of numbers, into a double[].
                    System.Double[] _extraArgs = (System.Double[])translator.GetObject(L, 17, typeof(System.Double[]));
                    
                    // Argument order here must match the constructor's parameter order exactly.
                    // Swapping two same-typed values, such as _state and _npcType1, would still
                    // compile and pass the type checks but set the wrong fields.
                    LuaWorldMapUtils.PointAllianceCSWar gen_ret = new LuaWorldMapUtils.PointAllianceCSWar(_point, _pointCommon_idx, _pointCommon_idy, _pointCommon_pointType, _pointCommon_prefab, _pointCommon_level, _pointCommon_name, _pointCommon_power, _npcType, _unionIcon, _unionName, _prefab, _point1, _state, _npcType1, _extraArgs);
                    translator.Push(L, gen_ret);
                    // Returning 1 tells Lua that one result, the new object, is on the stack.
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // The message appends the exception's full text, so Lua sees the C# type, message
                // and stack trace.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the signature check fails; a thrown exception returns from the
            // catch above instead.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to LuaWorldMapUtils.PointAllianceCSWar constructor!");
            
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_pointCommon(IntPtr L)
        {
            // Every getter follows the same shape: resolve the translator, fetch the instance at
            // index 1, push one value, and return 1.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                // translator.Get converts the Lua value at index 1 into the wrapped type. If index
                // 1 is not a usable instance, the failure lands in the catch and becomes a Lua
                // error.
                LuaWorldMapUtils.PointAllianceCSWar gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // pointCommon is a non-primitive type, so it goes through translator.Push, which
                // picks the Lua representation by type. The string and integer fields below use
                // direct push calls instead.
                translator.Push(L, gen_to_be_invoked.pointCommon);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_point(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaWorldMapUtils.PointAllianceCSWar gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // String fields are pushed with lua_pushstring, so Lua receives a Lua string
                // rather than a wrapped object.
                LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.point);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_prefab(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaWorldMapUtils.PointAllianceCSWar gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.prefab);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_unionIcon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaWorldMapUtils.PointAllianceCSWar gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.unionIcon);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_unionName(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaWorldMapUtils.PointAllianceCSWar gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.unionName);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_state(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaWorldMapUtils.PointAllianceCSWar gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // state is pushed as a Lua integer via xlua_pushinteger.
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.state);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_npcType(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaWorldMapUtils.PointAllianceCSWar gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // npcType is pushed the same way as state, as a Lua integer.
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.npcType);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_extraArgs(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaWorldMapUtils.PointAllianceCSWar gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // extraArgs is pushed through the translator, so Lua gets the translator's
                // representation of the double[] rather than a table copy built here.
                translator.Push(L, gen_to_be_invoked.extraArgs);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_pointCommon(IntPtr L)
        {
            // Every setter follows the same shape: instance at index 1, new value at index 2,
            // assign, write back, and return 0 because nothing is left for Lua.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaWorldMapUtils.PointAllianceCSWar gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // translator.Get converts the Lua value at index 2 into a
                // LuaWorldMapUtils.PointCommon before assigning it.
                LuaWorldMapUtils.PointCommon gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.pointCommon = gen_value;
                // Update stores the changed instance back into the Lua-side object at index 1. If
                // the wrapped type is a value type, the assignment above changed only a local
                // copy, and without this step the change would be lost.
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_point(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaWorldMapUtils.PointAllianceCSWar gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // The value at index 2 is read with lua_tostring and stored as the new point
                // string.
                gen_to_be_invoked.point = LuaDLL.Lua.lua_tostring(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_prefab(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaWorldMapUtils.PointAllianceCSWar gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.prefab = LuaDLL.Lua.lua_tostring(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_unionIcon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaWorldMapUtils.PointAllianceCSWar gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Like the other string setters, the value at index 2 is read with lua_tostring
                // and stored without a type check at this point.
                gen_to_be_invoked.unionIcon = LuaDLL.Lua.lua_tostring(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_unionName(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaWorldMapUtils.PointAllianceCSWar gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.unionName = LuaDLL.Lua.lua_tostring(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_state(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaWorldMapUtils.PointAllianceCSWar gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // xlua_tointeger reads the value at index 2 as an integer for state, without the
                // type check that the constructor applies.
                gen_to_be_invoked.state = LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_npcType(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaWorldMapUtils.PointAllianceCSWar gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // npcType is read the same way as state; the result is written back by the Update
                // call that follows.
                gen_to_be_invoked.npcType = LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_extraArgs(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaWorldMapUtils.PointAllianceCSWar gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // GetObject converts index 2 to double[] through the translator, the same path the
                // constructor uses for its last argument. An exception raised here still ends in
                // the catch as a Lua error.
                gen_to_be_invoked.extraArgs = (System.Double[])translator.GetObject(L, 2, typeof(System.Double[]));
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
