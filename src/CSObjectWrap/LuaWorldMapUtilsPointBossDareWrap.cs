/*
 * Exposes LuaWorldMapUtils.PointBossDare to Lua scripts through xLua. A registration routine
 * builds the instance metatable with six members that can be read and written, plus a class table
 * whose call creates new objects. Each callback first finds the ObjectTranslator that belongs to
 * the Lua state, then reads its arguments from fixed stack slots; slot 1 holds the target object
 * or the class table. Getters push one value and return 1, while setters assign from slot 2, pass
 * the changed object back to the translator and return 0. A C# exception in any callback becomes a
 * Lua error carrying the exception text.
 */
namespace CSObjectWrap
{
    using System;

    using XLua;
    using LuaDLL = XLua.LuaDLL.Lua;

    /// <summary>
    /// Static bridge class with no state of its own: all data passes through the Lua stack and the
    /// translator found for each state.
    /// </summary>
    public class LuaWorldMapUtilsPointBossDareWrap
    {
        /// <summary>
        /// Registers the type on the Lua state L. The begin/end pairs must stay balanced and run in
        /// this order, object part first, then class part.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            // The pool maps each Lua state to its translator, which converts between C# objects
            // and Lua values.
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            // The numbers after the translator count metamethods (0), methods (0), getters (6) and
            // setters (6). They must match the RegisterFunc calls below, so adding a member means
            // raising the matching count.
            XLua.Utils.BeginObjectRegister(typeof(LuaWorldMapUtils.PointBossDare), L, translator, 0, 0, 6, 6, -1);

            // Each getter name is the key Lua uses for field reads, so obj.level in a script calls
            // get_level with obj in slot 1.
            XLua.Utils.RegisterFunc(L, Utils.GETTER_IDX, "pointCommon", get_pointCommon);
            XLua.Utils.RegisterFunc(L, Utils.GETTER_IDX, "point", get_point);
            XLua.Utils.RegisterFunc(L, Utils.GETTER_IDX, "prefab", get_prefab);
            XLua.Utils.RegisterFunc(L, Utils.GETTER_IDX, "level", get_level);
            XLua.Utils.RegisterFunc(L, Utils.GETTER_IDX, "state", get_state);
            XLua.Utils.RegisterFunc(L, Utils.GETTER_IDX, "endTime", get_endTime);

            // Setters share the getter names, so obj.level = 3 in Lua calls set_level with the
            // object in slot 1 and 3 in slot 2.
            XLua.Utils.RegisterFunc(L, Utils.SETTER_IDX, "pointCommon", set_pointCommon);
            XLua.Utils.RegisterFunc(L, Utils.SETTER_IDX, "point", set_point);
            XLua.Utils.RegisterFunc(L, Utils.SETTER_IDX, "prefab", set_prefab);
            XLua.Utils.RegisterFunc(L, Utils.SETTER_IDX, "level", set_level);
            XLua.Utils.RegisterFunc(L, Utils.SETTER_IDX, "state", set_state);
            XLua.Utils.RegisterFunc(L, Utils.SETTER_IDX, "endTime", set_endTime);
            // The null arguments register no custom index or newindex handlers beyond the getters
            // and setters above.
            XLua.Utils.EndObjectRegister(typeof(LuaWorldMapUtils.PointBossDare), L, translator, null, null, null, null, null);

            // __CreateInstance becomes the handler for calls on the class table. The 1 counts the
            // single class field registered next, and there are no static getters or setters.
            XLua.Utils.BeginClassRegister(typeof(LuaWorldMapUtils.PointBossDare), L, __CreateInstance, 1, 0, 0);
            
            // Lets Lua code read the System.Type of the wrapped class from the class table.
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaWorldMapUtils.PointBossDare));
			
            XLua.Utils.EndClassRegister(typeof(LuaWorldMapUtils.PointBossDare), L, translator);
        }

        /// <summary>
        /// Builds a new PointBossDare from Lua arguments. Only one argument shape is accepted, and
        /// anything else raises a Lua error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            
            try {
                {
                    // Slot 1 holds the class table itself, so 14 arguments give a stack top of 15.
                    // String slots also accept nil, and long slots accept either a plain number or
                    // an xLua int64 value. For example, a call with 13 arguments gives a top of
                    // 14, so this test fails and the invalid-arguments error below is raised.
                    if(LuaDLL.lua_gettop(L) == 15 && (LuaDLL.lua_isnil(L, 2) || LuaDLL.lua_type(L, 2) == LuaTypes.LUA_TSTRING) && LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 3) && LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 4) && (LuaDLL.lua_type(L, 5) == LuaTypes.LUA_TNUMBER || LuaDLL.lua_isint64(L, 5)) && (LuaDLL.lua_isnil(L, 6) || LuaDLL.lua_type(L, 6) == LuaTypes.LUA_TSTRING) && (LuaDLL.lua_type(L, 7) == LuaTypes.LUA_TNUMBER || LuaDLL.lua_isint64(L, 7)) && (LuaDLL.lua_isnil(L, 8) || LuaDLL.lua_type(L, 8) == LuaTypes.LUA_TSTRING) && LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 9) && (LuaDLL.lua_type(L, 10) == LuaTypes.LUA_TNUMBER || LuaDLL.lua_isint64(L, 10)) && (LuaDLL.lua_isnil(L, 11) || LuaDLL.lua_type(L, 11) == LuaTypes.LUA_TSTRING) && (LuaDLL.lua_isnil(L, 12) || LuaDLL.lua_type(L, 12) == LuaTypes.LUA_TSTRING) && LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 13) && LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 14) && (LuaDLL.lua_type(L, 15) == LuaTypes.LUA_TNUMBER || LuaDLL.lua_isint64(L, 15)))
                    {
                        // A nil in a string slot arrives here as a null string.
                        string _pointCommon = LuaDLL.lua_tostring(L, 2);
                        int _ptype = LuaDLL.xlua_tointeger(L, 3);
                        int _mtype = LuaDLL.xlua_tointeger(L, 4);
                        // Long parameters are read with lua_toint64 so values beyond the int range
                        // keep their full width.
                        long _minLevel = LuaDLL.lua_toint64(L, 5);
                        string _points = LuaDLL.lua_tostring(L, 6);
                        long _prefabId = LuaDLL.lua_toint64(L, 7);
                        string _prefab = LuaDLL.lua_tostring(L, 8);
                        int _level = LuaDLL.xlua_tointeger(L, 9);
                        long _endTime = LuaDLL.lua_toint64(L, 10);
                        string _bossId = LuaDLL.lua_tostring(L, 11);
                        string _name = LuaDLL.lua_tostring(L, 12);
                        int _sex = LuaDLL.xlua_tointeger(L, 13);
                        int _removecd = LuaDLL.xlua_tointeger(L, 14);
                        long _lastHitEntId = LuaDLL.lua_toint64(L, 15);
                        
                        // Arguments reach the constructor in stack order, slots 2 to 15.
                        LuaWorldMapUtils.PointBossDare gen_ret = new LuaWorldMapUtils.PointBossDare(_pointCommon, _ptype, _mtype, _minLevel, _points, _prefabId, _prefab, _level, _endTime, _bossId, _name, _sex, _removecd, _lastHitEntId);
                        // The translator wraps the new object as a Lua value, and returning 1
                        // tells Lua that one result was pushed.
                        translator.Push(L, gen_ret);
                        return 1;
                    }
                    
                }
                
                // Reached when the argument count or any type check fails; in that case no object
                // is constructed.
                return LuaDLL.luaL_error(L, "invalid arguments to LuaWorldMapUtils.PointBossDare constructor!");
            }
            catch(System.Exception gen_e) {
                // Exceptions from the constructor or the translator are not let through into the
                // native Lua call. They become Lua errors that include the exception text.
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        
        /// <summary>
        /// Getters read the target from slot 1. If slot 1 does not hold a PointBossDare, the field
        /// access throws and the catch turns that into a Lua error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_pointCommon(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBossDare gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // pointCommon is an object rather than a primitive, so it is pushed through the
                // translator.
                translator.Push(L, gen_to_be_invoked.pointCommon);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_point(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBossDare gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // The string fields point and prefab are pushed directly as Lua strings.
                LuaDLL.lua_pushstring(L, gen_to_be_invoked.point);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_prefab(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBossDare gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.lua_pushstring(L, gen_to_be_invoked.prefab);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_level(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBossDare gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // The int fields use xlua_pushinteger, while the long endTime uses lua_pushint64
                // further down.
                LuaDLL.xlua_pushinteger(L, gen_to_be_invoked.level);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_state(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBossDare gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.xlua_pushinteger(L, gen_to_be_invoked.state);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_endTime(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBossDare gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // lua_pushint64 keeps all 64 bits of the time value when it goes to Lua.
                LuaDLL.lua_pushint64(L, gen_to_be_invoked.endTime);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        
        /// <summary>
        /// Every setter takes the target in slot 1 and the new value in slot 2. Setters push
        /// nothing, which is why they return 0.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_pointCommon(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBossDare gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // The translator converts slot 2 into a LuaWorldMapUtils.PointCommon before it is
                // assigned.
                LuaWorldMapUtils.PointCommon gen_value;translator.Get(L, 2, out gen_value);
                gen_to_be_invoked.pointCommon = gen_value;
                // Update hands the changed object back to the translator for slot 1. If Lua holds
                // a copy instead of a reference, this is what lets that copy see the new field
                // value.
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_point(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBossDare gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // The value in slot 2 is not type-checked before it is read as a string and
                // assigned.
                gen_to_be_invoked.point = LuaDLL.lua_tostring(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_prefab(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBossDare gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.prefab = LuaDLL.lua_tostring(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_level(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBossDare gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // As with the other setters, slot 2 is converted without a type check before it is
                // assigned.
                gen_to_be_invoked.level = LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_state(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBossDare gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.state = LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_endTime(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBossDare gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // endTime is read as int64, so values beyond the int range are kept whole.
                gen_to_be_invoked.endTime = LuaDLL.lua_toint64(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            // No values are returned to Lua after an assignment.
            return 0;
        }
    }
}
