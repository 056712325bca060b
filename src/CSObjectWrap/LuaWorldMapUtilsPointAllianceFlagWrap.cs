/*
 * Exposes the C# type LuaWorldMapUtils.PointAllianceFlag to Lua scripts through the xLua binding
 * layer. __Register must run first against a Lua state. It installs fourteen field getters and
 * fourteen setters on the object side, and a 22-argument constructor on the class side. Each
 * callback then takes the same path: it finds the ObjectTranslator for the state, reads the target
 * object from stack slot 1, converts between Lua values and C# field types, and turns any C#
 * exception into a Lua error carrying the exception text. Setters hand the modified object back to
 * the translator with Update after each assignment.
 */
namespace CSObjectWrap
{
    using System;
    using XLua;
    using LuaDLL = XLua.LuaDLL.Lua;

    /// <summary>
    /// Holds only static callbacks; all behaviour Lua sees comes from the methods wired up in
    /// __Register, not from any instance of this class.
    /// </summary>
    public class LuaWorldMapUtilsPointAllianceFlagWrap
    {
        /// <summary>
        /// Empty constructor; registration and every callback are static, so no instance of this
        /// wrapper is needed.
        /// </summary>
        public LuaWorldMapUtilsPointAllianceFlagWrap()
        {
        }

        /// <summary>
        /// Must be called with a Lua state before scripts touch PointAllianceFlag, or none of its
        /// fields or its constructor are reachable from Lua. The object part
        /// (Begin/EndObjectRegister) and the class part (Begin/EndClassRegister) are each bracketed
        /// pairs, and every registration has to sit between its own Begin and End call.
        /// </summary>
        public static void __Register(IntPtr L)
        {
            // The translator is looked up from the state pointer on every call, so the same static
            // methods serve any Lua state the pool knows about.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The numbers 0, 0, 14, 14 are the counts of metamethods, methods, getters and
            // setters; the two 14s match the getter and setter registrations below and must be
            // changed together with them when a field is added or removed.
            Utils.BeginObjectRegister(typeof(LuaWorldMapUtils.PointAllianceFlag), L, translator, 0, 0, 14, 14, -1);
            // The string is the key Lua code uses for the field, so renaming the C# field does not
            // change the Lua-side name unless this string changes as well.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "pointCommon", get_pointCommon);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "point", get_point);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "prefab", get_prefab);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "level", get_level);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "unionIcon", get_unionIcon);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "unionName", get_unionName);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "endTime", get_endTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "delTime", get_delTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "nextTime", get_nextTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "state", get_state);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "percentPro", get_percentPro);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "isActive", get_isActive);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "activeTime", get_activeTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "isBurn", get_isBurn);
            // Setters reuse the same fourteen names as the getters, so every field listed above is
            // both readable and writable from Lua.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "pointCommon", set_pointCommon);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "point", set_point);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "prefab", set_prefab);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "level", set_level);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "unionIcon", set_unionIcon);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "unionName", set_unionName);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "endTime", set_endTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "delTime", set_delTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "nextTime", set_nextTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "state", set_state);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "percentPro", set_percentPro);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "isActive", set_isActive);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "activeTime", set_activeTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "isBurn", set_isBurn);
            // Closes the object part; the null arguments leave no custom indexer or array-indexer
            // handlers in place beyond the getter and setter tables filled above.
            Utils.EndObjectRegister(typeof(LuaWorldMapUtils.PointAllianceFlag), L, translator, null, null, null, null, null);
            // __CreateInstance becomes the function run when Lua calls the class table; the 1 is
            // the class-field count and matches the single UnderlyingSystemType entry registered
            // next, and the two zeros mean no static getters or setters.
            Utils.BeginClassRegister(typeof(LuaWorldMapUtils.PointAllianceFlag), L, __CreateInstance, 1, 0, 0);
            // Makes the System.Type for PointAllianceFlag reachable from the class table under the
            // name UnderlyingSystemType.
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaWorldMapUtils.PointAllianceFlag));
            // Closing call for the class part; it has to come after every class-level registration
            // above.
            Utils.EndClassRegister(typeof(LuaWorldMapUtils.PointAllianceFlag), L, translator);
        }

        /// <summary>
        /// Constructor callback. Overload choice is one all-or-nothing check: unless the stack
        /// holds exactly 23 values of the expected kinds, nothing is built and the
        /// invalid-arguments error at the end is raised.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                // Slot 1 is never read; the 22 constructor arguments sit in slots 2 through 23.
                // String slots accept nil as well as a string, the long slots 5, 7 and 10 accept a
                // Lua number or an int64 value, and slots 21 and 23 must be real booleans.
                // Example: a call whose slot 21 holds nil fails the LUA_TBOOLEAN test,
                // argumentsMatch becomes false, and the call ends in the invalid-arguments error;
                // a call with 21 arguments fails at once because gettop is 22.
                bool argumentsMatch = LuaDLL.lua_gettop(L) == 23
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
                    && LuaDLL.lua_type(L, 19) == LuaTypes.LUA_TNUMBER
                    && LuaDLL.lua_type(L, 20) == LuaTypes.LUA_TNUMBER
                    && LuaDLL.lua_type(L, 21) == LuaTypes.LUA_TBOOLEAN
                    && LuaDLL.lua_type(L, 22) == LuaTypes.LUA_TNUMBER
                    && LuaDLL.lua_type(L, 23) == LuaTypes.LUA_TBOOLEAN;

                // Conversions run only after the whole shape check has passed, so no value is read
                // from a stack of the wrong shape.
                if (argumentsMatch)
                {
                    // Each slot is read with the converter that matches the type it was checked
                    // for: xlua_tointeger for int parameters, lua_toint64 for long ones,
                    // lua_tonumber for doubles and lua_toboolean for the two flags.
                    string arg2 = LuaDLL.lua_tostring(L, 2);
                    int arg3 = LuaDLL.xlua_tointeger(L, 3);
                    int arg4 = LuaDLL.xlua_tointeger(L, 4);
                    long arg5 = LuaDLL.lua_toint64(L, 5);
                    string arg6 = LuaDLL.lua_tostring(L, 6);
                    long arg7 = LuaDLL.lua_toint64(L, 7);
                    string arg8 = LuaDLL.lua_tostring(L, 8);
                    int arg9 = LuaDLL.xlua_tointeger(L, 9);
                    long arg10 = LuaDLL.lua_toint64(L, 10);
                    string arg11 = LuaDLL.lua_tostring(L, 11);
                    string arg12 = LuaDLL.lua_tostring(L, 12);
                    int arg13 = LuaDLL.xlua_tointeger(L, 13);
                    string arg14 = LuaDLL.lua_tostring(L, 14);
                    string arg15 = LuaDLL.lua_tostring(L, 15);
                    int arg16 = LuaDLL.xlua_tointeger(L, 16);
                    // Slots 17 to 20 and 22 go in as doubles, so fractional values such as 1.5
                    // pass through, unlike slots 3, 4, 9, 13 and 16, which are converted to int.
                    double arg17 = LuaDLL.lua_tonumber(L, 17);
                    double arg18 = LuaDLL.lua_tonumber(L, 18);
                    double arg19 = LuaDLL.lua_tonumber(L, 19);
                    double arg20 = LuaDLL.lua_tonumber(L, 20);
                    bool arg21 = LuaDLL.lua_toboolean(L, 21);
                    double arg22 = LuaDLL.lua_tonumber(L, 22);
                    bool arg23 = LuaDLL.lua_toboolean(L, 23);
                    // Arguments are passed in stack order, slot 2 to the first parameter through
                    // slot 23 to the last; any change to the reads above must keep this mapping
                    // intact.
                    LuaWorldMapUtils.PointAllianceFlag pointAlliance = new LuaWorldMapUtils.PointAllianceFlag(arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10, arg11, arg12, arg13, arg14, arg15, arg16, arg17, arg18, arg19, arg20, arg21, arg22, arg23);
                    // The new object goes onto the Lua stack through the translator, and returning
                    // 1 tells Lua there is one result.
                    translator.Push(L, pointAlliance);
                    return 1;
                }
            }
            catch (Exception exception)
            {
                // An exception thrown while converting, or inside the PointAllianceFlag
                // constructor, is raised as a Lua error whose message holds the exception's string
                // form, which includes its type, message and stack trace.
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            // Reached only when argumentsMatch is false; the message names the type so the Lua
            // caller can tell which binding rejected the call.
            return LuaDLL.luaL_error(L, "invalid arguments to LuaWorldMapUtils.PointAllianceFlag constructor!");
        }

        /// <summary>
        /// All fourteen get_ callbacks share one pattern: slot 1 holds the PointAllianceFlag, one
        /// value is pushed, and returning 1 reports that single result. activeTime reaches Lua as a
        /// number (double) through lua_pushnumber.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int get_activeTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                LuaDLL.lua_pushnumber(L, pointAlliance.activeTime);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// delTime, like endTime and nextTime, leaves as a double through lua_pushnumber; its unit
        /// is not interpreted here.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int get_delTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                LuaDLL.lua_pushnumber(L, pointAlliance.delTime);
            }
            catch (Exception exception)
            {
                // A failure while reading slot 1 or pushing the value becomes a Lua error here,
                // the same conversion the constructor uses.
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int get_endTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                LuaDLL.lua_pushnumber(L, pointAlliance.endTime);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Boolean fields go through lua_pushboolean, so Lua receives true or false, never 1 or 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int get_isActive(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                LuaDLL.lua_pushboolean(L, pointAlliance.isActive);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// isBurn follows the same boolean path as isActive; the setter pairs it with
        /// lua_toboolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int get_isBurn(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                LuaDLL.lua_pushboolean(L, pointAlliance.isBurn);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// level and state are pushed with xlua_pushinteger, the counterpart of the xlua_tointeger
        /// used in set_level and set_state, so Lua sees them as integers.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int get_level(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                LuaDLL.xlua_pushinteger(L, pointAlliance.level);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// nextTime is pushed unchanged as a double; no comparison with the other time fields is
        /// made here.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int get_nextTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                LuaDLL.lua_pushnumber(L, pointAlliance.nextTime);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// percentPro is pushed as a double, so a fractional value such as 0.5 reaches Lua as 0.5.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int get_percentPro(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                LuaDLL.lua_pushnumber(L, pointAlliance.percentPro);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// point, prefab, unionIcon and unionName are strings and go to Lua through lua_pushstring.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int get_point(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                LuaDLL.lua_pushstring(L, pointAlliance.point);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// pointCommon is the one field pushed through translator.Push instead of a primitive push,
        /// because its type is the C# type LuaWorldMapUtils.PointCommon rather than a number,
        /// string or boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int get_pointCommon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                translator.Push(L, pointAlliance.pointCommon);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int get_prefab(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                LuaDLL.lua_pushstring(L, pointAlliance.prefab);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// state is an int field; the getter and setter treat it exactly like level.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int get_state(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                LuaDLL.xlua_pushinteger(L, pointAlliance.state);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int get_unionIcon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                LuaDLL.lua_pushstring(L, pointAlliance.unionIcon);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// unionName is pushed as a string in the same way as unionIcon; both are written by the
        /// string setters below.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int get_unionName(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                LuaDLL.lua_pushstring(L, pointAlliance.unionName);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// All fourteen set_ callbacks share one pattern: slot 1 holds the target, slot 2 the new
        /// value, and returning 0 means no results. Order matters: translator.Update must follow
        /// the assignment so that slot 1 is refreshed from the already-modified local.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int set_activeTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                // Slot 2 is not type-checked: lua_tonumber follows Lua's conversion rules, so a
                // numeric string such as "12.5" becomes 12.5 and a value that cannot be converted
                // becomes 0.
                pointAlliance.activeTime = LuaDLL.lua_tonumber(L, 2);
                translator.Update(L, 1, pointAlliance);
            }
            catch (Exception exception)
            {
                // If the conversion or Update throws, the exception becomes a Lua error and the
                // return 0 below is not reached.
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int set_delTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                pointAlliance.delTime = LuaDLL.lua_tonumber(L, 2);
                translator.Update(L, 1, pointAlliance);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// endTime takes any double; no check against delTime, nextTime or activeTime is made here.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int set_endTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                pointAlliance.endTime = LuaDLL.lua_tonumber(L, 2);
                translator.Update(L, 1, pointAlliance);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int set_isActive(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                // lua_toboolean follows Lua truthiness: only nil and false give false, so
                // assigning the number 0 from Lua sets isActive to true.
                pointAlliance.isActive = LuaDLL.lua_toboolean(L, 2);
                translator.Update(L, 1, pointAlliance);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int set_isBurn(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                // isBurn is set with the same truthiness rule as isActive.
                pointAlliance.isBurn = LuaDLL.lua_toboolean(L, 2);
                translator.Update(L, 1, pointAlliance);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int set_level(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                // Unlike the constructor, which requires LUA_TNUMBER for its int slots, this
                // setter checks nothing before xlua_tointeger converts slot 2 for level.
                pointAlliance.level = LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, pointAlliance);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int set_nextTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                pointAlliance.nextTime = LuaDLL.lua_tonumber(L, 2);
                translator.Update(L, 1, pointAlliance);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int set_percentPro(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                // percentPro takes any double; no range such as 0 to 1 is enforced here.
                pointAlliance.percentPro = LuaDLL.lua_tonumber(L, 2);
                translator.Update(L, 1, pointAlliance);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int set_point(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                // String setters read slot 2 with lua_tostring and make no nil test of their own,
                // while the constructor explicitly admits nil in its string slots.
                pointAlliance.point = LuaDLL.lua_tostring(L, 2);
                translator.Update(L, 1, pointAlliance);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int set_pointCommon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                // pointCommon is read from slot 2 through the translator, the same way slot 1 is
                // read, because it is a C# object rather than a primitive Lua value.
                LuaWorldMapUtils.PointCommon pointCommon;
                translator.Get<LuaWorldMapUtils.PointCommon>(L, 2, out pointCommon);
                pointAlliance.pointCommon = pointCommon;
                // The nested pointCommon is stored on the local first, and only then is the outer
                // object handed back with Update.
                translator.Update(L, 1, pointAlliance);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int set_prefab(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                // prefab is replaced with whatever string slot 2 yields; no validation of the name
                // happens here.
                pointAlliance.prefab = LuaDLL.lua_tostring(L, 2);
                translator.Update(L, 1, pointAlliance);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int set_state(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                // state is converted to int like level, and get_state returns it with
                // xlua_pushinteger.
                pointAlliance.state = LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, pointAlliance);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int set_unionIcon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                // Same write-then-Update order as every setter; the new unionIcon is what
                // get_unionIcon pushes afterwards.
                pointAlliance.unionIcon = LuaDLL.lua_tostring(L, 2);
                translator.Update(L, 1, pointAlliance);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int set_unionName(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointAllianceFlag pointAlliance;
                translator.Get<LuaWorldMapUtils.PointAllianceFlag>(L, 1, out pointAlliance);
                // unionName follows the same path as unionIcon: lua_tostring on slot 2,
                // assignment, then Update on slot 1.
                pointAlliance.unionName = LuaDLL.lua_tostring(L, 2);
                translator.Update(L, 1, pointAlliance);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }
    }
}
