/*
 * Exposes the static WorldMapUtils.OnTroopBegin to Lua through xLua. Registration adds no instance
 * members, publishes the function and the type on the class table, and makes construction from Lua
 * raise an error. The call wrapper reads an integer and a string from the Lua stack, passes them
 * to the C# method and pushes the returned string back.
 */
using RealStatePtr = System.IntPtr;
using LuaAPI = XLua.LuaDLL.Lua;

using System;
using XLua;
using LuaDLL = XLua.LuaDLL;

namespace CSObjectWrap
{
    public class WorldMapUtilsWrap 
    {
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    Utils.BeginObjectRegister(typeof(WorldMapUtils), L, translator, 0, 0, 0, 0, -1);
		    Utils.EndObjectRegister(typeof(WorldMapUtils), L, translator, null, null, null, null, null);

		    Utils.BeginClassRegister(typeof(WorldMapUtils), L, __CreateInstance, 2, 0, 0);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "OnTroopBegin", OnTroopBegin_xlua_st_);
			
			
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(WorldMapUtils));
            Utils.EndClassRegister(typeof(WorldMapUtils), L, translator);
        }

        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
			return LuaDLL.Lua.luaL_error(L, "WorldMapUtils does not have a constructor!");
        }
        
		
        
		
        
        
        
        
        
        
        
        
		
		
		
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int OnTroopBegin_xlua_st_(RealStatePtr L)
        {
		    try {
            
            
            
                    // Lua argument 1 becomes the index and argument 2 the string.
                    int _index = LuaAPI.xlua_tointeger(L, 1);
                    System.String _args = LuaAPI.lua_tostring(L, 2);
                    
                    var __cs_ret = WorldMapUtils.OnTroopBegin( _index, _args );
                    LuaAPI.lua_pushstring(L, __cs_ret);
                    
                    
                    
                    // Returning 1 tells Lua that one result, the pushed string, is on the stack.
                    return 1;
                
            
            
		    } catch(System.Exception __gen_e) {
			    // The exception is turned into a Lua error that carries its text, so it surfaces
			    // in the Lua caller.
			    return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
		    }
        }
        
		
		
		
		
		
    }
}
