/*
 * Exposes LuaWorldMapUtils.PointRelicCenter to xLua scripts. __Register runs once per Lua state:
 * it binds eleven field getters and eleven field setters to the instance metatable and installs
 * __CreateInstance as the constructor on the class table. Each callback first looks up the
 * ObjectTranslator for the calling state, then reads its arguments from fixed stack slots. Slot 1
 * is always the class table or the target object, and slot 2 holds the value being assigned. Any
 * C# exception inside a callback is turned into a Lua error with a "c# exception:" prefix, so
 * scripts never see a raw managed exception.
 */
using System;
using XLua;
using XLua.LuaDLL;
using LuaDLL = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;


namespace CSObjectWrap
{
    /// <summary>
    /// Static binding table for PointRelicCenter; Lua reaches its members only after __Register has
    /// run for that state.
    /// </summary>
    public class LuaWorldMapUtilsPointRelicCenterWrap
    {
        
        /// <summary>
        /// Holds no state; all bindings are static callbacks wired up by __Register.
        /// </summary>
        public LuaWorldMapUtilsPointRelicCenterWrap()
        {
            
        }
        
        /// <summary>
        /// Builds the instance metatable and then the class table for PointRelicCenter. The object
        /// section must be closed by EndObjectRegister before BeginClassRegister starts, because
        /// both phases work on the Lua stack in sequence.
        /// </summary>
        public static void __Register(IntPtr L)
        {
              // Each Lua state has its own translator, so it is looked up from L rather than
              // cached in a field.
              ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(global::LuaWorldMapUtils.PointRelicCenter);
            // The trailing numbers reserve slots for 0 metamethods, 0 methods, 11 getters and 11
            // setters. They must match the RegisterFunc calls below, so adding or removing a field
            // binding means changing these counts too.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 11, 11);
            
            // Getters are keyed by the Lua field name; reading obj.point, for example, dispatches
            // to _g_get_point.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "pointCommon", _g_get_pointCommon);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "unionSubName", _g_get_unionSubName);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "point", _g_get_point);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "prefab", _g_get_prefab);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "relicType", _g_get_relicType);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "unionIcon", _g_get_unionIcon);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "relicBStates", _g_get_relicBStates);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "relicState", _g_get_relicState);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "endTime", _g_get_endTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "stateText", _g_get_stateText);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "extraArgs", _g_get_extraArgs);
            
			
            // Setters use the same names as the getters, so every exposed field is both readable
            // and writable from Lua.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "pointCommon", _s_set_pointCommon);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "unionSubName", _s_set_unionSubName);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "point", _s_set_point);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "prefab", _s_set_prefab);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "relicType", _s_set_relicType);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "unionIcon", _s_set_unionIcon);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "relicBStates", _s_set_relicBStates);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "relicState", _s_set_relicState);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "endTime", _s_set_endTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "stateText", _s_set_stateText);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "extraArgs", _s_set_extraArgs);
            
            // The optional hooks are all null, so field access resolves only through the getter
            // and setter tables filled above.
            Utils.EndObjectRegister(type, L, translator, null, null,
                null, null, null);

            // __CreateInstance becomes the class table's call handler; the 1 reserves room for the
            // single class-level field registered next.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            // Lets scripts fetch the System.Type of PointRelicCenter from the class table.
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(global::LuaWorldMapUtils.PointRelicCenter));
			
			
            Utils.EndClassRegister(type, L, translator);
        }
        
        /// <summary>
        /// Marks the static method as a native-callable Lua C function, which AOT platforms need in
        /// order to hand it to the Lua runtime.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            // Resolves the translator for this state; it is needed both to read the two array
            // arguments and to push the new object.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			// Any exception thrown by the argument conversion or by the PointRelicCenter
			// constructor is caught below and re-raised as a Lua error.
			try {
                // Accepts only the 19-argument form: Lua's call puts the class table in slot 1, so
                // 19 arguments make the stack top 20. Calling with 18 arguments gives a top of 19,
                // fails this test and reaches the "invalid arguments" error. String slots also
                // accept nil. Slots 5, 7 and 10 accept a plain number or an int64 userdata. Slots
                // 16 and 20 must be convertible to int[] and double[].
                if(LuaDLL.lua_gettop(L) == 20 && (LuaDLL.lua_isnil(L, 2) || LuaDLL.lua_type(L, 2) == LuaTypes.LUA_TSTRING) && LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 3) && LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 4) && (LuaDLL.lua_type(L, 5) == LuaTypes.LUA_TNUMBER || LuaDLL.lua_isint64(L, 5)) && (LuaDLL.lua_isnil(L, 6) || LuaDLL.lua_type(L, 6) == LuaTypes.LUA_TSTRING) && (LuaDLL.lua_type(L, 7) == LuaTypes.LUA_TNUMBER || LuaDLL.lua_isint64(L, 7)) && (LuaDLL.lua_isnil(L, 8) || LuaDLL.lua_type(L, 8) == LuaTypes.LUA_TSTRING) && LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 9) && (LuaDLL.lua_type(L, 10) == LuaTypes.LUA_TNUMBER || LuaDLL.lua_isint64(L, 10)) && (LuaDLL.lua_isnil(L, 11) || LuaDLL.lua_type(L, 11) == LuaTypes.LUA_TSTRING) && (LuaDLL.lua_isnil(L, 12) || LuaDLL.lua_type(L, 12) == LuaTypes.LUA_TSTRING) && (LuaDLL.lua_isnil(L, 13) || LuaDLL.lua_type(L, 13) == LuaTypes.LUA_TSTRING) && LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 14) && (LuaDLL.lua_isnil(L, 15) || LuaDLL.lua_type(L, 15) == LuaTypes.LUA_TSTRING) && translator.Assignable<int[]>(L, 16) && LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 17) && LuaTypes.LUA_TNUMBER == LuaDLL.lua_type(L, 18) && (LuaDLL.lua_isnil(L, 19) || LuaDLL.lua_type(L, 19) == LuaTypes.LUA_TSTRING) && translator.Assignable<double[]>(L, 20)) 
                {
                    // Arguments are read in the same slot order the check above validated; slot 2
                    // onward maps one-to-one onto the constructor parameters.
                    string _pointType = LuaDLL.lua_tostring(L, 2);
                    int _pointX = LuaDLL.xlua_tointeger(L, 3);
                    int _pointY = LuaDLL.xlua_tointeger(L, 4);
                    // lua_toint64 handles both a Lua number and an int64 userdata, matching the
                    // two cases the check allowed for this slot.
                    long _pointIndex = LuaDLL.lua_toint64(L, 5);
                    string _pointCommand = LuaDLL.lua_tostring(L, 6);
                    long _pointID = LuaDLL.lua_toint64(L, 7);
                    string _pointName = LuaDLL.lua_tostring(L, 8);
                    int _stateM = LuaDLL.xlua_tointeger(L, 9);
                    long _state = LuaDLL.lua_toint64(L, 10);
                    string _point = LuaDLL.lua_tostring(L, 11);
                    string _prefab = LuaDLL.lua_tostring(L, 12);
                    string _unionName = LuaDLL.lua_tostring(L, 13);
                    int _relicType = LuaDLL.xlua_tointeger(L, 14);
                    string _unionIcon = LuaDLL.lua_tostring(L, 15);
					// The translator converts a Lua table or a wrapped C# array into an int[];
					// Assignable already confirmed this conversion is possible.
					int[] _relicBStates = (int[])translator.GetObject(L, 16, typeof(int[]));
                    int _relicState = LuaDLL.xlua_tointeger(L, 17);
                    // Read as a double, so fractional values passed from Lua are kept.
                    double _endTime = LuaDLL.lua_tonumber(L, 18);
                    string _stateText = LuaDLL.lua_tostring(L, 19);
					// Same conversion as slot 16, producing a double[].
					double[] _extraArgs = (double[])translator.GetObject(L, 20, typeof(double[]));
					
					// The constructor receives all 19 values in slot order.
					var gen_ret = new global::LuaWorldMapUtils.PointRelicCenter(_pointType, _pointX, _pointY, _pointIndex, _pointCommand, _pointID, _pointName, _stateM, _state, _point, _prefab, _unionName, _relicType, _unionIcon, _relicBStates, _relicState, _endTime, _stateText, _extraArgs);
                    // Wraps the new PointRelicCenter for Lua; it becomes the single value seen by
                    // the script.
                    translator.Push(L, gen_ret);
					
					
					// One return value: the object pushed just above.
					return 1;
				}
				
                
            } catch(System.Exception gen_e) {
                // luaL_error raises a Lua error, so the script receives the exception text rather
                // than a return value.
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the arity or type check fails, so no constructor call was
            // attempted.
            return LuaDLL.luaL_error(L, "invalid arguments to LuaWorldMapUtils.PointRelicCenter constructor!");
        }
        
		
		/// <summary>
		/// Getter for pointCommon: slot 1 holds the object being read. The result is pushed through
		/// the translator because the field holds a C# object rather than a Lua primitive.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_pointCommon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            try {
                
                // Converts the Lua-side object in slot 1 back into a PointRelicCenter.
                global::LuaWorldMapUtils.PointRelicCenter gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                translator.Push(L, gen_to_be_invoked.pointCommon);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            // Each getter leaves exactly one value on the stack.
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_unionSubName(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            try {
                
                global::LuaWorldMapUtils.PointRelicCenter gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // xLua pushes nil when the string is null, so an unset unionSubName reads as nil
                // in Lua.
                LuaDLL.lua_pushstring(L, gen_to_be_invoked.unionSubName);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_point(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            try {
                
                global::LuaWorldMapUtils.PointRelicCenter gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // The string field is pushed as a Lua string, or as nil when it is null.
                LuaDLL.lua_pushstring(L, gen_to_be_invoked.point);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_prefab(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            try {
                
                global::LuaWorldMapUtils.PointRelicCenter gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // The prefab string is returned unchanged.
                LuaDLL.lua_pushstring(L, gen_to_be_invoked.prefab);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_relicType(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            try {
                
                global::LuaWorldMapUtils.PointRelicCenter gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // relicType is an int, so it is pushed as a Lua integer.
                LuaDLL.xlua_pushinteger(L, gen_to_be_invoked.relicType);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_unionIcon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            try {
                
                global::LuaWorldMapUtils.PointRelicCenter gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Same string handling as the other text fields: a null unionIcon becomes nil.
                LuaDLL.lua_pushstring(L, gen_to_be_invoked.unionIcon);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_relicBStates(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            try {
                
                global::LuaWorldMapUtils.PointRelicCenter gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // The translator pushes the int[] as a C# object reference, so Lua sees the array
                // itself and not a copied table.
                translator.Push(L, gen_to_be_invoked.relicBStates);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_relicState(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            try {
                
                global::LuaWorldMapUtils.PointRelicCenter gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // relicState is pushed as a Lua integer.
                LuaDLL.xlua_pushinteger(L, gen_to_be_invoked.relicState);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_endTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            try {
                
                global::LuaWorldMapUtils.PointRelicCenter gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // endTime is a double, so it is pushed as a Lua number and keeps any fractional
                // part.
                LuaDLL.lua_pushnumber(L, gen_to_be_invoked.endTime);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_stateText(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            try {
                
                global::LuaWorldMapUtils.PointRelicCenter gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Returns the stateText string, or nil when it is null.
                LuaDLL.lua_pushstring(L, gen_to_be_invoked.stateText);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_extraArgs(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            try {
                
                global::LuaWorldMapUtils.PointRelicCenter gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Pushes the double[] through the translator, the same way relicBStates is pushed.
                translator.Push(L, gen_to_be_invoked.extraArgs);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Setter for pointCommon: slot 1 holds the target object and slot 2 the new value. Nothing
        /// is returned to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_pointCommon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            try {
                
                global::LuaWorldMapUtils.PointRelicCenter gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // The translator converts slot 2 to a PointCommon; if the conversion throws, the
                // catch turns it into a Lua error.
                global::LuaWorldMapUtils.PointCommon gen_value;translator.Get(L, 2, out gen_value);
				                gen_to_be_invoked.pointCommon = gen_value;
                // When the wrapped type is a value type, Get yields a copy. Update writes the
                // changed copy back into the Lua-side object in slot 1; without it the assignment
                // would be lost for such types.
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            // Setters push nothing, so they report zero results.
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_unionSubName(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            try {
                
                global::LuaWorldMapUtils.PointRelicCenter gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // A nil argument is read as a null string.
                gen_to_be_invoked.unionSubName = LuaDLL.lua_tostring(L, 2);
                // Writes the modified object back to slot 1, as every setter here does.
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_point(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            try {
                
                global::LuaWorldMapUtils.PointRelicCenter gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Stores the string from slot 2 into point, then writes the object back.
                gen_to_be_invoked.point = LuaDLL.lua_tostring(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_prefab(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            try {
                
                global::LuaWorldMapUtils.PointRelicCenter gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Assigns prefab from slot 2; nil becomes null.
                gen_to_be_invoked.prefab = LuaDLL.lua_tostring(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_relicType(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            try {
                
                global::LuaWorldMapUtils.PointRelicCenter gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Slot 2 is read as an integer for the int field relicType.
                gen_to_be_invoked.relicType = LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_unionIcon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            try {
                
                global::LuaWorldMapUtils.PointRelicCenter gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Stores unionIcon from slot 2 and writes the object back.
                gen_to_be_invoked.unionIcon = LuaDLL.lua_tostring(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_relicBStates(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            try {
                
                global::LuaWorldMapUtils.PointRelicCenter gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Slot 2 may be a Lua table or a wrapped int[]; the translator converts it before
                // assignment.
                gen_to_be_invoked.relicBStates = (int[])translator.GetObject(L, 2, typeof(int[]));
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_relicState(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            try {
                
                global::LuaWorldMapUtils.PointRelicCenter gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // relicState takes the integer value from slot 2.
                gen_to_be_invoked.relicState = LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_endTime(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            try {
                
                global::LuaWorldMapUtils.PointRelicCenter gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // The number in slot 2 is stored as a double, keeping fractional seconds or any
                // other fractional value.
                gen_to_be_invoked.endTime = (double)LuaDLL.lua_tonumber(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_stateText(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            try {
                
                global::LuaWorldMapUtils.PointRelicCenter gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Assigns stateText; a nil argument clears it to null.
                gen_to_be_invoked.stateText = LuaDLL.lua_tostring(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_extraArgs(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            try {
                
                global::LuaWorldMapUtils.PointRelicCenter gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Converts slot 2 to a double[] the same way the constructor reads its last
                // argument.
                gen_to_be_invoked.extraArgs = (double[])translator.GetObject(L, 2, typeof(double[]));
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            // Like the other setters, this one leaves no results on the stack.
            return 0;
        }
        
    }
}
