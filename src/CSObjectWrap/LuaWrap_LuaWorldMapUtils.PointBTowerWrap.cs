/*
 * Exposes LuaWorldMapUtils.PointBTower to Lua through xLua. __Register installs ten named field
 * getters and ten setters for instances, plus a constructor on the class table. Each callback
 * looks up the ObjectTranslator for the Lua state, reads its inputs from the Lua stack and turns
 * any C# exception into a Lua error. Getters take the instance from stack slot 1 and push one
 * result. Setters take the new value from slot 2, assign it, write the instance back with
 * translator.Update and return no results. The constructor accepts one call shape only: seventeen
 * typed values after slot 1.
 */
namespace CSObjectWrap {
    using System;
    using XLua;
    using LuaAPI = XLua.LuaDLL.Lua;
    using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

    /// <summary>
    /// Lua reaches the static members below through the registration in __Register, so it must run
    /// against a Lua state before Lua code can build, read or write PointBTower values there.
    /// </summary>
    public class LuaWorldMapUtilsPointBTowerWrap {

        public LuaWorldMapUtilsPointBTowerWrap() {
        }

        /// <summary>
        /// Registration runs in two phases, instance members then class members, and each Begin
        /// call must be closed by its matching End call before the next phase starts.
        /// </summary>
        public static void __Register(System.IntPtr L) {
            // Each Lua state has its own translator, so it is looked up from L rather than cached
            // across states.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The two 10s give the getter and setter counts and match the ten GETTER_IDX and ten
            // SETTER_IDX registrations below; adding or removing an accessor means changing these
            // counts too.
            Utils.BeginObjectRegister(typeof(LuaWorldMapUtils.PointBTower), L, translator, 0, 0, 10, 10, -1);
            // Each string is the key Lua code indexes on an instance, so obj.pointCommon in Lua
            // dispatches to get_pointCommon.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "pointCommon", LuaWorldMapUtilsPointBTowerWrap.get_pointCommon);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "point", LuaWorldMapUtilsPointBTowerWrap.get_point);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "prefab", LuaWorldMapUtilsPointBTowerWrap.get_prefab);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "viewKey", LuaWorldMapUtilsPointBTowerWrap.get_viewKey);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "objName", LuaWorldMapUtilsPointBTowerWrap.get_objName);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "beToPos", LuaWorldMapUtilsPointBTowerWrap.get_beToPos);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "endTime", LuaWorldMapUtilsPointBTowerWrap.get_endTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "scoutState", LuaWorldMapUtilsPointBTowerWrap.get_scoutState);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "checkPoint", LuaWorldMapUtilsPointBTowerWrap.get_checkPoint);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "holeNpcID", LuaWorldMapUtilsPointBTowerWrap.get_holeNpcID);
            // Setters reuse the getter names, so assigning obj.pointCommon = v in Lua runs
            // set_pointCommon with the instance in slot 1 and v in slot 2.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "pointCommon", LuaWorldMapUtilsPointBTowerWrap.set_pointCommon);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "point", LuaWorldMapUtilsPointBTowerWrap.set_point);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "prefab", LuaWorldMapUtilsPointBTowerWrap.set_prefab);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "viewKey", LuaWorldMapUtilsPointBTowerWrap.set_viewKey);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "objName", LuaWorldMapUtilsPointBTowerWrap.set_objName);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "beToPos", LuaWorldMapUtilsPointBTowerWrap.set_beToPos);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "endTime", LuaWorldMapUtilsPointBTowerWrap.set_endTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "scoutState", LuaWorldMapUtilsPointBTowerWrap.set_scoutState);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "checkPoint", LuaWorldMapUtilsPointBTowerWrap.set_checkPoint);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "holeNpcID", LuaWorldMapUtilsPointBTowerWrap.set_holeNpcID);
            // The null arguments add no extra handlers beyond the getters and setters registered
            // above.
            Utils.EndObjectRegister(typeof(LuaWorldMapUtils.PointBTower), L, translator, null, null, null, null, null);

            // __CreateInstance runs when Lua calls the class table, and the 1 is the count of
            // class-level entries, matching the single RegisterObject below.
            Utils.BeginClassRegister(typeof(LuaWorldMapUtils.PointBTower), L, __CreateInstance, 1, 0, 0);
			// Gives Lua code access to the System.Type object for PointBTower under the class
			// table.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaWorldMapUtils.PointBTower));
			
			
            Utils.EndClassRegister(typeof(LuaWorldMapUtils.PointBTower), L, translator);
        }

        /// <summary>
        /// Marks the method as a native callback so ahead-of-time builds can hand it to the Lua
        /// runtime as a lua_CSFunction.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
                // Stack slot 1 is not read, so a call with seventeen arguments makes the stack top
                // 18; with sixteen arguments the top is 17, this test fails and control falls
                // through to the invalid-arguments error. String slots also accept nil, int slots
                // accept only Lua numbers, and long slots accept a number or an int64 value.
                if(LuaAPI.lua_gettop(L) == 18 && (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER)&& (LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TNUMBER)&& (LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TNUMBER||LuaAPI.lua_isint64(L, 5))&& (LuaAPI.lua_isnil(L, 6) || LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER||LuaAPI.lua_isint64(L, 7))&& (LuaAPI.lua_isnil(L, 8) || LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_type(L, 9) == LuaTypes.LUA_TNUMBER)&& (LuaAPI.lua_type(L, 10) == LuaTypes.LUA_TNUMBER||LuaAPI.lua_isint64(L, 10))&& (LuaAPI.lua_isnil(L, 11) || LuaAPI.lua_type(L, 11) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 12) || LuaAPI.lua_type(L, 12) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 13) || LuaAPI.lua_type(L, 13) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_type(L, 14) == LuaTypes.LUA_TNUMBER)&& (LuaAPI.lua_isnil(L, 15) || LuaAPI.lua_type(L, 15) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_type(L, 16) == LuaTypes.LUA_TNUMBER)&& (LuaAPI.lua_type(L, 17) == LuaTypes.LUA_TNUMBER)&& (LuaAPI.lua_type(L, 18) == LuaTypes.LUA_TNUMBER)) 
                {
                    // Values are read in the same slot order the type check tested, from slot 2 up
                    // to slot 18.
                    string __pointCommon = LuaAPI.lua_tostring(L, 2);
                    int __point = LuaAPI.xlua_tointeger(L, 3);
                    int __prefab = LuaAPI.xlua_tointeger(L, 4);
                    // Slots 5, 7 and 10 are read as 64-bit values, which is why their type check
                    // also admits xLua int64 values.
                    long __viewKey = LuaAPI.lua_toint64(L, 5);
                    string __objName = LuaAPI.lua_tostring(L, 6);
                    long __beToPos = LuaAPI.lua_toint64(L, 7);
                    string __endTime = LuaAPI.lua_tostring(L, 8);
                    int __scoutState = LuaAPI.xlua_tointeger(L, 9);
                    long __checkPoint = LuaAPI.lua_toint64(L, 10);
                    string __holeNpcID = LuaAPI.lua_tostring(L, 11);
                    // This value and the six after it are passed to the constructor, but none of
                    // them has a getter or setter registered here, so Lua can set them only at
                    // construction.
                    string __eaculeT = LuaAPI.lua_tostring(L, 12);
                    string __Xs_PointName = LuaAPI.lua_tostring(L, 13);
                    int __be_X = LuaAPI.xlua_tointeger(L, 14);
                    string __perRes = LuaAPI.lua_tostring(L, 15);
                    int __Bid = LuaAPI.xlua_tointeger(L, 16);
                    int __pramID = LuaAPI.xlua_tointeger(L, 17);
                    int __beNumber = LuaAPI.xlua_tointeger(L, 18);
                    LuaWorldMapUtils.PointBTower gen_ret = new LuaWorldMapUtils.PointBTower(__pointCommon, __point, __prefab, __viewKey, __objName, __beToPos, __endTime, __scoutState, __checkPoint, __holeNpcID, __eaculeT, __Xs_PointName, __be_X, __perRes, __Bid, __pramID, __beNumber);
                    // The new instance becomes the single return value seen by the Lua caller.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            } catch (System.Exception gen_e) {
                // luaL_error raises a Lua error and does not return normally; the message carries
                // the full exception text after the "c# exception:" prefix.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the argument count or a slot type does not match the one accepted
            // shape.
            return LuaAPI.luaL_error(L, "invalid arguments to LuaWorldMapUtils.PointBTower constructor!");
            
        }

        
        /// <summary>
        /// All ten getters share the same pattern: the instance comes from slot 1, one value is
        /// pushed and 1 is returned as the result count.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_pointCommon(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // Get converts the Lua value in slot 1 back to a PointBTower, so a wrong first
                // argument surfaces as an exception and then as a Lua error.
                LuaWorldMapUtils.PointBTower gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // pointCommon goes through translator.Push rather than a primitive push, so Lua
                // receives the object as translator-managed userdata.
                translator.Push(L, gen_to_be_invoked.pointCommon);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_point(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBTower gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // point is pushed with lua_pushstring, so Lua sees it as a string.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.point);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_prefab(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBTower gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // prefab is handed to Lua through lua_pushstring as well.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.prefab);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_viewKey(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBTower gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // viewKey reaches Lua through lua_pushstring too, even though the constructor
                // reads it from slot 5 as a 64-bit value.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.viewKey);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_objName(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBTower gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // objName, which the constructor reads from a nil-or-string slot, is pushed back
                // with lua_pushstring.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.objName);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_beToPos(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBTower gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // beToPos is pushed with xlua_pushinteger, so Lua receives a number rather than a
                // string.
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.beToPos);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_endTime(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBTower gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // endTime is pushed as a string, matching the nil-or-string slot the constructor
                // reads it from.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.endTime);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_scoutState(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBTower gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // scoutState goes through xlua_pushinteger, so Lua receives a number.
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.scoutState);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_checkPoint(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBTower gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // checkPoint is pushed as an integer through xlua_pushinteger.
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.checkPoint);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_holeNpcID(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBTower gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // holeNpcID is pushed with xlua_pushinteger, although the constructor reads it
                // from a nil-or-string slot.
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.holeNpcID);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// All ten setters share the same pattern: the instance comes from slot 1 and the new value
        /// from slot 2; no type check is made before conversion, and 0 results are returned.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_pointCommon(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBTower gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // The new value is converted by the translator rather than by a primitive read,
                // because PointCommon is a C# object type.
                LuaWorldMapUtils.PointCommon gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.pointCommon = gen_value;
				// Writes the changed instance back to slot 1; if Lua holds a copy of the instance
				// rather than a reference, the assignment would be lost without this call.
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_point(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBTower gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // lua_tostring reads slot 2 directly, so whatever Lua passed is converted with no
                // type check.
                gen_to_be_invoked.point = LuaAPI.lua_tostring(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_prefab(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBTower gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // prefab is read from slot 2 as a string and then written back to the instance
                // through Update.
                gen_to_be_invoked.prefab = LuaAPI.lua_tostring(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_viewKey(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBTower gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // viewKey is set from slot 2 with lua_tostring.
                gen_to_be_invoked.viewKey = LuaAPI.lua_tostring(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_objName(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBTower gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // objName is set from slot 2 read as a string.
                gen_to_be_invoked.objName = LuaAPI.lua_tostring(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_beToPos(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBTower gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // xlua_tointeger reads slot 2 as a Lua integer, so the assigned value is whatever
                // that conversion yields.
                gen_to_be_invoked.beToPos = LuaAPI.xlua_tointeger(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_endTime(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBTower gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // endTime is assigned the string read from slot 2.
                gen_to_be_invoked.endTime = LuaAPI.lua_tostring(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_scoutState(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBTower gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // scoutState is assigned the integer read from slot 2.
                gen_to_be_invoked.scoutState = LuaAPI.xlua_tointeger(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_checkPoint(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBTower gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // checkPoint is read with xlua_tointeger, while the constructor reads the same
                // field from slot 10 with lua_toint64.
                gen_to_be_invoked.checkPoint = LuaAPI.xlua_tointeger(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_holeNpcID(System.IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointBTower gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // holeNpcID is read with xlua_tointeger, while the constructor reads it from slot
                // 11 as a string.
                gen_to_be_invoked.holeNpcID = LuaAPI.xlua_tointeger(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
