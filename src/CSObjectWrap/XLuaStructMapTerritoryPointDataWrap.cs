/*
 * Exposes the fields of XLuaStruct.MapTerritoryPointData to Lua through xLua. __Register attaches
 * six field getters and six field setters to the object metatable, and it gives the class table a
 * constructor and an UnderlyingSystemType entry. Every getter reads the instance from Lua stack
 * slot 1 and pushes one field back. Every setter reads the instance from slot 1, assigns the value
 * found in slot 2 to a local copy, and then hands that local back to translator.Update so the
 * Lua-held value sees the change. Any C# exception inside a callback is reported to Lua as an
 * error carrying the exception's text.
 */
using System;
using System.Collections.Generic;
using XLua;
using LuaDLL = XLua.LuaDLL;
using RealStatePtr = System.IntPtr;
namespace CSObjectWrap
{
    public class XLuaStructMapTerritoryPointDataWrap 
    {
        public XLuaStructMapTerritoryPointDataWrap()
        {
        }
        public static void __Register(RealStatePtr L)
        {
	        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// The counts 0, 0, 6, 6 are the metamethod, method, getter and setter counts, and the
			// last two match the twelve RegisterFunc calls below. A field added to the wrapper
			// needs both its registration and a raised count.
			Utils.BeginObjectRegister(typeof(XLuaStruct.MapTerritoryPointData), L, translator, 0, 0, 6, 6, -1);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "terrKey", get_terrKey);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "centerPos", get_centerPos);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "pointIndex", get_pointIndex);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "pointIndex_noAccess", get_pointIndex_noAccess);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "pointList", get_pointList);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "pointList_noAccess", get_pointList_noAccess);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "terrKey", set_terrKey);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "centerPos", set_centerPos);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "pointIndex", set_pointIndex);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "pointIndex_noAccess", set_pointIndex_noAccess);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "pointList", set_pointList);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "pointList_noAccess", set_pointList_noAccess);
			
			
			// Closes the object metatable. The null arguments pass no extra handlers, so Lua can
			// only reach the twelve field accessors registered above on an instance.
			Utils.EndObjectRegister(typeof(XLuaStruct.MapTerritoryPointData), L, translator, null, null,
			    null, null, null);

		    // Opens the class table with __CreateInstance as the constructor. The counts are one
		    // class field (UnderlyingSystemType) and no static getters or setters.
		    Utils.BeginClassRegister(typeof(XLuaStruct.MapTerritoryPointData), L, __CreateInstance, 1, 0, 0);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(XLuaStruct.MapTerritoryPointData));
			
			
			Utils.EndClassRegister(typeof(XLuaStruct.MapTerritoryPointData), L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            translator.Push(L, new XLuaStruct.MapTerritoryPointData());
            // One return value, the new instance.
            return 1;
        }
        
        
        
        
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_terrKey(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MapTerritoryPointData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.terrKey);
            } catch(System.Exception gen_e) {
                // luaL_error raises a Lua error with the exception text, and the return only
                // satisfies the int signature. The same pattern closes every accessor in this
                // class.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Getters report exactly one result on the Lua stack.
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_centerPos(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MapTerritoryPointData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.centerPos);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_pointIndex(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MapTerritoryPointData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				translator.Push(L, gen_to_be_invoked.pointIndex);
		    } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_pointIndex_noAccess(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MapTerritoryPointData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				translator.Push(L, gen_to_be_invoked.pointIndex_noAccess);
		    } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_pointList(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MapTerritoryPointData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				translator.Push(L, gen_to_be_invoked.pointList);
		    } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_pointList_noAccess(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MapTerritoryPointData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				translator.Push(L, gen_to_be_invoked.pointList_noAccess);
		    } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_terrKey(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MapTerritoryPointData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.terrKey = LuaDLL.Lua.xlua_tointeger(L, 2);
                // The assignment changed only the local obtained from Get. Without this Update
                // call the Lua-side instance would keep its old terrKey.
                translator.Update(L, 1, gen_to_be_invoked);
		    } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_centerPos(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MapTerritoryPointData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Same read, assign and write-back sequence as set_terrKey, here for the integer
                // centerPos.
                gen_to_be_invoked.centerPos = LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
		    } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_pointIndex(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MapTerritoryPointData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // GetObject converts slot 2 toward int[]. If the result is some other type, the
                // cast throws, and the catch turns that into a Lua error before Update runs, so
                // the stored instance is left unchanged.
                gen_to_be_invoked.pointIndex = (int[])translator.GetObject(L, 2, typeof(int[]));
                translator.Update(L, 1, gen_to_be_invoked);
		    } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_pointIndex_noAccess(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MapTerritoryPointData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Same conversion and cast as set_pointIndex, for the _noAccess array. The
                // write-back on the next line is equally required.
                gen_to_be_invoked.pointIndex_noAccess = (int[])translator.GetObject(L, 2, typeof(int[]));
                translator.Update(L, 1, gen_to_be_invoked);
		    } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_pointList(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MapTerritoryPointData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Slot 2 is converted toward List<int>. As with the arrays, a failed cast skips
                // Update and surfaces as a Lua error.
                gen_to_be_invoked.pointList = (System.Collections.Generic.List<int>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<int>));
                translator.Update(L, 1, gen_to_be_invoked);
		    } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_pointList_noAccess(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MapTerritoryPointData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.pointList_noAccess = (System.Collections.Generic.List<int>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<int>));
                // Final write-back for the last setter. Without it, assigning pointList_noAccess
                // from Lua would have no lasting effect on the instance.
                translator.Update(L, 1, gen_to_be_invoked);
		    } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
