/*
 * Exposes LuaBattleChapterUtils.ChapterItemData to Lua through xLua, in the same way as the
 * ChapterEnvData binding. __Register installs a getter and a setter for each of the eight fields
 * and a class table whose constructor is __CreateInstance. Integer fields cross the boundary with
 * xlua_pushinteger and xlua_tointeger, and string fields with lua_pushstring and lua_tostring. The
 * env field holds a nested ChapterEnvData and goes through the translator, so Lua can only use it
 * with its fields once that type's binding is registered in the same state. Every callback finds
 * the translator for its state and turns C# exceptions into Lua errors.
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
    public class LuaBattleChapterUtilsChapterItemDataWrap
    {
        public LuaBattleChapterUtilsChapterItemDataWrap()
        {
        }
        
		/// <summary>
		/// Registers the ChapterItemData bindings for one Lua state. The object Begin/End pair must
		/// close before the class pair opens, and each RegisterFunc belongs inside the pair that
		/// opens before it.
		/// </summary>
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// The two 8s are the getter and setter counts and must track the eight registrations
			// in each block below. Adding a field means raising both numbers along with the new
			// RegisterFunc calls.
			Utils.BeginObjectRegister(typeof(LuaBattleChapterUtils.ChapterItemData), L, translator, 0, 0, 8, 8, -1);
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "index", get_index);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "id", get_id);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "starCnt", get_starCnt);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "state", get_state);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "level", get_level);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "color", get_color);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "colorShadow", get_colorShadow);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "env", get_env);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "index", set_index);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "id", set_id);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "starCnt", set_starCnt);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "state", set_state);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "level", set_level);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "color", set_color);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "colorShadow", set_colorShadow);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "env", set_env);
            
			Utils.EndObjectRegister(typeof(LuaBattleChapterUtils.ChapterItemData), L, translator, null, null,
			    null, null, null);

		    // The 1 counts the one class field, UnderlyingSystemType, registered on the class
		    // table; no static getters or setters exist.
		    Utils.BeginClassRegister(typeof(LuaBattleChapterUtils.ChapterItemData), L, __CreateInstance, 1, 0, 0);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaBattleChapterUtils.ChapterItemData));
			
			Utils.EndClassRegister(typeof(LuaBattleChapterUtils.ChapterItemData), L, translator);
		}

        /// <summary>
        /// Runs when Lua calls the class table. It ignores arguments and always returns one freshly
        /// built ChapterItemData with default field values.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaBattleChapterUtils.ChapterItemData gen_ret = new LuaBattleChapterUtils.ChapterItemData();
			translator.Push(L, gen_ret);
			return 1;
        }
        
        /// <summary>
        /// Getters all read the object from slot 1, push one value and return 1. Failures are
        /// reported as Lua errors with the exception text instead of a pushed result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_index(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterItemData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
			
			    // index goes to Lua as an integer through xLua's own push helper, like the other
			    // four integer fields.
			    LuaDLL.Lua.xlua_pushinteger(L,  gen_to_be_invoked.index);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_id(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterItemData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
			
			    LuaDLL.Lua.xlua_pushinteger(L,  gen_to_be_invoked.id);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_starCnt(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterItemData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
			
			    LuaDLL.Lua.xlua_pushinteger(L,  gen_to_be_invoked.starCnt);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_state(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterItemData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
			
			    LuaDLL.Lua.xlua_pushinteger(L,  gen_to_be_invoked.state);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_level(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterItemData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
			
			    LuaDLL.Lua.xlua_pushinteger(L,  gen_to_be_invoked.level);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_color(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterItemData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
			
			    // color and colorShadow are pushed as Lua strings, and both setters read them back
			    // with lua_tostring.
			    LuaDLL.Lua.lua_pushstring(L,  gen_to_be_invoked.color);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_colorShadow(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterItemData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
			
			    LuaDLL.Lua.lua_pushstring(L,  gen_to_be_invoked.colorShadow);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// env is a ChapterEnvData, so it is pushed through the translator as a userdata. Lua code
        /// then reads its position, rotation and scale through the getters that the ChapterEnvData
        /// binding registers.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_env(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterItemData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
			
			    translator.Push(L, gen_to_be_invoked.env);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Setters read the target from slot 1 and the new value from slot 2. They return 0 because
        /// nothing is left on the stack for Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_index(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterItemData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				// xlua_tointeger converts slot 2 to an integer before it is stored. The same
				// conversion is used for id, starCnt, state and level.
				gen_to_be_invoked.index = LuaDLL.Lua.xlua_tointeger(L, 2);
				// Writes the updated object back into slot 1, so the Lua value matches the
				// assignment even when Get produced a separate copy.
				translator.Update (L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_id(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterItemData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				gen_to_be_invoked.id = LuaDLL.Lua.xlua_tointeger(L, 2);
				translator.Update (L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_starCnt(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterItemData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				gen_to_be_invoked.starCnt = LuaDLL.Lua.xlua_tointeger(L, 2);
				translator.Update (L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_state(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterItemData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				gen_to_be_invoked.state = LuaDLL.Lua.xlua_tointeger(L, 2);
				translator.Update (L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_level(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterItemData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				gen_to_be_invoked.level = LuaDLL.Lua.xlua_tointeger(L, 2);
				translator.Update (L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_color(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterItemData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				// Slot 2 is converted to a C# string before it is stored in color.
				gen_to_be_invoked.color = LuaDLL.Lua.lua_tostring(L, 2);
				translator.Update (L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_colorShadow(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterItemData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
				gen_to_be_invoked.colorShadow = LuaDLL.Lua.lua_tostring(L, 2);
				translator.Update (L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Unlike the other setters, the new value is itself a bound object. It is read with the
        /// translator's typed Get rather than a primitive conversion.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_env(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                LuaBattleChapterUtils.ChapterItemData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // Extracts the ChapterEnvData from slot 2 through the translator before assigning
                // it.
                LuaBattleChapterUtils.ChapterEnvData gen_value;translator.Get(L, 2, out gen_value);
				// Stores the extracted object in env.
				gen_to_be_invoked.env = gen_value;
				// Write-back of the owning ChapterItemData in slot 1; the env value in slot 2 is
				// not written back.
				translator.Update (L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                // Any exception from either Get or the assignment ends here and surfaces to Lua as
                // an error prefixed with "c# exception:".
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
	}
    
    
}
