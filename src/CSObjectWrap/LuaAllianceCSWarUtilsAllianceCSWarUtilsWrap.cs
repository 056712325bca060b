/*
 * Exposes the static method StartLoadAllianceCSWar of AllianceCSWarUtils to Lua through xLua.
 * __Register builds an empty instance table and a class table holding that function and
 * UnderlyingSystemType. Lua calls then reach the wrappers below, which turn C# exceptions into Lua
 * errors.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL;

namespace CSObjectWrap
{
    public class LuaAllianceCSWarUtilsAllianceCSWarUtilsWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The zero counts give instances no methods, getters or setters.
            Utils.BeginObjectRegister(typeof(LuaAllianceCSWarUtils.AllianceCSWarUtils), L, translator, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(typeof(LuaAllianceCSWarUtils.AllianceCSWarUtils), L, translator, null, null, null , null, null);
            // The 2 matches the two class-table entries registered next.
            Utils.BeginClassRegister(typeof(LuaAllianceCSWarUtils.AllianceCSWarUtils), L, __CreateInstance, 2, 0, 0);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "StartLoadAllianceCSWar", StartLoadAllianceCSWar_xlua_st_);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaAllianceCSWarUtils.AllianceCSWarUtils));
            Utils.EndClassRegister(typeof(LuaAllianceCSWarUtils.AllianceCSWarUtils), L, translator);
        }
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            // Calling the class from Lua raises an error instead of building an instance.
            return LuaDLL.Lua.luaL_error(L, "LuaAllianceCSWarUtils.AllianceCSWarUtils does not have a constructor!");
        }
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int StartLoadAllianceCSWar_xlua_st_(IntPtr L)
        {
            try
            {
                LuaAllianceCSWarUtils.AllianceCSWarUtils.StartLoadAllianceCSWar();
                // Zero tells Lua the call pushed no return values.
                return 0;
            }
            catch (System.Exception e)
            {
                // The exception text, prefixed, is raised as a Lua error, so the Lua caller sees
                // the failure.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
    }
}
