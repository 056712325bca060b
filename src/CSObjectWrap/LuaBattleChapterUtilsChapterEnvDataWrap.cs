/*
 * Exposes LuaBattleChapterUtils.ChapterEnvData to Lua through xLua. __Register is called with a
 * Lua state and installs a getter and a setter for each of four fields on the type's instance
 * metatable. It also installs a class table whose constructor is __CreateInstance. Every callback
 * looks up the ObjectTranslator bound to the same state and reads the target object from stack
 * slot 1. It then either pushes one field value or assigns the value found in slot 2. A C#
 * exception inside a callback is turned into a Lua error carrying the exception text.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL;


namespace CSObjectWrap
{
    /// <summary>
    /// Holds only static callbacks and keeps no state of its own; the public constructor does
    /// nothing.
    /// </summary>
    public class LuaBattleChapterUtilsChapterEnvDataWrap
    {
        public LuaBattleChapterUtilsChapterEnvDataWrap()
        {
        }
        
		/// <summary>
		/// Must run for a Lua state before Lua code reads or writes ChapterEnvData fields. Each
		/// Begin/End pair brackets the registrations between it, so a new RegisterFunc must sit
		/// inside the object pair.
		/// </summary>
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// The two 4s are the getter and setter counts and must match the registrations below.
			// The leading zeros mean no metamethods and no instance methods are registered.
			Utils.BeginObjectRegister(typeof(LuaBattleChapterUtils.ChapterEnvData), L, translator, 0, 0, 4, 4, -1);
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "name", get_name);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "position", get_position);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "rotation", get_rotation);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "scale", get_scale);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "name", set_name);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "position", set_position);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "rotation", set_rotation);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "scale", set_scale);
            
			Utils.EndObjectRegister(typeof(LuaBattleChapterUtils.ChapterEnvData), L, translator, null, null,
			    null, null, null);

		    // The 1 counts the single class field registered next, UnderlyingSystemType; the zeros
		    // mean no static getters or setters.
		    Utils.BeginClassRegister(typeof(LuaBattleChapterUtils.ChapterEnvData), L, __CreateInstance, 1, 0, 0);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaBattleChapterUtils.ChapterEnvData));
			
			Utils.EndClassRegister(typeof(LuaBattleChapterUtils.ChapterEnvData), L, translator);
		}

        /// <summary>
        /// Runs when Lua calls the class table. It ignores any arguments, always builds a default
        /// ChapterEnvData, pushes it and returns 1 for that one result. The attribute lets native
        /// Lua call it under AOT builds.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaBattleChapterUtils.ChapterEnvData gen_ret = new LuaBattleChapterUtils.ChapterEnvData();
			translator.Push(L, gen_ret);
			return 1;
        }
        
        /// <summary>
        /// Every getter has the same shape: slot 1 holds the object, one value is pushed, and
        /// returning 1 tells Lua one result is on the stack.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_name(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterEnvData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
			
			    LuaDLL.Lua.lua_pushstring(L,  gen_to_be_invoked.name);
            } catch(System.Exception gen_e) {
                // luaL_error raises a Lua error whose message is the prefix followed by the
                // exception's text, such as "c# exception:System.NullReferenceException: ..."; its
                // return value only satisfies the signature.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_position(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterEnvData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
			
			    // float[] has no Lua primitive, so the array is handed to the translator's general
			    // Push instead of a raw lua_push call.
			    translator.Push(L, gen_to_be_invoked.position);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_rotation(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterEnvData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
			
			    translator.Push(L, gen_to_be_invoked.rotation);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_scale(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterEnvData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
			
			    translator.Push(L, gen_to_be_invoked.scale);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Setters read the target from slot 1 and the new value from slot 2; they push nothing,
        /// hence the return of 0.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_name(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterEnvData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				gen_to_be_invoked.name = LuaDLL.Lua.lua_tostring(L, 2);
				// Writes the changed object back to slot 1, so the Lua side sees the assignment
				// even when Get yielded a separate copy.
				translator.Update (L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_position(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterEnvData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				// The translator converts slot 2 to float[] and the result is cast; no length
				// check is made, so an array of any length is stored as is.
				gen_to_be_invoked.position = (float[])translator.GetObject(L, 2, typeof(float[]));
				translator.Update (L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_rotation(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterEnvData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				gen_to_be_invoked.rotation = (float[])translator.GetObject(L, 2, typeof(float[]));
				translator.Update (L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_scale(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterEnvData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				gen_to_be_invoked.scale = (float[])translator.GetObject(L, 2, typeof(float[]));
				translator.Update (L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
	}
    
    
}
