/*
 * Exposes the static class LuaNetUtils.NetUtils to Lua with one function, HttpRequest, and no
 * constructor. The binding reads a URL string and an integer id directly from the Lua stack, calls
 * the static method and returns nothing to Lua. Exceptions become Lua errors.
 */
using UnityEngine;
using System;
using XLua.LuaDLL;
using XLua;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters;
using LuaDLL = XLua.LuaDLL.Lua;


namespace CSObjectWrap
{
    public class LuaNetUtilsNetUtilsWrap
    {
	    public static void __Register(IntPtr L)
        {
        	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(LuaNetUtils.NetUtils);
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0);
			
			Utils.EndObjectRegister(type, L, translator, null, null, 
			    null, null, null);

		    // The class-field count of 2 covers HttpRequest and UnderlyingSystemType.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 2, 0, 0);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "HttpRequest", HttpRequest_xlua_st_);
			
			
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaNetUtils.NetUtils));
			
			
			Utils.EndClassRegister(type, L, translator);
        }
        
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            
            // Calling the class from Lua always fails, so NetUtils is reachable only through its
            // static function.
            return LuaDLL.luaL_error(L, "LuaNetUtils.NetUtils does not have a constructor!");
        }
        
		
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int HttpRequest_xlua_st_(IntPtr L)
        {
		    
            // No translator lookup is needed here, because both arguments are primitives read
            // directly from the stack.
            try {
                
                
                {
                    // A nil first argument arrives as null. The id in slot 2 is read as an int.
                    string _url = LuaDLL.lua_tostring(L, 1);
                    int _id = LuaDLL.xlua_tointeger(L, 2);
                    
                    LuaNetUtils.NetUtils.HttpRequest( _url, _id );
                    
                    
                    
                    // No value is pushed, so Lua callers get no result from this call.
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
		
		
    }
}
