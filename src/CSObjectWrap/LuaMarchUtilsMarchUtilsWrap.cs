/*
 * Exposes the static class LuaMarchUtils.MarchUtils to Lua as a class table with two functions and
 * no constructor. __Register builds that table. Each bound function takes one data object from Lua
 * stack slot 1, passes it to the matching static method and returns no values. Any exception
 * raised on the C# side becomes a Lua error that carries the exception text.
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
    public class LuaMarchUtilsMarchUtilsWrap
    {
	    public static void __Register(IntPtr L)
        {
        	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(LuaMarchUtils.MarchUtils);
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0);
			
			Utils.EndObjectRegister(type, L, translator, null, null, 
			    null, null, null);

		    // The class-field count of 3 matches the entries registered next: two functions plus
		    // UnderlyingSystemType.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 3, 0, 0);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "CreateSingleTroopLine", CreateSingleTroopLine_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseUpdateMarch", ParseUpdateMarch_xlua_st_);
			
			
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaMarchUtils.MarchUtils));
			
			
			Utils.EndClassRegister(type, L, translator);
        }
        
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            
            // Calling the class from Lua always raises this error, so scripts cannot create
            // instances.
            return LuaDLL.luaL_error(L, "LuaMarchUtils.MarchUtils does not have a constructor!");
        }
        
		
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int CreateSingleTroopLine_xlua_st_(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    
            try {
                
                
				LuaMarchUtils.TroopLineLuaData op1;
				// The argument is converted from stack slot 1. An exception from this conversion
				// or from the call lands in the catch below.
				translator.Get(L, 1, out op1);
                	
                
                
                LuaMarchUtils.MarchUtils.CreateSingleTroopLine(op1);
                
                
                // Returning 0 tells Lua the call pushed no results, so script callers get nothing
                // back.
                return 0;
            } catch(System.Exception gen_e) {
                // luaL_error raises a Lua error instead of returning normally. The return is there
                // only to satisfy the delegate signature.
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
		
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int ParseUpdateMarch_xlua_st_(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    
            try {
                
                
				LuaMarchUtils.MarchLuaData op1;
				translator.Get(L, 1, out op1);
                	
                
                
                // Works the same way as CreateSingleTroopLine: one converted argument from slot 1,
                // no results.
                LuaMarchUtils.MarchUtils.ParseUpdateMarch(op1);
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
		
		
    }
}
