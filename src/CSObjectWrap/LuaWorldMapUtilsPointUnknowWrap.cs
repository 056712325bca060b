/*
 * Exposes LuaWorldMapUtils.PointUnknow to Lua through xLua. __Register installs field getters and
 * setters on the instance side and a constructor on the class table for one Lua state. Each
 * callback looks up the ObjectTranslator for the state L, reads the target object from stack index
 * 1, and moves values between the Lua stack and the C# object. Setters change a field on a local
 * copy and then write that copy back with translator.Update. Any C# exception inside a callback
 * becomes a Lua error carrying the exception text, so it never crosses into the native Lua side.
 */
namespace CSObjectWrap
{
    using System;
    using XLua;
    using LuaDLL = XLua.LuaDLL;

    public class LuaWorldMapUtilsPointUnknowWrap
    {
        /// <summary>
        /// Runs once per Lua state, before Lua code uses PointUnknow. The instance block
        /// (BeginObjectRegister to EndObjectRegister) is opened and closed before the class block
        /// begins, and each Begin is paired with its End.
        /// </summary>
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The counts 0, 0, 4, 4 match what is registered below: no metamethods, no methods,
            // four getters and four setters.
            Utils.BeginObjectRegister(typeof(LuaWorldMapUtils.PointUnknow), L, translator, 0, 0, 4, 4, -1);
            // The registered name is the Lua field name, so reading obj.size in Lua runs get_size
            // and assigning obj.size = 3 runs set_size.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "pointCommon", get_pointCommon);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "point", get_point);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "prefab", get_prefab);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "size", get_size);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "pointCommon", set_pointCommon);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "point", set_point);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "prefab", set_prefab);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "size", set_size);
            // Null is passed for every optional callback, so instances get only the default lookup
            // built from the accessors above.
            Utils.EndObjectRegister(typeof(LuaWorldMapUtils.PointUnknow), L, translator, null, null, null, null, null);
            // __CreateInstance becomes the constructor and runs when Lua calls the class table;
            // the 1 reserves room for the single class field registered next.
            Utils.BeginClassRegister(typeof(LuaWorldMapUtils.PointUnknow), L, __CreateInstance, 1, 0, 0);
            // Lets Lua code get the System.Type of PointUnknow from the class table.
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaWorldMapUtils.PointUnknow));
            Utils.EndClassRegister(typeof(LuaWorldMapUtils.PointUnknow), L, translator);
        }

        /// <summary>
        /// MonoPInvokeCallback marks the method as callable from native Lua, which ahead-of-time
        /// platforms require. Lua calls the class table, so index 1 holds that table and the 12
        /// constructor arguments sit at indexes 2 through 13.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                // count 13 is the class table plus 12 arguments. A call with 11 arguments gives a
                // count of 12, fails the test and ends in the invalid-arguments error.
                int count = LuaDLL.Lua.lua_gettop(L);
                // String slots 2, 6, 8, 11 and 12 also accept nil. Slots 5, 7 and 10 accept a Lua
                // number or a 64-bit integer value and are read as long. Slots 3, 4, 9 and 13 must
                // be plain numbers and are read as int.
                if (((count == 13) && (LuaDLL.Lua.lua_isnil(L, 2) || (LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TSTRING))) && ((((LuaDLL.Lua.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) && (LuaDLL.Lua.lua_type(L, 4) == LuaTypes.LUA_TNUMBER)) && ((LuaDLL.Lua.lua_type(L, 5) == LuaTypes.LUA_TNUMBER) || LuaDLL.Lua.lua_isint64(L, 5))) && ((((LuaDLL.Lua.lua_isnil(L, 6) || (LuaDLL.Lua.lua_type(L, 6) == LuaTypes.LUA_TSTRING)) && ((LuaDLL.Lua.lua_type(L, 7) == LuaTypes.LUA_TNUMBER) || LuaDLL.Lua.lua_isint64(L, 7))) && ((LuaDLL.Lua.lua_isnil(L, 8) || (LuaDLL.Lua.lua_type(L, 8) == LuaTypes.LUA_TSTRING)) && ((LuaDLL.Lua.lua_type(L, 9) == LuaTypes.LUA_TNUMBER) && ((LuaDLL.Lua.lua_type(L, 10) == LuaTypes.LUA_TNUMBER) || LuaDLL.Lua.lua_isint64(L, 10))))) && ((LuaDLL.Lua.lua_isnil(L, 11) || (LuaDLL.Lua.lua_type(L, 11) == LuaTypes.LUA_TSTRING)) && ((LuaDLL.Lua.lua_isnil(L, 12) || (LuaDLL.Lua.lua_type(L, 12) == LuaTypes.LUA_TSTRING)) && (LuaDLL.Lua.lua_type(L, 13) == LuaTypes.LUA_TNUMBER))))))
                {
                    string str = LuaDLL.Lua.lua_tostring(L, 2);
                    int num2 = LuaDLL.Lua.xlua_tointeger(L, 3);
                    int num3 = LuaDLL.Lua.xlua_tointeger(L, 4);
                    long num4 = LuaDLL.Lua.lua_toint64(L, 5);
                    string str2 = LuaDLL.Lua.lua_tostring(L, 6);
                    long num5 = LuaDLL.Lua.lua_toint64(L, 7);
                    string str3 = LuaDLL.Lua.lua_tostring(L, 8);
                    int num6 = LuaDLL.Lua.xlua_tointeger(L, 9);
                    long num7 = LuaDLL.Lua.lua_toint64(L, 10);
                    string str4 = LuaDLL.Lua.lua_tostring(L, 11);
                    string str5 = LuaDLL.Lua.lua_tostring(L, 12);
                    int num8 = LuaDLL.Lua.xlua_tointeger(L, 13);
                    // Arguments are passed by position, so this order must match the PointUnknow
                    // constructor's parameter order. The new object is pushed as the one return
                    // value.
                    LuaWorldMapUtils.PointUnknow obj2 = new LuaWorldMapUtils.PointUnknow(str, num2, num3, num4, str2, num5, str3, num6, num7, str4, str5, num8);
                    translator.Push(L, obj2);
                    return 1;
                }
                // Reached when the count or any single type test fails. No other constructor form
                // is tried.
                return LuaDLL.Lua.luaL_error(L, "invalid arguments to LuaWorldMapUtils.PointUnknow constructor!");
            }
            catch (Exception exception)
            {
                // Exception.ToString includes the message and stack trace, and all of it becomes
                // the Lua error text.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int get_pointCommon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointUnknow ud;
                // Index 1 is the object being read, which Lua passes as self when indexing a
                // field.
                translator.Get(L, 1, out ud);
                // pointCommon is a C# type rather than a Lua primitive, so the translator pushes
                // it. Returning 1 tells Lua one value was pushed.
                translator.Push(L, ud.pointCommon);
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
                LuaWorldMapUtils.PointUnknow ud;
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
        private static int get_prefab(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointUnknow ud;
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
        private static int get_size(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointUnknow ud;
                translator.Get(L, 1, out ud);
                LuaDLL.Lua.xlua_pushinteger(L, ud.size);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int set_pointCommon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointUnknow ud;
                // Index 1 is the target object and index 2 is the new value. Unlike the
                // constructor, the setters make no type test before converting.
                translator.Get(L, 1, out ud);
                LuaWorldMapUtils.PointCommon value;
                translator.Get(L, 2, out value);
                ud.pointCommon = value;
                // Update stores ud back into the Lua value at index 1. The field was set on the
                // local ud, so if Get returned a copy, skipping this step would leave Lua reading
                // the old value.
                translator.Update(L, 1, ud);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            // Setters return 0 because they push nothing.
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int set_point(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointUnknow ud;
                translator.Get(L, 1, out ud);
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
        private static int set_prefab(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointUnknow ud;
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
        private static int set_size(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointUnknow ud;
                translator.Get(L, 1, out ud);
                // Same read, assign and Update sequence as set_pointCommon, with the value read as
                // an int.
                ud.size = LuaDLL.Lua.xlua_tointeger(L, 2);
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
