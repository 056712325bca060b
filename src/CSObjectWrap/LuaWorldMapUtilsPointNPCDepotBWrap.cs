using System;
using XLua;
using LuaDLL = XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;
using UnityEngine;
using Object = UnityEngine.Object;


namespace CSObjectWrap
{
    public class LuaWorldMapUtilsPointNPCDepotBWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Utils.BeginObjectRegister(typeof(LuaWorldMapUtils.PointNPCDepotB), L, translator, 0, 0, 6, 6);

            Utils.RegisterFunc(L, Utils.GETTER_IDX, "pointCommon", get_pointCommon);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "point", get_point);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "prefab", get_prefab);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "level", get_level);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "rotateY", get_rotateY);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "extraArgs", get_extraArgs);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "pointCommon", set_pointCommon);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "point", set_point);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "prefab", set_prefab);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "level", set_level);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "rotateY", set_rotateY);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "extraArgs", set_extraArgs);
            
			Utils.EndObjectRegister(typeof(LuaWorldMapUtils.PointNPCDepotB), L, translator, null, null,
			    null, null, null);

            Utils.BeginClassRegister(typeof(LuaWorldMapUtils.PointNPCDepotB), L, __CreateInstance, 1, 0, 0);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaWorldMapUtils.PointNPCDepotB));
			
			
			Utils.EndClassRegister(typeof(LuaWorldMapUtils.PointNPCDepotB), L, translator);
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
		static int __CreateInstance(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                if(LuaAPI.lua_gettop(L) == 15 && (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING || LuaAPI.lua_isnil(L, 2)) && LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TNUMBER && (LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TNUMBER || LuaAPI.lua_isint64(L, 5)) && (LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TSTRING || LuaAPI.lua_isnil(L, 6)) && (LuaAPI.lua_type(L, 7) == LuaTypes.LUA_TNUMBER || LuaAPI.lua_isint64(L, 7)) && (LuaAPI.lua_type(L, 8) == LuaTypes.LUA_TSTRING || LuaAPI.lua_isnil(L, 8)) && LuaAPI.lua_type(L, 9) == LuaTypes.LUA_TNUMBER && (LuaAPI.lua_type(L, 10) == LuaTypes.LUA_TNUMBER || LuaAPI.lua_isint64(L, 10)) && (LuaAPI.lua_type(L, 11) == LuaTypes.LUA_TSTRING || LuaAPI.lua_isnil(L, 11)) && (LuaAPI.lua_type(L, 12) == LuaTypes.LUA_TSTRING || LuaAPI.lua_isnil(L, 12)) && LuaAPI.lua_type(L, 13) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 14) == LuaTypes.LUA_TNUMBER&& translator.Assignable<double[]>(L, 15))
                {
                    string _id = LuaAPI.lua_tostring(L, 2);
                    int _x = LuaAPI.xlua_tointeger(L, 3);
                    int _y = LuaAPI.xlua_tointeger(L, 4);
                    long _time = LuaAPI.lua_toint64(L, 5);
                    string _owner = LuaAPI.lua_tostring(L, 6);
                    long _timeReboot = LuaAPI.lua_toint64(L, 7);
                    string _construction = LuaAPI.lua_tostring(L, 8);
                    int _durability = LuaAPI.xlua_tointeger(L, 9);
                    long _refreshTime = LuaAPI.lua_toint64(L, 10);
                    string _realm = LuaAPI.lua_tostring(L, 11);
                    string _prefab = LuaAPI.lua_tostring(L, 12);
                    int _level = LuaAPI.xlua_tointeger(L, 13);
                    int _rotateY = LuaAPI.xlua_tointeger(L, 14);
                    double[] _extraArgs = (double[])translator.GetObject(L, 15, typeof(double[]));
                    
                    LuaWorldMapUtils.PointNPCDepotB gen_ret = new LuaWorldMapUtils.PointNPCDepotB(_id, _x, _y, _time, _owner, _timeReboot, _construction, _durability, _refreshTime, _realm, _prefab, _level, _rotateY, _extraArgs);
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LuaWorldMapUtils.PointNPCDepotB constructor!");
        }
        
		
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_pointCommon(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LuaWorldMapUtils.PointNPCDepotB gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                translator.Push(L, gen_to_be_invoked.pointCommon);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_point(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LuaWorldMapUtils.PointNPCDepotB gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.point);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_prefab(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LuaWorldMapUtils.PointNPCDepotB gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.prefab);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_level(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LuaWorldMapUtils.PointNPCDepotB gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.level);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_rotateY(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LuaWorldMapUtils.PointNPCDepotB gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.rotateY);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int get_extraArgs(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            try {
                LuaWorldMapUtils.PointNPCDepotB gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                translator.Push(L, gen_to_be_invoked.extraArgs);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_pointCommon(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointNPCDepotB gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaWorldMapUtils.PointCommon gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.pointCommon = gen_value;
				translator.Update(L, 1, gen_to_be_invoked);
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_point(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointNPCDepotB gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.point = LuaAPI.lua_tostring(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_prefab(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointNPCDepotB gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.prefab = LuaAPI.lua_tostring(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_level(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointNPCDepotB gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.level = LuaAPI.xlua_tointeger(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_rotateY(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointNPCDepotB gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.rotateY = LuaAPI.xlua_tointeger(L, 2);
				translator.Update(L, 1, gen_to_be_invoked);
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int set_extraArgs(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaWorldMapUtils.PointNPCDepotB gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.extraArgs = (double[])translator.GetObject(L, 2, typeof(double[]));
				translator.Update(L, 1, gen_to_be_invoked);
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
	}
}
