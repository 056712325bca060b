/*
 * Exposes the static methods of OctBattleDelegate to Lua through xLua. __Register gives the type
 * an empty instance metatable and a class table with seven static functions plus
 * UnderlyingSystemType. Each function reads its arguments from the Lua stack by position, forwards
 * them to the matching static method and pushes no results. Any C# exception thrown during the
 * call is turned into a Lua error carrying the exception text.
 */
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
using System;
using XLua;
using LuaDLL = XLua.LuaDLL;
namespace CSObjectWrap
{
    public class OctBattleDelegateWrap
    {
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(OctBattleDelegate);
            // All four member counts are zero because no instance methods, getters or setters are
            // exposed, so the object metatable stays empty.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
            
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

		    // The 8 sizes the class table for the seven functions registered below plus the
		    // UnderlyingSystemType entry.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 8, 0, 0);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "LoadScene", LoadScene_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "UnloadScene", UnloadScene_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "ShowMonster", ShowMonster_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "Shot", Shot_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "StopShot", StopShot_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SwitchWeapon", SwitchWeapon_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetMonsterAnimState", SetMonsterAnimState_xlua_st_);
			
			
			// Lets Lua code get the C# Type object for OctBattleDelegate from the class table.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(OctBattleDelegate));
			
			Utils.EndClassRegister(type, L, translator);
		}

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            // Used as the class table's constructor callback, so calling the class from Lua raises
            // an error; the type is reached only through its static functions.
            return LuaAPI.luaL_error(L, "OctBattleDelegate does not have a constructor!");
        }
        
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int LoadScene_xlua_st_(RealStatePtr L)
        {
            try {
                
                {
                    
                    OctBattleDelegate.LoadScene(  );
                    
                    // Returning 0 tells Lua that no values were pushed as results.
                    return 0;
                    
                }
                
            } catch(System.Exception e) {
				// Concatenating the exception uses its ToString, so the Lua error carries the
				// exception type, message and stack trace.
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int UnloadScene_xlua_st_(RealStatePtr L)
        {
            try {
                
                {
                    
                    OctBattleDelegate.UnloadScene(  );
                    
                    return 0;
                    
                }
                
            } catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ShowMonster_xlua_st_(RealStatePtr L)
        {
            try {
                
                {
                    // No type check is made: lua_toboolean follows Lua truth rules, so nil, false
                    // or a missing argument give false and any other value, including 0, gives
                    // true.
                    bool _bMonster = LuaAPI.lua_toboolean(L, 1);
                    
                    OctBattleDelegate.ShowMonster( _bMonster );
                    
                    return 0;
                    
                }
                
            } catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int Shot_xlua_st_(RealStatePtr L)
        {
            int gen_param_count = LuaAPI.lua_gettop(L);
		    try {
            
                // Overloads are tried from most to fewest arguments, each needing an exact count
                // and matching types; for example Shot(1.5, 10) fails this test on count and
                // matches the two-argument branch.
                if(gen_param_count == 3&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 1)&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3)) 
                {
                    // lua_tonumber yields a double, which is narrowed to float here and for the
                    // other numeric arguments.
                    float _dir = (float)LuaAPI.lua_tonumber(L, 1);
                    float _dist = (float)LuaAPI.lua_tonumber(L, 2);
                    bool _bEffector = LuaAPI.lua_toboolean(L, 3);
                    
                    OctBattleDelegate.Shot( _dir, _dist, _bEffector );
                    
                    return 0;
                }
                if(gen_param_count == 2&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 1)&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)) 
                {
                    float _dir = (float)LuaAPI.lua_tonumber(L, 1);
                    float _dist = (float)LuaAPI.lua_tonumber(L, 2);
                    
                    OctBattleDelegate.Shot( _dir, _dist );
                    
                    return 0;
                }
                if(gen_param_count == 1&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 1)) 
                {
                    float _dir = (float)LuaAPI.lua_tonumber(L, 1);
                    
                    OctBattleDelegate.Shot( _dir );
                    
                    return 0;
                }
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            
            // Reached when no branch matched, such as Shot() with no arguments, Shot("a") or a
            // third argument that is not a boolean.
            return LuaAPI.luaL_error(L, "invalid arguments to OctBattleDelegate.Shot!");
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int StopShot_xlua_st_(RealStatePtr L)
        {
            try {
                
                {
                    
                    OctBattleDelegate.StopShot(  );
                    
                    return 0;
                    
                }
                
            } catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int SwitchWeapon_xlua_st_(RealStatePtr L)
        {
            try {
                
                {
                    // The argument's type is not checked first; a Lua number here is converted to
                    // its string form by lua_tostring.
                    string _sName = LuaAPI.lua_tostring(L, 1);
                    
                    OctBattleDelegate.SwitchWeapon( _sName );
                    
                    return 0;
                    
                }
                
            } catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int SetMonsterAnimState_xlua_st_(RealStatePtr L)
        {
            // Fetched before the try block because the enum argument is read through the
            // translator rather than a raw stack call.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                
                {
                    // The translator converts stack slot 1 into the enum; how it treats numbers or
                    // other values is decided by its own rules.
                    OctMonster.eAnimState _eAnim;translator.Get(L, 1, out _eAnim);
                    
                    OctBattleDelegate.SetMonsterAnimState( _eAnim );
                    
                    return 0;
                    
                }
                
            } catch(System.Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
        }
    }
}
