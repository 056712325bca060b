/*
 * Lets Lua scripts build LuaWorldMapUtils.PointAllianceDock values and read or write fourteen of
 * its fields through xLua. __Register must run for a Lua state before Lua code touches the type.
 * It fills the type's getter and setter tables with the static callbacks below and installs
 * __CreateInstance as the class constructor. Each getter and setter looks up the ObjectTranslator
 * bound to the state, reads its target object from stack slot 1, and converts values between Lua
 * and C#. Any C# exception inside a callback is caught and raised as a Lua error carrying the
 * exception text.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;


namespace CSObjectWrap
{
    /// <summary>
    /// Holds only static callbacks and no state of its own; everything shared lives in the Lua
    /// state and its translator.
    /// </summary>
    public class LuaWorldMapUtilsPointAllianceDockWrap 
    {
        /// <summary>
        /// Registration uses only the static members, so this constructor does nothing.
        /// </summary>
        public LuaWorldMapUtilsPointAllianceDockWrap()
		{
		}
	
        /// <summary>
        /// Builds the Lua-side metadata in two paired phases: BeginObjectRegister/EndObjectRegister
        /// for per-instance members, then BeginClassRegister/EndClassRegister for the class table.
        /// The counts passed to each Begin call match the registrations that follow it, so adding
        /// or removing a field means changing those counts too.
        /// </summary>
        public static void __Register(IntPtr L)
        {
			// The translator belongs to a particular Lua state, so it is looked up from L each
			// time rather than cached.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(LuaWorldMapUtils.PointAllianceDock);
			// The two zeros mean no metamethods and no methods are registered; 14 and 14 size the
			// getter and setter tables for the fourteen fields listed below.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 14, 14, -1);
			
			// Each name is the key Lua uses, so reading dock.level in Lua dispatches to get_level;
			// a field is readable and writable only when the same name appears in both lists.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "pointCommon", get_pointCommon);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "point", get_point);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "prefab", get_prefab);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "level", get_level);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "unionIcon", get_unionIcon);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "unionName", get_unionName);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "endTime", get_endTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "delTime", get_delTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "nextTime", get_nextTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "state", get_state);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "percentPro", get_percentPro);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "isBurn", get_isBurn);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "supportCnt", get_supportCnt);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "extraArgs", get_extraArgs);
            
			// Setter entries mirror the getter list one to one, so dock.level = 3 in Lua lands in
			// set_level.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "pointCommon", set_pointCommon);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "point", set_point);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "prefab", set_prefab);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "level", set_level);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "unionIcon", set_unionIcon);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "unionName", set_unionName);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "endTime", set_endTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "delTime", set_delTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "nextTime", set_nextTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "state", set_state);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "percentPro", set_percentPro);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "isBurn", set_isBurn);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "supportCnt", set_supportCnt);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "extraArgs", set_extraArgs);
            
			// No extra metamethod or method hooks are supplied, hence the nulls.
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
			
		    // The 1 reserves room for the single class-level entry, UnderlyingSystemType,
		    // registered next; the zeros mean no static getters or setters.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			// Puts the System.Type itself on the class table, so Lua can hand the type to C# APIs
			// that take one.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", type);
			
			Utils.EndClassRegister(type, L, translator);
        }
        
        /// <summary>
        /// The attribute marks the static method as a native callback so the Lua runtime can call
        /// it on ahead-of-time compiled platforms; every callback in this class carries it for the
        /// same reason.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
				// Only one signature is accepted. The stack must hold exactly 23 values; slot 1 is
				// not inspected, and slots 2 to 23 must match the 22 constructor parameters in
				// order. String slots also accept nil, the long slots 5, 7 and 10 accept either a
				// Lua number or an int64 value, slot 21 must be a real boolean, and slot 23 must
				// be assignable to double[]. For example, passing nil in slot 21 or leaving off
				// the final array fails the test and falls through to the invalid arguments error.
				if(LuaDLL.lua_gettop(L) == 23 && (LuaDLL.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaDLL.lua_type(L, 2))&& LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 3)&& LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 4)&& (LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 5) || LuaDLL.lua_isint64(L, 5))&& (LuaDLL.lua_isnil(L, 6) || LuaTypes.LUA_TSTRING == LuaDLL.lua_type(L, 6))&& (LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 7) || LuaDLL.lua_isint64(L, 7))&& (LuaDLL.lua_isnil(L, 8) || LuaTypes.LUA_TSTRING == LuaDLL.lua_type(L, 8))&& LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 9)&& (LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 10) || LuaDLL.lua_isint64(L, 10))&& (LuaDLL.lua_isnil(L, 11) || LuaTypes.LUA_TSTRING == LuaDLL.lua_type(L, 11))&& (LuaDLL.lua_isnil(L, 12) || LuaTypes.LUA_TSTRING == LuaDLL.lua_type(L, 12))&& LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 13)&& (LuaDLL.lua_isnil(L, 14) || LuaTypes.LUA_TSTRING == LuaDLL.lua_type(L, 14))&& (LuaDLL.lua_isnil(L, 15) || LuaTypes.LUA_TSTRING == LuaDLL.lua_type(L, 15))&& LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 16)&& LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 17)&& LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 18)&& LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 19)&& LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 20)&& LuaTypes.LUA_TBOOLEAN == LuaDLL.lua_type(L, 21)&& LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 22)&& translator.Assignable<double[]>(L, 23)) 
				{
					// Reads follow stack order, not field order: slot 2 is point, slot 12 is
					// pointCommon and slot 13 is isBurn. Reordering a parameter means changing
					// both the check above and these reads.
					string _point = LuaDLL.lua_tostring(L, 2);
					int _level = LuaDLL.xlua_tointeger(L, 3);
					int _state = LuaDLL.xlua_tointeger(L, 4);
					long _nextTime = LuaDLL.lua_toint64(L, 5);
					string _prefab = LuaDLL.lua_tostring(L, 6);
					long _delTime = LuaDLL.lua_toint64(L, 7);
					string _unionIcon = LuaDLL.lua_tostring(L, 8);
					int _supportCnt = LuaDLL.xlua_tointeger(L, 9);
					long _endTime = LuaDLL.lua_toint64(L, 10);
					string _unionName = LuaDLL.lua_tostring(L, 11);
					string _pointCommon = LuaDLL.lua_tostring(L, 12);
					// isBurn is read here as an integer, while its getter and setter treat the
					// field as a boolean; turning one into the other is left to the
					// PointAllianceDock constructor.
					int _isBurn = LuaDLL.xlua_tointeger(L, 13);
					// percentPro likewise arrives as a string and pointCommon, in slot 12, as a
					// string, whereas their setters store a number and a PointCommon.
					string _percentPro = LuaDLL.lua_tostring(L, 14);
					// prefabBg through residueCaptureTime (slots 15 to 22) feed only the
					// constructor; none of them has a getter or setter in this wrapper.
					string _prefabBg = LuaDLL.lua_tostring(L, 15);
					int _stateRemain = LuaDLL.xlua_tointeger(L, 16);
					double _warPositionDegree = LuaDLL.lua_tonumber(L, 17);
					double _warPositionContentOffsetX = LuaDLL.lua_tonumber(L, 18);
					double _warPositionContentOffsetY = LuaDLL.lua_tonumber(L, 19);
					double _pointCheckBoxScale = LuaDLL.lua_tonumber(L, 20);
					bool _isShieldState = LuaDLL.lua_toboolean(L, 21);
					int _residueCaptureTime = LuaDLL.xlua_tointeger(L, 22);
					// A double[] is not a primitive Lua type, so it goes through the translator;
					// the Assignable test above has already checked slot 23 for this conversion.
					double[] _extraArgs = (double[])translator.GetObject(L, 23, typeof(double[]));
					
					LuaWorldMapUtils.PointAllianceDock gen_ret = new LuaWorldMapUtils.PointAllianceDock(_point, _level, _state, _nextTime, _prefab, _delTime, _unionIcon, _supportCnt, _endTime, _unionName, _pointCommon, _isBurn, _percentPro, _prefabBg, _stateRemain, _warPositionDegree, _warPositionContentOffsetX, _warPositionContentOffsetY, _pointCheckBoxScale, _isShieldState, _residueCaptureTime, _extraArgs);
					// Pushing leaves the new object on top of the stack, and returning 1 tells Lua
					// there is one result.
					translator.Push(L, gen_ret);
					return 1;
				}
				
			}
			catch(System.Exception gen_e) {
				// Turns the caught exception into a Lua error whose message is the prefix followed
				// by the exception's ToString text.
				return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
			}
            // Reached only when the argument test fails and nothing threw, so the message names
            // the constructor instead.
            return LuaDLL.luaL_error(L, "invalid arguments to LuaWorldMapUtils.PointAllianceDock constructor!");
            
        }
        
		
        
		
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_pointCommon(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				// Slot 1 holds the object whose field is read; Get converts it to a local
				// PointAllianceDock before the field is accessed.
				translator.Get(L, 1, out gen_to_be_invoked);
					// pointCommon holds a PointCommon object, so it is pushed through the
					// translator rather than with a primitive push call.
					translator.Push(L, gen_to_be_invoked.pointCommon);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            // One value, the field, goes back to Lua; when an exception is thrown the catch raises
            // the error instead.
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_point(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
					// Strings go straight onto the stack with lua_pushstring, as do prefab,
					// unionIcon and unionName below.
					LuaDLL.lua_pushstring(L, gen_to_be_invoked.point);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_prefab(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
					LuaDLL.lua_pushstring(L, gen_to_be_invoked.prefab);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_level(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
					// level returns as a Lua integer, the same int form set_level reads with
					// xlua_tointeger.
					LuaDLL.xlua_pushinteger(L, gen_to_be_invoked.level);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_unionIcon(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
					LuaDLL.lua_pushstring(L, gen_to_be_invoked.unionIcon);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_unionName(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
					LuaDLL.lua_pushstring(L, gen_to_be_invoked.unionName);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_endTime(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
					// endTime is pushed as a Lua number, a double, matching set_endTime's
					// lua_tonumber, although the constructor reads it from slot 10 as an int64.
					// Whole values stay exact only up to 2^53 on this path.
					LuaDLL.lua_pushnumber(L, gen_to_be_invoked.endTime);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_delTime(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
					// delTime takes the same double round trip as endTime, despite entering the
					// constructor as an int64 from slot 7.
					LuaDLL.lua_pushnumber(L, gen_to_be_invoked.delTime);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_nextTime(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
					// nextTime does the same; the constructor reads it from slot 5 as an int64.
					LuaDLL.lua_pushnumber(L, gen_to_be_invoked.nextTime);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_state(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
					// state returns as an integer, like level and supportCnt.
					LuaDLL.xlua_pushinteger(L, gen_to_be_invoked.state);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_percentPro(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
					// percentPro returns as a number although the constructor took it as a string
					// in slot 14.
					LuaDLL.lua_pushnumber(L, gen_to_be_invoked.percentPro);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_isBurn(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
					// isBurn returns as a true Lua boolean, not the integer the constructor took
					// in slot 13.
					LuaDLL.lua_pushboolean(L, gen_to_be_invoked.isBurn);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_supportCnt(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
					LuaDLL.xlua_pushinteger(L, gen_to_be_invoked.supportCnt);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_extraArgs(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
					// Arrays have no direct push call, so extraArgs goes through the translator,
					// as the constructor's slot 23 did.
					translator.Push(L, gen_to_be_invoked.extraArgs);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_pointCommon(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				LuaWorldMapUtils.PointCommon gen_value;
				// Slot 2 holds the value being assigned; unlike the constructor, no setter checks
				// its type before converting.
				translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.pointCommon = gen_value;
				// Get produced a local, so Update writes the changed local back to the object in
				// slot 1; without this step Lua could miss the assignment when it holds a copied
				// value. Every setter ends the same way.
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            // An assignment yields nothing to Lua, so setters return 0.
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_point(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				// lua_tostring also accepts a Lua number and converts it to its string form, so
				// dock.point = 5 stores "5".
				gen_to_be_invoked.point = LuaDLL.lua_tostring(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_prefab(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				gen_to_be_invoked.prefab = LuaDLL.lua_tostring(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_level(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				// level uses the same integer conversion the constructor applies to slot 3.
				gen_to_be_invoked.level = LuaDLL.xlua_tointeger(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_unionIcon(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				gen_to_be_invoked.unionIcon = LuaDLL.lua_tostring(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_unionName(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				gen_to_be_invoked.unionName = LuaDLL.lua_tostring(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_endTime(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				// lua_tonumber gives 0 for a value that is neither a number nor a numeric string,
				// so assigning a table sets endTime to 0 instead of failing.
				gen_to_be_invoked.endTime = LuaDLL.lua_tonumber(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_delTime(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				// Same conversion as endTime, including the 0 result for non-numeric input.
				gen_to_be_invoked.delTime = LuaDLL.lua_tonumber(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_nextTime(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				// nextTime is stored from a double here, not the int64 form the constructor reads.
				gen_to_be_invoked.nextTime = LuaDLL.lua_tonumber(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_state(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				gen_to_be_invoked.state = LuaDLL.xlua_tointeger(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_percentPro(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				// percentPro is stored as a number here, though the constructor receives a string
				// for it.
				gen_to_be_invoked.percentPro = LuaDLL.lua_tonumber(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_isBurn(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				// lua_toboolean follows Lua truth rules: only nil and false give false, so
				// assigning 0 sets isBurn to true.
				gen_to_be_invoked.isBurn = LuaDLL.lua_toboolean(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_supportCnt(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				// supportCnt uses the same integer conversion as the constructor's slot 9.
				gen_to_be_invoked.supportCnt = LuaDLL.xlua_tointeger(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_extraArgs(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointAllianceDock gen_to_be_invoked;
				translator.Get(L, 1, out gen_to_be_invoked);
				// No Assignable test guards slot 2 here, unlike the constructor, so a value the
				// cast rejects surfaces through the catch as a Lua error.
				gen_to_be_invoked.extraArgs = (double[])translator.GetObject(L, 2, typeof(double[]));
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
