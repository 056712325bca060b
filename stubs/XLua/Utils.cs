// Stand-in for XLua's Utils: the register helpers the generated wraps call. Between Begin*Register
// and End*Register four tables sit on the top of the stack, addressed by the *_IDX constants.
using System;
using LuaAPI = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua
{
    public class Utils
    {
        public const int OBJ_META_IDX = -4;
        public const int METHOD_IDX = -3;
        public const int GETTER_IDX = -2;
        public const int SETTER_IDX = -1;

        public const int CLS_IDX = -4;
        public const int CLS_META_IDX = -3;
        public const int CLS_GETTER_IDX = -2;
        public const int CLS_SETTER_IDX = -1;

        // Pushes the type's metatable and the method, getter and setter tables.
        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count, int getter_count, int setter_count, int type_id = -1)
        {
            if (type_id == -1)
            {
                type_id = translator.GetTypeId(L, type);
            }
            LuaAPI.lua_getref(L, type_id);
            LuaAPI.lua_createtable(L, 0, method_count);
            LuaAPI.lua_createtable(L, 0, getter_count);
            LuaAPI.lua_createtable(L, 0, setter_count);
        }

        // Makes the metatable's __index/__newindex look in the registered tables first, then fall
        // back on reflection (members the generator left out, base classes).
        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, LuaCSFunction csIndexer, LuaCSFunction csNewIndexer, Type base_type, LuaCSFunction arrayIndexer, LuaCSFunction arrayNewIndexer)
        {
            // This stub ignores csIndexer, csNewIndexer, base_type, arrayIndexer and
            // arrayNewIndexer. XLua passes these into the __index and __newindex it builds, so
            // indexers, array access and base types reach Lua through them. Here those lookups can
            // go only through the registered tables and the metatable's old handlers.
            LuaEnv env = translator.luaEnv;
            int top = LuaAPI.lua_gettop(L);
            int meta = top - 3;
            LuaAPI.lua_getref(L, env.makeIndexRef);
            LuaAPI.lua_pushvalue(L, top - 2);
            LuaAPI.lua_pushvalue(L, top - 1);
            LuaAPI.lua_getfield(L, meta, "__index");
            LuaAPI.lua_pcall(L, 3, 1, 0);
            LuaAPI.lua_setfield(L, meta, "__index");

            LuaAPI.lua_getref(L, env.makeNewIndexRef);
            LuaAPI.lua_pushvalue(L, top);
            LuaAPI.lua_getfield(L, meta, "__newindex");
            LuaAPI.lua_pcall(L, 2, 1, 0);
            LuaAPI.lua_setfield(L, meta, "__newindex");
            LuaAPI.lua_settop(L, top - 4);
        }

        // Pushes the class table, its metatable and the static getter and setter tables.
        public static void BeginClassRegister(Type type, IntPtr L, LuaCSFunction creator, int class_field_count, int static_getter_count, int static_setter_count)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaAPI.lua_createtable(L, 0, class_field_count);
            LuaAPI.lua_newtable(L);
            if (creator != null)
            {
                translator.PushCSFunction(L, creator);
                LuaAPI.lua_setfield(L, -2, "__call");
            }
            LuaAPI.lua_createtable(L, 0, static_getter_count);
            LuaAPI.lua_createtable(L, 0, static_setter_count);
        }

        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            LuaEnv env = translator.luaEnv;
            int top = LuaAPI.lua_gettop(L);
            int cls = top - 3;
            int meta = top - 2;
            LuaAPI.lua_getref(L, env.makeClsIndexRef);
            LuaAPI.lua_pushvalue(L, top - 1);
            translator.PushCSFunction(L, env.reflection.StaticIndexer(type));
            LuaAPI.lua_pcall(L, 2, 1, 0);
            LuaAPI.lua_setfield(L, meta, "__index");

            LuaAPI.lua_getref(L, env.makeClsNewIndexRef);
            LuaAPI.lua_pushvalue(L, top);
            translator.PushCSFunction(L, env.reflection.StaticNewIndexer(type));
            LuaAPI.lua_pcall(L, 2, 1, 0);
            LuaAPI.lua_setfield(L, meta, "__newindex");

            LuaAPI.lua_getfield(L, meta, "__call");
            bool hasCreator = LuaAPI.lua_type(L, -1) != LuaTypes.LUA_TNIL;
            LuaAPI.lua_pop(L, 1);
            if (!hasCreator)
            {
                translator.PushCSFunction(L, env.reflection.Constructor(type));
                LuaAPI.lua_setfield(L, meta, "__call");
            }
            LuaAPI.lua_pushvalue(L, meta);
            LuaAPI.lua_setmetatable(L, cls);
            LuaAPI.lua_settop(L, cls);
            translator.SetClassTable(L, type);
            LuaAPI.lua_settop(L, top - 4);
        }

        public static void RegisterFunc(IntPtr L, int idx, string name, LuaCSFunction func)
        {
            idx = LuaAPI.lua_absindex(L, idx);
            LuaAPI.lua_pushstring(L, name);
            ObjectTranslatorPool.Instance.Find(L).PushCSFunction(L, func);
            LuaAPI.lua_rawset(L, idx);
        }

        public static void RegisterObject(IntPtr L, ObjectTranslator translator, int idx, string name, object obj)
        {
            idx = LuaAPI.lua_absindex(L, idx);
            LuaAPI.lua_pushstring(L, name);
            translator.Push(L, obj);
            LuaAPI.lua_rawset(L, idx);
        }

        // Pushes table[name] (nil when missing) and says whether it was there; the caller pops it.
        public static bool LoadField(IntPtr L, int idx, string field_name)
        {
            idx = LuaAPI.lua_absindex(L, idx);
            LuaAPI.lua_pushstring(L, field_name);
            LuaAPI.lua_rawget(L, idx);
            return !LuaAPI.lua_isnil(L, -1);
        }

        // The class table of `type` as Lua's CS.<Type> gives it.
        public static void LoadCSTable(IntPtr L, Type type)
        {
            ObjectTranslatorPool.Instance.Find(L).PushClassTable(L, type);
        }
    }
}
