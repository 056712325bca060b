/*
 * Exposes the static methods of ServerMapBridge to Lua scripts through xLua, so Lua can open,
 * size, focus and populate a server map. __Register runs once per Lua state: it registers no
 * instance members and installs seventeen static function entries plus the UnderlyingSystemType
 * object on the class table. Each entry is a callback that reads its arguments from the Lua stack
 * starting at index 1, calls the matching ServerMapBridge method and pushes no results. Any C#
 * exception is turned into a Lua error so it never crosses back into native Lua code.
 */
using System;
using XLua;
using XLuaStruct;
using LuaDLL = XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;

namespace CSObjectWrap
{
    /// <summary>
    /// Holds no state of its own: every callback is static and works only through the Lua state
    /// pointer it is given.
    /// </summary>
    public class ServerMapBridgeWrap
    {
	    public ServerMapBridgeWrap()
	    {
		}
		
		/// <summary>
		/// Must run before Lua code touches ServerMapBridge, because only this call builds the
		/// metatables and class table that the Lua side looks up.
		/// </summary>
		public static void __Register(IntPtr L)
        {
			// Finds the translator bound to this Lua state; registering with another state's
			// translator would attach the type to the wrong object cache.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// All four member counts are zero because the bridge is used only through static
			// calls, so the instance metatable stays empty.
			Utils.BeginObjectRegister(typeof(ServerMapBridge), L, translator, 0, 0, 0, 0, -1);
			
			// Closes the object registration with no method, getter, setter or indexer callbacks,
			// which matches the zero counts given just above.
			Utils.EndObjectRegister(typeof(ServerMapBridge), L, translator, null, null, null, null, null);

            // The 18 is a size hint for the class table and matches the seventeen RegisterFunc
            // calls plus the one RegisterObject call below; keep it in step when adding or
            // removing entries.
            Utils.BeginClassRegister(typeof(ServerMapBridge), L, __CreateInstance, 18, 0, 0);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "OpenServerMap", OpenServerMap_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "CloseServerMap", CloseServerMap_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "Reset", Reset_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetMapSize", SetMapSize_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetViewSize", SetViewSize_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "FocusOnBlock", FocusOnBlock_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "FocusOnServer", FocusOnServer_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "MoveCameraTo", MoveCameraTo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SelectServer", SelectServer_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "UnselectServer", UnselectServer_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SelectBlockArea", SelectBlockArea_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "UnselectBlockArea", UnselectBlockArea_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "UnselectAllAreas", UnselectAllAreas_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "AddServerInfos", AddServerInfos_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "RemoveServerInfo", RemoveServerInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "RemoveAllServerInfos", RemoveAllServerInfos_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetServerCount", SetServerCount_xlua_st_);
            
			// Lets Lua code get the System.Type of the bridge from the class table, for example to
			// pass it back to other C# calls.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(ServerMapBridge));
			
			
			// Finishes the class table only after every function has been added; entries added
			// after this call would not become part of the registered class.
			Utils.EndClassRegister(typeof(ServerMapBridge), L, translator);
        }
		
		/// <summary>
		/// The attribute marks the method as a native callback, so it can be handed to the Lua C
		/// API on ahead-of-time compiled platforms.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            // Calling ServerMapBridge(...) from Lua always raises this error, so Lua can never
            // build an instance and must use the static functions.
            return LuaAPI.luaL_error(L, "ServerMapBridge does not have a constructor!");
        }
		
        
		/// <summary>
		/// Ignores any arguments passed from Lua and returns 0, meaning nothing is pushed back as a
		/// result.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int OpenServerMap_xlua_st_(IntPtr L)
        {
            try {
            
                
                {
                    
                    ServerMapBridge.OpenServerMap(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                // luaL_error does not return normally; the return statement only satisfies the
                // callback signature. Putting the exception text in the message keeps the C# stack
                // trace visible to Lua.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int CloseServerMap_xlua_st_(IntPtr L)
        {
            try {
            
                
                {
                    
                    ServerMapBridge.CloseServerMap(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int Reset_xlua_st_(IntPtr L)
        {
            try {
            
                
                {
                    
                    ServerMapBridge.Reset(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Reads the size from stack index 1 with no type or count check, so any extra arguments
        /// are silently ignored.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SetMapSize_xlua_st_(IntPtr L)
        {
            try {
            
                
                {
                    int _size = LuaAPI.xlua_tointeger(L, 1);
                    
                    ServerMapBridge.SetMapSize( _size );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SetViewSize_xlua_st_(IntPtr L)
        {
            try {
            
                
                {
                    int _viewSize = LuaAPI.xlua_tointeger(L, 1);
                    
                    ServerMapBridge.SetViewSize( _viewSize );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Resolves overloads by hand: it first tests for (number, boolean), then for a lone
        /// number, and takes the first shape that matches.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int FocusOnBlock_xlua_st_(IntPtr L)
        {
            try {
            
            
            
            int gen_param_count = LuaAPI.lua_gettop(L);
            
            // For example, a call FocusOnBlock(7, true) has two arguments of the right types and
            // goes to the two-parameter overload with _immediate set to true.
            if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 2))
            {
                int _serverId = LuaAPI.xlua_tointeger(L, 1);
                bool _immediate = LuaAPI.lua_toboolean(L, 2);
                
                ServerMapBridge.FocusOnBlock( _serverId, _immediate );
                
                
                
                return 0;
            }
            // A call such as FocusOnBlock(7) reaches this branch and leaves the immediate flag to
            // the default of the one-parameter C# overload.
            if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER)
            {
                int _serverId = LuaAPI.xlua_tointeger(L, 1);
                
                ServerMapBridge.FocusOnBlock( _serverId );
                
                
                
                return 0;
            }
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when no shape matches, for example FocusOnBlock(7, "yes") or a call with no
            // arguments. This sits outside the try block because it reports bad input, not a C#
            // failure.
            return LuaAPI.luaL_error(L, "invalid arguments to ServerMapBridge.FocusOnBlock!");
        }
        
        /// <summary>
        /// Uses the same overload dispatch as FocusOnBlock, but targets a server id instead of a
        /// block.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int FocusOnServer_xlua_st_(IntPtr L)
        {
            try {
            
            
            
            int gen_param_count = LuaAPI.lua_gettop(L);
            
            if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 2))
            {
                int _serverId = LuaAPI.xlua_tointeger(L, 1);
                bool _immediate = LuaAPI.lua_toboolean(L, 2);
                
                ServerMapBridge.FocusOnServer( _serverId, _immediate );
                
                
                
                return 0;
            }
            if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER)
            {
                int _serverId = LuaAPI.xlua_tointeger(L, 1);
                
                ServerMapBridge.FocusOnServer( _serverId );
                
                
                
                return 0;
            }
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to ServerMapBridge.FocusOnServer!");
        }
        
        /// <summary>
        /// Dispatches between the (Vector3, boolean) and (Vector3) overloads, checking the longer
        /// signature first.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int MoveCameraTo_xlua_st_(IntPtr L)
        {
            try {
                // Needed here, unlike in the integer-only callbacks, because turning a Lua value
                // into a Vector3 struct goes through the translator.
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
            int gen_param_count = LuaAPI.lua_gettop(L);
            
            // Assignable checks that the value at index 1 can be converted to a Vector3 before any
            // read, so a wrong type falls through to the error below instead of failing inside
            // Get.
            if(gen_param_count == 2&& translator.Assignable<UnityEngine.Vector3>(L, 1)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 2))
            {
                // Get fills the struct through an out parameter, so no boxed object is created for
                // the location.
                UnityEngine.Vector3 _location;translator.Get(L, 1, out _location);
                bool _immediate = LuaAPI.lua_toboolean(L, 2);
                
                ServerMapBridge.MoveCameraTo( _location, _immediate );
                
                
                
                return 0;
            }
            if(gen_param_count == 1&& translator.Assignable<UnityEngine.Vector3>(L, 1))
            {
                UnityEngine.Vector3 _location;translator.Get(L, 1, out _location);
                
                ServerMapBridge.MoveCameraTo( _location );
                
                
                
                return 0;
            }
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Raised for any other argument shape, for example a boolean passed without a
            // location.
            return LuaAPI.luaL_error(L, "invalid arguments to ServerMapBridge.MoveCameraTo!");
        }
        
        
        /// <summary>
        /// Passes the id straight through; whether the id exists is left to ServerMapBridge.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SelectServer_xlua_st_(IntPtr L)
        {
            try {
            
                
                {
                    int _serverId = LuaAPI.xlua_tointeger(L, 1);
                    
                    ServerMapBridge.SelectServer( _serverId );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int UnselectServer_xlua_st_(IntPtr L)
        {
            try {
            
                
                {
                    int _serverId = LuaAPI.xlua_tointeger(L, 1);
                    
                    ServerMapBridge.UnselectServer( _serverId );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes x from index 1 and z from index 2, in that order, so Lua callers must pass the
        /// coordinates as (x, z).
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SelectBlockArea_xlua_st_(IntPtr L)
        {
            try {
            
                
                {
                    int _x = LuaAPI.xlua_tointeger(L, 1);
                    int _z = LuaAPI.xlua_tointeger(L, 2);
                    
                    ServerMapBridge.SelectBlockArea( _x, _z );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int UnselectBlockArea_xlua_st_(IntPtr L)
        {
            try {
            
                
                {
                    int _x = LuaAPI.xlua_tointeger(L, 1);
                    int _z = LuaAPI.xlua_tointeger(L, 2);
                    
                    ServerMapBridge.UnselectBlockArea( _x, _z );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int UnselectAllAreas_xlua_st_(IntPtr L)
        {
            try {
            
                
                {
                    
                    ServerMapBridge.UnselectAllAreas(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Unlike the other callbacks, it looks up the translator for every call, because the
        /// argument is a managed array and not a primitive.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int AddServerInfos_xlua_st_(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    // GetObject converts the Lua value at index 1 to a ServerInfo array. The cast
                    // throws if the result has a different type, and that error is reported
                    // through the catch below.
                    ServerInfo[] _servers = (ServerInfo[])translator.GetObject(L, 1, typeof(ServerInfo[]));
                    
                    ServerMapBridge.AddServerInfos( _servers );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Removes one entry by id; to clear every entry, call RemoveAllServerInfos instead.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int RemoveServerInfo_xlua_st_(IntPtr L)
        {
            try {
            
                
                {
                    int _serverId = LuaAPI.xlua_tointeger(L, 1);
                    
                    ServerMapBridge.RemoveServerInfo( _serverId );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes no arguments and forwards straight to the bridge's clear-all method.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int RemoveAllServerInfos_xlua_st_(IntPtr L)
        {
            try {
            
                
                {
                    
                    ServerMapBridge.RemoveAllServerInfos(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards the count from index 1 unchanged; this wrapper does no range check, so negative
        /// or zero values reach the bridge as given.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SetServerCount_xlua_st_(IntPtr L)
        {
            try {
            
                
                {
                    int _count = LuaAPI.xlua_tointeger(L, 1);
                    
                    ServerMapBridge.SetServerCount( _count );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
    }
}
