/*
 * Exposes the static members of MiniMapUtils to Lua through xLua, as plain functions on its class
 * table. __Register leaves the instance metatable empty and registers twelve static callbacks plus
 * UnderlyingSystemType. Calling the class table from Lua goes to __CreateInstance, which raises an
 * error. Each callback reads its arguments from slot 1 onward, converting structs and arrays
 * through the translator and scalars directly. It then forwards them to the matching MiniMapUtils
 * method and returns no values, and a managed exception becomes a Lua error carrying the exception
 * text.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace CSObjectWrap
{
    /// <summary>
    /// Holds no state; all callbacks are static and take only the Lua state pointer.
    /// </summary>
    public class MiniMapUtilsWrap
    {
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(MiniMapUtils);
			// Zero metamethods, methods, getters and setters: nothing is exposed per instance.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
			
			
			
			
			
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // The count 13 is the twelve functions registered below plus UnderlyingSystemType;
		    // keep it in step when a static function is added.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 13, 0, 0);
            // Registered under CLS_IDX, so Lua calls these as MiniMapUtils.SetMiniMapData(data),
            // with no self argument in front.
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetMiniMapData", _m_SetMiniMapData_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetMapMembersIcons", _m_SetMapMembersIcons_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetMapLowFortressIcons", _m_SetMapLowFortressIcons_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetMapHighFortressIcons", _m_SetMapHighFortressIcons_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetMiniMapAFortressIcons", _m_SetMiniMapAFortressIcons_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "UpdateMiniMapPointInfo", _m_UpdateMiniMapPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "UpdateOceanPointsEnd", _m_UpdateOceanPointsEnd_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "OnOceanPointDeleted", _m_OnOceanPointDeleted_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "CreateAllTowerIcons", _m_CreateAllTowerIcons_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetMiniMapTowerIcons", _m_SetMiniMapTowerIcons_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetTopMiniMapIcons", _m_SetTopMiniMapIcons_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "UpdateTopMiniMapIcons", _m_UpdateTopMiniMapIcons_xlua_st_);
			
			
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(MiniMapUtils));
			
			Utils.EndClassRegister(type, L, translator);
        }

        
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            // Calling the class table as a constructor from Lua always lands here and raises this
            // error.
            return LuaDLL.Lua.luaL_error(L, "MiniMapUtils does not have a constructor!");
        }
        
        
		
		
		
		
		
		
		
		
		
        
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetMiniMapData_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
            try {
                
                // As a static call, the first argument sits at slot 1; Get converts the Lua value
                // there into a MiniMapLuaData struct.
                translator.Get(L, 1, out XLuaStruct.MiniMapLuaData data);
                MiniMapUtils.SetMiniMapData( data );
                
                
                
                // Returns 0 because nothing is pushed back to Lua.
                return 0;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetMapMembersIcons_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
            try {
                
                // The translator converts the Lua value at slot 1 into a MiniMapIcon array, which
                // is then cast to that type.
                XLuaStruct.MiniMapIcon[] miniMapIcons = (XLuaStruct.MiniMapIcon[])translator.GetObject(L, 1, typeof(XLuaStruct.MiniMapIcon[]));
                MiniMapUtils.SetMapMembersIcons( miniMapIcons );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetMapLowFortressIcons_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
            try {
                
                // Same conversion as SetMapMembersIcons, forwarded to the low-fortress method.
                XLuaStruct.MiniMapIcon[] miniMapIcons = (XLuaStruct.MiniMapIcon[])translator.GetObject(L, 1, typeof(XLuaStruct.MiniMapIcon[]));
                MiniMapUtils.SetMapLowFortressIcons( miniMapIcons );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetMapHighFortressIcons_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
            try {
                
                // Same conversion as SetMapMembersIcons, forwarded to the high-fortress method.
                XLuaStruct.MiniMapIcon[] miniMapIcons = (XLuaStruct.MiniMapIcon[])translator.GetObject(L, 1, typeof(XLuaStruct.MiniMapIcon[]));
                MiniMapUtils.SetMapHighFortressIcons( miniMapIcons );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetMiniMapAFortressIcons_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
            try {
                
                // Same conversion again, forwarded to SetMiniMapAFortressIcons.
                XLuaStruct.MiniMapIcon[] miniMapIcons = (XLuaStruct.MiniMapIcon[])translator.GetObject(L, 1, typeof(XLuaStruct.MiniMapIcon[]));
                MiniMapUtils.SetMiniMapAFortressIcons( miniMapIcons );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_UpdateMiniMapPointInfo_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
            try {
                
                // Takes two arguments: an icon data struct at slot 1 and a string at slot 2.
                translator.Get(L, 1, out XLuaStruct.MiniMapIconData iconData);
                // lua_tostring also accepts a number at slot 2, because Lua converts numbers to
                // strings on this read.
                string info = LuaAPI.lua_tostring(L, 2);
                MiniMapUtils.UpdateMiniMapPointInfo( iconData, info );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_UpdateOceanPointsEnd_xlua_st_(RealStatePtr L)
        {
            
            
            
            try {
                // Only a plain integer is read, so this callback and OnOceanPointDeleted skip the
                // translator lookup.
                int massType = LuaAPI.xlua_tointeger(L, 1);
                MiniMapUtils.UpdateOceanPointsEnd( massType );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_OnOceanPointDeleted_xlua_st_(RealStatePtr L)
        {
            
            
            
            try {
                // Reads four arguments in order: a string id, two integers, and a value read with
                // lua_toint64. That last read keeps the full 64-bit range of the time instead of
                // narrowing it to int.
                string openPointId = LuaAPI.lua_tostring(L, 1);
                int pointId = LuaAPI.xlua_tointeger(L, 2);
                int templateId = LuaAPI.xlua_tointeger(L, 3);
                long DeletedTime = LuaAPI.lua_toint64(L, 4);
                
                MiniMapUtils.OnOceanPointDeleted( openPointId, pointId, templateId, DeletedTime );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CreateAllTowerIcons_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
            try {
                
                // Tower data arrives as a MiniMapIconData array, not the MiniMapIcon array taken
                // by the member and fortress setters.
                XLuaStruct.MiniMapIconData[] towerIconDatas = (XLuaStruct.MiniMapIconData[])translator.GetObject(L, 1, typeof(XLuaStruct.MiniMapIconData[]));
                MiniMapUtils.CreateAllTowerIcons( towerIconDatas );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetMiniMapTowerIcons_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
            try {
                
                // Same MiniMapIconData array conversion as CreateAllTowerIcons, forwarded to
                // SetMiniMapTowerIcons.
                XLuaStruct.MiniMapIconData[] miniMapIcons = (XLuaStruct.MiniMapIconData[])translator.GetObject(L, 1, typeof(XLuaStruct.MiniMapIconData[]));
                MiniMapUtils.SetMiniMapTowerIcons( miniMapIcons );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetTopMiniMapIcons_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
            try {
                
                // Same MiniMapIconData array conversion, forwarded to SetTopMiniMapIcons.
                XLuaStruct.MiniMapIconData[] miniMapIconDatas = (XLuaStruct.MiniMapIconData[])translator.GetObject(L, 1, typeof(XLuaStruct.MiniMapIconData[]));
                MiniMapUtils.SetTopMiniMapIcons( miniMapIconDatas );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_UpdateTopMiniMapIcons_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
            try {
                
                // Slot 1 is a single icon data struct, not an array.
                translator.Get(L, 1, out XLuaStruct.MiniMapIconData miniMapIconData);
                // Any value other than nil or false counts as true, so omitting the second
                // argument gives false.
                bool isClockWise = LuaAPI.lua_toboolean(L, 2);
                MiniMapUtils.UpdateTopMiniMapIcons( miniMapIconData, isClockWise );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
		
		
		
    }
}
