/*
 * Exposes the static methods of LuaBattleChapterSceneUtils.BattleChapterSceneUtils to Lua through
 * xLua. __Register fills the Lua class table with 35 callable functions plus an
 * UnderlyingSystemType entry, and installs a constructor that only raises an error. The instance
 * side gets no members. Each callback reads its arguments from the Lua stack by position starting
 * at 1, converts them to C# values, calls the static method of the same name, and returns 0, so
 * Lua gets no results back. Any C# exception becomes a Lua error, and the three overloaded entries
 * pick a C# overload by argument count and Lua type.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;

namespace CSObjectWrap
{
	/// <summary>
	/// Holds only static callbacks and the registration routine, so it keeps no state of its own.
	/// All per-state data comes from the translator found for the Lua state passed in.
	/// </summary>
	public class LuaBattleChapterSceneUtilsBattleChapterSceneUtilsWrap
	{
		/// <summary>
		/// Must run once for each Lua state before Lua can reach BattleChapterSceneUtils. The
		/// object part is opened and closed with zero counts and null tables, so instances expose
		/// nothing, and every entry point lives on the class table (CLS_IDX). Begin and End calls
		/// must stay paired in this order.
		/// </summary>
		public static void __Register(IntPtr L)
		{
			// Each Lua state has its own translator, which is why it is looked up from L rather
			// than kept in a field.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			Utils.BeginObjectRegister(typeof(LuaBattleChapterSceneUtils.BattleChapterSceneUtils), L, translator, 0, 0, 0, 0, -1);
			Utils.EndObjectRegister(typeof(LuaBattleChapterSceneUtils.BattleChapterSceneUtils), L, translator, null, null, null, null, null);
			// The 36 is the class-field count: the 35 RegisterFunc entries below plus
			// UnderlyingSystemType. If a function is added or removed, this count should change
			// with it.
			Utils.BeginClassRegister(typeof(LuaBattleChapterSceneUtils.BattleChapterSceneUtils), L, __CreateInstance, 36, 0, 0);
			// Each name here is the key Lua code uses, for example
			// BattleChapterSceneUtils.SetChapterSceneInfo(...). The name is bound to the matching
			// _xlua_st_ callback.
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetChapterSceneInfo", SetChapterSceneInfo_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "RefreshPoint", RefreshPoint_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetChapterType", SetChapterType_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetCameraLimit", SetCameraLimit_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "ExitChapter", ExitChapter_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "DestroyChapter", DestroyChapter_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "IncreaseMapLimit", IncreaseMapLimit_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "ResetMapLimit", ResetMapLimit_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetIsChapterArea", SetIsChapterArea_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetIsChapterScroll", SetIsChapterScroll_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetCoverInfos", SetCoverInfos_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "InitMapCloud", InitMapCloud_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetMapCloudMask", SetMapCloudMask_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "OpenSingleCoverInfos", OpenSingleCoverInfos_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetIsChapterBattle", SetIsChapterBattle_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "MoveToTargetPos", MoveToTargetPos_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetChapterTroopInfo", SetChapterTroopInfo_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetChapterCurTroopPos", SetChapterCurTroopPos_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "OpenMiniMap", OpenMiniMap_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "CloseMiniMap", CloseMiniMap_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetMiniMapSize", SetMiniMapSize_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetMiniMapData", SetMiniMapData_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "RefreshMiniMap", RefreshMiniMap_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "GetIslandPos", GetIslandPos_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "FTE_clickIsland", FTE_clickIsland_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "FTE_GetChapterScrollPos", FTE_GetChapterScrollPos_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "FTE_clickScroll", FTE_clickScroll_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "FTE_GetMonsterPos", FTE_GetMonsterPos_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetChapterGroup", SetChapterGroup_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetAttackMonsterState", SetAttackMonsterState_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "OpenBox", OpenBox_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetShipPos", SetShipPos_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "EventFinishShow", EventFinishShow_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetChapterPointState", SetChapterPointState_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "FocusChapterShip", FocusChapterShip_xlua_st_);
			// Lets Lua reach the System.Type of the wrapped class, for reflection-style use.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaBattleChapterSceneUtils.BattleChapterSceneUtils));
			
			// Closes the class registration opened by BeginClassRegister; nothing may be added to
			// the class table after this.
			Utils.EndClassRegister(typeof(LuaBattleChapterSceneUtils.BattleChapterSceneUtils), L, translator);
		}
		
		/// <summary>
		/// Used as the creator for the class, so a Lua call on the class itself lands here.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
			// Lua code that tries to construct the class gets this error instead of an object.
			return LuaAPI.luaL_error(L, "LuaBattleChapterSceneUtils.BattleChapterSceneUtils does not have a constructor!");
        }
		
		
		/// <summary>
		/// Reads seven fixed arguments: a camera-limit type number and six arrays. No argument
		/// count or type check is done, so any Lua arguments past the seventh are ignored.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SetChapterSceneInfo_xlua_st_(IntPtr L)
        {
			// The translator is needed here because arrays must be converted from Lua values. The
			// no-argument and scalar-only callbacks skip this lookup.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
			    int _CAMERALIMIT_TYPE = LuaAPI.xlua_tointeger(L, 1);
			    // The translator turns the Lua value at slot 2, typically a table, into a C#
			    // int[]. Slots 3 to 7 are read the same way, each with its own element type.
			    int[] _maxMapRange = (int[])translator.GetObject(L, 2, typeof(int[]));
			    int[] _srcMapRange = (int[])translator.GetObject(L, 3, typeof(int[]));
			    bool[] _isMoveRuleXY = (bool[])translator.GetObject(L, 4, typeof(bool[]));
			    int[] _islandPos = (int[])translator.GetObject(L, 5, typeof(int[]));
			    int[] _scrollPos = (int[])translator.GetObject(L, 6, typeof(int[]));
			    bool[] _showShipPos = (bool[])translator.GetObject(L, 7, typeof(bool[]));
			    
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.SetChapterSceneInfo( _CAMERALIMIT_TYPE, _maxMapRange, _srcMapRange, _isMoveRuleXY, _islandPos, _scrollPos, _showShipPos );
				
				
				
				// The return value is the number of results pushed on the Lua stack. Zero means
				// the Lua call yields nothing.
				return 0;
			} catch(System.Exception gen_e) {
				// The whole exception is appended via its string form, so the Lua error text
				// carries the C# type, message and stack trace.
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// Six scalar arguments in a fixed order; the names show how the slots map, and the three
		/// booleans sit at slots 3 and 6.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int RefreshPoint_xlua_st_(IntPtr L)
        {
        	
            try {
			    int bIslandID = LuaAPI.xlua_tointeger(L, 1);
			    int nChapterPointID = LuaAPI.xlua_tointeger(L, 2);
			    // lua_toboolean follows Lua truth rules: only nil and false give false. Passing 0
			    // from Lua for bEventFire therefore gives true here.
			    bool bEventFire = LuaAPI.lua_toboolean(L, 3);
			    int nTroopPointID = LuaAPI.xlua_tointeger(L, 4);
			    int nTroopPosState = LuaAPI.xlua_tointeger(L, 5);
			    bool bUpdateState = LuaAPI.lua_toboolean(L, 6);
			    
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.RefreshPoint( bIslandID, nChapterPointID, bEventFire, nTroopPointID, nTroopPosState, bUpdateState );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// Forwards a single chapter-type integer read from slot 1.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SetChapterType_xlua_st_(IntPtr L)
        {
        	
            try {
			    int nChapterType = LuaAPI.xlua_tointeger(L, 1);
			    
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.SetChapterType( nChapterType );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// The argument order is height then width, so Lua must pass SetCameraLimit(h, w). For
		/// example, SetCameraLimit(720, 1280) sets height 720 and width 1280.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SetCameraLimit_xlua_st_(IntPtr L)
        {
        	
            try {
			    // lua_tonumber returns a double, which is narrowed to float. Values such as 0.1
			    // lose precision in the cast.
			    float height = (float)LuaAPI.lua_tonumber(L, 1);
			    float width = (float)LuaAPI.lua_tonumber(L, 2);
			    
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.SetCameraLimit( height, width );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// Takes no arguments, so nothing is read from the stack; any arguments Lua passes are
		/// ignored. The four following no-argument entries behave the same way.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int ExitChapter_xlua_st_(IntPtr L)
        {
        	
            try {
                
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.ExitChapter(  );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// Same shape as ExitChapter; the two are separate entry points and are not combined here.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int DestroyChapter_xlua_st_(IntPtr L)
        {
        	
            try {
                
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.DestroyChapter(  );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// No-argument call, wrapped in the same exception-to-Lua-error pattern as the other
		/// entries.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int IncreaseMapLimit_xlua_st_(IntPtr L)
        {
        	
            try {
                
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.IncreaseMapLimit(  );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// No-argument call; it only forwards to ResetMapLimit.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int ResetMapLimit_xlua_st_(IntPtr L)
        {
        	
            try {
                
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.ResetMapLimit(  );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// Reads one flag with Lua truth rules, so any non-nil, non-false value turns it on.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SetIsChapterArea_xlua_st_(IntPtr L)
        {
        	
            try {
			    bool _active = LuaAPI.lua_toboolean(L, 1);
			    
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.SetIsChapterArea( _active );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// The slot-1 flag is handed to SetIsChapterScroll under the name _bAccel, using the same
		/// truth rules as SetIsChapterArea.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SetIsChapterScroll_xlua_st_(IntPtr L)
        {
        	
            try {
			    bool _bAccel = LuaAPI.lua_toboolean(L, 1);
			    
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.SetIsChapterScroll( _bAccel );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// Converts the first argument into an array of XLuaStruct.CoverData structs before
		/// forwarding it.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SetCoverInfos_xlua_st_(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
			    XLuaStruct.CoverData[] _coverInfos = (XLuaStruct.CoverData[])translator.GetObject(L, 1, typeof(XLuaStruct.CoverData[]));
				
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.SetCoverInfos( _coverInfos );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// The only overloaded cloud entry: it accepts either five or four arguments and checks
		/// each slot's Lua type before converting.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int InitMapCloud_xlua_st_(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // lua_gettop gives the number of arguments Lua passed, including explicit trailing
            // nils. It drives overload selection below.
            int gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // The five-argument form is tested first. Slots 1, 2, 3 and 5 must be Lua numbers
                // and slot 4 must convert to a MapCloudGrid array.
                if(gen_param_count == 5&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& translator.Assignable<XLuaStruct.MapCloudGrid[]>(L, 4)&& LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TNUMBER) 
                {
			        int _colSzie = LuaAPI.xlua_tointeger(L, 1);
			        int _rowSize = LuaAPI.xlua_tointeger(L, 2);
			        int _gridSize = LuaAPI.xlua_tointeger(L, 3);
			        XLuaStruct.MapCloudGrid[] _cloudMask = (XLuaStruct.MapCloudGrid[])translator.GetObject(L, 4, typeof(XLuaStruct.MapCloudGrid[]));
			        int _cloudType = LuaAPI.xlua_tointeger(L, 5);
			        
				    LuaBattleChapterSceneUtils.BattleChapterSceneUtils.InitMapCloud( _colSzie, _rowSize, _gridSize, _cloudMask, _cloudType );
				    
				    
				    
				    return 0;
			    }
			    // The four-argument form is the same check without the trailing cloud type. For
			    // example, InitMapCloud(10, 8, 64, grid) gives a count of 4 and lands here,
			    // calling the four-parameter overload.
			    if(gen_param_count == 4&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& translator.Assignable<XLuaStruct.MapCloudGrid[]>(L, 4)) 
                {
			        int _colSzie = LuaAPI.xlua_tointeger(L, 1);
			        int _rowSize = LuaAPI.xlua_tointeger(L, 2);
			        int _gridSize = LuaAPI.xlua_tointeger(L, 3);
			        XLuaStruct.MapCloudGrid[] _cloudMask = (XLuaStruct.MapCloudGrid[])translator.GetObject(L, 4, typeof(XLuaStruct.MapCloudGrid[]));
			        
				    LuaBattleChapterSceneUtils.BattleChapterSceneUtils.InitMapCloud( _colSzie, _rowSize, _gridSize, _cloudMask );
				    
				    
				    
				    return 0;
			    }
			    
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
			
			// Reached only when neither branch matched, such as three arguments, or a string in a
			// number slot. It sits outside the try, so it reports bad arguments rather than a C#
			// exception.
			return LuaAPI.luaL_error(L, "invalid arguments to LuaBattleChapterSceneUtils.BattleChapterSceneUtils.InitMapCloud!");
            
        }
        
		
		/// <summary>
		/// Takes only the mask array, converted the same way as slot 4 of InitMapCloud.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SetMapCloudMask_xlua_st_(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
			    XLuaStruct.MapCloudGrid[] _cloudMask = (XLuaStruct.MapCloudGrid[])translator.GetObject(L, 1, typeof(XLuaStruct.MapCloudGrid[]));
				
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.SetMapCloudMask( _cloudMask );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// Forwards a single CoverData, unlike SetCoverInfos, which takes an array.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int OpenSingleCoverInfos_xlua_st_(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                // Reads slot 1 through the translator's typed Get into a local CoverData, which is
                // then passed by value to the static method.
                XLuaStruct.CoverData _coverInfos;translator.Get(L, 1, out _coverInfos);
				
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.OpenSingleCoverInfos( _coverInfos );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// One flag under Lua truth rules; a number argument, even 0, counts as true.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SetIsChapterBattle_xlua_st_(IntPtr L)
        {
        	
            try {
			    bool bChapterBattle = LuaAPI.lua_toboolean(L, 1);
			    
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.SetIsChapterBattle( bChapterBattle );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// Two int arrays and a flag; isMove is slot 3 and follows Lua truth rules.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int MoveToTargetPos_xlua_st_(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
			    int[] targetMapIndex = (int[])translator.GetObject(L, 1, typeof(int[]));
			    int[] scrollTargetIndex = (int[])translator.GetObject(L, 2, typeof(int[]));
			    bool isMove = LuaAPI.lua_toboolean(L, 3);
			    
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.MoveToTargetPos( targetMapIndex, scrollTargetIndex, isMove );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// Three arrays read from slots 1 to 3. MainShipEquData is converted by the same translator
		/// path as the int and bool arrays.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SetChapterTroopInfo_xlua_st_(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
			    int[] remoteArg = (int[])translator.GetObject(L, 1, typeof(int[]));
			    bool[] hasData = (bool[])translator.GetObject(L, 2, typeof(bool[]));
			    MainShipEquData[] equInfo = (MainShipEquData[])translator.GetObject(L, 3, typeof(MainShipEquData[]));
			    
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.SetChapterTroopInfo( remoteArg, hasData, equInfo );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// Forwards the integer in slot 1, named shipid, to SetChapterCurTroopPos.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SetChapterCurTroopPos_xlua_st_(IntPtr L)
        {
        	
            try {
			    int shipid = LuaAPI.xlua_tointeger(L, 1);
			    
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.SetChapterCurTroopPos( shipid );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// Opens the mini map with no arguments. CloseMiniMap below is its counterpart, and the
		/// pairing of the two is left to the Lua caller.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int OpenMiniMap_xlua_st_(IntPtr L)
        {
        	
            try {
                
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.OpenMiniMap(  );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// No-argument counterpart of OpenMiniMap.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int CloseMiniMap_xlua_st_(IntPtr L)
        {
        	
            try {
                
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.CloseMiniMap(  );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// Width comes before height here, the reverse of SetCameraLimit's order.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SetMiniMapSize_xlua_st_(IntPtr L)
        {
        	
            try {
			    int miniMapWidth = LuaAPI.xlua_tointeger(L, 1);
			    int miniMapHeight = LuaAPI.xlua_tointeger(L, 2);
			    
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.SetMiniMapSize( miniMapWidth, miniMapHeight );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// Overloaded on count: 4, 3 or 2 arguments. Each checked slot must hold exactly the Lua
		/// type tested, with no coercion from strings.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SetMiniMapData_xlua_st_(IntPtr L)
        {
            // Counts explicit nils too. SetMiniMapData(1, 2, 3, nil) gives a count of 4, but slot
            // 4 is nil rather than a boolean, so no branch matches and the invalid-arguments error
            // is raised.
            int gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // The four-argument form requires a real Lua boolean in slot 4; a number there
                // fails the type test.
                if(gen_param_count == 4&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TBOOLEAN) 
                {
			        int _awarID = LuaAPI.xlua_tointeger(L, 1);
			        int taskState = LuaAPI.xlua_tointeger(L, 2);
			        int mapID = LuaAPI.xlua_tointeger(L, 3);
			        bool bCurIsland = LuaAPI.lua_toboolean(L, 4);
			        
				    LuaBattleChapterSceneUtils.BattleChapterSceneUtils.SetMiniMapData( _awarID, taskState, mapID, bCurIsland );
				    
				    
				    
				    return 0;
			    }
			    // The three-argument form drops the boolean and calls the matching three-parameter
			    // overload.
			    if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) 
                {
			        int _awarID = LuaAPI.xlua_tointeger(L, 1);
			        int taskState = LuaAPI.xlua_tointeger(L, 2);
			        int mapID = LuaAPI.xlua_tointeger(L, 3);
			        
				    LuaBattleChapterSceneUtils.BattleChapterSceneUtils.SetMiniMapData( _awarID, taskState, mapID );
				    
				    
				    
				    return 0;
			    }
			    // The two-argument form passes only the first two numbers.
			    if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) 
                {
			        int _awarID = LuaAPI.xlua_tointeger(L, 1);
			        int taskState = LuaAPI.xlua_tointeger(L, 2);
			        
				    LuaBattleChapterSceneUtils.BattleChapterSceneUtils.SetMiniMapData( _awarID, taskState );
				    
				    
				    
				    return 0;
			    }
			    
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
			
			// Raised when the count is not 2, 3 or 4, or when any slot fails its type test.
			return LuaAPI.luaL_error(L, "invalid arguments to LuaBattleChapterSceneUtils.BattleChapterSceneUtils.SetMiniMapData!");
            
        }
        
		
		/// <summary>
		/// No-argument entry that only forwards to RefreshMiniMap.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int RefreshMiniMap_xlua_st_(IntPtr L)
        {
        	
            try {
                
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.RefreshMiniMap(  );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// Overloaded on count: 3, 2 or 1 arguments. The callback returns 0, so the Lua caller
		/// receives no values from this call.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int GetIslandPos_xlua_st_(IntPtr L)
        {
            int gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // Slots 2 and 3 must be real Lua booleans, so GetIslandPos(5, 1, 0) fails the type
                // test and falls through to the error below.
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TBOOLEAN&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN) 
                {
			        int id = LuaAPI.xlua_tointeger(L, 1);
			        bool _recoord = LuaAPI.lua_toboolean(L, 2);
			        bool _isStart = LuaAPI.lua_toboolean(L, 3);
			        
				    LuaBattleChapterSceneUtils.BattleChapterSceneUtils.GetIslandPos( id, _recoord, _isStart );
				    
				    
				    
				    return 0;
			    }
			    // The two-argument form keeps the id and the _recoord flag.
			    if(gen_param_count == 2&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TBOOLEAN) 
                {
			        int id = LuaAPI.xlua_tointeger(L, 1);
			        bool _recoord = LuaAPI.lua_toboolean(L, 2);
			        
				    LuaBattleChapterSceneUtils.BattleChapterSceneUtils.GetIslandPos( id, _recoord );
				    
				    
				    
				    return 0;
			    }
			    // The one-argument form needs only a numeric id.
			    if(gen_param_count == 1&& LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
			        int id = LuaAPI.xlua_tointeger(L, 1);
			        
				    LuaBattleChapterSceneUtils.BattleChapterSceneUtils.GetIslandPos( id );
				    
				    
				    
				    return 0;
			    }
			    
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
			
			// Reached when the count is outside 1 to 3 or a slot has the wrong Lua type.
			return LuaAPI.luaL_error(L, "invalid arguments to LuaBattleChapterSceneUtils.BattleChapterSceneUtils.GetIslandPos!");
            
        }
        
		
		/// <summary>
		/// Forwards one integer island id read from slot 1.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int FTE_clickIsland_xlua_st_(IntPtr L)
        {
        	
            try {
			    int nIslandID = LuaAPI.xlua_tointeger(L, 1);
			    
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.FTE_clickIsland( nIslandID );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// Two integers read as X then Y, with no type check on either slot.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int FTE_GetChapterScrollPos_xlua_st_(IntPtr L)
        {
        	
            try {
			    int X = LuaAPI.xlua_tointeger(L, 1);
			    int Y = LuaAPI.xlua_tointeger(L, 2);
			    
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.FTE_GetChapterScrollPos( X, Y );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// Same X, Y shape as FTE_GetChapterScrollPos, forwarded to FTE_clickScroll.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int FTE_clickScroll_xlua_st_(IntPtr L)
        {
        	
            try {
			    int X = LuaAPI.xlua_tointeger(L, 1);
			    int Y = LuaAPI.xlua_tointeger(L, 2);
			    
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.FTE_clickScroll( X, Y );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// Forwards the integer grid id from slot 1.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int FTE_GetMonsterPos_xlua_st_(IntPtr L)
        {
        	
            try {
			    int _mapGridID = LuaAPI.xlua_tointeger(L, 1);
			    
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.FTE_GetMonsterPos( _mapGridID );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// Needs the translator because ChapterGroup is not a plain Lua scalar.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SetChapterGroup_xlua_st_(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                // The typed Get reads slot 1 into a ChapterGroup local, which is then handed on.
                ChapterGroup group;translator.Get(L, 1, out group);
				
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.SetChapterGroup( group );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// The flag comes first and the monster id second. Truth rules apply to bShow, so
		/// SetAttackMonsterState(0, 7) shows rather than hides.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SetAttackMonsterState_xlua_st_(IntPtr L)
        {
        	
            try {
			    bool bShow = LuaAPI.lua_toboolean(L, 1);
			    int nMonsterID = LuaAPI.xlua_tointeger(L, 2);
			    
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.SetAttackMonsterState( bShow, nMonsterID );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// Forwards one integer box id.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int OpenBox_xlua_st_(IntPtr L)
        {
        	
            try {
			    int boxId = LuaAPI.xlua_tointeger(L, 1);
			    
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.OpenBox( boxId );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// Forwards one integer map index.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SetShipPos_xlua_st_(IntPtr L)
        {
        	
            try {
			    int mapIndex = LuaAPI.xlua_tointeger(L, 1);
			    
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.SetShipPos( mapIndex );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// Two integers in order: event index, then area point index.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int EventFinishShow_xlua_st_(IntPtr L)
        {
        	
            try {
			    int eventIndex = LuaAPI.xlua_tointeger(L, 1);
			    int areaPointIndex = LuaAPI.xlua_tointeger(L, 2);
			    
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.EventFinishShow( eventIndex, areaPointIndex );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// The island index comes first, then the visibility flag, which follows Lua truth rules.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int SetChapterPointState_xlua_st_(IntPtr L)
        {
        	
            try {
			    int _island_idx = LuaAPI.xlua_tointeger(L, 1);
			    bool isVisible = LuaAPI.lua_toboolean(L, 2);
			    
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.SetChapterPointState( _island_idx, isVisible );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
		/// <summary>
		/// Takes no arguments and only forwards to FocusChapterShip.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int FocusChapterShip_xlua_st_(IntPtr L)
        {
        	
            try {
                
				LuaBattleChapterSceneUtils.BattleChapterSceneUtils.FocusChapterShip(  );
				
				
				
				return 0;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
    }
}
