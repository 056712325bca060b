/*
 * Exposes LuaBattleDispatcherUtils.LuaMapTargetData to Lua through xLua. __Register runs once per
 * Lua state. It fills the instance metatable with ten field getters and ten field setters, and it
 * gives the class table a constructor (__CreateInstance) and an UnderlyingSystemType entry. Every
 * callback finds the ObjectTranslator bound to the state L, reads the target instance from stack
 * slot 1, and converts values between Lua and C#. Setters then call translator.Update so the
 * assignment reaches the Lua-side object. Any C# exception is turned into a Lua error rather than
 * escaping into native code.
 */
using XLua;
using LuaDLL = XLua.LuaDLL;

namespace CSObjectWrap
{
    public class LuaBattleDispatcherUtilsLuaMapTargetDataWrap
    {
        public LuaBattleDispatcherUtilsLuaMapTargetDataWrap()
        {
        }


		public static void __Register(System.IntPtr L)
		{
			// The translator is looked up by state pointer, so registration and every callback
			// below work with the same translator as long as they run on the same Lua state.
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			// The trailing counts are 0 metamethods, 0 methods, 10 getters and 10 setters; they
			// must match the RegisterFunc calls that follow, so adding or removing a field binding
			// means updating these numbers too.
			XLua.Utils.BeginObjectRegister(typeof(LuaBattleDispatcherUtils.LuaMapTargetData), L, translator, 0, 0, 10, 10);
			
			// Getters go into the GETTER_IDX table keyed by the Lua field name, so reading
			// obj.troopID in Lua dispatches to get_troopID; the name strings must match what Lua
			// scripts use, not necessarily the C# member names.
			XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "troopID", get_troopID);
			XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "isAttacker", get_isAttacker);
			XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "battleID", get_battleID);
			XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "selfPos", get_selfPos);
			XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "msID", get_msID);
			XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "targetTroopID", get_targetTroopID);
			XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "targetPos", get_targetPos);
			XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "targetMSID", get_targetMSID);
			XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "atkPer", get_atkPer);
			XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "delHp", get_delHp);
			// Setters are keyed the same way in SETTER_IDX, so writing obj.troopID = x in Lua
			// calls set_troopID with the object in slot 1 and x in slot 2.
			XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "troopID", set_troopID);
			XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "isAttacker", set_isAttacker);
			XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "battleID", set_battleID);
			XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "selfPos", set_selfPos);
			XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "msID", set_msID);
			XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "targetTroopID", set_targetTroopID);
			XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "targetPos", set_targetPos);
			XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "targetMSID", set_targetMSID);
			XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "atkPer", set_atkPer);
			XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "delHp", set_delHp);
			
			// All optional handler arguments are null, so instances get no extra method, getter or
			// setter fallbacks beyond the entries registered above.
			XLua.Utils.EndObjectRegister(typeof(LuaBattleDispatcherUtils.LuaMapTargetData), L, translator, null, null,
			    null, null, null);

			// __CreateInstance becomes the callback for calling the class table; the counts say
			// one class-level field and no static getters or setters, matching the single
			// RegisterObject call below.
			XLua.Utils.BeginClassRegister(typeof(LuaBattleDispatcherUtils.LuaMapTargetData), L, __CreateInstance, 1, 0, 0);
			// Publishes the System.Type itself on the class table so Lua code can reach the
			// reflected type.
			XLua.Utils.RegisterObject(L, translator, XLua.Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaBattleDispatcherUtils.LuaMapTargetData));
			XLua.Utils.EndClassRegister(typeof(LuaBattleDispatcherUtils.LuaMapTargetData), L, translator);
		}

        /// <summary>
        /// Constructor entry point: slot 1 holds the class table being called, so the ten
        /// constructor arguments sit in slots 2 to 11. For example, LuaMapTargetData(1, true, 2, 3,
        /// 4, 5, a, b, c, d) leaves 11 values on the stack and passes the check below.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
			    // The 64-bit parameters (slots 2, 4, 7) accept either a plain Lua number or an
			    // xLua int64 value, while the int parameters (slots 5, 6) accept only a plain
			    // number; the four array slots are checked with the translator's assignability
			    // test for their exact element types.
			    if(LuaDLL.Lua.lua_gettop(L) == 11 && (LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TNUMBER || LuaDLL.Lua.lua_isint64(L, 2)) && LuaDLL.Lua.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN && (LuaDLL.Lua.lua_type(L, 4) == LuaTypes.LUA_TNUMBER || LuaDLL.Lua.lua_isint64(L, 4)) && LuaDLL.Lua.lua_type(L, 5) == LuaTypes.LUA_TNUMBER && LuaDLL.Lua.lua_type(L, 6) == LuaTypes.LUA_TNUMBER && (LuaDLL.Lua.lua_type(L, 7) == LuaTypes.LUA_TNUMBER || LuaDLL.Lua.lua_isint64(L, 7)) && translator.Assignable<int[]>(L, 8) && translator.Assignable<int[]>(L, 9) && translator.Assignable<float[]>(L, 10) && translator.Assignable<long[]>(L, 11))
			    {
			                    
			        // lua_toint64 reads both the number and the int64 forms accepted by the check,
			        // so IDs above the exact range of a double are not rounded.
			        long _troopID = LuaDLL.Lua.lua_toint64(L, 2);
			        bool _isAttacker = LuaDLL.Lua.lua_toboolean(L, 3);
			        long _battleID = LuaDLL.Lua.lua_toint64(L, 4);
			        // xlua_tointeger converts the Lua number to a C# int for the position and the
			        // other int argument.
			        int _selfPos = LuaDLL.Lua.xlua_tointeger(L, 5);
			        int _msID = LuaDLL.Lua.xlua_tointeger(L, 6);
			        long _targetTroopID = LuaDLL.Lua.lua_toint64(L, 7);
			        // GetObject asks the translator to produce an int[] from the Lua value; the
			        // cast relies on the Assignable check above having passed for this slot.
			        int[] _targetPos = (int[])translator.GetObject(L, 8, typeof(int[]));
			        int[] _targetMSID = (int[])translator.GetObject(L, 9, typeof(int[]));
			        float[] _atkPer = (float[])translator.GetObject(L, 10, typeof(float[]));
			        long[] _delHp = (long[])translator.GetObject(L, 11, typeof(long[]));
			            
			        
			        // The arguments are passed in stack order, so reordering the constructor
			        // parameters requires reordering both the type check and these reads.
			        var gen_ret = new LuaBattleDispatcherUtils.LuaMapTargetData(_troopID, _isAttacker, _battleID, _selfPos, _msID, _targetTroopID, _targetPos, _targetMSID, _atkPer, _delHp);
			        // The new instance is pushed as the single return value, which the following
			        // return 1 reports to Lua.
			        translator.Push(L, gen_ret);
			                    
			        return 1;
			    }
			    
			}
			catch(System.Exception gen_e) {
				// Exceptions from the conversions or from the constructor itself surface in Lua as
				// an error whose message includes the full exception text.
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
			}
            
            // Reached when the argument count or any type test fails; there is only this one
            // constructor shape, so any other call form ends here.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to LuaBattleDispatcherUtils.LuaMapTargetData constructor!");
            
        }
        
		
        
		/// <summary>
		/// Getter pattern shared by the ten get_ methods: fetch the instance from slot 1, push one
		/// field, and return 1 to tell Lua one value was produced.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_troopID(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                
                    // translator.Get converts the Lua object in slot 1 back to the C# instance; a
                    // failure throws and is reported by the catch below.
                    LuaBattleDispatcherUtils.LuaMapTargetData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				
                // lua_pushint64 is used instead of a plain number push so 64-bit IDs keep full
                // precision on the Lua side.
                LuaDLL.Lua.lua_pushint64(L, gen_to_be_invoked.troopID);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_isAttacker(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                
                    LuaBattleDispatcherUtils.LuaMapTargetData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				
                // The bool field maps directly onto a Lua boolean.
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.isAttacker);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_battleID(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                
                    LuaBattleDispatcherUtils.LuaMapTargetData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				
                LuaDLL.Lua.lua_pushint64(L, gen_to_be_invoked.battleID);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_selfPos(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                
                    LuaBattleDispatcherUtils.LuaMapTargetData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				
                // int fields use xlua_pushinteger, so Lua sees them as ordinary integers rather
                // than int64 values.
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.selfPos);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_msID(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                
                    LuaBattleDispatcherUtils.LuaMapTargetData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				
                // Same int path as selfPos; msID is read as a C# int, so values outside int range
                // are not possible here.
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.msID);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_targetTroopID(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                
                    LuaBattleDispatcherUtils.LuaMapTargetData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				
                // Uses the same 64-bit push as troopID, so a target ID round-trips unchanged
                // through get and set.
                LuaDLL.Lua.lua_pushint64(L, gen_to_be_invoked.targetTroopID);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_targetPos(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                
                    LuaBattleDispatcherUtils.LuaMapTargetData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				
                // Array fields go through the translator's generic Push rather than a primitive
                // push, so Lua receives whatever representation the translator uses for int[].
                translator.Push(L, gen_to_be_invoked.targetPos);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_targetMSID(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                
                    LuaBattleDispatcherUtils.LuaMapTargetData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				
                // Pushed exactly like targetPos; both int[] fields share this path.
                translator.Push(L, gen_to_be_invoked.targetMSID);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_atkPer(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                
                    LuaBattleDispatcherUtils.LuaMapTargetData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				
                // float[] is pushed through the same generic path; the element type is preserved
                // because the value is passed as its C# array.
                translator.Push(L, gen_to_be_invoked.atkPer);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_delHp(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                
                    LuaBattleDispatcherUtils.LuaMapTargetData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				
                // long[] is pushed the same way; reading elements in Lua depends on how the
                // translator exposes a long array.
                translator.Push(L, gen_to_be_invoked.delHp);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Setter pattern shared by the ten set_ methods: the instance is in slot 1 and the new
        /// value in slot 2, and returning 0 means the assignment yields no Lua values.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_troopID(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                
                    LuaBattleDispatcherUtils.LuaMapTargetData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				
                // Unlike the constructor, the setter does not type-check slot 2 before converting
                // it, so the result for a non-numeric value depends on lua_toint64.
                gen_to_be_invoked.troopID = LuaDLL.Lua.lua_toint64(L, 2);
				
				// Update writes the modified instance back to the Lua object in slot 1; if Get
				// handed back a copy, skipping this step would lose the assignment.
				translator.Update(L, 1, gen_to_be_invoked);
				
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_isAttacker(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                
                    LuaBattleDispatcherUtils.LuaMapTargetData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				
                // lua_toboolean follows Lua truthiness, so any value other than nil or false sets
                // the field to true.
                gen_to_be_invoked.isAttacker = LuaDLL.Lua.lua_toboolean(L, 2);
				
				translator.Update(L, 1, gen_to_be_invoked);
				
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_battleID(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                
                    LuaBattleDispatcherUtils.LuaMapTargetData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				
                // Same 64-bit conversion as troopID; the write-back below is required for the
                // change to stick.
                gen_to_be_invoked.battleID = LuaDLL.Lua.lua_toint64(L, 2);
				
				translator.Update(L, 1, gen_to_be_invoked);
				
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_selfPos(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                
                    LuaBattleDispatcherUtils.LuaMapTargetData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				
                // xlua_tointeger converts the Lua number to the int field; no range or type check
                // is done first.
                gen_to_be_invoked.selfPos = LuaDLL.Lua.xlua_tointeger(L, 2);
				
				translator.Update(L, 1, gen_to_be_invoked);
				
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_msID(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                
                    LuaBattleDispatcherUtils.LuaMapTargetData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				
                // Same unchecked int conversion as selfPos.
                gen_to_be_invoked.msID = LuaDLL.Lua.xlua_tointeger(L, 2);
				
				translator.Update(L, 1, gen_to_be_invoked);
				
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_targetTroopID(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                
                    LuaBattleDispatcherUtils.LuaMapTargetData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				
                // Same 64-bit read as the other ID setters, so large target IDs are not rounded.
                gen_to_be_invoked.targetTroopID = LuaDLL.Lua.lua_toint64(L, 2);
				
				translator.Update(L, 1, gen_to_be_invoked);
				
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_targetPos(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                
                    LuaBattleDispatcherUtils.LuaMapTargetData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				
                // The cast throws InvalidCastException if the translator returns something that is
                // not an int[]; the catch below then reports it as a Lua error.
                gen_to_be_invoked.targetPos = (int[])translator.GetObject(L, 2, typeof(int[]));
				
				translator.Update(L, 1, gen_to_be_invoked);
				
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_targetMSID(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                
                    LuaBattleDispatcherUtils.LuaMapTargetData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				
                // Same conversion and cast as targetPos, for the second int[] field.
                gen_to_be_invoked.targetMSID = (int[])translator.GetObject(L, 2, typeof(int[]));
				
				translator.Update(L, 1, gen_to_be_invoked);
				
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_atkPer(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                
                    LuaBattleDispatcherUtils.LuaMapTargetData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				
                // A float[] is required here; a Lua value the translator maps to another array
                // type fails at the cast.
                gen_to_be_invoked.atkPer = (float[])translator.GetObject(L, 2, typeof(float[]));
				
				translator.Update(L, 1, gen_to_be_invoked);
				
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_delHp(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                
                    LuaBattleDispatcherUtils.LuaMapTargetData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				
                // Same pattern for long[]; the Update call that follows runs only if the cast
                // succeeds, so a failed assignment leaves the field as it was.
                gen_to_be_invoked.delHp = (long[])translator.GetObject(L, 2, typeof(long[]));
				
				translator.Update(L, 1, gen_to_be_invoked);
				
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
