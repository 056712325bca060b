// Stand-in for XLua's ObjectTranslatorPool: finds the translator of a Lua state, also from one of
// its coroutine threads (they share the main state's registry).
using System;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public class ObjectTranslatorPool
    {
        static readonly ObjectTranslatorPool instance = new ObjectTranslatorPool();

        public static ObjectTranslatorPool Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Translators are held by strong reference here, while XLua's pool keeps each through a
        /// WeakReference.
        /// </summary>
        readonly Dictionary<IntPtr, ObjectTranslator> translators = new Dictionary<IntPtr, ObjectTranslator>();
        IntPtr lastPtr = IntPtr.Zero;
        ObjectTranslator lastTranslator;

        public void Add(IntPtr L, ObjectTranslator translator)
        {
            translators[L] = translator;
            lastPtr = L;
            lastTranslator = translator;
        }

        public ObjectTranslator Find(IntPtr L)
        {
            if (L == lastPtr && lastTranslator != null)
            {
                return lastTranslator;
            }
            ObjectTranslator translator;
            if (!translators.TryGetValue(L, out translator))
            {
                LuaAPI.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, LuaAPI.LUA_RIDX_MAINTHREAD);
                IntPtr main = LuaAPI.lua_tothread(L, -1);
                LuaAPI.lua_pop(L, 1);
                if (!translators.TryGetValue(main, out translator))
                {
                    return null;
                }
            }
            lastPtr = L;
            lastTranslator = translator;
            return translator;
        }

        public void Remove(IntPtr L)
        {
            translators.Remove(L);
            if (lastPtr == L)
            {
                lastPtr = IntPtr.Zero;
                lastTranslator = null;
            }
        }
    }
}
