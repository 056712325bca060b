/*
 * Exposes the InvokeCSharp class to Lua through xLua: a constructor and four static methods.
 * __Register builds the type's Lua tables. Each wrapper reads integer arguments by stack position,
 * calls the matching static method, pushes any result, and returns how many values it left for
 * Lua. A C# exception becomes a Lua error carrying the exception text.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL;


namespace CSObjectWrap
{
    public class InvokeCSharpWrap
    {
	    public InvokeCSharpWrap()
	    {
        }
	
        /// <summary>
        /// The instance side is registered with all member counts at zero, so Lua objects of this
        /// type expose no methods or fields. The class side is sized for 5 entries: the four
        /// functions plus UnderlyingSystemType. Each Begin call must be closed by its End call
        /// before the tables are complete.
        /// </summary>
        public static void __Register(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			Utils.BeginObjectRegister(typeof(InvokeCSharp), L, translator, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(typeof(InvokeCSharp), L, translator, null, null, null, null, null);
			
			Utils.BeginClassRegister(typeof(InvokeCSharp), L, __CreateInstance, 5, 0, 0);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "GetAreaIDByPos", GetAreaIDByPos_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetResolution", SetResolution_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetUnityResolution", SetUnityResolution_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetSwfResolution", SetSwfResolution_xlua_st_);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(InvokeCSharp));
            
			Utils.EndClassRegister(typeof(InvokeCSharp), L, translator);
        }
        
		/// <summary>
		/// The attribute lets AOT platforms such as IL2CPP hand this static method to native Lua as
		/// a C function pointer.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				// Construction succeeds only with exactly one value on the Lua stack. Any other
				// count falls through to the invalid-arguments error below.
				if(LuaDLL.Lua.lua_gettop(L) == 1)
				{
					
					InvokeCSharp gen_ret = new InvokeCSharp();
					translator.Push(L, gen_ret);
                    return 1;
				}
            } catch(System.Exception gen_e) {
                // luaL_error raises the Lua error and does not return normally. The return
                // statement only satisfies the C# signature.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to InvokeCSharp constructor!");
        }
		
		
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int GetAreaIDByPos_xlua_st_(IntPtr L)
        {
            try {
                
			    // Argument 1 is read as an integer by stack position. One pushed result means the
			    // method returns 1.
			    int gen_arg1 = LuaDLL.Lua.xlua_tointeger(L, 1);
                
                int gen_ret = InvokeCSharp.GetAreaIDByPos( gen_arg1 );
                LuaDLL.Lua.xlua_pushinteger(L, gen_ret);
				
                return 1;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SetResolution_xlua_st_(IntPtr L)
        {
            try {
                
			    int gen_arg1 = LuaDLL.Lua.xlua_tointeger(L, 1);
                
                InvokeCSharp.SetResolution( gen_arg1 );
                
                // Returning 0 tells Lua that this call produces no results.
                return 0;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SetUnityResolution_xlua_st_(IntPtr L)
        {
            try {
                
			    int gen_arg1 = LuaDLL.Lua.xlua_tointeger(L, 1);
			    // Width-style pairs are read positionally from slots 1 and 2, so the Lua caller
			    // must pass them in that order.
			    int gen_arg2 = LuaDLL.Lua.xlua_tointeger(L, 2);
                
                InvokeCSharp.SetUnityResolution( gen_arg1, gen_arg2 );
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SetSwfResolution_xlua_st_(IntPtr L)
        {
            try {
                
			    int gen_arg1 = LuaDLL.Lua.xlua_tointeger(L, 1);
			    int gen_arg2 = LuaDLL.Lua.xlua_tointeger(L, 2);
                
                InvokeCSharp.SetSwfResolution( gen_arg1, gen_arg2 );
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		
		
		
		
    }
}
