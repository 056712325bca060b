/*
 * Binds the static API of LuaMainShipUtils.MainShipUtils into Lua through xLua. __Register fills
 * the class table, and each callback bridges one Lua call to one static method. StartLoadStage and
 * LoadSingleMainShip choose a C# overload by checking the exact Lua argument count and the Lua
 * type of each slot, trying the longest signature first. A call that matches none of them raises
 * an "invalid arguments" Lua error. The other callbacks read fixed slots without checks, push
 * nothing back to Lua, and convert C# exceptions into Lua errors prefixed "c# exception:".
 */
using System;
using UnityEngine;
using XLua;
using LuaDLL = XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace CSObjectWrap
{
    public class LuaMainShipUtilsMainShipUtilsWrap 
    {
        public LuaMainShipUtilsMainShipUtilsWrap() { }
		
        /// <summary>
        /// The class table is sized for 10 fields, which is the 9 static callbacks plus
        /// UnderlyingSystemType, and the count has to match the entries below. The object side is
        /// registered empty because no instance members are exposed.
        /// </summary>
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Utils.BeginObjectRegister(typeof(LuaMainShipUtils.MainShipUtils), L, translator, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(typeof(LuaMainShipUtils.MainShipUtils), L, translator, null, null, null, null, null);

            Utils.BeginClassRegister(typeof(LuaMainShipUtils.MainShipUtils), L, __CreateInstance, 10, 0, 0);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "StartLoadStage", StartLoadStage_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "DestroyStage", DestroyStage_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetShowStage", SetShowStage_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "LoadSingleMainShip", LoadSingleMainShip_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetShowSingeShip", SetShowSingeShip_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "StartFTEMove", StartFTEMove_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "RemoveOutMainShip", RemoveOutMainShip_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "StartLoadWeapon", StartLoadWeapon_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "CreateWeaponNew", CreateWeaponNew_xlua_st_);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaMainShipUtils.MainShipUtils));
            
            Utils.EndClassRegister(typeof(LuaMainShipUtils.MainShipUtils), L, translator);
        }

        /// <summary>
        /// Installed as the constructor hook, it raises a Lua error unconditionally, so calling the
        /// class from Lua never yields an instance.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
			try {
                return LuaAPI.luaL_error(L, "LuaMainShipUtils.MainShipUtils does not have a constructor!");
			} catch(Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			
        }
        
		
        
		
        
        
        
        
		
		
		
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int StartLoadStage_xlua_st_(RealStatePtr L)
        {
			// The argument count is read once, before the try block, so every overload branch
			// compares against the same value.
			int gen_param_count = LuaAPI.lua_gettop(L);
            try {
            
                // The three-argument form requires exactly number, number, boolean.
                // StartLoadStage(2, 5, true) lands here. StartLoadStage(2, 5, 1) fails this test
                // because slot 3 is a number, and it also fails the next test because the count is
                // 3, so it ends at the invalid-arguments error.
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN) 
                {
                    System.Int32 _navigationChapter = LuaAPI.xlua_tointeger(L, 1);
                    System.Int32 _navigationArea = LuaAPI.xlua_tointeger(L, 2);
                    System.Boolean _showDetail = LuaAPI.lua_toboolean(L, 3);
                    
                    LuaMainShipUtils.MainShipUtils.StartLoadStage( _navigationChapter, _navigationArea, _showDetail );
                    
                    return 0;
                }
                // Exactly two numbers select the overload without the flag. Counts are compared
                // exactly, so a call with four arguments matches neither branch.
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) 
                {
                    System.Int32 _navigationChapter = LuaAPI.xlua_tointeger(L, 1);
                    System.Int32 _navigationArea = LuaAPI.xlua_tointeger(L, 2);
                    
                    LuaMainShipUtils.MainShipUtils.StartLoadStage( _navigationChapter, _navigationArea );
                    
                    return 0;
                }
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            
            // This line is reached only when no branch matched. It sits outside the try block, so
            // the message is not prefixed with "c# exception:".
            return LuaAPI.luaL_error(L, "invalid arguments to LuaMainShipUtils.MainShipUtils.StartLoadStage!");
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int DestroyStage_xlua_st_(RealStatePtr L)
        {
            try {
                
                
                    // The stack is never inspected, so extra Lua arguments are ignored.
                    LuaMainShipUtils.MainShipUtils.DestroyStage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int SetShowStage_xlua_st_(RealStatePtr L)
        {
            try {
                
                
                    // Only nil, false or an absent slot give false; any other Lua value gives
                    // true.
                    System.Boolean _show = LuaAPI.lua_toboolean(L, 1);
                    
                    LuaMainShipUtils.MainShipUtils.SetShowStage( _show );
                    
                    
                    
                    return 0;
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int LoadSingleMainShip_xlua_st_(RealStatePtr L)
        {
			int gen_param_count = LuaAPI.lua_gettop(L);
            try {
            
                // Overloads are tried from three numbers down to one. LoadSingleMainShip(1, 2, 3)
                // calls the chapter-area-position form, (1, 2) the chapter-area form and (1) the
                // chapter-only form. A non-number in any used slot, or a count of zero or more
                // than three, falls through to the error below.
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) 
                {
                    System.Int32 _chapter = LuaAPI.xlua_tointeger(L, 1);
                    System.Int32 _area = LuaAPI.xlua_tointeger(L, 2);
                    System.Int32 _position = LuaAPI.xlua_tointeger(L, 3);
                    
                    LuaMainShipUtils.MainShipUtils.LoadSingleMainShip( _chapter, _area, _position );
                    
                    return 0;
                }
                if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) 
                {
                    System.Int32 _chapter = LuaAPI.xlua_tointeger(L, 1);
                    System.Int32 _area = LuaAPI.xlua_tointeger(L, 2);
                    
                    LuaMainShipUtils.MainShipUtils.LoadSingleMainShip( _chapter, _area );
                    
                    return 0;
                }
                if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    System.Int32 _chapter = LuaAPI.xlua_tointeger(L, 1);
                    
                    LuaMainShipUtils.MainShipUtils.LoadSingleMainShip( _chapter );
                    
                    return 0;
                }
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            
            // LoadSingleMainShip() with no arguments ends here, and so does LoadSingleMainShip(1,
            // "a"), because slot 2 is not LUA_TNUMBER.
            return LuaAPI.luaL_error(L, "invalid arguments to LuaMainShipUtils.MainShipUtils.LoadSingleMainShip!");
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int SetShowSingeShip_xlua_st_(RealStatePtr L)
        {
            try {
                
                
                    // Unlike the overloaded callbacks, this one makes no count or type check, so
                    // slot 1 goes straight through xlua_tointeger.
                    System.Int32 _chapter = LuaAPI.xlua_tointeger(L, 1);
                    
                    LuaMainShipUtils.MainShipUtils.SetShowSingeShip( _chapter );
                    
                    
                    
                    return 0;
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int StartFTEMove_xlua_st_(RealStatePtr L)
        {
            try {
                
                
                    // Takes no arguments and returns 0 results; an exception from the call becomes
                    // a Lua error.
                    LuaMainShipUtils.MainShipUtils.StartFTEMove(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int RemoveOutMainShip_xlua_st_(RealStatePtr L)
        {
            try {
                
                
                    // Same shape as the other zero-argument callbacks: the stack is not read and
                    // nothing is pushed back.
                    LuaMainShipUtils.MainShipUtils.RemoveOutMainShip(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int StartLoadWeapon_xlua_st_(RealStatePtr L)
        {
            try {
                
                
                    // No arguments are read, so whatever Lua passes is ignored.
                    LuaMainShipUtils.MainShipUtils.StartLoadWeapon(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int CreateWeaponNew_xlua_st_(RealStatePtr L)
        {
            // The translator is needed because slot 1 carries an object rather than a primitive.
            // It is looked up outside the try block, so a failure during the lookup does not
            // become the "c# exception:" Lua error.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    
            
                
                    // translator.Get converts the Lua value in slot 1 into a MainShipEquData, and
                    // the result is passed unchanged to CreateWeaponNew.
                    MainShipEquData _weaponData;translator.Get(L, 1, out _weaponData);
                    
                LuaMainShipUtils.MainShipUtils.CreateWeaponNew( _weaponData );
                
                
                
                return 0;
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
		
		
		
		
    }
}
