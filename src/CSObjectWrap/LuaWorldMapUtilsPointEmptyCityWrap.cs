/*
 * Exposes LuaWorldMapUtils.PointEmptyCity to Lua through xLua. __Register puts seven property
 * getters and seven setters on the instance metatable. It also puts a constructor and an
 * UnderlyingSystemType field on the class table. Each callback is static and receives only the Lua
 * state L, so it first looks up the ObjectTranslator for that state and then moves values between
 * Lua stack slots and the object's fields. Getters push one value and return 1; setters read slot
 * 2, assign the field, pass the object back through Update and return 0. A C# exception in any
 * callback becomes a Lua error carrying the exception text.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;

namespace CSObjectWrap
{
    public class LuaWorldMapUtilsPointEmptyCityWrap
    {
        public LuaWorldMapUtilsPointEmptyCityWrap() { }

        public static void __Register(IntPtr L)
        {
            // Each Lua state has its own translator, which holds the mapping between Lua-side
            // handles and C# objects for that state.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The numbers size the instance tables: no metamethods, no methods, seven getters and
            // seven setters. This matches the fourteen RegisterFunc calls below.
            Utils.BeginObjectRegister(typeof(LuaWorldMapUtils.PointEmptyCity), L, translator, 0, 0, 7, 7, -1);
            // Each Lua-visible property name is the same as the C# field name it reads, so field
            // access in Lua scripts uses these exact strings.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "pointCommon", get_pointCommon);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "state", get_state);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "point", get_point);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "prefab", get_prefab);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "stype", get_stype);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "si", get_si);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "holeNpcID", get_holeNpcID);
            // Setters are registered under the same names as the getters, so each property can be
            // both read and assigned from Lua.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "pointCommon", set_pointCommon);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "state", set_state);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "point", set_point);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "prefab", set_prefab);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "stype", set_stype);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "si", set_si);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "holeNpcID", set_holeNpcID);
            
            // Closes the tables opened by BeginObjectRegister. The getter and setter registrations
            // must stay between these two calls to land on the instance metatable.
            Utils.EndObjectRegister(typeof(LuaWorldMapUtils.PointEmptyCity), L, translator, null, null,
                null, null, null);

            // __CreateInstance runs when Lua calls the class table. The 1 counts the single
            // class-level field registered next; there are no static getters or setters.
            Utils.BeginClassRegister(typeof(LuaWorldMapUtils.PointEmptyCity), L, __CreateInstance, 1, 0, 0);
            // Gives Lua code access to the System.Type of PointEmptyCity through the class table.
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaWorldMapUtils.PointEmptyCity));
            
            
            Utils.EndClassRegister(typeof(LuaWorldMapUtils.PointEmptyCity), L, translator);
        }

        /// <summary>
        /// The attribute lets this static method be handed to native Lua as a callback on
        /// ahead-of-time compiled platforms; every callback below carries it for the same reason.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                // Slot 1 holds the called class table, so 16 stack entries means exactly 15
                // constructor arguments in slots 2 to 16. String slots (2, 6, 8, 12, 13) also
                // accept nil. Slots 5, 7 and 10 accept a plain number or an int64 value, and the
                // rest must be numbers. For example, a call with 14 arguments gives a top of 15,
                // fails the first test and falls through to the invalid-arguments error.
                if(LuaAPI.lua_gettop(L) == 16 && (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING) && LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TNUMBER && (LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TNUMBER || LuaAPI.lua_isint64(L, 5)) && (LuaAPI.lua_isnil(L, 6) || LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TSTRING) && (LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER || LuaAPI.lua_isint64(L, 7)) && (LuaAPI.lua_isnil(L, 8) || LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TSTRING) && LuaAPI.lua_type(L, 9) == LuaTypes.LUA_TNUMBER && (LuaAPI.lua_type(L, 10) == LuaTypes.LUA_TNUMBER || LuaAPI.lua_isint64(L, 10)) && LuaAPI.lua_type(L, 11) == LuaTypes.LUA_TNUMBER && (LuaAPI.lua_isnil(L, 12) || LuaAPI.lua_type(L, 12) == LuaTypes.LUA_TSTRING) && (LuaAPI.lua_isnil(L, 13) || LuaAPI.lua_type(L, 13) == LuaTypes.LUA_TSTRING) && LuaAPI.lua_type(L, 14) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 15) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 16) == LuaTypes.LUA_TNUMBER) 
                {
                    // Slots map to parameters in order: slot k supplies constructor parameter k-1.
                    // Reordering these reads without reordering the check above would pair values
                    // with the wrong type tests.
                    string _pointCommon = LuaAPI.lua_tostring(L, 2);
                    int _state = LuaAPI.xlua_tointeger(L, 3);
                    int _holeNpcID = LuaAPI.xlua_tointeger(L, 4);
                    // Read as 64-bit so that an int64 value from Lua keeps its full range. The
                    // check above guarantees a number or int64 here.
                    long _point = LuaAPI.lua_toint64(L, 5);
                    string _prefab = LuaAPI.lua_tostring(L, 6);
                    long _stype = LuaAPI.lua_toint64(L, 7);
                    string _si = LuaAPI.lua_tostring(L, 8);
                    int _connectPathID = LuaAPI.xlua_tointeger(L, 9);
                    long _x = LuaAPI.lua_toint64(L, 10);
                    int _rotY = LuaAPI.xlua_tointeger(L, 11);
                    string _imageInEmpty = LuaAPI.lua_tostring(L, 12);
                    string _imageInEnemy = LuaAPI.lua_tostring(L, 13);
                    int _cityID = LuaAPI.xlua_tointeger(L, 14);
                    int _pathID = LuaAPI.xlua_tointeger(L, 15);
                    int _order = LuaAPI.xlua_tointeger(L, 16);
                    
                    // All fifteen values are passed positionally, in the same order they were read
                    // from the stack.
                    LuaWorldMapUtils.PointEmptyCity gen_ret = new LuaWorldMapUtils.PointEmptyCity(_pointCommon, _state, _holeNpcID, _point, _prefab, _stype, _si, _connectPathID, _x, _rotY, _imageInEmpty, _imageInEnemy, _cityID, _pathID, _order);
                    // Push hands the new object to the translator, which gives Lua a handle to it.
                    // The 1 tells Lua one result was left on the stack.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                // luaL_error raises a Lua error with the full exception text. The return only
                // satisfies the C# signature.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when the argument count or any type test fails, so one wrong-typed slot
            // rejects the whole call.
            return LuaAPI.luaL_error(L, "invalid arguments to LuaWorldMapUtils.PointEmptyCity constructor!");
            
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_pointCommon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // Slot 1 is the object whose property Lua is reading. Get converts that handle
                // back into the C# instance.
                LuaWorldMapUtils.PointEmptyCity gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                        // Unlike the other getters, this one pushes through the translator's
                        // general Push, so the field's value is converted by type rather than
                        // pushed as a fixed Lua primitive.
                        translator.Push(L, gen_to_be_invoked.pointCommon);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_state(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointEmptyCity gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // The int field is pushed as a Lua integer; the single pushed value is why the
                // method returns 1.
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.state);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_point(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointEmptyCity gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // The field value goes to Lua as a string.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.point);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_prefab(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointEmptyCity gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.prefab);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_stype(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointEmptyCity gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Pushed as a Lua integer, the same way as state and holeNpcID.
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.stype);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_si(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointEmptyCity gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // si is also pushed as a Lua integer.
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.si);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_holeNpcID(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointEmptyCity gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Pushed the same way as state: one integer value, return 1.
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.holeNpcID);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_pointCommon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointEmptyCity gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // The new value comes from slot 2 and is converted by the translator into a
                // PointCommon instance.
                LuaWorldMapUtils.PointCommon gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.pointCommon = gen_value;
				// Update writes the modified instance back to the Lua-side object in slot 1. If
				// Get produced a copy, the assignment above would otherwise not reach the object
				// Lua holds.
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Returning 0 tells Lua the setter leaves no results.
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_state(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointEmptyCity gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Slot 2 is read as an integer with no type check first, unlike the constructor's
                // argument tests.
                gen_to_be_invoked.state = LuaAPI.xlua_tointeger(L, 2);
				// As in every setter, Update must come after the field assignment so the
				// written-back instance includes the new value.
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_point(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointEmptyCity gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // The new value is taken from slot 2 as a string.
                gen_to_be_invoked.point = LuaAPI.lua_tostring(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_prefab(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointEmptyCity gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // The new prefab value is read from slot 2 as a string and stored on the instance
                // before it is written back.
                gen_to_be_invoked.prefab = LuaAPI.lua_tostring(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_stype(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointEmptyCity gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Read from slot 2 as an integer before assignment.
                gen_to_be_invoked.stype = LuaAPI.xlua_tointeger(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_si(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointEmptyCity gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Read as an integer from slot 2, matching the integer push in get_si.
                gen_to_be_invoked.si = LuaAPI.xlua_tointeger(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_holeNpcID(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointEmptyCity gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Assigned from slot 2 and then written back through Update, the same sequence
                // every setter in this class follows.
                gen_to_be_invoked.holeNpcID = LuaAPI.xlua_tointeger(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
