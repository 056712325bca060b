/*
 * Exposes the static operations of LuaMSChapterUtils.MSChapterUtils to Lua scripts through xLua.
 * __Register installs each callback into the class table of a given Lua state. A Lua call then
 * lands in the matching static callback, which reads its arguments from stack slots 1 upward,
 * forwards them to the C# method and returns 0 so that no values are pushed back to Lua. Every
 * callback turns a thrown C# exception into a Lua error whose message begins with "c# exception:".
 * No instance members are registered, so the type is reachable from Lua only as a static class.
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
    public class LuaMSChapterUtilsMSChapterUtilsWrap 
    {
        public LuaMSChapterUtilsMSChapterUtilsWrap() { }
		
        /// <summary>
        /// Run once per Lua state before scripts touch the type; it looks up that state's
        /// translator and builds both tables. The object table is registered with zero methods,
        /// getters, setters and meta entries. The class table is sized for 8 fields, which is the 7
        /// static functions plus UnderlyingSystemType, so that count has to follow any function
        /// added or removed below.
        /// </summary>
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Utils.BeginObjectRegister(typeof(LuaMSChapterUtils.MSChapterUtils), L, translator, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(typeof(LuaMSChapterUtils.MSChapterUtils), L, translator, null, null, null, null, null);

            Utils.BeginClassRegister(typeof(LuaMSChapterUtils.MSChapterUtils), L, __CreateInstance, 8, 0, 0);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "StartLoadArea", StartLoadArea_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "StartLoadScroll", StartLoadScroll_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetAreaData", SetAreaData_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetTempLeft", SetTempLeft_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetShowChapterArea", SetShowChapterArea_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetScrollData", SetScrollData_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "HideChapterScroll", HideChapterScroll_xlua_st_);
			// Lets Lua code read the C# Type object of the wrapped class from the class table.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaMSChapterUtils.MSChapterUtils));
            
            Utils.EndClassRegister(typeof(LuaMSChapterUtils.MSChapterUtils), L, translator);
        }

        /// <summary>
        /// Installed as the constructor hook, it raises a Lua error on every call, so the class
        /// cannot be instantiated from Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
			try {
                return LuaAPI.luaL_error(L, "LuaMSChapterUtils.MSChapterUtils does not have a constructor!");
			} catch(Exception e) {
				return LuaAPI.luaL_error(L, "c# exception:" + e);
			}
			
        }
        
		
        
		
        
        
        
        
		
		
		
		
        /// <summary>
        /// No stack slot is read, so any arguments passed from Lua are ignored.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int StartLoadArea_xlua_st_(RealStatePtr L)
        {
            try {
                
                
                    LuaMSChapterUtils.MSChapterUtils.StartLoadArea(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int StartLoadScroll_xlua_st_(RealStatePtr L)
        {
            try {
                
                
                    // The argument is not type-checked first, so a mistyped value reaches
                    // xlua_tointeger instead of being rejected by this wrapper.
                    System.Int32 _chapterNum = LuaAPI.xlua_tointeger(L, 1);
                    
                    LuaMSChapterUtils.MSChapterUtils.StartLoadScroll( _chapterNum );
                    
                    
                    
                    return 0;
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int SetAreaData_xlua_st_(RealStatePtr L)
        {
            try {
                
                
                    // Slot order follows the C# parameter order: slot 1 is the chapter and slot 2
                    // the temple id.
                    System.Int32 _belongChapter = LuaAPI.xlua_tointeger(L, 1);
                    
                    System.Int32 _templeID = LuaAPI.xlua_tointeger(L, 2);
                    
                    LuaMSChapterUtils.MSChapterUtils.SetAreaData( _belongChapter, _templeID );
                    
                    
                    
                    return 0;
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int SetTempLeft_xlua_st_(RealStatePtr L)
        {
            try {
                
                
                    System.Int32 _left = LuaAPI.xlua_tointeger(L, 1);
                    
                    LuaMSChapterUtils.MSChapterUtils.SetTempLeft( _left );
                    
                    
                    
                    return 0;
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int SetShowChapterArea_xlua_st_(RealStatePtr L)
        {
            try {
                
                
                    // Lua truthiness applies: nil, false or an absent argument give false, and any
                    // other value, including 0, gives true.
                    System.Boolean _show = LuaAPI.lua_toboolean(L, 1);
                    
                    LuaMSChapterUtils.MSChapterUtils.SetShowChapterArea( _show );
                    
                    
                    
                    return 0;
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int SetScrollData_xlua_st_(RealStatePtr L)
        {
            // The translator lookup sits outside the try block, so a failure there does not become
            // the "c# exception:" Lua error.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    
            
            
                System.Int32 _chapter = LuaAPI.xlua_tointeger(L, 1);
                
                System.Int32 _targetCell = LuaAPI.xlua_tointeger(L, 2);
                
                    // The two integers are read straight off the stack, while slot 3 needs the
                    // translator to convert the Lua value into a ChapterScrollData before the
                    // call.
                    LuaMSChapterUtils.ChapterScrollData _chapterData;translator.Get(L, 3, out _chapterData);
                    
                LuaMSChapterUtils.MSChapterUtils.SetScrollData( _chapter, _targetCell, _chapterData );
                
                
                
                return 0;
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int HideChapterScroll_xlua_st_(RealStatePtr L)
        {
            try {
                
                
                    // As with the other zero-argument calls, nothing is read from the stack and 0
                    // results are returned on success.
                    LuaMSChapterUtils.MSChapterUtils.HideChapterScroll(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
		
		
		
		
    }
}
