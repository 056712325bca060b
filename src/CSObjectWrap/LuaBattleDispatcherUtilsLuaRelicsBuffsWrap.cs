/*
 * Exposes LuaBattleDispatcherUtils.LuaRelicsBuffs to Lua through xLua, in the same pattern as the
 * other wrapper. __Register registers a getter and a setter for the two int array fields, buffs
 * and pos, and makes __CreateInstance the constructor. Each callback finds the object in stack
 * slot 1 and reports any C# exception as a Lua error.
 */
using System;
using UnityEngine;
using XLua;
using LuaDLL = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace CSObjectWrap
{
    public class LuaBattleDispatcherUtilsLuaRelicsBuffsWrap 
    {
        
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(LuaBattleDispatcherUtils.LuaRelicsBuffs);
			// The two 2s equal the two getters and two setters registered below. Change them
			// together with those lists.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 2, 2, -1);
			
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "buffs", get_buffs);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "pos", get_pos);
			
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "buffs", set_buffs);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "pos", set_pos);
			
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", type);
			
			Utils.EndClassRegister(type, L, translator);
		}
		
		/// <summary>
		/// Builds a LuaRelicsBuffs from two int arrays and pushes it as the single result.
		/// Exceptions become "c# exception:" errors.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                // Arguments start at slot 2, so two arrays give a stack top of 3. A call with only
                // buffs gives a top of 2 and ends in the invalid-arguments error below.
                if(LuaDLL.lua_gettop(L) == 3 && translator.Assignable<int[]>(L, 2) && translator.Assignable<int[]>(L, 3)) 
                {
                    int[] _buffs = (int[])translator.GetObject(L, 2, typeof(int[]));
                    int[] _pos = (int[])translator.GetObject(L, 3, typeof(int[]));
                    
                    LuaBattleDispatcherUtils.LuaRelicsBuffs gen_ret = new LuaBattleDispatcherUtils.LuaRelicsBuffs(_buffs, _pos);
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            
            return LuaDLL.luaL_error(L, "invalid arguments to LuaBattleDispatcherUtils.LuaRelicsBuffs constructor!");
            
        }
        
		
		
		
		
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_buffs(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				LuaBattleDispatcherUtils.LuaRelicsBuffs gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                translator.Push(L, gen_to_be_invoked.buffs);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_pos(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				LuaBattleDispatcherUtils.LuaRelicsBuffs gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                translator.Push(L, gen_to_be_invoked.pos);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_buffs(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LuaBattleDispatcherUtils.LuaRelicsBuffs gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                // Slot 2 is converted to Int32[], the same type as the int[] the constructor
                // checks for.
                gen_to_be_invoked.buffs = (Int32[])translator.GetObject(L, 2, typeof(Int32[]));
				// Stores the changed object back into the Lua value in slot 1, so the new array is
				// not lost if Get handed out a copy.
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_pos(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                LuaBattleDispatcherUtils.LuaRelicsBuffs gen_to_be_invoked;
			    translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.pos = (Int32[])translator.GetObject(L, 2, typeof(Int32[]));
				translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
