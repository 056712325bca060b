/*
 * Exposes LuaWorldMapUtils.PointFort to Lua scripts through xLua. __Register puts eight field
 * getters and eight setters on the object metatable, and a constructor plus UnderlyingSystemType
 * on the class table. Every accessor finds the ObjectTranslator for the calling Lua state, reads
 * the instance from stack slot 1, and moves one field between C# and the Lua stack. Setters store
 * the changed instance back with translator.Update. Every callback turns a C# exception into a Lua
 * error rather than letting it pass out through the native call.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace CSObjectWrap
{
	/// <summary>
	/// All callbacks besides __Register are private, so Lua reaches them only through the delegates
	/// __Register places in the type's tables.
	/// </summary>
	public class LuaWorldMapUtilsPointFortWrap
	{
		public static void __Register(IntPtr L)
		{
			// Each Lua state has its own translator, so it is looked up again from L in every
			// callback rather than cached.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// The two 8s size the getter and setter tables for the eight RegisterFunc calls of
			// each kind below; keep them in step when a field is added or removed.
			Utils.BeginObjectRegister(typeof(LuaWorldMapUtils.PointFort), L, translator, 0, 0, 8, 8, -1);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "pointCommon", get_pointCommon);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "strategySide", get_strategySide);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "fortState", get_fortState);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "scoutState", get_scoutState);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "slotType", get_slotType);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "slotID", get_slotID);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "needBurnState", get_needBurnState);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "shieldEndTime", get_shieldEndTime);
			// Setters use the same keys as the getters, so reading and assigning a field from Lua
			// hit the same name.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "pointCommon", set_pointCommon);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "strategySide", set_strategySide);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "fortState", set_fortState);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "scoutState", set_scoutState);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "slotType", set_slotType);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "slotID", set_slotID);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "needBurnState", set_needBurnState);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "shieldEndTime", set_shieldEndTime);
			// No extra meta, method, getter or setter tables are added beyond those registered
			// above, so the later arguments are null.
			Utils.EndObjectRegister(typeof(LuaWorldMapUtils.PointFort), L, translator, null, null,
			    null, null, null);

			// Calling the class table from Lua runs __CreateInstance; the 1 sizes the class table
			// for the single UnderlyingSystemType entry added next.
			Utils.BeginClassRegister(typeof(LuaWorldMapUtils.PointFort), L, __CreateInstance, 1, 0, 0);
			// Gives Lua a handle to the System.Type of PointFort, reachable from the class table.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaWorldMapUtils.PointFort));
			Utils.EndClassRegister(typeof(LuaWorldMapUtils.PointFort), L, translator);
		}

		/// <summary>
		/// Marks the static method as a callback invoked from native Lua code, which ahead-of-time
		/// compiled platforms need.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int __CreateInstance(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try
			{
				// Slot 1 holds the class table being called, so 17 slots means 16 constructor
				// arguments. String slots also accept nil, and the long slots (5, 7, 10) accept
				// either a Lua number or an xLua int64 value. Any other count or type skips the
				// block and raises the invalid-arguments error.
				if(LuaDLL.lua_gettop(L) == 17
					&& (LuaDLL.lua_isnil(L, 2) || LuaDLL.lua_type(L, 2) == LuaTypes.LUA_TSTRING)
					&& LuaDLL.lua_type(L, 3) == LuaTypes.LUA_TNUMBER
					&& LuaDLL.lua_type(L, 4) == LuaTypes.LUA_TNUMBER
					&& (LuaDLL.lua_type(L, 5) == LuaTypes.LUA_TNUMBER || LuaDLL.lua_isint64(L, 5))
					&& (LuaDLL.lua_isnil(L, 6) || LuaDLL.lua_type(L, 6) == LuaTypes.LUA_TSTRING)
					&& (LuaDLL.lua_type(L, 7) == LuaTypes.LUA_TNUMBER || LuaDLL.lua_isint64(L, 7))
					&& (LuaDLL.lua_isnil(L, 8) || LuaDLL.lua_type(L, 8) == LuaTypes.LUA_TSTRING)
					&& LuaDLL.lua_type(L, 9) == LuaTypes.LUA_TNUMBER
					&& (LuaDLL.lua_type(L, 10) == LuaTypes.LUA_TNUMBER || LuaDLL.lua_isint64(L, 10))
					&& LuaDLL.lua_type(L, 11) == LuaTypes.LUA_TNUMBER
					&& LuaDLL.lua_type(L, 12) == LuaTypes.LUA_TNUMBER
					&& LuaDLL.lua_type(L, 13) == LuaTypes.LUA_TNUMBER
					&& LuaDLL.lua_type(L, 14) == LuaTypes.LUA_TNUMBER
					&& LuaDLL.lua_type(L, 15) == LuaTypes.LUA_TNUMBER
					&& LuaDLL.lua_type(L, 16) == LuaTypes.LUA_TNUMBER
					&& LuaDLL.lua_type(L, 17) == LuaTypes.LUA_TNUMBER)
				{
					// A nil in a string slot reaches the constructor as a null string.
					string arg0 = LuaDLL.lua_tostring(L, 2);
					// The integer is read as a 64-bit value and cast to int, which keeps only the
					// low 32 bits; 4294967297 from Lua becomes 1.
					int arg1 = (int)LuaDLL.xlua_tointeger(L, 3);
					int arg2 = (int)LuaDLL.xlua_tointeger(L, 4);
					// lua_toint64 reads both plain numbers and int64 values, matching the two
					// forms the check allowed for this slot.
					long arg3 = LuaDLL.lua_toint64(L, 5);
					string arg4 = LuaDLL.lua_tostring(L, 6);
					long arg5 = LuaDLL.lua_toint64(L, 7);
					string arg6 = LuaDLL.lua_tostring(L, 8);
					int arg7 = (int)LuaDLL.xlua_tointeger(L, 9);
					long arg8 = LuaDLL.lua_toint64(L, 10);
					int arg9 = (int)LuaDLL.xlua_tointeger(L, 11);
					int arg10 = (int)LuaDLL.xlua_tointeger(L, 12);
					int arg11 = (int)LuaDLL.xlua_tointeger(L, 13);
					int arg12 = (int)LuaDLL.xlua_tointeger(L, 14);
					int arg13 = (int)LuaDLL.xlua_tointeger(L, 15);
					int arg14 = (int)LuaDLL.xlua_tointeger(L, 16);
					// The last argument is read as a double, so fractional values from Lua are
					// kept.
					double arg15 = LuaDLL.lua_tonumber(L, 17);
					LuaWorldMapUtils.PointFort obj = new LuaWorldMapUtils.PointFort(arg0,arg1,arg2,arg3,arg4,arg5,arg6,arg7,arg8,arg9,arg10,arg11,arg12,arg13,arg14,arg15);
					// The new object is pushed for Lua, and returning 1 tells Lua that one result
					// is on the stack.
					translator.Push(L, obj);
					return 1;
				}
			}
			catch(Exception e)
			{
				// luaL_error raises a Lua error whose text includes the exception type, message
				// and stack trace; the return only satisfies the C# signature.
				return LuaDLL.luaL_error(L, "c# exception:" + e.ToString());
			}
			// Reached only when the argument count or types did not match; exceptions thrown by
			// the constructor take the catch path above instead.
			return LuaDLL.luaL_error(L, "invalid arguments to LuaWorldMapUtils.PointFort constructor!");
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int get_pointCommon(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try
			{
				LuaWorldMapUtils.PointFort o;
				// The instance is always read from slot 1, which Lua fills with the object whose
				// field is being read.
				translator.Get(L, 1, out o);
				// pointCommon is a PointCommon value rather than a primitive, so it goes through
				// the translator, which decides how it is represented in Lua.
				translator.Push(L, o.pointCommon);
			}
			catch(Exception e)
			{
				return LuaDLL.luaL_error(L, "c# exception:" + e.ToString());
			}
			// One return value, the field, is left on the stack.
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int get_strategySide(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try
			{
				LuaWorldMapUtils.PointFort o;
				translator.Get(L, 1, out o);
				// Integer fields are pushed as Lua integers, so Lua sees no fractional part.
				LuaDLL.xlua_pushinteger(L, o.strategySide);
			}
			catch(Exception e)
			{
				return LuaDLL.luaL_error(L, "c# exception:" + e.ToString());
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int get_fortState(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try
			{
				LuaWorldMapUtils.PointFort o;
				translator.Get(L, 1, out o);
				LuaDLL.xlua_pushinteger(L, o.fortState);
			}
			catch(Exception e)
			{
				return LuaDLL.luaL_error(L, "c# exception:" + e.ToString());
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int get_scoutState(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try
			{
				LuaWorldMapUtils.PointFort o;
				translator.Get(L, 1, out o);
				LuaDLL.xlua_pushinteger(L, o.scoutState);
			}
			catch(Exception e)
			{
				return LuaDLL.luaL_error(L, "c# exception:" + e.ToString());
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int get_slotType(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try
			{
				LuaWorldMapUtils.PointFort o;
				translator.Get(L, 1, out o);
				LuaDLL.xlua_pushinteger(L, o.slotType);
			}
			catch(Exception e)
			{
				return LuaDLL.luaL_error(L, "c# exception:" + e.ToString());
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int get_slotID(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try
			{
				LuaWorldMapUtils.PointFort o;
				translator.Get(L, 1, out o);
				LuaDLL.xlua_pushinteger(L, o.slotID);
			}
			catch(Exception e)
			{
				return LuaDLL.luaL_error(L, "c# exception:" + e.ToString());
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int get_needBurnState(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try
			{
				LuaWorldMapUtils.PointFort o;
				translator.Get(L, 1, out o);
				LuaDLL.xlua_pushinteger(L, o.needBurnState);
			}
			catch(Exception e)
			{
				return LuaDLL.luaL_error(L, "c# exception:" + e.ToString());
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int get_shieldEndTime(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try
			{
				LuaWorldMapUtils.PointFort o;
				translator.Get(L, 1, out o);
				// shieldEndTime is pushed as a Lua number, which keeps its fractional part.
				LuaDLL.lua_pushnumber(L, o.shieldEndTime);
			}
			catch(Exception e)
			{
				return LuaDLL.luaL_error(L, "c# exception:" + e.ToString());
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int set_pointCommon(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try
			{
				LuaWorldMapUtils.PointFort o;
				translator.Get(L, 1, out o);
				LuaWorldMapUtils.PointCommon arg0;
				// The translator turns the Lua value in slot 2 into a PointCommon before it is
				// assigned.
				translator.Get(L, 2, out arg0);
				o.pointCommon = arg0;
				// The field was set on the value read out of slot 1; Update writes that changed
				// value back to slot 1 so the Lua-side object reflects the change.
				translator.Update(L, 1, o);
			}
			catch(Exception e)
			{
				return LuaDLL.luaL_error(L, "c# exception:" + e.ToString());
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int set_strategySide(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try
			{
				LuaWorldMapUtils.PointFort o;
				translator.Get(L, 1, out o);
				// The new value is read from slot 2 without a type check and cast to int, keeping
				// only the low 32 bits, as in the constructor.
				o.strategySide = (int)LuaDLL.xlua_tointeger(L, 2);
				translator.Update(L, 1, o);
			}
			catch(Exception e)
			{
				return LuaDLL.luaL_error(L, "c# exception:" + e.ToString());
			}
			// Setters leave nothing for Lua, so they return 0.
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int set_fortState(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try
			{
				LuaWorldMapUtils.PointFort o;
				translator.Get(L, 1, out o);
				o.fortState = (int)LuaDLL.xlua_tointeger(L, 2);
				translator.Update(L, 1, o);
			}
			catch(Exception e)
			{
				return LuaDLL.luaL_error(L, "c# exception:" + e.ToString());
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int set_scoutState(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try
			{
				LuaWorldMapUtils.PointFort o;
				translator.Get(L, 1, out o);
				o.scoutState = (int)LuaDLL.xlua_tointeger(L, 2);
				translator.Update(L, 1, o);
			}
			catch(Exception e)
			{
				return LuaDLL.luaL_error(L, "c# exception:" + e.ToString());
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int set_slotType(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try
			{
				LuaWorldMapUtils.PointFort o;
				translator.Get(L, 1, out o);
				o.slotType = (int)LuaDLL.xlua_tointeger(L, 2);
				translator.Update(L, 1, o);
			}
			catch(Exception e)
			{
				return LuaDLL.luaL_error(L, "c# exception:" + e.ToString());
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int set_slotID(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try
			{
				LuaWorldMapUtils.PointFort o;
				translator.Get(L, 1, out o);
				o.slotID = (int)LuaDLL.xlua_tointeger(L, 2);
				translator.Update(L, 1, o);
			}
			catch(Exception e)
			{
				return LuaDLL.luaL_error(L, "c# exception:" + e.ToString());
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int set_needBurnState(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try
			{
				LuaWorldMapUtils.PointFort o;
				translator.Get(L, 1, out o);
				o.needBurnState = (int)LuaDLL.xlua_tointeger(L, 2);
				translator.Update(L, 1, o);
			}
			catch(Exception e)
			{
				return LuaDLL.luaL_error(L, "c# exception:" + e.ToString());
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int set_shieldEndTime(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try
			{
				LuaWorldMapUtils.PointFort o;
				translator.Get(L, 1, out o);
				// The Lua number is stored unchanged as a double.
				o.shieldEndTime = (double)LuaDLL.lua_tonumber(L, 2);
				translator.Update(L, 1, o);
			}
			catch(Exception e)
			{
				return LuaDLL.luaL_error(L, "c# exception:" + e.ToString());
			}
			// The assignment produces no Lua result, so the count is 0.
			return 0;
		}
	}
}
