/*
 * Exposes the MiniMapIcon type to Lua by registering eight fields that Lua code can read and
 * assign, plus a constructor and an UnderlyingSystemType entry on the class table. __Register must
 * run against a Lua state before any of the callbacks, because it binds them into that state's
 * metatables. Every callback gets the ObjectTranslator for the calling state from
 * ObjectTranslatorPool, reads the instance from Lua stack index 1, and pushes or stores integers.
 * Setters change a local copy and then write it back with UpdateXLuaStructMiniMapIcon. Any C#
 * exception becomes a Lua error instead of crossing the native boundary.
 */
namespace CSObjectWrap
{
    using System;
    using XLua;
    using LuaDLL = XLua.LuaDLL;
    using LuaAPI = XLua.LuaDLL.Lua;
    using RealStatePtr = System.IntPtr;


    public class XLuaStructMiniMapIconWrap
    {
        /// <summary>
        /// Builds the instance-side table first (getters and setters keyed by field name) and then
        /// the class-side table. Each Begin call is paired with its End call, and the registrations
        /// in between land in the tables that the Begin call opened.
        /// </summary>
        public static void __Register(IntPtr L)
        {
			XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The last two arguments give the number of getters and setters registered below,
            // eight of each, and the zeros mean no metamethods and no methods. If a field is added
            // or removed, these counts should change along with the RegisterFunc lines.
            XLua.Utils.BeginObjectRegister(typeof(XLuaStruct.MiniMapIcon), L, translator, 0, 0, 8, 8);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "type", _g_get_type);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "subType", _g_get_subType);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "pos", _g_get_pos);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "iID", _g_get_iID);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "islandType", _g_get_islandType);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "slotID", _g_get_slotID);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "fromPos", _g_get_fromPos);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "unionSide", _g_get_unionSide);
            // The setters reuse the getter names, so reading icon.type in Lua goes to _g_get_type
            // and assigning icon.type goes to _s_set_type.
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "type", _s_set_type);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "subType", _s_set_subType);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "pos", _s_set_pos);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "iID", _s_set_iID);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "islandType", _s_set_islandType);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "slotID", _s_set_slotID);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "fromPos", _s_set_fromPos);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "unionSide", _s_set_unionSide);
            
			
			XLua.Utils.EndObjectRegister(typeof(XLuaStruct.MiniMapIcon), L, translator, null, null,
			    null, null, null);

            // Registers __CreateInstance as the function that runs when Lua calls the class table.
            // The 1 counts the single class field, UnderlyingSystemType, registered next, and the
            // zeros mean there are no static getters or setters.
            XLua.Utils.BeginClassRegister(typeof(XLuaStruct.MiniMapIcon), L, __CreateInstance, 1, 0, 0);
            XLua.Utils.RegisterObject(L, translator, XLua.Utils.CLS_IDX, "UnderlyingSystemType", typeof(XLuaStruct.MiniMapIcon));
			
            XLua.Utils.EndClassRegister(typeof(XLuaStruct.MiniMapIcon), L, translator);
        }

        /// <summary>
        /// Marks the method as a native callback of the lua_CSFunction delegate type, which AOT
        /// platforms need for static methods that Lua calls directly.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

            
            // Ignores any arguments Lua passed and pushes a default-initialised MiniMapIcon, so
            // every field starts at its type's default value.
            translator.PushXLuaStructMiniMapIcon(L, new XLuaStruct.MiniMapIcon());
            
            // Tells Lua that one value, the new instance, was left on the stack.
            return 1;
        }
        
        
        /// <summary>
        /// Each getter follows the same shape: fetch the translator, read the instance at stack
        /// index 1 (the Lua object being indexed), push one field as a Lua integer, and return 1
        /// for one result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_type(RealStatePtr L)
        {
		    // The translator is looked up per call rather than cached, because the callbacks are
		    // static and may be called from any registered Lua state.
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    XLuaStruct.MiniMapIcon __xlua_inst;translator.Get(L, 1, out __xlua_inst);
				LuaAPI.xlua_pushinteger(L, __xlua_inst.type);
            } catch(System.Exception __gen_e) {
                // luaL_error raises a Lua error carrying "c# exception:" followed by the exception
                // text, so a failed read surfaces in Lua as a catchable error rather than an
                // unhandled managed exception.
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_subType(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    XLuaStruct.MiniMapIcon __xlua_inst;translator.Get(L, 1, out __xlua_inst);
				LuaAPI.xlua_pushinteger(L, __xlua_inst.subType);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_pos(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    XLuaStruct.MiniMapIcon __xlua_inst;translator.Get(L, 1, out __xlua_inst);
				LuaAPI.xlua_pushinteger(L, __xlua_inst.pos);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_iID(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    XLuaStruct.MiniMapIcon __xlua_inst;translator.Get(L, 1, out __xlua_inst);
				LuaAPI.xlua_pushinteger(L, __xlua_inst.iID);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_islandType(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    XLuaStruct.MiniMapIcon __xlua_inst;translator.Get(L, 1, out __xlua_inst);
				LuaAPI.xlua_pushinteger(L, __xlua_inst.islandType);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_slotID(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    XLuaStruct.MiniMapIcon __xlua_inst;translator.Get(L, 1, out __xlua_inst);
				LuaAPI.xlua_pushinteger(L, __xlua_inst.slotID);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_fromPos(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    XLuaStruct.MiniMapIcon __xlua_inst;translator.Get(L, 1, out __xlua_inst);
				LuaAPI.xlua_pushinteger(L, __xlua_inst.fromPos);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_unionSide(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    XLuaStruct.MiniMapIcon __xlua_inst;translator.Get(L, 1, out __xlua_inst);
				LuaAPI.xlua_pushinteger(L, __xlua_inst.unionSide);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Each setter reads the instance from index 1, takes the new value from index 2 (the
        /// right-hand side of the Lua assignment), sets one field and writes the instance back.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_type(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                    XLuaStruct.MiniMapIcon __xlua_inst;translator.Get(L, 1, out __xlua_inst);
                    // The value at index 2 is converted with xlua_tointeger, so Lua passes numbers
                    // for these fields.
                    __xlua_inst.type = LuaAPI.xlua_tointeger(L, 2);
                    // The assignment only changed the local __xlua_inst, so this call is what
                    // stores the new field value into the Lua-side object at index 1. Without it,
                    // Lua would keep seeing the old value.
                    translator.UpdateXLuaStructMiniMapIcon(L, 1, __xlua_inst);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Returns 0 because an assignment leaves no result for Lua.
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_subType(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                    XLuaStruct.MiniMapIcon __xlua_inst;translator.Get(L, 1, out __xlua_inst);
                    __xlua_inst.subType = LuaAPI.xlua_tointeger(L, 2);
                    translator.UpdateXLuaStructMiniMapIcon(L, 1, __xlua_inst);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_pos(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                    XLuaStruct.MiniMapIcon __xlua_inst;translator.Get(L, 1, out __xlua_inst);
                    __xlua_inst.pos = LuaAPI.xlua_tointeger(L, 2);
                    translator.UpdateXLuaStructMiniMapIcon(L, 1, __xlua_inst);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_iID(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                    XLuaStruct.MiniMapIcon __xlua_inst;translator.Get(L, 1, out __xlua_inst);
                    __xlua_inst.iID = LuaAPI.xlua_tointeger(L, 2);
                    translator.UpdateXLuaStructMiniMapIcon(L, 1, __xlua_inst);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_islandType(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                    XLuaStruct.MiniMapIcon __xlua_inst;translator.Get(L, 1, out __xlua_inst);
                    __xlua_inst.islandType = LuaAPI.xlua_tointeger(L, 2);
                    translator.UpdateXLuaStructMiniMapIcon(L, 1, __xlua_inst);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_slotID(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                    XLuaStruct.MiniMapIcon __xlua_inst;translator.Get(L, 1, out __xlua_inst);
                    __xlua_inst.slotID = LuaAPI.xlua_tointeger(L, 2);
                    translator.UpdateXLuaStructMiniMapIcon(L, 1, __xlua_inst);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_fromPos(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                    XLuaStruct.MiniMapIcon __xlua_inst;translator.Get(L, 1, out __xlua_inst);
                    __xlua_inst.fromPos = LuaAPI.xlua_tointeger(L, 2);
                    translator.UpdateXLuaStructMiniMapIcon(L, 1, __xlua_inst);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_unionSide(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                    XLuaStruct.MiniMapIcon __xlua_inst;translator.Get(L, 1, out __xlua_inst);
                    // The last of the eight setters, with the same read, assign and write-back
                    // steps as the others, which are applied here to unionSide.
                    __xlua_inst.unionSide = LuaAPI.xlua_tointeger(L, 2);
                    translator.UpdateXLuaStructMiniMapIcon(L, 1, __xlua_inst);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
		
		
    }
}
