/*
 * Lets Lua scripts call the static methods of LuaWorldMapUtils.WorldMapUtils through xLua, as a
 * class table with no instance members and no usable constructor. __Register must run for a Lua
 * state before scripts on that state can find any of these functions, because it is what stores
 * each callback on the class table between BeginClassRegister and EndClassRegister. Each callback
 * reads its arguments by position from the Lua stack, converts them to CLR types, calls the
 * matching static method, pushes any result and returns how many values it pushed. A CLR exception
 * thrown during that work is caught and re-raised as a Lua error whose text begins with "c#
 * exception:", so a script can trap it with pcall.
 */
#pragma warning disable 219
using System;
using XLua;
using LuaDLL = XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace CSObjectWrap
{
    /// <summary>
    /// Holds no fields, and each callback looks up the translator from the state it is handed on
    /// every call, so the same static callbacks serve whichever Lua state invokes them.
    /// </summary>
    public class LuaWorldMapUtilsWorldMapUtilsWrap 
    {
        /// <summary>
        /// Runs two Begin/End pairs, object part first and class part second; only the class part
        /// carries entries, because WorldMapUtils is reached from Lua purely through static calls.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			// The translator is passed to both Begin/End pairs and is also needed to store the
			// Type object under UnderlyingSystemType further down.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(LuaWorldMapUtils.WorldMapUtils);
			// The four zero counts declare no metamethods, instance methods, getters or setters,
			// so an instance of this type would expose no members to Lua.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
			
			
            // Every optional slot is null, so no indexer callbacks and no base type link are
            // installed for instances.
            Utils.EndObjectRegister(type, L, translator, null, null, 
                null, null, null);

            // __CreateInstance becomes the constructor Lua reaches for this class, and 77 is the
            // expected number of class fields: the 76 RegisterFunc entries below plus
            // UnderlyingSystemType, so adding or removing a registration should keep this count in
            // step. The two zeros state that there are no static getters or setters.
            Utils.BeginClassRegister(type, L, __CreateInstance, 77, 0, 0);
            // The Lua-side name given here is the only way a script reaches the callback, and it
            // is spelled exactly as the C# method, including forms such as
            // UpadateAllianceTurretOwner and ParseUnknowPointInfo, so scripts must use those same
            // strings.
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetCityBattleHeroID", GetCityBattleHeroID_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "OnTroopBegin", OnTroopBegin_xlua_st_);
            // The 39 Parse...PointInfo entries from here through ParseAllianceDockPointInfo share
            // one calling shape: a point object in argument 1, a string in argument 2, and no
            // value returned.
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseTreasurePointInfo", ParseTreasurePointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseTreasureMapPointInfo", ParseTreasureMapPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseIslandResPointInfo", ParseIslandResPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseMTowerPointInfo", ParseMTowerPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseBTowerPointInfo", ParseBTowerPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseNPCPointInfo", ParseNPCPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseEmptyCityPointInfo", ParseEmptyCityPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseResPointInfo", ParseResPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseFortPointInfo", ParseFortPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseCityPointInfo", ParseCityPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseMonsterPointInfo", ParseMonsterPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseAllianceEliteBossPointInfo", ParseAllianceEliteBossPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParsePumpkinMonsterPointInfo", ParsePumpkinMonsterPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParsePumpkinClownPointInfo", ParsePumpkinClownPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseThanksGivingMonsterPointInfo", ParseThanksGivingMonsterPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseAllianceBossBattlePointInfo", ParseAllianceBossBattlePointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseAllianceBossPointInfo", ParseAllianceBossPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParsePetTradePointInfo", ParsePetTradePointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseGveBossPointInfo", ParseGveBossPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseAllianceFortressPointInfo", ParseAllianceFortressPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseAllianceFlagPointInfo", ParseAllianceFlagPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseAllianceDepotPointInfo", ParseAllianceDepotPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseAllianceResPointInfo", ParseAllianceResPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseAllianceTurretPointInfo", ParseAllianceTurretPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseNPCAttackCityTowerPointInfo", ParseNPCAttackCityTowerPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseSwirlPointInfo", ParseSwirlPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseSwirlMonsterPointInfo", ParseSwirlMonsterPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseRelicCenterPointInfo", ParseRelicCenterPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseRelicNPCPointInfo", ParseRelicNPCPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseNPCDepotMPointInfo", ParseNPCDepotMPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseNPCDepotBPointInfo", ParseNPCDepotBPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseInvaderPointInfo", ParseInvaderPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseUnknowPointInfo", ParseUnknowPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseResourceMonsterPointInfo", ParseResourceMonsterPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseWorldBossPointInfo", ParseWorldBossPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseBossDarePointInfo", ParseBossDarePointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseAllianceCSWarPointInfo", ParseAllianceCSWarPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseAllianceCSAirDropPointInfo", ParseAllianceCSAirDropPointInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ParseAllianceDockPointInfo", ParseAllianceDockPointInfo_xlua_st_);
            // From here on the entries take plain numbers, strings, booleans or arrays rather than
            // point objects, and a few of them return a value.
            Utils.RegisterFunc(L, Utils.CLS_IDX, "UpdateOceanPointsEnd", UpdateOceanPointsEnd_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "OnBattleNotify", OnBattleNotify_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "OnOceanPointDeleted", OnOceanPointDeleted_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetAreaIDByPos", GetAreaIDByPos_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetAreaTypeByPos", GetAreaTypeByPos_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "EnableUnityCamera", EnableUnityCamera_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetWorldView", GetWorldView_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetMycityPetHabitatState", SetMycityPetHabitatState_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "FTE_MoveToPetHabitatPos", FTE_MoveToPetHabitatPos_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "FocusToCityFlag", FocusToCityFlag_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "FocusToCenterTower", FocusToCenterTower_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "DeleteTroop", DeleteTroop_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "CreateNBattle", CreateNBattle_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "BeginMapBuild", BeginMapBuild_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ClearMapBuilding", ClearMapBuilding_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "FocusMapBuilding", FocusMapBuilding_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "AddTroopAttackInfo", AddTroopAttackInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "UpadateAllianceTurretOwner", UpadateAllianceTurretOwner_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "AddFakeFTEBattle", AddFakeFTEBattle_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "CloseChapterBattle", CloseChapterBattle_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "BackToMyCity", BackToMyCity_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GotoMyShipPark", GotoMyShipPark_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GotoFakeCityShipPark", GotoFakeCityShipPark_xlua_st_);
            // Registered once under a single name even though its callback chooses between two
            // overloads by looking at the arguments.
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GotoFakeCity", GotoFakeCity_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "RecordChapterCameraParam", RecordChapterCameraParam_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "BackOffChapter", BackOffChapter_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ZoomCameraToDis", ZoomCameraToDis_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "UpdateRoleInfo", UpdateRoleInfo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "IsMyStayShipOK", IsMyStayShipOK_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "StartFTEPatrolMove", StartFTEPatrolMove_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetCameraToChapterBattle", SetCameraToChapterBattle_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetMapWaterEnable", SetMapWaterEnable_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "AddDarkSea", AddDarkSea_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "AddDarkSeaBubble", AddDarkSeaBubble_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetMapPopMenuStarTime", SetMapPopMenuStarTime_xlua_st_);
			// Stores the System.Type of WorldMapUtils in the class table; this is the one
			// non-function entry counted in the 77 given to BeginClassRegister.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaWorldMapUtils.WorldMapUtils));
			
			
			// Pairs with BeginClassRegister; every class-level registration for this type sits
			// between the two calls.
			Utils.EndClassRegister(type, L, translator);
        }
        
		
		/// <summary>
		/// Reached when a script tries to construct WorldMapUtils; it always raises a Lua error, so
		/// the type is usable only through the static entries registered above.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            return LuaAPI.luaL_error(L, "LuaWorldMapUtils.WorldMapUtils does not have a constructor!");
        }
        
		
        
		/// <summary>
		/// Reads a 64-bit integer from argument 1 and a 32-bit integer from argument 2, then pushes
		/// one 64-bit result, which is why it returns 1.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int GetCityBattleHeroID_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                    // lua_toint64 keeps values outside the int range intact, so an argument such
                    // as 5000000000 reaches the method unchanged, where a 32-bit read could not
                    // hold it.
                    long __cs_arg_0 = LuaAPI.lua_toint64(L, 1);
                    int __cs_arg_1 = LuaAPI.xlua_tointeger(L, 2);
                    
                        long __cs_ret = LuaWorldMapUtils.WorldMapUtils.GetCityBattleHeroID(__cs_arg_0, __cs_arg_1);
                        // Pushing through lua_pushint64 rather than as a double keeps every bit of
                        // the returned long, including values above 2^53 that a double cannot
                        // store exactly.
                        LuaAPI.lua_pushint64(L, __cs_ret);
                    
                    
                    
                    return 1;
                
            } catch(Exception __gen_e) {
                // Concatenating the exception calls Exception.ToString(), so the Lua error text
                // carries the exception type, its message and the stack trace after the "c#
                // exception:" prefix.
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Reads an int from argument 1 and strings from arguments 2 and 3, and gives the script
        /// one string back.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int OnTroopBegin_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                    int __cs_arg_0 = LuaAPI.xlua_tointeger(L, 1);
                    // Following the Lua C API, a number in this argument is converted to its text,
                    // so passing 12 yields "12"; a nil, table or boolean gives no string and
                    // arrives as null.
                    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
                    string __cs_arg_2 = LuaAPI.lua_tostring(L, 3);
                    
                        string __cs_ret = LuaWorldMapUtils.WorldMapUtils.OnTroopBegin(__cs_arg_0, __cs_arg_1, __cs_arg_2);
                        LuaAPI.lua_pushstring(L, __cs_ret);
                    
                    
                    
                    return 1;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Argument 1 is converted to PointTreasure by the translator and argument 2 is read as
        /// text; nothing is pushed, so a script doing local r =
        /// WorldMapUtils.ParseTreasurePointInfo(p, s) gets nil. Changes the called method makes to
        /// the point reach the Lua side only if PointTreasure is a reference type, since no value
        /// is written back.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseTreasurePointInfo_xlua_st_(RealStatePtr L)
        {
            // The translator is fetched before the try because the generic Get below needs it to
            // build the point object from the Lua value.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
            
                    // The out form of Get lets xLua pick the conversion for this exact point type;
                    // if that conversion throws, the catch below turns it into a Lua error before
                    // argument 2 is ever read.
                    LuaWorldMapUtils.PointTreasure __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
                    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
                    
                    LuaWorldMapUtils.WorldMapUtils.ParseTreasurePointInfo(__cs_arg_0, __cs_arg_1);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Same calling shape as the treasure callback, but argument 1 must convert to
        /// PointTreasureMap, a separate type from PointTreasure, so a value built for one is not
        /// assumed to fit the other.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseTreasureMapPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
            
                    // Arguments are read strictly by position, and lua_gettop is never consulted,
                    // so any extra arguments after the second are silently ignored.
                    LuaWorldMapUtils.PointTreasureMap __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
                    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
                    
                    LuaWorldMapUtils.WorldMapUtils.ParseTreasureMapPointInfo(__cs_arg_0, __cs_arg_1);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Converts argument 1 to PointIslandRes and passes argument 2 as the info text; the script
        /// receives no return values.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseIslandResPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
            
                    // Calling with colon syntax, WorldMapUtils:ParseIslandResPointInfo(p, s),
                    // would put the class table in argument 1 and shift the point to argument 2,
                    // so scripts must use the dot form.
                    LuaWorldMapUtils.PointIslandRes __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
                    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
                    
                    LuaWorldMapUtils.WorldMapUtils.ParseIslandResPointInfo(__cs_arg_0, __cs_arg_1);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Expects a PointMTower in argument 1; this and the PointBTower callback below are
        /// separate entries with separate point types.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseMTowerPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
            
                    LuaWorldMapUtils.PointMTower __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
                    // A missing second argument gives null here rather than an empty string, and
                    // the called method receives it as-is.
                    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
                    
                    LuaWorldMapUtils.WorldMapUtils.ParseMTowerPointInfo(__cs_arg_0, __cs_arg_1);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Expects a PointBTower in argument 1 and the info text in argument 2, and returns nothing
        /// to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseBTowerPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
            
                    LuaWorldMapUtils.PointBTower __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
                    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
                    
                    LuaWorldMapUtils.WorldMapUtils.ParseBTowerPointInfo(__cs_arg_0, __cs_arg_1);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Converts argument 1 to PointNPC; the NPC depot and relic NPC callbacks further down take
        /// their own point types, not this one.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseNPCPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
            
                    // The point is converted before the string is read, so a failed point
                    // conversion leaves argument 2 untouched.
                    LuaWorldMapUtils.PointNPC __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
                    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
                    
                    LuaWorldMapUtils.WorldMapUtils.ParseNPCPointInfo(__cs_arg_0, __cs_arg_1);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Expects a PointEmptyCity in argument 1, a type distinct from the PointCity used by
        /// ParseCityPointInfo.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseEmptyCityPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
            
                    LuaWorldMapUtils.PointEmptyCity __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
                    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
                    
                    LuaWorldMapUtils.WorldMapUtils.ParseEmptyCityPointInfo(__cs_arg_0, __cs_arg_1);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Converts argument 1 to PointRes; the island and alliance resource variants have their
        /// own callbacks with their own point types.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseResPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
            
                    // A number in argument 2 would arrive as its decimal text, for example 7
                    // becomes "7", because lua_tostring converts numbers.
                    LuaWorldMapUtils.PointRes __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
                    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
                    
                    LuaWorldMapUtils.WorldMapUtils.ParseResPointInfo(__cs_arg_0, __cs_arg_1);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Expects a PointFort in argument 1, distinct from PointAllianceFortress further down, and
        /// the info string in argument 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseFortPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
            
                    LuaWorldMapUtils.PointFort __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
                    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
                    
                    LuaWorldMapUtils.WorldMapUtils.ParseFortPointInfo(__cs_arg_0, __cs_arg_1);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Converts argument 1 to PointCity and passes the info string through; nothing is pushed
        /// back.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseCityPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
            
                    // Any exception thrown inside ParseCityPointInfo itself is caught in the same
                    // way as a failed conversion, so a script cannot tell the two apart except
                    // from the error text.
                    LuaWorldMapUtils.PointCity __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
                    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
                    
                    LuaWorldMapUtils.WorldMapUtils.ParseCityPointInfo(__cs_arg_0, __cs_arg_1);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Expects a PointMonster; the pumpkin, thanksgiving, swirl and resource monster callbacks
        /// each take their own point type instead.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseMonsterPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
            
                    LuaWorldMapUtils.PointMonster __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
                    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
                    
                    LuaWorldMapUtils.WorldMapUtils.ParseMonsterPointInfo(__cs_arg_0, __cs_arg_1);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Converts argument 1 to PointAllianceEliteBoss; PointAllianceBoss and
        /// PointAllianceBossBattle have separate callbacks below.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseAllianceEliteBossPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
            
                    LuaWorldMapUtils.PointAllianceEliteBoss __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
                    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
                    
                    LuaWorldMapUtils.WorldMapUtils.ParseAllianceEliteBossPointInfo(__cs_arg_0, __cs_arg_1);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Expects a PointPumpkinMonster in argument 1 and the info string in argument 2; returns
        /// no values.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParsePumpkinMonsterPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
            
                    LuaWorldMapUtils.PointPumpkinMonster __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
                    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
                    
                    LuaWorldMapUtils.WorldMapUtils.ParsePumpkinMonsterPointInfo(__cs_arg_0, __cs_arg_1);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Converts argument 1 to PointPumpkinClown, a separate type from PointPumpkinMonster, then
        /// passes the info string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParsePumpkinClownPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointPumpkinClown __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParsePumpkinClownPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Expects a PointThanksGivingMonster in argument 1; the result count of 0 means a script
        /// should not expect any value back.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseThanksGivingMonsterPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointThanksGivingMonster __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseThanksGivingMonsterPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Converts argument 1 to PointAllianceBossBattle and passes the string in argument 2
        /// through unchanged.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseAllianceBossBattlePointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointAllianceBossBattle __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseAllianceBossBattlePointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Expects a PointAllianceBoss, distinct from the elite and battle variants registered
        /// beside it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseAllianceBossPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointAllianceBoss __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseAllianceBossPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Converts argument 1 to PointPetTrade; the info string is read only after that conversion
        /// succeeds.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParsePetTradePointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointPetTrade __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParsePetTradePointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Expects a PointGveBoss in argument 1 and the info string in argument 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseGveBossPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointGveBoss __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseGveBossPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Converts argument 1 to PointAllianceFortress and passes the info string; nothing is
        /// returned to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseAllianceFortressPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointAllianceFortress __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseAllianceFortressPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Expects a PointAllianceFlag in argument 1; a nil info string arrives as null.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseAllianceFlagPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointAllianceFlag __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseAllianceFlagPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Converts argument 1 to PointAllianceDepot, a separate type from the PointNPCDepotM and
        /// PointNPCDepotB used further down.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseAllianceDepotPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointAllianceDepot __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseAllianceDepotPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Expects a PointAllianceRes in argument 1 and the info text in argument 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseAllianceResPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointAllianceRes __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseAllianceResPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Converts argument 1 to PointAllianceTurret; turret ownership is updated through the
        /// separate UpadateAllianceTurretOwner entry, which takes an int array instead of a point.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseAllianceTurretPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointAllianceTurret __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseAllianceTurretPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Expects a PointNPCAttackCityTower in argument 1 and the info text in argument 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseNPCAttackCityTowerPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointNPCAttackCityTower __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseNPCAttackCityTowerPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Converts argument 1 to PointSwirl; PointSwirlMonster has its own callback right after
        /// this one.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseSwirlPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointSwirl __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseSwirlPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Expects a PointSwirlMonster in argument 1, then the info string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseSwirlMonsterPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointSwirlMonster __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseSwirlMonsterPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Converts argument 1 to PointRelicCenter and passes the info text through.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseRelicCenterPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointRelicCenter __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseRelicCenterPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Expects a PointRelicNPC, a separate type from the plain PointNPC.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseRelicNPCPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointRelicNPC __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseRelicNPCPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Converts argument 1 to PointNPCDepotM; the B variant below takes PointNPCDepotB, so the
        /// two cannot be swapped.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseNPCDepotMPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointNPCDepotM __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseNPCDepotMPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Expects a PointNPCDepotB in argument 1 and the info string in argument 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseNPCDepotBPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointNPCDepotB __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseNPCDepotBPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Converts argument 1 to PointInvader and passes the info text; returns nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseInvaderPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointInvader __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseInvaderPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Expects a PointUnknow in argument 1, and the Lua name keeps that same spelling.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseUnknowPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointUnknow __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseUnknowPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Converts argument 1 to PointResourceMonster, distinct from both PointRes and
        /// PointMonster.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseResourceMonsterPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointResourceMonster __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseResourceMonsterPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Expects a PointWorldBoss in argument 1 and the info string in argument 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseWorldBossPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointWorldBoss __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseWorldBossPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Converts argument 1 to PointBossDare and hands over the info text.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseBossDarePointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointBossDare __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseBossDarePointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Expects a PointAllianceCSWar; the air drop point has its own type and callback just
        /// below.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseAllianceCSWarPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointAllianceCSWar __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseAllianceCSWarPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Converts argument 1 to PointAllianceCSAirDrop and passes the info string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseAllianceCSAirDropPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointAllianceCSAirDrop __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseAllianceCSAirDropPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Last of the point parsers: converts argument 1 to PointAllianceDock, passes the string
        /// and pushes nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ParseAllianceDockPointInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    LuaWorldMapUtils.PointAllianceDock __cs_arg_0;translator.Get(L, 1, out __cs_arg_0);
				    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
				    
				    LuaWorldMapUtils.WorldMapUtils.ParseAllianceDockPointInfo(__cs_arg_0, __cs_arg_1);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Needs no translator because its only argument is a plain integer read from argument 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int UpdateOceanPointsEnd_xlua_st_(RealStatePtr L)
        {
            try {
            
                
                    int __cs_arg_0 = LuaAPI.xlua_tointeger(L, 1);
                    
                    LuaWorldMapUtils.WorldMapUtils.UpdateOceanPointsEnd(__cs_arg_0);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Takes a string, a 64-bit integer and two 32-bit integers in that order; only argument 2
        /// is read as 64-bit.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int OnBattleNotify_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                    string __cs_arg_0 = LuaAPI.lua_tostring(L, 1);
                    // Read with lua_toint64 so a value above int.MaxValue, such as 3000000000, is
                    // not cut to 32 bits.
                    long __cs_arg_1 = LuaAPI.lua_toint64(L, 2);
                    int __cs_arg_2 = LuaAPI.xlua_tointeger(L, 3);
                    int __cs_arg_3 = LuaAPI.xlua_tointeger(L, 4);
                    
                    LuaWorldMapUtils.WorldMapUtils.OnBattleNotify(__cs_arg_0, __cs_arg_1, __cs_arg_2, __cs_arg_3);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Takes a string, two 32-bit integers and a 64-bit integer; the 64-bit value sits in
        /// argument 4 here, not argument 2 as in OnBattleNotify, so the two calls must not be built
        /// with the same argument order.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int OnOceanPointDeleted_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                    string __cs_arg_0 = LuaAPI.lua_tostring(L, 1);
                    int __cs_arg_1 = LuaAPI.xlua_tointeger(L, 2);
                    int __cs_arg_2 = LuaAPI.xlua_tointeger(L, 3);
                    long __cs_arg_3 = LuaAPI.lua_toint64(L, 4);
                    
                    LuaWorldMapUtils.WorldMapUtils.OnOceanPointDeleted(__cs_arg_0, __cs_arg_1, __cs_arg_2, __cs_arg_3);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Reads two integers from arguments 1 and 2 and returns one integer to the script.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int GetAreaIDByPos_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                    int __cs_arg_0 = LuaAPI.xlua_tointeger(L, 1);
                    int __cs_arg_1 = LuaAPI.xlua_tointeger(L, 2);
                    
                        int __cs_ret = LuaWorldMapUtils.WorldMapUtils.GetAreaIDByPos(__cs_arg_0, __cs_arg_1);
                        LuaAPI.xlua_pushinteger(L, __cs_ret);
                    
                    
                    
                    // Returning 1 tells Lua that the single integer pushed above is the call's
                    // result.
                    return 1;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Same two integer inputs as GetAreaIDByPos, but calls GetAreaTypeByPos and returns its
        /// integer instead.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int GetAreaTypeByPos_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                    int __cs_arg_0 = LuaAPI.xlua_tointeger(L, 1);
                    int __cs_arg_1 = LuaAPI.xlua_tointeger(L, 2);
                    
                        int __cs_ret = LuaWorldMapUtils.WorldMapUtils.GetAreaTypeByPos(__cs_arg_0, __cs_arg_1);
                        LuaAPI.xlua_pushinteger(L, __cs_ret);
                    
                    
                    
                    return 1;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// lua_toboolean follows Lua truth rules: only nil and false give false, so
        /// EnableUnityCamera(0) passes true, and calling with no argument passes false.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int EnableUnityCamera_xlua_st_(RealStatePtr L)
        {
            try {
            
                
                    bool __cs_arg_0 = LuaAPI.lua_toboolean(L, 1);
                    
                    LuaWorldMapUtils.WorldMapUtils.EnableUnityCamera(__cs_arg_0);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Reads an int, a string and two more ints from arguments 1 to 4 and returns one string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int GetWorldView_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                    int __cs_arg_0 = LuaAPI.xlua_tointeger(L, 1);
                    string __cs_arg_1 = LuaAPI.lua_tostring(L, 2);
                    int __cs_arg_2 = LuaAPI.xlua_tointeger(L, 3);
                    int __cs_arg_3 = LuaAPI.xlua_tointeger(L, 4);
                    
                        string __cs_ret = LuaWorldMapUtils.WorldMapUtils.GetWorldView(__cs_arg_0, __cs_arg_1, __cs_arg_2, __cs_arg_3);
                        // The string from GetWorldView is pushed as the single return value,
                        // matching the return 1 below.
                        LuaAPI.lua_pushstring(L, __cs_ret);
                    
                    
                    
                    return 1;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Reads one boolean with Lua truth rules, so an omitted argument turns the state off
        /// rather than raising an error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int SetMycityPetHabitatState_xlua_st_(RealStatePtr L)
        {
            try {
            
                
                    bool __cs_arg_0 = LuaAPI.lua_toboolean(L, 1);
                    
                    LuaWorldMapUtils.WorldMapUtils.SetMycityPetHabitatState(__cs_arg_0);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Reads nothing from the stack, so any arguments a script passes are ignored.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int FTE_MoveToPetHabitatPos_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                    LuaWorldMapUtils.WorldMapUtils.FTE_MoveToPetHabitatPos();
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Takes no arguments and returns none; the call is passed straight through to
        /// FocusToCityFlag.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int FocusToCityFlag_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                    LuaWorldMapUtils.WorldMapUtils.FocusToCityFlag();
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Reads two integers and a number; the number is narrowed to float before the call.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int FocusToCenterTower_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                    int __cs_arg_0 = LuaAPI.xlua_tointeger(L, 1);
                    int __cs_arg_1 = LuaAPI.xlua_tointeger(L, 2);
                    // lua_tonumber yields a double, and the cast to float drops precision, so 1.1
                    // reaches the method as about 1.10000002; a non-number gives 0.
                    float __cs_arg_2 = (float)LuaAPI.lua_tonumber(L, 3);
                    
                    LuaWorldMapUtils.WorldMapUtils.FocusToCenterTower(__cs_arg_0, __cs_arg_1, __cs_arg_2);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Reads one integer from argument 1 and returns no values.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int DeleteTroop_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                    int __cs_arg_0 = LuaAPI.xlua_tointeger(L, 1);
                    
                    LuaWorldMapUtils.WorldMapUtils.DeleteTroop(__cs_arg_0);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Reads two integers from arguments 1 and 2 in that order.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int CreateNBattle_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                    int __cs_arg_0 = LuaAPI.xlua_tointeger(L, 1);
                    int __cs_arg_1 = LuaAPI.xlua_tointeger(L, 2);
                    
                    LuaWorldMapUtils.WorldMapUtils.CreateNBattle(__cs_arg_0, __cs_arg_1);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Reads four integers from arguments 1 to 4 and passes them in the same order.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int BeginMapBuild_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                    int __cs_arg_0 = LuaAPI.xlua_tointeger(L, 1);
                    int __cs_arg_1 = LuaAPI.xlua_tointeger(L, 2);
                    int __cs_arg_2 = LuaAPI.xlua_tointeger(L, 3);
                    int __cs_arg_3 = LuaAPI.xlua_tointeger(L, 4);
                    
                    LuaWorldMapUtils.WorldMapUtils.BeginMapBuild(__cs_arg_0, __cs_arg_1, __cs_arg_2, __cs_arg_3);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Takes no arguments; it needs no translator because nothing is converted.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ClearMapBuilding_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                    LuaWorldMapUtils.WorldMapUtils.ClearMapBuilding();
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Reads one integer from argument 1 and returns nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int FocusMapBuilding_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                    int __cs_arg_0 = LuaAPI.xlua_tointeger(L, 1);
                    
                    LuaWorldMapUtils.WorldMapUtils.FocusMapBuilding(__cs_arg_0);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// The translator is needed here because a Lua value has to become a CLR string array,
        /// which the plain stack readers cannot produce.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int AddTroopAttackInfo_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    // The cast to string[] passes null through unchanged, but if GetObject returns
				    // some other non-null object the cast throws InvalidCastException, which the
				    // catch below reports as a Lua error.
				    string[] __cs_arg_0 = (string[])translator.GetObject(L, 1, typeof(string[]));
				    
				    LuaWorldMapUtils.WorldMapUtils.AddTroopAttackInfo(__cs_arg_0);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Same array pattern as AddTroopAttackInfo, but argument 1 must convert to an int array.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int UpadateAllianceTurretOwner_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
			    
				    // A null result from GetObject reaches the method as a null array, and any
				    // other non-int[] result fails the cast and raises a Lua error through the
				    // catch.
				    int[] __cs_arg_0 = (int[])translator.GetObject(L, 1, typeof(int[]));
				    
				    LuaWorldMapUtils.WorldMapUtils.UpadateAllianceTurretOwner(__cs_arg_0);
				    
				    
				    
				    return 0;
				
			} catch(Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
			
        }
        
        
        /// <summary>
        /// Reads a 64-bit integer from argument 1 and a 32-bit integer from argument 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int AddFakeFTEBattle_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                    long __cs_arg_0 = LuaAPI.lua_toint64(L, 1);
                    int __cs_arg_1 = LuaAPI.xlua_tointeger(L, 2);
                    
                    LuaWorldMapUtils.WorldMapUtils.AddFakeFTEBattle(__cs_arg_0, __cs_arg_1);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Takes no arguments and pushes none.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int CloseChapterBattle_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                    LuaWorldMapUtils.WorldMapUtils.CloseChapterBattle();
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Reads one integer from argument 1 and returns nothing to the script.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int BackToMyCity_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                    int __cs_arg_0 = LuaAPI.xlua_tointeger(L, 1);
                    
                    LuaWorldMapUtils.WorldMapUtils.BackToMyCity(__cs_arg_0);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Reads nothing from the stack; the translator is not looked up because no conversion is
        /// done.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int GotoMyShipPark_xlua_st_(RealStatePtr L)
        {
            try {

                LuaWorldMapUtils.WorldMapUtils.GotoMyShipPark();
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Takes no arguments; extra values passed from Lua are ignored.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int GotoFakeCityShipPark_xlua_st_(RealStatePtr L)
        {
            try {

                LuaWorldMapUtils.WorldMapUtils.GotoFakeCityShipPark();
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// The only callback here that checks its arguments: it counts them with lua_gettop and
        /// picks an overload from that count and the Lua type.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int GotoFakeCity_xlua_st_(RealStatePtr L)
        {
            int gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // A single argument must be a real Lua number; a numeric string such as "2" has
                // type string, fails this test and falls through to the invalid-arguments error.
                if (gen_param_count == 1 && LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TNUMBER) 
                {
                    float __cs_arg_0 = (float)LuaAPI.lua_tonumber(L, 1);
                    
                    LuaWorldMapUtils.WorldMapUtils.GotoFakeCity(__cs_arg_0);
                    
                    return 0;
                }
                // With no arguments the parameterless overload runs; two or more arguments match
                // neither branch.
                if (gen_param_count == 0) 
                {
                    
                    LuaWorldMapUtils.WorldMapUtils.GotoFakeCity();
                    
                    return 0;
                }
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Reached only when neither branch matched, so GotoFakeCity("x") or GotoFakeCity(1, 2)
            // gets this error instead of a C# exception message.
            return LuaAPI.luaL_error(L, "invalid arguments to LuaWorldMapUtils.WorldMapUtils.GotoFakeCity!");
            
        }
        
        
        /// <summary>
        /// Takes no arguments and pushes nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int RecordChapterCameraParam_xlua_st_(RealStatePtr L)
        {
            try {

                LuaWorldMapUtils.WorldMapUtils.RecordChapterCameraParam();
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Takes no arguments and returns no values to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int BackOffChapter_xlua_st_(RealStatePtr L)
        {
            try {

                LuaWorldMapUtils.WorldMapUtils.BackOffChapter();
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Reads one number and narrows it to float; calling with nil or no argument passes 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int ZoomCameraToDis_xlua_st_(RealStatePtr L)
        {
            try {
            
                
                    float __cs_arg_0 = (float)LuaAPI.lua_tonumber(L, 1);
                    
                    LuaWorldMapUtils.WorldMapUtils.ZoomCameraToDis(__cs_arg_0);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Reads one string from argument 1; nil gives null and a number is passed as its text.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int UpdateRoleInfo_xlua_st_(RealStatePtr L)
        {
            try {
            
                
                    string __cs_arg_0 = LuaAPI.lua_tostring(L, 1);
                    
                    LuaWorldMapUtils.WorldMapUtils.UpdateRoleInfo(__cs_arg_0);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Reads no arguments and pushes one Lua boolean, so a script can test the result directly
        /// in an if.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int IsMyStayShipOK_xlua_st_(RealStatePtr L)
        {
            try {
            
                
                    
                        bool __cs_ret = LuaWorldMapUtils.WorldMapUtils.IsMyStayShipOK();
                        LuaAPI.lua_pushboolean(L, __cs_ret);
                    
                    
                    
                    return 1;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Reads one integer from argument 1 and returns nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int StartFTEPatrolMove_xlua_st_(RealStatePtr L)
        {
            try {
            
                
                    int __cs_arg_0 = LuaAPI.xlua_tointeger(L, 1);
                    
                    LuaWorldMapUtils.WorldMapUtils.StartFTEPatrolMove(__cs_arg_0);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Reads one boolean with Lua truth rules, so only nil or false turn it off.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int SetCameraToChapterBattle_xlua_st_(RealStatePtr L)
        {
            try {
            
                
                    bool __cs_arg_0 = LuaAPI.lua_toboolean(L, 1);
                    
                    LuaWorldMapUtils.WorldMapUtils.SetCameraToChapterBattle(__cs_arg_0);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Reads one boolean; any value other than nil or false, including 0 or an empty string,
        /// passes true.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int SetMapWaterEnable_xlua_st_(RealStatePtr L)
        {
            try {
            
                bool __cs_arg_0 = LuaAPI.lua_toboolean(L, 1);

                LuaWorldMapUtils.WorldMapUtils.SetMapWaterEnable(__cs_arg_0);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Reads an int, then an int array from argument 2 through the translator, then two numbers
        /// narrowed to float.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int AddDarkSea_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                
                    int __cs_arg_0 = LuaAPI.xlua_tointeger(L, 1);
                    // If argument 2 does not yield an int array, the cast throws and the catch
                    // raises a Lua error before the float arguments are read.
                    int[] __cs_arg_1 = (int[])translator.GetObject(L, 2, typeof(int[]));
                    float __cs_arg_2 = (float)LuaAPI.lua_tonumber(L, 3);
                    float __cs_arg_3 = (float)LuaAPI.lua_tonumber(L, 4);
                    
                    LuaWorldMapUtils.WorldMapUtils.AddDarkSea(__cs_arg_0, __cs_arg_1, __cs_arg_2, __cs_arg_3);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Same first four arguments as AddDarkSea, plus a fifth integer read from argument 5.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int AddDarkSeaBubble_xlua_st_(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                
                    int __cs_arg_0 = LuaAPI.xlua_tointeger(L, 1);
                    int[] __cs_arg_1 = (int[])translator.GetObject(L, 2, typeof(int[]));
                    float __cs_arg_2 = (float)LuaAPI.lua_tonumber(L, 3);
                    float __cs_arg_3 = (float)LuaAPI.lua_tonumber(L, 4);
                    int __cs_arg_4 = LuaAPI.xlua_tointeger(L, 5);
                    
                    LuaWorldMapUtils.WorldMapUtils.AddDarkSeaBubble(__cs_arg_0, __cs_arg_1, __cs_arg_2, __cs_arg_3, __cs_arg_4);
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Takes no arguments and returns none; this is the last registered entry.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int SetMapPopMenuStarTime_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                    LuaWorldMapUtils.WorldMapUtils.SetMapPopMenuStarTime();
                    
                    
                    
                    return 0;
                
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
    }
}
