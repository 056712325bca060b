/*
 * Exposes MiniMapLuaData to Lua with four readable and assignable fields, a GetHashCode method, a
 * constructor and an UnderlyingSystemType class entry. Two fields are integers and two hold
 * MiniTowerData values, one of them an array, so those go through the translator's general Push,
 * Get and GetObject calls instead of integer conversions. As in the icon wrapper, each callback
 * looks up the translator, reads the instance at stack index 1, and on a change writes it back
 * with translator.Update. Exceptions are turned into Lua errors.
 */
namespace CSObjectWrap
{
    using System;
    using XLua;
    using LuaDLL = XLua.LuaDLL;
    using LuaAPI = XLua.LuaDLL.Lua;
    using RealStatePtr = System.IntPtr;


    public class XLuaStructMiniMapLuaDataWrap
    {
        public static void __Register(IntPtr L)
        {
			XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // Counts here are no metamethods, one method (GetHashCode), four getters and four
            // setters, matching the RegisterFunc lines that follow.
            XLua.Utils.BeginObjectRegister(typeof(XLuaStruct.MiniMapLuaData), L, translator, 0, 1, 4, 4);
            XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "GetHashCode", GetHashCode);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "state", _g_get_state);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "selectArea", _g_get_selectArea);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "centerTower", _g_get_centerTower);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "normalTower", _g_get_normalTower);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "state", _s_set_state);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "selectArea", _s_set_selectArea);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "centerTower", _s_set_centerTower);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "normalTower", _s_set_normalTower);
            
			
			XLua.Utils.EndObjectRegister(typeof(XLuaStruct.MiniMapLuaData), L, translator, null, null,
			    null, null, null);

            XLua.Utils.BeginClassRegister(typeof(XLuaStruct.MiniMapLuaData), L, __CreateInstance, 1, 0, 0);
            XLua.Utils.RegisterObject(L, translator, XLua.Utils.CLS_IDX, "UnderlyingSystemType", typeof(XLuaStruct.MiniMapLuaData));
			
            XLua.Utils.EndClassRegister(typeof(XLuaStruct.MiniMapLuaData), L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

            
            // Uses the general Push rather than a type-specific push, so the instance goes to Lua
            // through the translator's default handling.
            translator.Push(L, new XLuaStruct.MiniMapLuaData());
            
            return 1;
        }
        
        
        /// <summary>
        /// Lua calls this as obj:GetHashCode(), so index 1 holds the instance. It returns the
        /// struct's hash code as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int GetHashCode(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			XLuaStruct.MiniMapLuaData __cs_this;translator.Get(L, 1, out __cs_this);
            
			
            try {
				
                {
					
					int csharp_result = __cs_this.GetHashCode();
				LuaAPI.xlua_pushinteger(L, csharp_result);
					// Writes the instance back after the call, in the same way as the setters, so
					// any change the call made to the local copy reaches the Lua value.
					translator.Update(L, 1, __cs_this);
					return 1;
				}
				
            } catch(System.Exception __gen_e) {
				
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
				
            }
			
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_state(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    XLuaStruct.MiniMapLuaData __xlua_inst;translator.Get(L, 1, out __xlua_inst);
				LuaAPI.xlua_pushinteger(L, __xlua_inst.state);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_selectArea(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    XLuaStruct.MiniMapLuaData __xlua_inst;translator.Get(L, 1, out __xlua_inst);
				LuaAPI.xlua_pushinteger(L, __xlua_inst.selectArea);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_centerTower(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    XLuaStruct.MiniMapLuaData __xlua_inst;translator.Get(L, 1, out __xlua_inst);
				// centerTower is not an integer, so it is pushed through the translator rather
				// than with xlua_pushinteger.
				translator.Push(L, __xlua_inst.centerTower);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_normalTower(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    XLuaStruct.MiniMapLuaData __xlua_inst;translator.Get(L, 1, out __xlua_inst);
				// normalTower is a MiniTowerData array and is pushed whole through the translator.
				translator.Push(L, __xlua_inst.normalTower);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_state(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                    XLuaStruct.MiniMapLuaData __xlua_inst;translator.Get(L, 1, out __xlua_inst);
                    __xlua_inst.state = LuaAPI.xlua_tointeger(L, 2);
                    // Stores the modified local copy back into the Lua object at index 1. Without
                    // this, the new state would not be seen from Lua.
                    translator.Update(L, 1, __xlua_inst);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_selectArea(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                    XLuaStruct.MiniMapLuaData __xlua_inst;translator.Get(L, 1, out __xlua_inst);
                    __xlua_inst.selectArea = LuaAPI.xlua_tointeger(L, 2);
                    translator.Update(L, 1, __xlua_inst);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_centerTower(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                    XLuaStruct.MiniMapLuaData __xlua_inst;translator.Get(L, 1, out __xlua_inst);
                    // Reads the new MiniTowerData from index 2 with the translator's typed Get
                    // before assigning it to the field.
                    XLuaStruct.MiniTowerData __gen_value;translator.Get(L, 2, out __gen_value);
					    __xlua_inst.centerTower = __gen_value;
                    translator.Update(L, 1, __xlua_inst);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_normalTower(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                    XLuaStruct.MiniMapLuaData __xlua_inst;translator.Get(L, 1, out __xlua_inst);
                    // GetObject converts the Lua value at index 2 toward MiniTowerData[], and the
                    // cast applies that type. If the result cannot be cast, the cast throws, and
                    // the catch below turns that into a Lua error.
                    __xlua_inst.normalTower = (XLuaStruct.MiniTowerData[])translator.GetObject(L, 2, typeof(XLuaStruct.MiniTowerData[]));
                    translator.Update(L, 1, __xlua_inst);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
		
		
    }
}
