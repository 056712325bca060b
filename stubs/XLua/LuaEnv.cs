// Stand-in for XLua's LuaEnv on KeraLua's Lua 5.4: one Lua state with the standard libraries, the
// CS table (CS.Namespace.Type), typeof, the generated wraps registered through
// XLua_Gen_Initer_Register__, custom loaders for require, and errors raised as LuaException.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LuaAPI = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua
{
    public class LuaEnv : IDisposable
    {
        public const string CSHARP_NAMESPACE = "CS";

        // Reads a Lua file for require: gets the module name (may change it to the path it used for
        // messages) and returns the file's bytes, or null when it has no such file.
        public delegate byte[] CustomLoader(ref string filepath);

        static readonly List<Action<LuaEnv, ObjectTranslator>> initers = new List<Action<LuaEnv, ObjectTranslator>>();

        public IntPtr L;
        public ObjectTranslator translator;
        internal ReflectionAccess reflection;

        internal int errorFuncRef = -1;
        internal int makeIndexRef;
        internal int makeNewIndexRef;
        internal int makeClsIndexRef;
        internal int makeClsNewIndexRef;
        int pgetRef;
        int psetRef;

        readonly List<CustomLoader> customLoaders = new List<CustomLoader>();
        readonly ConcurrentQueue<int> refQueue = new ConcurrentQueue<int>();
        readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        LuaTable global;
        bool disposed;

        const string InitChunk = @"
local ErrorMarker, import_type = ...
local error, type, tostring, rawget, rawset, setmetatable, select = error, type, tostring, rawget, rawset, setmetatable, select
local traceback = debug.traceback

local function check(...)
    if ... == ErrorMarker then error((select(2, ...)), 0) end
    return ...
end
local function wrap(f)
    return function(...) return check(f(...)) end
end

local function errorfunc(e)
    if type(e) == 'string' or type(e) == 'number' then
        return traceback(tostring(e), 2)
    end
    return e
end

local function make_index(methods, getters, fallback)
    return function(obj, k)
        local m = methods[k]
        if m ~= nil then return m end
        local g = getters[k]
        if g ~= nil then return g(obj) end
        return fallback(obj, k)
    end
end
local function make_newindex(setters, fallback)
    return function(obj, k, v)
        local s = setters[k]
        if s ~= nil then s(obj, v) return end
        fallback(obj, k, v)
    end
end
local function make_cls_index(getters, fallback)
    return function(cls, k)
        local g = getters[k]
        if g ~= nil then return g() end
        return fallback(cls, k)
    end
end
local function make_cls_newindex(setters, fallback)
    return function(cls, k, v)
        local s = setters[k]
        if s ~= nil then s(v) return end
        fallback(cls, k, v)
    end
end

local ns_mt = {}
function ns_mt.__index(ns, k)
    if type(k) ~= 'string' then return nil end
    local path = rawget(ns, '.fqn')
    local fqn = path and (path .. '.' .. k) or k
    local cls = import_type(fqn)
    if cls == nil then
        cls = setmetatable({ ['.fqn'] = fqn }, ns_mt)
    end
    rawset(ns, k, cls)
    return cls
end
CS = setmetatable({}, ns_mt)

function typeof(cls)
    return cls.UnderlyingSystemType
end

-- Members are looked up on an object's own run-time type (and its interfaces), so a cast has
-- nothing to change.
function cast(obj, t)
    return obj
end

local function pget(t, k) return t[k] end
local function pset(t, k, v) t[k] = v end

return wrap, errorfunc, make_index, make_newindex, make_cls_index, make_cls_newindex, pget, pset
";

        public static void AddIniter(Action<LuaEnv, ObjectTranslator> initer)
        {
            initers.Add(initer);
        }

        public LuaEnv()
        {
            // The generated register class adds its initer from its static constructor, as XLua's
            // does; nothing names it, so it is run here.
            Type register = typeof(LuaEnv).Assembly.GetType("CSObjectWrap.XLua_Gen_Initer_Register__");
            if (register != null)
            {
                RuntimeHelpers.RunClassConstructor(register.TypeHandle);
            }

            L = LuaAPI.luaL_newstate();
            LuaAPI.luaL_openlibs(L);
            translator = new ObjectTranslator(this, L);
            reflection = new ReflectionAccess(this, translator);
            ObjectTranslatorPool.Instance.Add(L, translator);

            int top = LuaAPI.lua_gettop(L);
            if (LuaAPI.luaL_loadbuffer(L, InitChunk, "@xlua_init") != 0)
            {
                throw new LuaException(LuaAPI.lua_tostring(L, -1));
            }
            LuaAPI.lua_pushlightuserdata(L, LuaAPI.ErrorMarker);
            LuaCSFunction import = ImportType;
            LuaAPI.lua_pushcclosure(L, System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(import), 0);
            keepImport = import;
            if (LuaAPI.lua_pcall(L, 2, 8, 0) != 0)
            {
                throw new LuaException(LuaAPI.lua_tostring(L, -1));
            }
            psetRef = LuaAPI.luaL_ref(L);
            pgetRef = LuaAPI.luaL_ref(L);
            makeClsNewIndexRef = LuaAPI.luaL_ref(L);
            makeClsIndexRef = LuaAPI.luaL_ref(L);
            makeNewIndexRef = LuaAPI.luaL_ref(L);
            makeIndexRef = LuaAPI.luaL_ref(L);
            errorFuncRef = LuaAPI.luaL_ref(L);
            int wrapRef = LuaAPI.luaL_ref(L);
            translator.OpenLib(L, wrapRef);

            LuaAPI.lua_settop(L, top);

            AddSearcher();

            foreach (Action<LuaEnv, ObjectTranslator> initer in initers)
            {
                initer(this, translator);
            }
            LuaAPI.lua_settop(L, top);
        }

        LuaCSFunction keepImport;

        // CS.<name>: the class table of the type of that full name, or nil (then it is a namespace).
        int ImportType(IntPtr L)
        {
            try
            {
                string name = LuaAPI.lua_tostring(L, 1);
                Type type = FindType(name);
                if (type == null)
                {
                    LuaAPI.lua_pushnil(L);
                    return 1;
                }
                translator.PushClassTable(L, type);
                return 1;
            }
            catch (Exception)
            {
                LuaAPI.lua_pushnil(L);
                return 1;
            }
        }

        public Type FindType(string name)
        {
            Type type;
            if (typeCache.TryGetValue(name, out type))
            {
                return type;
            }
            foreach (System.Reflection.Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = asm.GetType(name, false);
                if (type != null && (type.IsPublic || type.IsNestedPublic))
                {
                    break;
                }
                type = null;
            }
            typeCache[name] = type;
            return type;
        }

        public LuaTable Global
        {
            get
            {
                if (global == null)
                {
                    LuaAPI.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, 2);
                    global = new LuaTable(LuaAPI.luaL_ref(L), this);
                }
                return global;
            }
        }

        public LuaTable NewTable()
        {
            LuaAPI.lua_newtable(L);
            return new LuaTable(LuaAPI.luaL_ref(L), this);
        }

        public object[] DoString(byte[] chunk, string chunkName = "chunk", LuaTable env = null)
        {
            int oldTop = LuaAPI.lua_gettop(L);
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            if (LuaAPI.luaL_loadbuffer(L, chunk, chunkName) != 0)
            {
                ThrowExceptionFromError(oldTop);
            }
            if (env != null)
            {
                env.push(L);
                LuaAPI.lua_setupvalue(L, -2, 1);
            }
            if (LuaAPI.lua_pcall(L, 0, LuaAPI.LUA_MULTRET, errFunc) != 0)
            {
                ThrowExceptionFromError(oldTop);
            }
            int top = LuaAPI.lua_gettop(L);
            object[] results = new object[top - errFunc];
            for (int i = errFunc + 1; i <= top; i++)
            {
                results[i - errFunc - 1] = translator.GetObject(L, i, typeof(object));
            }
            LuaAPI.lua_settop(L, oldTop);
            return results;
        }

        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            return DoString(System.Text.Encoding.UTF8.GetBytes(chunk), chunkName, env);
        }

        // Takes the error object on the top of the stack, restores the stack to oldTop and throws
        // it: a C# exception raised through Lua as itself, anything else as a LuaException.
        public void ThrowExceptionFromError(int oldTop)
        {
            object err = translator.GetObject(L, -1, typeof(object));
            LuaAPI.lua_settop(L, oldTop);
            Exception ex = err as Exception;
            if (ex != null)
            {
                throw ex;
            }
            if (err == null)
            {
                err = "Unknown Lua Error";
            }
            throw new LuaException(err.ToString());
        }

        // ------------------------------------------------------------------ loaders

        public void AddLoader(CustomLoader loader)
        {
            customLoaders.Add(loader);
        }

        // A searcher in package.searchers (second, after preload) that asks the custom loaders.
        void AddSearcher()
        {
            LuaCSFunction searcher = Searcher;
            LuaAPI.lua_getglobal(L, "package");
            LuaAPI.lua_getfield(L, -1, "searchers");
            int searchers = LuaAPI.lua_gettop(L);
            int n = LuaAPI.xlua_objlen(L, searchers);
            for (int i = n; i >= 2; i--)
            {
                LuaAPI.lua_rawgeti(L, searchers, i);
                LuaAPI.lua_rawseti(L, searchers, i + 1);
            }
            translator.PushCSFunction(L, searcher);
            LuaAPI.lua_rawseti(L, searchers, 2);
            LuaAPI.lua_pop(L, 2);
        }

        int Searcher(IntPtr L)
        {
            try
            {
                string name = LuaAPI.lua_tostring(L, 1);
                foreach (CustomLoader loader in customLoaders)
                {
                    string path = name;
                    byte[] bytes = loader(ref path);
                    if (bytes == null)
                    {
                        continue;
                    }
                    if (LuaAPI.luaL_loadbuffer(L, bytes, "@" + path) != 0)
                    {
                        string msg = LuaAPI.lua_tostring(L, -1);
                        return LuaAPI.luaL_error(L, "error loading module '" + name + "' from CustomLoader " + path + ":\n\t" + msg);
                    }
                    LuaAPI.lua_pushstring(L, path);
                    return 2;
                }
                LuaAPI.lua_pushstring(L, "\n\tno such file '" + name + "' in CustomLoaders!");
                return 1;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception in CustomLoader:" + e);
            }
        }

        // ------------------------------------------------------------------ tables (protected access)

        internal void TableGet(int tableRef, Action<IntPtr> pushKey)
        {
            int oldTop = LuaAPI.lua_gettop(L);
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, pgetRef);
            LuaAPI.lua_getref(L, tableRef);
            pushKey(L);
            if (LuaAPI.lua_pcall(L, 2, 1, errFunc) != 0)
            {
                ThrowExceptionFromError(oldTop);
            }
            // Leaves only the value on the stack, at oldTop + 1.
            LuaAPI.lua_remove(L, errFunc);
        }

        internal void TableSet(int tableRef, Action<IntPtr> pushKeyValue)
        {
            int oldTop = LuaAPI.lua_gettop(L);
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, psetRef);
            LuaAPI.lua_getref(L, tableRef);
            pushKeyValue(L);
            if (LuaAPI.lua_pcall(L, 3, 0, errFunc) != 0)
            {
                ThrowExceptionFromError(oldTop);
            }
            LuaAPI.lua_settop(L, oldTop);
        }

        // ------------------------------------------------------------------ GC

        internal void EnqueueRelease(int reference)
        {
            if (!disposed)
            {
                refQueue.Enqueue(reference);
            }
        }

        // Releases the Lua references of LuaBase objects the C# GC has finalized (on this thread,
        // as Lua is not thread safe), then lets Lua's GC take a step.
        public void Tick()
        {
            if (disposed)
            {
                return;
            }
            int reference;
            while (refQueue.TryDequeue(out reference))
            {
                LuaAPI.lua_unref(L, reference);
            }
            LuaAPI.lua_gc(L, LuaGCOptions.LUA_GCSTEP, 0);
        }

        public void GC()
        {
            Tick();
            LuaAPI.lua_gc(L, LuaGCOptions.LUA_GCCOLLECT, 0);
        }

        public void FullGc()
        {
            GC();
        }

        // Kilobytes in use by Lua.
        public int Memory
        {
            get { return disposed ? 0 : LuaAPI.lua_gc(L, LuaGCOptions.LUA_GCCOUNT, 0); }
        }

        public bool IsDisposed
        {
            get { return disposed; }
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            // XLua's Dispose throws InvalidOperationException ("try to dispose a LuaEnv with C#
            // callback!") while C# delegates bridged to Lua functions are still alive. This stub
            // makes no such check and goes on to close the state.
            translator.ReleaseBridges();
            LuaAPI.lua_close(L);
            ObjectTranslatorPool.Instance.Remove(L);
            disposed = true;
            L = IntPtr.Zero;
        }
    }
}
