/*
 * Registers XLuaSoundManager with an xLua state so Lua can build it and call its static
 * SetSoundConfig. __Register leaves the instance table empty and fills the class table with the
 * function and the type. Each callback finds the translator for the calling state, reads its
 * arguments from the Lua stack and turns any C# exception into a Lua error.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using XLua.LuaDLL;
using XLua;
using LuaDLL = XLua.LuaDLL.Lua;


namespace CSObjectWrap
{
    /// <summary>
    /// Lua binding for XLuaSoundManager, in the generated style; only the static SetSoundConfig is
    /// exposed. Its table arguments are converted by the translator (by reflection).
    /// </summary>
    public class XLuaSoundManagerWrap
    {
	    public static void __Register(IntPtr L)
        {
        	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(XLuaSoundManager);
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0);
			
			Utils.EndObjectRegister(type, L, translator, null, null, 
			    null, null, null);

		    // The 2 counts the class-table entries registered next: SetSoundConfig and
		    // UnderlyingSystemType.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 2, 0, 0);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetSoundConfig", SetSoundConfig_xlua_st_);
			
			
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(XLuaSoundManager));
			
			
			Utils.EndClassRegister(type, L, translator);
        }
        
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            
			try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				// Only a stack holding exactly one value builds the object; any other count falls
				// through to the invalid-arguments error.
				if(LuaDLL.lua_gettop(L) == 1)
				{
					
					XLuaSoundManager __cl_gen_ret = new XLuaSoundManager();
					translator.Push(L, __cl_gen_ret);
                    
					return 1;
				}
				
			}
			catch(System.Exception gen_e) {
				return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
			}
            return LuaDLL.luaL_error(L, "invalid arguments to XLuaSoundManager constructor!");
            
        }
        
		
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int SetSoundConfig_xlua_st_(IntPtr L)
        {
		    
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                
                {
                    // Arguments are read by stack position: 1 is the channel array, 2 the sound
                    // dictionary.
                    SoundConfig.ChannelInfo[] _channels = (SoundConfig.ChannelInfo[])translator.GetObject(L, 1, typeof(SoundConfig.ChannelInfo[]));
                    Dictionary<string, SoundProperty> _sounds = (Dictionary<string, SoundProperty>)translator.GetObject(L, 2, typeof(Dictionary<string, SoundProperty>));
                    
                    XLuaSoundManager.SetSoundConfig( _channels, _sounds );
                    
                    
                    
                    // Returns 0 because SetSoundConfig pushes no result back to Lua.
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                // An exception from either conversion or from SetSoundConfig becomes a Lua error
                // carrying the exception text.
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        
		
		
    }
}
