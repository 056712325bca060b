/*
 * Exposes LuaWorldMapUtils.PointNPCDepotM to Lua through xLua. __Register fills the object
 * metatable with getter and setter callbacks for five fields. It also builds a class table whose
 * constructor is __CreateInstance. Every callback first finds the ObjectTranslator bound to the
 * Lua state, then reads its arguments from fixed stack slots and returns how many values it
 * pushed. Any C# exception is turned into a Lua error whose message starts with "c# exception:",
 * so Lua callers can catch it with pcall.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL;

namespace CSObjectWrap {
    public class LuaWorldMapUtilsPointNPCDepotMWrap {
        public LuaWorldMapUtilsPointNPCDepotMWrap() {}
        public static void __Register(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The two 5s are the getter and setter counts and must match the RegisterFunc calls
            // below. Adding or removing a field means changing them together.
            Utils.BeginObjectRegister(typeof(LuaWorldMapUtils.PointNPCDepotM), L, translator, 0, 0, 5, 5, -1);
            // Getters and setters share names, so Lua reads and writes each field with plain
            // syntax such as obj.point and obj.point = "x".
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "pointCommon", get_pointCommon);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "point", get_point);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "prefab", get_prefab);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "stateText", get_stateText);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "extraArgs", get_extraArgs);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "pointCommon", set_pointCommon);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "point", set_point);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "prefab", set_prefab);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "stateText", set_stateText);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "extraArgs", set_extraArgs);
            // No extra metatable handlers are given, so only the registered getters and setters
            // resolve on instances.
            Utils.EndObjectRegister(typeof(LuaWorldMapUtils.PointNPCDepotM), L, translator, null, null,
                                    null, null, null);
            // The 1 is the count of class-level fields registered next, namely
            // UnderlyingSystemType. Calling the class table from Lua runs __CreateInstance.
            Utils.BeginClassRegister(typeof(LuaWorldMapUtils.PointNPCDepotM), L, __CreateInstance, 1, 0, 0);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX,
                                 "UnderlyingSystemType",
                                 typeof(LuaWorldMapUtils.PointNPCDepotM));
                
            Utils.EndClassRegister(typeof(LuaWorldMapUtils.PointNPCDepotM), L, translator);
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // Slot 1 holds the class table being called, so 14 slots means exactly 13
                // arguments. The string slots accept nil or a string. The Int64 slots accept a
                // plain number or an int64 userdata. The Int32 slots accept only numbers. Slot 14
                // must be convertible to double[]. For example, a call with 12 arguments gives a
                // top of 13, fails this test and ends in the invalid-arguments error.
                if(LuaDLL.Lua.lua_gettop(L) == 14 && (LuaDLL.Lua.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaDLL.Lua.lua_type(L, 2)) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 3) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 4) && (LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 5) || LuaDLL.Lua.lua_isint64(L, 5)) && (LuaDLL.Lua.lua_isnil(L, 6) || LuaTypes.LUA_TSTRING == LuaDLL.Lua.lua_type(L, 6)) && (LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 7) || LuaDLL.Lua.lua_isint64(L, 7)) && (LuaDLL.Lua.lua_isnil(L, 8) || LuaTypes.LUA_TSTRING == LuaDLL.Lua.lua_type(L, 8)) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 9) && (LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 10) || LuaDLL.Lua.lua_isint64(L, 10)) && (LuaDLL.Lua.lua_isnil(L, 11) || LuaTypes.LUA_TSTRING == LuaDLL.Lua.lua_type(L, 11)) && (LuaDLL.Lua.lua_isnil(L, 12) || LuaTypes.LUA_TSTRING == LuaDLL.Lua.lua_type(L, 12)) && (LuaDLL.Lua.lua_isnil(L, 13) || LuaTypes.LUA_TSTRING == LuaDLL.Lua.lua_type(L, 13)) && translator.Assignable<double[]>(L, 14)) {
                    System.String _point = LuaDLL.Lua.lua_tostring(L, 2);
                    // The chapter and point ids are read as Int32, while group, npc and mode
                    // parameter values are read as Int64 from slots that may hold int64 userdata.
                    System.Int32 _chapterId = LuaDLL.Lua.xlua_tointeger(L, 3);
                    System.Int32 _pointId = LuaDLL.Lua.xlua_tointeger(L, 4);
                    System.Int64 _groupId = LuaDLL.Lua.lua_toint64(L, 5);
                    System.String _prefab = LuaDLL.Lua.lua_tostring(L, 6);
                    System.Int64 _npcId = LuaDLL.Lua.lua_toint64(L, 7);
                    System.String _stateText = LuaDLL.Lua.lua_tostring(L, 8);
                    System.Int32 _modeType = LuaDLL.Lua.xlua_tointeger(L, 9);
                    System.Int64 _modeParam = LuaDLL.Lua.lua_toint64(L, 10);
                    System.String _title = LuaDLL.Lua.lua_tostring(L, 11);
                    System.String _eventTitle = LuaDLL.Lua.lua_tostring(L, 12);
                    System.String _showStateText = LuaDLL.Lua.lua_tostring(L, 13);
                    // GetObject performs the conversion that Assignable approved above, so the
                    // cast here matches that check.
                    System.Double[] _extraArgs = (System.Double[])translator.GetObject(L, 14, typeof(System.Double[]));
                    
                    LuaWorldMapUtils.PointNPCDepotM gen_ret = new LuaWorldMapUtils.PointNPCDepotM(_point, _chapterId, _pointId, _groupId, _prefab, _npcId, _stateText, _modeType, _modeParam, _title, _eventTitle, _showStateText, _extraArgs);
                    // Pushes the new instance so Lua receives it as the call result. The 1
                    // returned tells Lua one value was pushed.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                // The full exception text is appended, so the Lua error carries the C# message and
                // stack trace.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the count or type test above fails, since the success path already
            // returned.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to LuaWorldMapUtils.PointNPCDepotM constructor!");
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_pointCommon(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // Index 1 is the instance the field was read from, because Lua passes the object
                // as the first argument to a getter.
                LuaWorldMapUtils.PointNPCDepotM gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // pointCommon is a PointCommon rather than a string, so it goes through
                // translator.Push instead of lua_pushstring.
                translator.Push(L, gen_to_be_invoked.pointCommon);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_point(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointNPCDepotM gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // String fields are pushed directly as Lua strings.
                LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.point);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_prefab(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointNPCDepotM gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.prefab);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_stateText(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointNPCDepotM gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.stateText);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_extraArgs(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointNPCDepotM gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // The double[] is handed to translator.Push rather than being built as a Lua table
                // here.
                translator.Push(L, gen_to_be_invoked.extraArgs);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_pointCommon(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointNPCDepotM gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // translator.Get converts slot 2 into a PointCommon with no separate type check. A
                // failed conversion surfaces through the catch below.
                LuaWorldMapUtils.PointCommon gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.pointCommon = gen_value;
                // Passes the modified instance back to the translator for slot 1 after assignment.
                // Every setter repeats this step so that the Lua-side object reflects the new
                // field value.
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Returns 0 because an assignment pushes no values back to Lua.
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_point(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointNPCDepotM gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Slot 2 is read with lua_tostring and is not type-checked first, unlike the
                // constructor's arguments.
                gen_to_be_invoked.point = LuaDLL.Lua.lua_tostring(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_prefab(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointNPCDepotM gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.prefab = LuaDLL.Lua.lua_tostring(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_stateText(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointNPCDepotM gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.stateText = LuaDLL.Lua.lua_tostring(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_extraArgs(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointNPCDepotM gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // The GetObject result is cast to double[], so a slot-2 value that converts to
                // something else throws here and becomes a Lua error.
                gen_to_be_invoked.extraArgs = (System.Double[])translator.GetObject(L, 2, typeof(System.Double[]));
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
