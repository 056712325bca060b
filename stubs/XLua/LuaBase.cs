// Stand-in for XLua's LuaBase, LuaTable and LuaFunction: C# handles on Lua values, held by a
// registry reference that is released on Dispose (or, after the C# GC, on the next LuaEnv.Tick).
using System;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public abstract class LuaBase : IDisposable
    {
        protected bool disposed;
        protected readonly int luaReference;
        protected readonly LuaEnv luaEnv;

        protected LuaBase(int reference, LuaEnv luaenv)
        {
            luaReference = reference;
            luaEnv = luaenv;
        }

        ~LuaBase()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        public virtual void Dispose(bool disposeManagedResources)
        {
            if (disposed)
            {
                return;
            }
            if (luaReference != 0 && luaEnv != null && !luaEnv.IsDisposed)
            {
                if (disposeManagedResources)
                {
                    LuaAPI.lua_unref(luaEnv.L, luaReference);
                }
                else
                {
                    luaEnv.EnqueueRelease(luaReference);
                }
            }
            disposed = true;
        }

        public override bool Equals(object o)
        {
            LuaBase other = o as LuaBase;
            if (other == null || other.luaEnv != luaEnv)
            {
                return false;
            }
            IntPtr L = luaEnv.L;
            int top = LuaAPI.lua_gettop(L);
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_getref(L, other.luaReference);
            bool equal = LuaAPI.lua_rawequal(L, -1, -2);
            LuaAPI.lua_settop(L, top);
            return equal;
        }

        public override int GetHashCode()
        {
            IntPtr L = luaEnv.L;
            LuaAPI.lua_getref(L, luaReference);
            IntPtr p = LuaAPI.lua_topointer(L, -1);
            LuaAPI.lua_pop(L, 1);
            return p.GetHashCode();
        }

        internal virtual void push(IntPtr L)
        {
            LuaAPI.lua_getref(L, luaReference);
        }
    }

    public class LuaTable : LuaBase
    {
        public LuaTable(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
        }

        public TValue Get<TKey, TValue>(TKey key)
        {
            TValue value;
            Get(key, out value);
            return value;
        }

        public void Get<TKey, TValue>(TKey key, out TValue value)
        {
            IntPtr L = luaEnv.L;
            ObjectTranslator translator = luaEnv.translator;
            int oldTop = LuaAPI.lua_gettop(L);
            luaEnv.TableGet(luaReference, l => translator.Push(l, key));
            try
            {
                object o = translator.GetObject(L, -1, typeof(TValue));
                // A null result becomes default(TValue) here, so a missing key read as an int
                // gives 0. XLua's LuaTable.Get instead throws InvalidCastException when the Lua
                // value is nil and TValue is a value type.
                value = o == null ? default(TValue) : (TValue)o;
            }
            finally
            {
                LuaAPI.lua_settop(L, oldTop);
            }
        }

        public TValue Get<TValue>(string key)
        {
            return Get<string, TValue>(key);
        }

        public bool ContainsKey<TKey>(TKey key)
        {
            IntPtr L = luaEnv.L;
            int oldTop = LuaAPI.lua_gettop(L);
            luaEnv.TableGet(luaReference, l => luaEnv.translator.Push(l, key));
            bool has = !LuaAPI.lua_isnil(L, -1);
            LuaAPI.lua_settop(L, oldTop);
            return has;
        }

        public void Set<TKey, TValue>(TKey key, TValue value)
        {
            ObjectTranslator translator = luaEnv.translator;
            luaEnv.TableSet(luaReference, l =>
            {
                translator.Push(l, key);
                translator.Push(l, value);
            });
        }

        // Follows a dotted path ("a.b.c") through nested tables.
        public T GetInPath<T>(string path)
        {
            string[] parts = path.Split('.');
            LuaTable table = this;
            for (int i = 0; i < parts.Length - 1; i++)
            {
                table = table.Get<string, LuaTable>(parts[i]);
                if (table == null)
                {
                    return default(T);
                }
            }
            return table.Get<string, T>(parts[parts.Length - 1]);
        }

        public void SetInPath<T>(string path, T value)
        {
            int dot = path.LastIndexOf('.');
            LuaTable table = dot < 0 ? this : GetInPath<LuaTable>(path.Substring(0, dot));
            table.Set(path.Substring(dot + 1), value);
        }

        public int Length
        {
            get
            {
                IntPtr L = luaEnv.L;
                LuaAPI.lua_getref(L, luaReference);
                int n = LuaAPI.xlua_objlen(L, -1);
                LuaAPI.lua_pop(L, 1);
                return n;
            }
        }

        public void ForEach<TKey, TValue>(Action<TKey, TValue> action)
        {
            IntPtr L = luaEnv.L;
            ObjectTranslator translator = luaEnv.translator;
            int oldTop = LuaAPI.lua_gettop(L);
            try
            {
                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.lua_pushnil(L);
                while (LuaAPI.lua_next(L, -2) != 0)
                {
                    // This stub also skips a pair whose value is not assignable to TValue. XLua's
                    // ForEach checks only the key and then converts the value whatever its Lua
                    // type.
                    if (translator.Assignable<TKey>(L, -2) && translator.Assignable<TValue>(L, -1))
                    {
                        TKey key;
                        TValue val;
                        translator.Get(L, -2, out key);
                        translator.Get(L, -1, out val);
                        action(key, val);
                    }
                    LuaAPI.lua_pop(L, 1);
                }
            }
            finally
            {
                LuaAPI.lua_settop(L, oldTop);
            }
        }

        public IEnumerable<object> GetKeys()
        {
            List<object> keys = new List<object>();
            ForEach<object, object>((k, v) => keys.Add(k));
            return keys;
        }

        public void SetMetaTable(LuaTable metaTable)
        {
            IntPtr L = luaEnv.L;
            push(L);
            metaTable.push(L);
            LuaAPI.lua_setmetatable(L, -2);
            LuaAPI.lua_pop(L, 1);
        }

        // The table as T: a delegate type when it has a __call, else the table read field by field.
        public T Cast<T>()
        {
            IntPtr L = luaEnv.L;
            int oldTop = LuaAPI.lua_gettop(L);
            push(L);
            try
            {
                T val;
                luaEnv.translator.Get(L, -1, out val);
                return val;
            }
            finally
            {
                LuaAPI.lua_settop(L, oldTop);
            }
        }

        public override string ToString()
        {
            return "table :" + luaReference;
        }
    }

    public class LuaFunction : LuaBase
    {
        public LuaFunction(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
        }

        // Calls the function; the results come back converted to returnTypes (object when none).
        public object[] Call(object[] args, Type[] returnTypes)
        {
            IntPtr L = luaEnv.L;
            ObjectTranslator translator = luaEnv.translator;
            int oldTop = LuaAPI.lua_gettop(L);
            int errFunc = LuaAPI.load_error_func(L, luaEnv.errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            int nArgs = args == null ? 0 : args.Length;
            for (int i = 0; i < nArgs; i++)
            {
                translator.Push(L, args[i]);
            }
            if (LuaAPI.lua_pcall(L, nArgs, LuaAPI.LUA_MULTRET, errFunc) != 0)
            {
                luaEnv.ThrowExceptionFromError(oldTop);
            }
            int top = LuaAPI.lua_gettop(L);
            int nRet = top - errFunc;
            if (returnTypes != null && returnTypes.Length < nRet)
            {
                nRet = returnTypes.Length;
            }
            // The array always has returnTypes.Length slots, with null past the last Lua result,
            // or one slot per result when returnTypes is null. So a function that returns nothing
            // gives an array here, while XLua's Call returns null in that case.
            object[] ret = new object[returnTypes != null ? returnTypes.Length : nRet];
            for (int i = 0; i < nRet; i++)
            {
                Type t = returnTypes != null ? returnTypes[i] : typeof(object);
                ret[i] = translator.GetObject(L, errFunc + 1 + i, t);
            }
            LuaAPI.lua_settop(L, oldTop);
            return ret;
        }

        public object[] Call(params object[] args)
        {
            return Call(args, null);
        }

        public void Action()
        {
            Call(null, new Type[0]);
        }

        public void Action<T>(T a)
        {
            Call(new object[] { a }, new Type[0]);
        }

        public void Action<T1, T2>(T1 a1, T2 a2)
        {
            Call(new object[] { a1, a2 }, new Type[0]);
        }

        public TResult Func<TResult>()
        {
            object r = Call(null, new Type[] { typeof(TResult) })[0];
            return r == null ? default(TResult) : (TResult)r;
        }

        public TResult Func<T, TResult>(T a)
        {
            object r = Call(new object[] { a }, new Type[] { typeof(TResult) })[0];
            return r == null ? default(TResult) : (TResult)r;
        }

        public TResult Func<T1, T2, TResult>(T1 a1, T2 a2)
        {
            object r = Call(new object[] { a1, a2 }, new Type[] { typeof(TResult) })[0];
            return r == null ? default(TResult) : (TResult)r;
        }

        // The function as a delegate of type T (through the generated DelegateBridge when it has T).
        public T Cast<T>()
        {
            IntPtr L = luaEnv.L;
            int oldTop = LuaAPI.lua_gettop(L);
            push(L);
            try
            {
                // This stub does not check T. XLua's LuaFunction.Cast throws
                // InvalidOperationException when T is not a delegate type.
                return (T)(object)luaEnv.translator.CreateDelegateBridge(L, typeof(T), -1);
            }
            finally
            {
                LuaAPI.lua_settop(L, oldTop);
            }
        }

        public void SetEnv(LuaTable env)
        {
            IntPtr L = luaEnv.L;
            int oldTop = LuaAPI.lua_gettop(L);
            push(L);
            env.push(L);
            LuaAPI.lua_setupvalue(L, -2, 1);
            LuaAPI.lua_settop(L, oldTop);
        }

        public override string ToString()
        {
            return "function :" + luaReference;
        }
    }
}
