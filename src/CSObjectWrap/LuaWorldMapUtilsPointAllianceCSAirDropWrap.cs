/*
 * Exposes LuaWorldMapUtils.PointAllianceCSAirDrop to Lua scripts through xLua. A Lua call on the
 * class builds an instance from fourteen typed arguments, and six fields can be read and assigned
 * from Lua. __Register must run for a Lua state before any script there touches the type, because
 * it wires each getter and setter by field name and installs __CreateInstance as the class
 * constructor. Every callback looks up the ObjectTranslator for the calling state, takes its
 * operands from the Lua stack, and turns any CLR exception into a Lua error instead of letting it
 * escape into native code.
 */
namespace CSObjectWrap
{
    using System;
    using XLua;
    using LuaDLL = XLua.LuaDLL;

    /// <summary>
    /// Holds only static callbacks and no fields, so all per-state data comes from the translator
    /// pool, keyed by the lua_State pointer.
    /// </summary>
    public class LuaWorldMapUtilsPointAllianceCSAirDropWrap
    {
        public static void __Register(System.IntPtr L)
        {
            // Find maps the raw lua_State pointer to the translator that owns this state's object
            // references, which registration needs to attach the type.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The trailing counts declare no metamethods, no instance methods, six getters and six
            // setters, matching the twelve RegisterFunc calls below, so adding or removing a field
            // means changing these counts too.
            Utils.BeginObjectRegister(typeof(LuaWorldMapUtils.PointAllianceCSAirDrop), L, translator, 0, 0, 6, 6);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "pointCommon", get_pointCommon);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "point", get_point);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "prefab", get_prefab);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "playerIcon", get_playerIcon);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "state", get_state);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "extraArgs", get_extraArgs);
            // Setters are registered under the same names as the getters, so reading obj.state and
            // assigning obj.state route to different callbacks.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "pointCommon", set_pointCommon);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "point", set_point);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "prefab", set_prefab);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "playerIcon", set_playerIcon);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "state", set_state);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "extraArgs", set_extraArgs);
            // The null arguments add no extra indexing hooks, so instance lookups rely on the six
            // fields registered above.
            Utils.EndObjectRegister(typeof(LuaWorldMapUtils.PointAllianceCSAirDrop), L, translator, null, null, null, null, null);
            // Class-side registration makes __CreateInstance the call handler for the class table,
            // with one class field and no static getters or setters.
            Utils.BeginClassRegister(typeof(LuaWorldMapUtils.PointAllianceCSAirDrop), L, __CreateInstance, 1, 0, 0);
            // UnderlyingSystemType is the single class field counted above, letting Lua retrieve
            // the System.Type of the wrapped class.
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaWorldMapUtils.PointAllianceCSAirDrop));
            Utils.EndClassRegister(typeof(LuaWorldMapUtils.PointAllianceCSAirDrop), L, translator);
        }
        
        /// <summary>
        /// MonoPInvokeCallback marks the method as a native-callable entry point, which
        /// ahead-of-time compiled runtimes need before Lua can invoke it through a function
        /// pointer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try 
            {
                // The class table sits at index 1, so 14 constructor arguments give a stack top of
                // 15. String slots accept nil, int slots need a Lua number, long slots also take
                // xLua's int64 value, and slot 15 must convert to double[]. For example, calling
                // the class with 13 arguments leaves the top at 14, the test fails, and control
                // falls to the invalid-arguments error.
                if(LuaDLL.Lua.lua_gettop(L) == 15 && (LuaDLL.Lua.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaDLL.Lua.lua_type(L, 2)) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 3) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 4) && (LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 5) || LuaDLL.Lua.lua_isint64(L, 5)) && (LuaDLL.Lua.lua_isnil(L, 6) || LuaTypes.LUA_TSTRING == LuaDLL.Lua.lua_type(L, 6)) && (LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 7) || LuaDLL.Lua.lua_isint64(L, 7)) && (LuaDLL.Lua.lua_isnil(L, 8) || LuaTypes.LUA_TSTRING == LuaDLL.Lua.lua_type(L, 8)) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 9) && (LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 10) || LuaDLL.Lua.lua_isint64(L, 10)) && (LuaDLL.Lua.lua_isnil(L, 11) || LuaTypes.LUA_TSTRING == LuaDLL.Lua.lua_type(L, 11)) && (LuaDLL.Lua.lua_isnil(L, 12) || LuaTypes.LUA_TSTRING == LuaDLL.Lua.lua_type(L, 12)) && (LuaDLL.Lua.lua_isnil(L, 13) || LuaTypes.LUA_TSTRING == LuaDLL.Lua.lua_type(L, 13)) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 14) && translator.Assignable<double[]>(L, 15)) 
                {
                    // The first constructor argument is read as a string, while the pointCommon
                    // field handled by the accessors below is a LuaWorldMapUtils.PointCommon
                    // object.
                    string _pointCommon = LuaDLL.Lua.lua_tostring(L, 2);
                    int _x = (int)LuaDLL.Lua.xlua_tointeger(L, 3);
                    int _y = (int)LuaDLL.Lua.xlua_tointeger(L, 4);
                    // Long parameters are read at 64-bit width with lua_toint64, which is why
                    // their checks also admit int64 values.
                    long _id = LuaDLL.Lua.lua_toint64(L, 5);
                    string _pointNorAL = LuaDLL.Lua.lua_tostring(L, 6);
                    long _alID = LuaDLL.Lua.lua_toint64(L, 7);
                    string _allianceFlag = LuaDLL.Lua.lua_tostring(L, 8);
                    int _boost = (int)LuaDLL.Lua.xlua_tointeger(L, 9);
                    long _flag = LuaDLL.Lua.lua_toint64(L, 10);
                    string _preIconFlag = LuaDLL.Lua.lua_tostring(L, 11);
                    string _alFlagBoard = LuaDLL.Lua.lua_tostring(L, 12);
                    string _bgFlag = LuaDLL.Lua.lua_tostring(L, 13);
                    int _state = (int)LuaDLL.Lua.xlua_tointeger(L, 14);
                    // GetObject converts the value in slot 15 into the double[] that the guard
                    // already confirmed as assignable.
                    double[] _extraArgs = (double[])translator.GetObject(L, 15, typeof(double[]));
                    
                        var gen_ret = new LuaWorldMapUtils.PointAllianceCSAirDrop(_pointCommon, _x, _y, _id, _pointNorAL, _alID, _allianceFlag, _boost, _flag, _preIconFlag, _alFlagBoard, _bgFlag, _state, _extraArgs);
                        // The new instance is the single value returned to Lua, matching the
                        // return 1.
                        translator.Push(L, gen_ret);
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                // luaL_error raises a Lua error carrying the exception text, including failures
                // thrown by the constructor itself, so the CLR exception does not unwind through
                // native Lua frames.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when the argument check fails; with a single constructor overload there is
            // nothing else to try.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to LuaWorldMapUtils.PointAllianceCSAirDrop constructor!");
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_pointCommon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // Index 1 holds the instance being read, and Get converts it back from its Lua
                // representation. Each getter leaves exactly one value on the stack and returns 1.
                LuaWorldMapUtils.PointAllianceCSAirDrop gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                    // pointCommon is pushed through the translator as an object, unlike the string
                    // fields, which go directly onto the stack with lua_pushstring.
                    translator.Push(L, gen_to_be_invoked.pointCommon);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_point(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceCSAirDrop gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                    LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.point);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_prefab(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceCSAirDrop gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                    LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.prefab);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_playerIcon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceCSAirDrop gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                    LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.playerIcon);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_state(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceCSAirDrop gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                    // state is pushed as a Lua integer, the same form the constructor's slot 14
                    // expects.
                    LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.state);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_extraArgs(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceCSAirDrop gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                    // The double[] is handed to the translator as an object reference.
                    translator.Push(L, gen_to_be_invoked.extraArgs);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_pointCommon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceCSAirDrop gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Index 2 holds the value assigned in Lua, and Get converts it into a PointCommon.
                LuaWorldMapUtils.PointCommon gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.pointCommon = gen_value;
                // Update writes the changed instance back into the Lua slot at index 1. If the
                // type is a value type, Get returned a copy, and without this write-back the
                // assignment would be lost. Setters return 0 because an assignment yields no
                // values.
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_point(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceCSAirDrop gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // The assigned value is read as a string, and no type check comes before the read.
                gen_to_be_invoked.point = LuaDLL.Lua.lua_tostring(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_prefab(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceCSAirDrop gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.prefab = LuaDLL.Lua.lua_tostring(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_playerIcon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceCSAirDrop gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.playerIcon = LuaDLL.Lua.lua_tostring(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_state(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceCSAirDrop gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // state is stored as an int, matching the constructor's slot 14 and the integer
                // push in get_state.
                gen_to_be_invoked.state = (int)LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_extraArgs(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceCSAirDrop gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Unlike the constructor, no assignability check comes before this conversion to
                // double[].
                gen_to_be_invoked.extraArgs = (double[])translator.GetObject(L, 2, typeof(double[]));
                // This is the same write-back step as in set_pointCommon, so the new array
                // reference reaches the instance that Lua holds.
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
	}
}
