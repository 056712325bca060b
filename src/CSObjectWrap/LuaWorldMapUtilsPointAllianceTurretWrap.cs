/*
 * Exposes the PointAllianceTurret type to Lua through xLua. __Register installs a constructor, ten
 * field getters and ten matching setters on the Lua state, and each callback converts between Lua
 * stack slots and the C# object. Every getter reads the target from stack slot 1 and pushes one
 * value. Every setter reads the target from slot 1 and the new value from slot 2, assigns it and
 * writes the object back through the translator. Any C# exception inside a callback becomes a Lua
 * error carrying the exception text, so Lua code sees failures as ordinary errors.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
namespace CSObjectWrap
{
    /// <summary>
    /// Holds only static callbacks; the instance constructor does nothing and no state is kept
    /// between calls.
    /// </summary>
    public class LuaWorldMapUtilsPointAllianceTurretWrap
    {
        public LuaWorldMapUtilsPointAllianceTurretWrap()
        {
        }
        public static void __Register(IntPtr L)
        {
            // The translator is looked up for the Lua state passed in, so each callback works with
            // whichever state invoked it.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // Opens instance registration with zero metamethods, zero methods, ten getters and ten
            // setters; the two tens must stay equal to the RegisterFunc calls below when a field
            // is added or removed.
            Utils.BeginObjectRegister(typeof(LuaWorldMapUtils.PointAllianceTurret), L, translator, 0, 0, 10, 10, -1);
            // Each getter is keyed by the field name Lua uses, so reading obj.level in Lua reaches
            // get_level.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "pointCommon", get_pointCommon);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "point", get_point);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "prefab", get_prefab);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "level", get_level);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "unionIcon", get_unionIcon);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "unionName", get_unionName);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "state", get_state);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "endTime", get_endTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "delTime", get_delTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "nextTime", get_nextTime);
            // Setters use the same names as the getters, so each of the ten fields is both
            // readable and writable from Lua.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "pointCommon", set_pointCommon);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "point", set_point);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "prefab", set_prefab);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "level", set_level);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "unionIcon", set_unionIcon);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "unionName", set_unionName);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "state", set_state);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "endTime", set_endTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "delTime", set_delTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "nextTime", set_nextTime);
            // The null arguments add no metamethods, methods or accessors beyond those registered
            // above.
            Utils.EndObjectRegister(typeof(LuaWorldMapUtils.PointAllianceTurret), L, translator, null, null, null, null, null);

            // Class-level registration ties __CreateInstance to the type as its constructor and
            // reserves one class field, filled by the next line.
            Utils.BeginClassRegister(typeof(LuaWorldMapUtils.PointAllianceTurret), L, __CreateInstance, 1, 0, 0);
            // Lets Lua code reach the System.Type of the wrapped class through the class table.
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaWorldMapUtils.PointAllianceTurret));
            Utils.EndClassRegister(typeof(LuaWorldMapUtils.PointAllianceTurret), L, translator);
		}

        /// <summary>
        /// Builds a new object from exactly 18 Lua arguments; slot 1 is never read, so the
        /// arguments begin at slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // All eighteen slots are checked before any is read; a single mismatch skips
            // construction and falls through to the invalid-arguments error.
            try {
                // For example, a Lua call passing 18 values gives a top of 19, while passing 17 or
                // 19 values fails here. Slots 2, 6, 8, 11, 12, 14 and 15 accept a string or nil;
                // slots 5, 7 and 10 accept a number or an int64; every other slot must be a
                // number.
                if (LuaDLL.lua_gettop(L) == 19
                    && (LuaDLL.lua_isnil(L, 2) || LuaDLL.lua_type(L, 2) == LuaTypes.LUA_TSTRING)
                    && LuaDLL.lua_type(L, 3) == LuaTypes.LUA_TNUMBER
                    && LuaDLL.lua_type(L, 4) == LuaTypes.LUA_TNUMBER
                    && (LuaDLL.lua_type(L, 5) == LuaTypes.LUA_TNUMBER || LuaDLL.lua_isint64(L, 5))
                    && (LuaDLL.lua_isnil(L, 6) || LuaDLL.lua_type(L, 6) == LuaTypes.LUA_TSTRING)
                    && (LuaDLL.lua_type(L, 7) == LuaTypes.LUA_TNUMBER || LuaDLL.lua_isint64(L, 7))
                    && (LuaDLL.lua_isnil(L, 8) || LuaDLL.lua_type(L, 8) == LuaTypes.LUA_TSTRING)
                    && LuaDLL.lua_type(L, 9) == LuaTypes.LUA_TNUMBER
                    && (LuaDLL.lua_type(L, 10) == LuaTypes.LUA_TNUMBER || LuaDLL.lua_isint64(L, 10))
                    && (LuaDLL.lua_isnil(L, 11) || LuaDLL.lua_type(L, 11) == LuaTypes.LUA_TSTRING)
                    && (LuaDLL.lua_isnil(L, 12) || LuaDLL.lua_type(L, 12) == LuaTypes.LUA_TSTRING)
                    && LuaDLL.lua_type(L, 13) == LuaTypes.LUA_TNUMBER
                    && (LuaDLL.lua_isnil(L, 14) || LuaDLL.lua_type(L, 14) == LuaTypes.LUA_TSTRING)
                    && (LuaDLL.lua_isnil(L, 15) || LuaDLL.lua_type(L, 15) == LuaTypes.LUA_TSTRING)
                    && LuaDLL.lua_type(L, 16) == LuaTypes.LUA_TNUMBER
                    && LuaDLL.lua_type(L, 17) == LuaTypes.LUA_TNUMBER
                    && LuaDLL.lua_type(L, 18) == LuaTypes.LUA_TNUMBER
                    && LuaDLL.lua_type(L, 19) == LuaTypes.LUA_TNUMBER)
                {
                    // Each slot is converted with the reader matching its constructor parameter:
                    // strings by lua_tostring, int parameters by xlua_tointeger, long ones by
                    // lua_toint64 and the last three doubles by lua_tonumber.
                    string arg1 = LuaDLL.lua_tostring(L, 2);
                    int arg2 = LuaDLL.xlua_tointeger(L, 3);
                    int arg3 = LuaDLL.xlua_tointeger(L, 4);
                    long arg4 = LuaDLL.lua_toint64(L, 5);
                    string arg5 = LuaDLL.lua_tostring(L, 6);
                    long arg6 = LuaDLL.lua_toint64(L, 7);
                    string arg7 = LuaDLL.lua_tostring(L, 8);
                    int arg8 = LuaDLL.xlua_tointeger(L, 9);
                    long arg9 = LuaDLL.lua_toint64(L, 10);
                    string arg10 = LuaDLL.lua_tostring(L, 11);
                    string arg11 = LuaDLL.lua_tostring(L, 12);
                    int arg12 = LuaDLL.xlua_tointeger(L, 13);
                    string arg13 = LuaDLL.lua_tostring(L, 14);
                    string arg14 = LuaDLL.lua_tostring(L, 15);
                    int arg15 = LuaDLL.xlua_tointeger(L, 16);
                    double arg16 = LuaDLL.lua_tonumber(L, 17);
                    double arg17 = LuaDLL.lua_tonumber(L, 18);
                    double arg18 = LuaDLL.lua_tonumber(L, 19);
                    // Arguments go to the constructor in stack order, so slot n becomes argument n
                    // minus 1.
                    var ret = new LuaWorldMapUtils.PointAllianceTurret(arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10, arg11, arg12, arg13, arg14, arg15, arg16, arg17, arg18);
                    // The new object is pushed as the single result, hence the return of 1.
                    translator.Push(L, ret);
                    return 1;
                }
			} catch(Exception e) {
				// Exceptions thrown by the conversions or by the constructor are reported as Lua
				// errors with the full exception text.
				return LuaDLL.luaL_error(L, "c# exception:" + e);
			}
            // Reached only when the count or a type check fails; the message names the type, so
            // the Lua caller can tell which constructor rejected its arguments.
            return LuaDLL.luaL_error(L, "invalid arguments to LuaWorldMapUtils.PointAllianceTurret constructor!");
		}

        /// <summary>
        /// Returns the nested pointCommon value; unlike the other getters it goes through
        /// translator.Push, because the field is a PointCommon object rather than a string or
        /// number.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_pointCommon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceTurret o;
                // Slot 1 holds the object whose field is read; Lua passes it as the receiver of
                // obj.field.
                translator.Get(L, 1, out o);
                translator.Push(L, o.pointCommon);
                return 1;
            }
            catch (Exception e) {
                return LuaDLL.luaL_error(L, "c# exception:" + e);
            }

        }

        /// <summary>
        /// Pushes the point string as a Lua string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_point(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceTurret o;
                translator.Get(L, 1, out o);
                LuaDLL.lua_pushstring(L, o.point);
                return 1;
            }
            catch (Exception e) {
                return LuaDLL.luaL_error(L, "c# exception:" + e);
            }

        }

        /// <summary>
        /// Same steps as get_point, applied to the prefab string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_prefab(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceTurret o;
                translator.Get(L, 1, out o);
                LuaDLL.lua_pushstring(L, o.prefab);
                return 1;
            }
            catch (Exception e) {
                return LuaDLL.luaL_error(L, "c# exception:" + e);
            }

        }

        /// <summary>
        /// level is pushed with xlua_pushinteger, so Lua receives an integer rather than a float.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_level(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceTurret o;
                translator.Get(L, 1, out o);
                LuaDLL.xlua_pushinteger(L, o.level);
                return 1;
            }
            catch (Exception e) {
                return LuaDLL.luaL_error(L, "c# exception:" + e);
            }

        }

        /// <summary>
        /// Pushes unionIcon as a Lua string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_unionIcon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceTurret o;
                translator.Get(L, 1, out o);
                LuaDLL.lua_pushstring(L, o.unionIcon);
                return 1;
            }
            catch (Exception e) {
                return LuaDLL.luaL_error(L, "c# exception:" + e);
            }

        }

        /// <summary>
        /// Pushes unionName as a Lua string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_unionName(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceTurret o;
                translator.Get(L, 1, out o);
                LuaDLL.lua_pushstring(L, o.unionName);
                return 1;
            }
            catch (Exception e) {
                return LuaDLL.luaL_error(L, "c# exception:" + e);
            }

        }

        /// <summary>
        /// state is pushed as an integer, matching set_state, which reads it back with
        /// xlua_tointeger.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_state(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceTurret o;
                translator.Get(L, 1, out o);
                LuaDLL.xlua_pushinteger(L, o.state);
                return 1;
            }
            catch (Exception e) {
                return LuaDLL.luaL_error(L, "c# exception:" + e);
            }

        }

        /// <summary>
        /// endTime is pushed with lua_pushnumber, so Lua sees a floating-point number.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_endTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceTurret o;
                translator.Get(L, 1, out o);
                LuaDLL.lua_pushnumber(L, o.endTime);
                return 1;
            }
            catch (Exception e) {
                return LuaDLL.luaL_error(L, "c# exception:" + e);
            }

        }

        /// <summary>
        /// delTime follows the same floating-point path as endTime.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_delTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceTurret o;
                translator.Get(L, 1, out o);
                LuaDLL.lua_pushnumber(L, o.delTime);
                return 1;
            }
            catch (Exception e) {
                return LuaDLL.luaL_error(L, "c# exception:" + e);
            }

        }

        /// <summary>
        /// nextTime is the third floating-point field, read and written like endTime and delTime.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_nextTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceTurret o;
                translator.Get(L, 1, out o);
                LuaDLL.lua_pushnumber(L, o.nextTime);
                return 1;
            }
            catch (Exception e) {
                return LuaDLL.luaL_error(L, "c# exception:" + e);
            }

        }

        /// <summary>
        /// Assigns a PointCommon taken from slot 2 to the object in slot 1; it returns 0 because a
        /// setter gives Lua no result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_pointCommon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceTurret o;
                translator.Get(L, 1, out o);
                LuaWorldMapUtils.PointCommon arg0;
                // The new value is fetched through the translator rather than a raw Lua reader,
                // since it is a C# object.
                translator.Get(L, 2, out arg0);
                o.pointCommon = arg0;
                // Update stores o back into the Lua value at slot 1; each setter relies on this
                // step, not on the assignment alone, to change what Lua holds.
                translator.Update(L, 1, o);
                return 0;
            }
            catch (Exception e) {
                return LuaDLL.luaL_error(L, "c# exception:" + e);
            }

        }

        /// <summary>
        /// Sets point from the string in slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_point(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceTurret o;
                translator.Get(L, 1, out o);
                // The value is stored as lua_tostring returns it, with no type check before the
                // assignment.
                o.point = LuaDLL.lua_tostring(L, 2);
                // As in set_pointCommon, the object is written back to slot 1 after the change.
                translator.Update(L, 1, o);
                return 0;
            }
            catch (Exception e) {
                return LuaDLL.luaL_error(L, "c# exception:" + e);
            }

        }

        /// <summary>
        /// Sets prefab from the string in slot 2, following the same steps as set_point.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_prefab(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceTurret o;
                translator.Get(L, 1, out o);
                o.prefab = LuaDLL.lua_tostring(L, 2);
                translator.Update(L, 1, o);
                return 0;
            }
            catch (Exception e) {
                return LuaDLL.luaL_error(L, "c# exception:" + e);
            }

        }

        /// <summary>
        /// Sets level from slot 2, read with xlua_tointeger.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_level(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceTurret o;
                translator.Get(L, 1, out o);
                o.level = LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, o);
                return 0;
            }
            catch (Exception e) {
                return LuaDLL.luaL_error(L, "c# exception:" + e);
            }

        }

        /// <summary>
        /// Sets unionIcon from the string in slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_unionIcon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceTurret o;
                translator.Get(L, 1, out o);
                o.unionIcon = LuaDLL.lua_tostring(L, 2);
                translator.Update(L, 1, o);
                return 0;
            }
            catch (Exception e) {
                return LuaDLL.luaL_error(L, "c# exception:" + e);
            }

        }

        /// <summary>
        /// Sets unionName from the string in slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_unionName(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceTurret o;
                translator.Get(L, 1, out o);
                o.unionName = LuaDLL.lua_tostring(L, 2);
                translator.Update(L, 1, o);
                return 0;
            }
            catch (Exception e) {
                return LuaDLL.luaL_error(L, "c# exception:" + e);
            }

        }

        /// <summary>
        /// Sets state from slot 2, read with xlua_tointeger, the same reader used for level.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_state(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceTurret o;
                translator.Get(L, 1, out o);
                o.state = LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, o);
                return 0;
            }
            catch (Exception e) {
                return LuaDLL.luaL_error(L, "c# exception:" + e);
            }

        }

        /// <summary>
        /// Sets endTime from slot 2, read as a double with lua_tonumber.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_endTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceTurret o;
                translator.Get(L, 1, out o);
                o.endTime = LuaDLL.lua_tonumber(L, 2);
                translator.Update(L, 1, o);
                return 0;
            }
            catch (Exception e) {
                return LuaDLL.luaL_error(L, "c# exception:" + e);
            }

        }

        /// <summary>
        /// Sets delTime the same way as endTime.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_delTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceTurret o;
                translator.Get(L, 1, out o);
                o.delTime = LuaDLL.lua_tonumber(L, 2);
                translator.Update(L, 1, o);
                return 0;
            }
            catch (Exception e) {
                return LuaDLL.luaL_error(L, "c# exception:" + e);
            }

        }

        /// <summary>
        /// Sets nextTime the same way; like every setter it ends with Update and returns 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_nextTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceTurret o;
                translator.Get(L, 1, out o);
                o.nextTime = LuaDLL.lua_tonumber(L, 2);
                translator.Update(L, 1, o);
                return 0;
            }
            catch (Exception e) {
                return LuaDLL.luaL_error(L, "c# exception:" + e);
            }

        }
    }
}
