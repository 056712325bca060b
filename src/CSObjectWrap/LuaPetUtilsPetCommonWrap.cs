/*
 * Exposes the C# type LuaPetUtils.PetCommon to Lua through XLua so scripts can construct it and
 * read or write its seven fields. __Register must run first for a given Lua state: it builds the
 * instance metatable from seven getters and seven setters, then the class table with
 * __CreateInstance as its constructor. Each callback looks up the ObjectTranslator for the Lua
 * state it receives and uses it to move values between the Lua stack and C#. Any C# exception is
 * caught and re-raised as a Lua error, so a failure reaches the script instead of unwinding
 * through native code.
 */
using System;
using UnityEngine;
using XLua;
using LuaDLL = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace CSObjectWrap
{
    /// <summary>
    /// Holds only static callbacks; nothing in the code shown creates an instance of this class,
    /// and it keeps no state of its own.
    /// </summary>
    public class LuaPetUtilsPetCommonWrap 
    {
	    public LuaPetUtilsPetCommonWrap()
        {
        }
        
        
        /// <summary>
        /// Registration order matters: the object block (Begin, functions, End) must close before
        /// the class block opens, because each Begin/End pair works on its own tables on the Lua
        /// stack.
        /// </summary>
        public static void __Register(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(LuaPetUtils.PetCommon);
			// The zeros mean no metamethods and no instance methods; the two sevens match the
			// seven getters and seven setters registered below, and -1 means no type id is given.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 7, 7, -1);
			
            // Lua reads of obj.rotateAngleSpeed and the other six names go through these getters,
            // keyed by the exact field name.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "rotateAngleSpeed", _g_get_rotateAngleSpeed);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "rotateMoveSpeed", _g_get_rotateMoveSpeed);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "moveSpeedMax", _g_get_moveSpeedMax);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "moveSpeedMin", _g_get_moveSpeedMin);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "moveAcc", _g_get_moveAcc);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "collideRadius", _g_get_collideRadius);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "name", _g_get_name);
            
			// Assignments such as obj.moveAcc = 2 from Lua go through these setters; a name
			// missing from both lists is neither readable nor writable from Lua.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "rotateAngleSpeed", _s_set_rotateAngleSpeed);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "rotateMoveSpeed", _s_set_rotateMoveSpeed);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "moveSpeedMax", _s_set_moveSpeedMax);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "moveSpeedMin", _s_set_moveSpeedMin);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "moveAcc", _s_set_moveAcc);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "collideRadius", _s_set_collideRadius);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "name", _s_set_name);
            
			// All five nulls mean there are no extra metamethod, method, getter, setter or
			// fallback tables for instances.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

			// Calling the class from Lua, as in PetCommon(...), goes to __CreateInstance; the 1
			// matches the single class field added next, and there are no static getters or
			// setters.
			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			// Lets Lua code get the System.Type for PetCommon from the class table.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", type);
			
			Utils.EndClassRegister(type, L, translator);
        }
        
        /// <summary>
        /// The attribute lets AOT platforms such as IL2CPP pass this static method to native Lua as
        /// a callback.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                // Stack slot 1 holds the class table itself, so a call with seven arguments gives
                // a top of 8. The first six arguments must be real Lua numbers, since lua_type
                // does not accept numeric strings, and the seventh must be a string or nil. For
                // example, PetCommon(90, 1, 5, 1, 2, 0.5, "cat") passes, but PetCommon(90, 1, 5,
                // 1, 2, 0.5) has a top of 7 and falls through to the error below.
                if(LuaDLL.lua_gettop(L) == 8 && LuaDLL.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& LuaDLL.lua_type(L, 3) == LuaTypes.LUA_TNUMBER&& LuaDLL.lua_type(L, 4) == LuaTypes.LUA_TNUMBER&& LuaDLL.lua_type(L, 5) == LuaTypes.LUA_TNUMBER&& LuaDLL.lua_type(L, 6) == LuaTypes.LUA_TNUMBER&& LuaDLL.lua_type(L, 7) == LuaTypes.LUA_TNUMBER && (LuaDLL.lua_isnil(L, 8) || LuaDLL.lua_type(L, 8) == LuaTypes.LUA_TSTRING))
                {
                    // lua_tonumber returns a double; the cast to float rounds it, so 0.1 from Lua
                    // is stored as about 0.100000001.
                    float _rotateAngleSpeed = (float)LuaDLL.lua_tonumber(L, 2);
                    float _rotateMoveSpeed = (float)LuaDLL.lua_tonumber(L, 3);
                    float _moveSpeedMax = (float)LuaDLL.lua_tonumber(L, 4);
                    float _moveSpeedMin = (float)LuaDLL.lua_tonumber(L, 5);
                    float _moveAcc = (float)LuaDLL.lua_tonumber(L, 6);
                    float _collideRadius = (float)LuaDLL.lua_tonumber(L, 7);
                    // A nil seventh argument is accepted by the check above, so the name may come
                    // through empty.
                    string _name = LuaDLL.lua_tostring(L, 8);
                    
                        LuaPetUtils.PetCommon gen_ret = new LuaPetUtils.PetCommon(_rotateAngleSpeed, _rotateMoveSpeed, _moveSpeedMax, _moveSpeedMin, _moveAcc, _collideRadius, _name);
                        // Pushes the new object as the constructor's single return value.
                        translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // The message carries the exception's full text, so a failure inside the PetCommon
                // constructor surfaces in Lua with its C# details.
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the argument check fails, because a successful match returns 1
            // above.
            return LuaDLL.luaL_error(L, "invalid arguments to LuaPetUtils.PetCommon constructor!");
            
        }
        
        
        
        
        
        
        /// <summary>
        /// Each getter follows the same pattern: slot 1 is the PetCommon instance being indexed,
        /// its field is pushed as a Lua number, and 1 tells Lua there is one result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_rotateAngleSpeed(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                // If slot 1 does not hold a PetCommon, any exception raised here becomes a Lua
                // error through the catch below.
                LuaPetUtils.PetCommon gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                
                        LuaDLL.lua_pushnumber(L, gen_to_be_invoked.rotateAngleSpeed);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            // Only reached after the push succeeds; the error path has already returned.
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_rotateMoveSpeed(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaPetUtils.PetCommon gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                
                        LuaDLL.lua_pushnumber(L, gen_to_be_invoked.rotateMoveSpeed);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_moveSpeedMax(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaPetUtils.PetCommon gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                
                        // moveSpeedMax and moveSpeedMin are read independently; no code shown
                        // relates the two.
                        LuaDLL.lua_pushnumber(L, gen_to_be_invoked.moveSpeedMax);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_moveSpeedMin(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaPetUtils.PetCommon gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                
                        LuaDLL.lua_pushnumber(L, gen_to_be_invoked.moveSpeedMin);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_moveAcc(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaPetUtils.PetCommon gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                
                        LuaDLL.lua_pushnumber(L, gen_to_be_invoked.moveAcc);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_collideRadius(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaPetUtils.PetCommon gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                
                        // The float field widens to a double on the Lua side, so what Lua sees is
                        // the already-rounded float value.
                        LuaDLL.lua_pushnumber(L, gen_to_be_invoked.collideRadius);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_name(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaPetUtils.PetCommon gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                
                        // name is the only field returned as a string rather than a number.
                        LuaDLL.lua_pushstring(L, gen_to_be_invoked.name);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        
        /// <summary>
        /// Each setter receives the instance in slot 1 and the new value in slot 2, writes the
        /// field, and returns 0 because an assignment gives no results to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_rotateAngleSpeed(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaPetUtils.PetCommon gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // The value's type is not checked here; under Lua's lua_tonumber rules, a value
                // that cannot be converted to a number is stored as 0.
                gen_to_be_invoked.rotateAngleSpeed = (float)LuaDLL.lua_tonumber(L, 2);
                // Update writes the changed object back into slot 1. This matters if Get handed
                // out a copy, as it does for a value type; without it, the field change would be
                // lost.
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_rotateMoveSpeed(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaPetUtils.PetCommon gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.rotateMoveSpeed = (float)LuaDLL.lua_tonumber(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_moveSpeedMax(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaPetUtils.PetCommon gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.moveSpeedMax = (float)LuaDLL.lua_tonumber(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_moveSpeedMin(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaPetUtils.PetCommon gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.moveSpeedMin = (float)LuaDLL.lua_tonumber(L, 2);
                // As with moveSpeedMax, the new minimum is stored as is, with no comparison
                // against the maximum.
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_moveAcc(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaPetUtils.PetCommon gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.moveAcc = (float)LuaDLL.lua_tonumber(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_collideRadius(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaPetUtils.PetCommon gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // collideRadius accepts any number here, including negative ones; only the float
                // cast changes the value.
                gen_to_be_invoked.collideRadius = (float)LuaDLL.lua_tonumber(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_name(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                LuaPetUtils.PetCommon gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Unlike the constructor, this setter does not check for a string, so whatever
                // lua_tostring returns for slot 2 is stored.
                gen_to_be_invoked.name = LuaDLL.lua_tostring(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
	}
}
