/*
 * Exposes MainShipEquData to Lua through xLua. __Register installs seven field getters and seven
 * matching setters on the instance metatable, and builds a class table whose call goes to
 * __CreateInstance. A Lua constructor call picks one of four overloads by argument count and Lua
 * types, and fills omitted trailing arguments with defaults. Each getter reads the instance at
 * stack slot 1 and pushes one field. Each setter writes slot 2 into that field and stores the
 * instance back with Update. Every callback turns a managed exception into a Lua error carrying
 * the exception text.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace CSObjectWrap
{
    /// <summary>
    /// Holds no state of its own. Every callback is static and receives only the Lua state pointer,
    /// so each call looks up that state's translator afresh.
    /// </summary>
    public class MainShipEquDataWrap
    {
		/// <summary>
		/// Empty constructor; all the bridging work is done by the static members.
		/// </summary>
		public MainShipEquDataWrap()
		{
		}
		
		/// <summary>
		/// Builds the instance metatable and the class table for MainShipEquData in state L. Each
		/// Begin call must come before its registrations and be closed by the matching End call, in
		/// the order shown.
		/// </summary>
		public static void __Register(RealStatePtr L)
        {
			// Each Lua state has its own translator, which maps Lua values to managed objects and
			// back; the registration helpers and every callback need it.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(MainShipEquData);
			
			// Reserves zero metamethods, zero methods, seven getters and seven setters, matching
			// the seven GETTER_IDX and seven SETTER_IDX registrations below. Keep these counts in
			// step when a field is added or removed; -1 is passed as the last argument.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 7, 7, -1);
            // Getters are keyed by the Lua-side field name, so reading obj.group in Lua runs
            // get_group with obj at slot 1.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "group", get_group);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "type", get_type);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "part", get_part);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "index", get_index);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "quality", get_quality);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "pos", get_pos);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "isFull", get_isFull);
            // Setters use the same names, so obj.group = 5 in Lua runs set_group with obj at slot
            // 1 and 5 at slot 2.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "group", set_group);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "type", set_type);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "part", set_part);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "index", set_index);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "quality", set_quality);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "pos", set_pos);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "isFull", set_isFull);
            // Closes the instance metatable; no extra index handlers are supplied beyond the
            // getters and setters above.
            Utils.EndObjectRegister(type, L, translator, null, null, 
			    null, null, null);

		    // Opens the class table with __CreateInstance as its call handler. The count 1 covers
		    // the single UnderlyingSystemType entry, and there are zero static getters and zero
		    // static setters.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			// Lets Lua code reach the System.Type of MainShipEquData from the class table.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(MainShipEquData));
			
			Utils.EndClassRegister(type, L, translator);
        }

        
		/// <summary>
		/// The attribute allows this static method to be handed to native Lua as a callback under
		/// ahead-of-time compilation; every callback here carries it.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
				
				// Slot 1 holds the class table the call was made on, so real arguments start at
				// slot 2 and gettop is the argument count plus one. Overloads are tried from
				// longest to shortest, and the first one whose count and types all match wins. For
				// example, MainShipEquData(1, 2, 3, 4, 5, 6, true) gives gettop 8, numbers in
				// slots 2 to 7 and a boolean in slot 8, so this branch runs.
				if(LuaDLL.Lua.lua_gettop(L) == 8 && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 2) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 3) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 4) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 5) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 6) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 7) && LuaTypes.LUA_TBOOLEAN == LuaDLL.Lua.lua_type(L, 8))
				{
					int _group = (int)LuaDLL.Lua.xlua_tointeger(L, 2);
					int _type = (int)LuaDLL.Lua.xlua_tointeger(L, 3);
					int _part = (int)LuaDLL.Lua.xlua_tointeger(L, 4);
					int _index = (int)LuaDLL.Lua.xlua_tointeger(L, 5);
					int _quality = (int)LuaDLL.Lua.xlua_tointeger(L, 6);
					int _pos = (int)LuaDLL.Lua.xlua_tointeger(L, 7);
					bool _isFull = LuaDLL.Lua.lua_toboolean(L, 8);
					
					var gen_ret = new MainShipEquData(_group, _type, _part, _index, _quality, _pos, _isFull);
					// Pushes the new instance as the single result; the 1 returned below tells Lua
					// how many values were pushed.
					translator.Push(L, gen_ret);
                    return 1;
				}
				// Seven slots means six numbers with isFull omitted, and isFull defaults to false.
				// Five numbers followed by a boolean also gives seven slots, but slot 7 fails the
				// number test here. No shorter branch matches that count either, so that call
				// falls through to the invalid-arguments error.
				if(LuaDLL.Lua.lua_gettop(L) == 7 && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 2) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 3) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 4) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 5) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 6) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 7))
				{
					int _group = (int)LuaDLL.Lua.xlua_tointeger(L, 2);
					int _type = (int)LuaDLL.Lua.xlua_tointeger(L, 3);
					int _part = (int)LuaDLL.Lua.xlua_tointeger(L, 4);
					int _index = (int)LuaDLL.Lua.xlua_tointeger(L, 5);
					int _quality = (int)LuaDLL.Lua.xlua_tointeger(L, 6);
					int _pos = (int)LuaDLL.Lua.xlua_tointeger(L, 7);
					
					var gen_ret = new MainShipEquData(_group, _type, _part, _index, _quality, _pos, false);
					translator.Push(L, gen_ret);
                    return 1;
				}
				// Six slots means five numbers: pos is passed as -1 and isFull as false.
				if(LuaDLL.Lua.lua_gettop(L) == 6 && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 2) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 3) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 4) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 5) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 6))
				{
					int _group = (int)LuaDLL.Lua.xlua_tointeger(L, 2);
					int _type = (int)LuaDLL.Lua.xlua_tointeger(L, 3);
					int _part = (int)LuaDLL.Lua.xlua_tointeger(L, 4);
					int _index = (int)LuaDLL.Lua.xlua_tointeger(L, 5);
					int _quality = (int)LuaDLL.Lua.xlua_tointeger(L, 6);
					
					var gen_ret = new MainShipEquData(_group, _type, _part, _index, _quality, -1, false);
					translator.Push(L, gen_ret);
                    return 1;
				}
				// Five slots is the fewest accepted: group, type, part and index only. For
				// MainShipEquData(1, 2, 3, 4), quality and pos become -1 and isFull becomes false.
				if(LuaDLL.Lua.lua_gettop(L) == 5 && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 2) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 3) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 4) && LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 5))
				{
					int _group = (int)LuaDLL.Lua.xlua_tointeger(L, 2);
					int _type = (int)LuaDLL.Lua.xlua_tointeger(L, 3);
					int _part = (int)LuaDLL.Lua.xlua_tointeger(L, 4);
					int _index = (int)LuaDLL.Lua.xlua_tointeger(L, 5);
					
					var gen_ret = new MainShipEquData(_group, _type, _part, _index, -1, -1, false);
					translator.Push(L, gen_ret);
                    return 1;
				}
				
			}
			catch(System.Exception gen_e) {
				// A managed exception, such as one thrown by the MainShipEquData constructor, is
				// reported as a Lua error with the exception text, so it does not propagate into
				// native code.
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
			}
            // Reached when no overload matched. Examples are fewer than four arguments, more than
            // seven, or a string where a number is expected.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to MainShipEquData constructor!");
		}
		
		
        
		
        
        /// <summary>
        /// Slot 1 is the instance being indexed. Its group field is pushed as a Lua integer, and 1
        /// is returned for that one value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_group(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Get(L, 1, out MainShipEquData gen_to_be_invoked);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.group);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Same shape as get_group, but reads the type field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_type(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Get(L, 1, out MainShipEquData gen_to_be_invoked);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.type);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Same shape as get_group, but reads the part field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_part(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Get(L, 1, out MainShipEquData gen_to_be_invoked);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.part);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Same shape as get_group, but reads the index field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_index(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Get(L, 1, out MainShipEquData gen_to_be_invoked);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.index);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Same shape as get_group, but reads quality; this is -1 when the four-argument
        /// constructor was used.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_quality(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Get(L, 1, out MainShipEquData gen_to_be_invoked);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.quality);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Same shape as get_group, but reads pos; this is -1 unless the constructor got six or
        /// more arguments.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_pos(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Get(L, 1, out MainShipEquData gen_to_be_invoked);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.pos);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// isFull is pushed as a Lua boolean rather than an integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int get_isFull(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Get(L, 1, out MainShipEquData gen_to_be_invoked);
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.isFull);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Slot 1 is the instance and slot 2 the new value, read as an integer. Returns 0 because
        /// an assignment gives nothing back to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_group(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Get(L, 1, out MainShipEquData gen_to_be_invoked);
                gen_to_be_invoked.group = (int)LuaDLL.Lua.xlua_tointeger(L, 2);
                // Update stores the changed instance back into the Lua object at slot 1. If
                // MainShipEquData is a value type, Get produced a copy, and without this call the
                // assignment would be lost. Every setter below follows the same Get, assign,
                // Update order.
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Same shape as set_group, but for the type field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_type(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Get(L, 1, out MainShipEquData gen_to_be_invoked);
                gen_to_be_invoked.type = (int)LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Same shape as set_group, but for the part field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_part(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Get(L, 1, out MainShipEquData gen_to_be_invoked);
                gen_to_be_invoked.part = (int)LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Same shape as set_group, but for the index field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_index(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Get(L, 1, out MainShipEquData gen_to_be_invoked);
                gen_to_be_invoked.index = (int)LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Same shape as set_group, but for the quality field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_quality(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Get(L, 1, out MainShipEquData gen_to_be_invoked);
                gen_to_be_invoked.quality = (int)LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Same shape as set_group, but for the pos field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_pos(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Get(L, 1, out MainShipEquData gen_to_be_invoked);
                gen_to_be_invoked.pos = (int)LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int set_isFull(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                translator.Get(L, 1, out MainShipEquData gen_to_be_invoked);
                // lua_toboolean follows Lua truthiness. Nil and false give false; anything else,
                // including the number 0, gives true.
                gen_to_be_invoked.isFull = LuaDLL.Lua.lua_toboolean(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
