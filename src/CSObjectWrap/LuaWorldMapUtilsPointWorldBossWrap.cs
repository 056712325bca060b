/*
 * Binds LuaWorldMapUtils.PointWorldBoss for xLua in the same way as the PointUnknow binding.
 * __Register publishes eight readable and writable fields on instances and a 16-argument
 * constructor on the class table. The constructor's first twelve arguments use the same positions
 * and type tests as PointUnknow's, followed by four more. Each accessor resolves the translator
 * for L, reads the object at index 1, then either pushes a field or assigns one from index 2 and
 * writes the object back with translator.Update. Integers cross through xlua_pushinteger and
 * xlua_tointeger, strings through lua_pushstring and lua_tostring, and the double[] and
 * PointCommon fields go through the translator. Exceptions in every callback become Lua errors.
 */
namespace CSObjectWrap
{
    using System;
    using XLua;
    using LuaDLL = XLua.LuaDLL;

    public class LuaWorldMapUtilsPointWorldBossWrap
    {
        /// <summary>
        /// Must run for a Lua state before Lua code touches PointWorldBoss. The instance block is
        /// closed before the class block opens.
        /// </summary>
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // 0, 0, 8, 8 match the registrations below: no metamethods, no methods, eight getters
            // and eight setters. Adding a field means raising both counts and registering both
            // accessors.
            Utils.BeginObjectRegister(typeof(LuaWorldMapUtils.PointWorldBoss), L, translator, 0, 0, 8, 8, -1);
            // Each name here is the Lua-visible field name and is bound to the accessor of the
            // same name.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "pointCommon", get_pointCommon);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "point", get_point);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "prefab", get_prefab);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "level", get_level);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "rotateY", get_rotateY);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "extraArgs", get_extraArgs);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "state", get_state);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "bossType", get_bossType);
            // The setters mirror the getter list one for one, so every field can also be assigned
            // from Lua.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "pointCommon", set_pointCommon);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "point", set_point);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "prefab", set_prefab);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "level", set_level);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "rotateY", set_rotateY);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "extraArgs", set_extraArgs);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "state", set_state);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "bossType", set_bossType);
            // Null is passed for all optional callbacks, so no custom metamethods are installed.
            Utils.EndObjectRegister(typeof(LuaWorldMapUtils.PointWorldBoss), L, translator, null, null, null, null, null);
            // __CreateInstance handles calls to the class table; 1 reserves space for the one
            // class field registered next.
            Utils.BeginClassRegister(typeof(LuaWorldMapUtils.PointWorldBoss), L, __CreateInstance, 1, 0, 0);
            // Lets Lua obtain the System.Type of PointWorldBoss from the class table.
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaWorldMapUtils.PointWorldBoss));
            Utils.EndClassRegister(typeof(LuaWorldMapUtils.PointWorldBoss), L, translator);
        }

        /// <summary>
        /// Marked so native Lua can call it on ahead-of-time platforms. Index 1 is the class table
        /// being called, and the 16 constructor arguments follow at indexes 2 through 17.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                // 0x11 is 17: the class table plus 16 arguments. Passing only the 12 arguments
                // that PointUnknow takes gives 13, which fails here.
                int count = LuaDLL.Lua.lua_gettop(L);
                // Indexes 2 to 13 are checked exactly as in the PointUnknow constructor. After
                // them, 14 must be a number, 15 must be something translator.Assignable<double[]>
                // accepts, and 16 (0x10) and 17 (0x11) must be numbers. All tests are joined with
                // AND, so one wrong slot sends the call to the error below.
                if ((((count == 0x11) && (LuaDLL.Lua.lua_isnil(L, 2) || (LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TSTRING))) && ((((LuaDLL.Lua.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) && (LuaDLL.Lua.lua_type(L, 4) == LuaTypes.LUA_TNUMBER)) && ((LuaDLL.Lua.lua_type(L, 5) == LuaTypes.LUA_TNUMBER) || LuaDLL.Lua.lua_isint64(L, 5))) && ((((LuaDLL.Lua.lua_isnil(L, 6) || (LuaDLL.Lua.lua_type(L, 6) == LuaTypes.LUA_TSTRING)) && ((LuaDLL.Lua.lua_type(L, 7) == LuaTypes.LUA_TNUMBER) || LuaDLL.Lua.lua_isint64(L, 7))) && ((LuaDLL.Lua.lua_isnil(L, 8) || (LuaDLL.Lua.lua_type(L, 8) == LuaTypes.LUA_TSTRING)) && ((LuaDLL.Lua.lua_type(L, 9) == LuaTypes.LUA_TNUMBER) && ((LuaDLL.Lua.lua_type(L, 10) == LuaTypes.LUA_TNUMBER) || LuaDLL.Lua.lua_isint64(L, 10))))) && ((LuaDLL.Lua.lua_isnil(L, 11) || (LuaDLL.Lua.lua_type(L, 11) == LuaTypes.LUA_TSTRING)) && (((LuaDLL.Lua.lua_isnil(L, 12) || (LuaDLL.Lua.lua_type(L, 12) == LuaTypes.LUA_TSTRING)) && (LuaDLL.Lua.lua_type(L, 13) == LuaTypes.LUA_TNUMBER)) && (((LuaDLL.Lua.lua_type(L, 14) == LuaTypes.LUA_TNUMBER) && translator.Assignable<double[]>(L, 15)) && ((LuaDLL.Lua.lua_type(L, 0x10) == LuaTypes.LUA_TNUMBER) && (LuaDLL.Lua.lua_type(L, 0x11) == LuaTypes.LUA_TNUMBER)))))))))
                {
                    // String slots read nil as well, since the test above lets nil through for
                    // them.
                    string str = LuaDLL.Lua.lua_tostring(L, 2);
                    int num2 = LuaDLL.Lua.xlua_tointeger(L, 3);
                    int num3 = LuaDLL.Lua.xlua_tointeger(L, 4);
                    // Slots 5, 7 and 10 are read with lua_toint64 because their test also admits
                    // 64-bit integer values.
                    long num4 = LuaDLL.Lua.lua_toint64(L, 5);
                    string str2 = LuaDLL.Lua.lua_tostring(L, 6);
                    long num5 = LuaDLL.Lua.lua_toint64(L, 7);
                    string str3 = LuaDLL.Lua.lua_tostring(L, 8);
                    int num6 = LuaDLL.Lua.xlua_tointeger(L, 9);
                    long num7 = LuaDLL.Lua.lua_toint64(L, 10);
                    string str4 = LuaDLL.Lua.lua_tostring(L, 11);
                    string str5 = LuaDLL.Lua.lua_tostring(L, 12);
                    int num8 = LuaDLL.Lua.xlua_tointeger(L, 13);
                    // The four extra arguments start here; 14, 16 and 17 are read as int.
                    int num9 = LuaDLL.Lua.xlua_tointeger(L, 14);
                    // The Assignable test on index 15 has already passed, and GetObject converts
                    // that slot to the same double[] type before the cast.
                    double[] numArray = (double[])translator.GetObject(L, 15, typeof(double[]));
                    int num10 = LuaDLL.Lua.xlua_tointeger(L, 0x10);
                    int num11 = LuaDLL.Lua.xlua_tointeger(L, 0x11);
                    // Positional call: the order of the sixteen locals must match the
                    // PointWorldBoss constructor's parameters. The new object is pushed and
                    // returned as one value.
                    LuaWorldMapUtils.PointWorldBoss obj2 = new LuaWorldMapUtils.PointWorldBoss(str, num2, num3, num4, str2, num5, str3, num6, num7, str4, str5, num8, num9, numArray, num10, num11);
                    translator.Push(L, obj2);
                    return 1;
                }
                // Reached on a wrong argument count or any failed type test; no other overload is
                // tried.
                return LuaDLL.Lua.luaL_error(L, "invalid arguments to LuaWorldMapUtils.PointWorldBoss constructor!");
            }
            catch (Exception exception)
            {
                // Exception.ToString supplies the message and stack trace for the Lua error.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int get_bossType(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointWorldBoss ud;
                // Index 1 is the instance Lua is indexing; each getter returns 1 for the single
                // value it pushes.
                translator.Get(L, 1, out ud);
                LuaDLL.Lua.xlua_pushinteger(L, ud.bossType);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int get_extraArgs(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointWorldBoss ud;
                translator.Get(L, 1, out ud);
                // extraArgs is a double[], so it goes through translator.Push instead of a
                // primitive push.
                translator.Push(L, ud.extraArgs);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int get_level(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointWorldBoss ud;
                translator.Get(L, 1, out ud);
                // level, rotateY, state and bossType all reach Lua through xlua_pushinteger, so
                // Lua sees them as integers.
                LuaDLL.Lua.xlua_pushinteger(L, ud.level);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int get_point(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointWorldBoss ud;
                translator.Get(L, 1, out ud);
                LuaDLL.Lua.lua_pushstring(L, ud.point);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int get_pointCommon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointWorldBoss ud;
                translator.Get(L, 1, out ud);
                // pointCommon is a C# object and is pushed through the translator like extraArgs.
                translator.Push(L, ud.pointCommon);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int get_prefab(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointWorldBoss ud;
                translator.Get(L, 1, out ud);
                LuaDLL.Lua.lua_pushstring(L, ud.prefab);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int get_rotateY(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointWorldBoss ud;
                translator.Get(L, 1, out ud);
                LuaDLL.Lua.xlua_pushinteger(L, ud.rotateY);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int get_state(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointWorldBoss ud;
                translator.Get(L, 1, out ud);
                LuaDLL.Lua.xlua_pushinteger(L, ud.state);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int set_bossType(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointWorldBoss ud;
                // Index 1 is the target and index 2 the new value. Setters make no type test
                // before converting.
                translator.Get(L, 1, out ud);
                ud.bossType = LuaDLL.Lua.xlua_tointeger(L, 2);
                // Writes the changed ud back into the Lua value at index 1. The assignment above
                // touched only the local, so if Get returned a copy, Lua would keep the old value
                // without this call.
                translator.Update(L, 1, ud);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            // Returns 0: a setter pushes no results.
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int set_extraArgs(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointWorldBoss ud;
                translator.Get(L, 1, out ud);
                // The value at index 2 is converted by the translator to double[] and then cast to
                // it on the next line.
                object target = translator.GetObject(L, 2, typeof(double[]));
                ud.extraArgs = (double[])target;
                // The same write-back as the other setters, so Lua sees the new array on the
                // object.
                translator.Update(L, 1, ud);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int set_level(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointWorldBoss ud;
                translator.Get(L, 1, out ud);
                // Integer setters read index 2 with xlua_tointeger, matching how the getters push
                // these fields.
                ud.level = LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, ud);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int set_point(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointWorldBoss ud;
                translator.Get(L, 1, out ud);
                // Strings are read from index 2 with lua_tostring, the counterpart of
                // lua_pushstring in the getters.
                ud.point = LuaDLL.Lua.lua_tostring(L, 2);
                translator.Update(L, 1, ud);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int set_pointCommon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointWorldBoss ud;
                translator.Get(L, 1, out ud);
                LuaWorldMapUtils.PointCommon value;
                // PointCommon is read from index 2 through the translator, the counterpart of
                // translator.Push in get_pointCommon.
                translator.Get(L, 2, out value);
                ud.pointCommon = value;
                translator.Update(L, 1, ud);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int set_prefab(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointWorldBoss ud;
                translator.Get(L, 1, out ud);
                ud.prefab = LuaDLL.Lua.lua_tostring(L, 2);
                translator.Update(L, 1, ud);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int set_rotateY(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointWorldBoss ud;
                translator.Get(L, 1, out ud);
                // rotateY is stored as an int read from index 2, then written back with Update
                // like the other fields.
                ud.rotateY = LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, ud);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int set_state(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointWorldBoss ud;
                translator.Get(L, 1, out ud);
                // state follows the same sequence: read the object, assign from index 2, Update at
                // index 1, return 0.
                ud.state = LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, ud);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }
    }
}
