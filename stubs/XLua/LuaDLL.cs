// Stand-in for XLua's native layer (XLua.LuaDLL.Lua): the lua_*, luaL_* and xlua_* calls the game's
// generated code makes, written on the real Lua 5.4 library that the KeraLua package ships (liblua54).
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace XLua
{
    public enum LuaTypes
    {
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TBOOLEAN = 1,
        LUA_TLIGHTUSERDATA = 2,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
        LUA_TTHREAD = 8,
    }

    public enum LuaGCOptions
    {
        LUA_GCSTOP = 0,
        LUA_GCRESTART = 1,
        LUA_GCCOLLECT = 2,
        LUA_GCCOUNT = 3,
        LUA_GCCOUNTB = 4,
        LUA_GCSTEP = 5,
    }

    public enum LuaThreadStatus
    {
        LUA_OK = 0,
        LUA_YIELD = 1,
        LUA_ERRRUN = 2,
        LUA_ERRSYNTAX = 3,
        LUA_ERRMEM = 4,
        LUA_ERRERR = 5,
    }

    public static class LuaIndexes
    {
        // Lua 5.4: LUA_REGISTRYINDEX is -LUAI_MAXSTACK - 1000.
        public const int LUA_REGISTRYINDEX = -1000000 - 1000;
    }
}

namespace XLua.LuaDLL
{
    public static class Lua
    {
        const string LUADLL = "lua54";

        public const int LUA_MULTRET = -1;
        public const int LUA_REGISTRYINDEX = XLua.LuaIndexes.LUA_REGISTRYINDEX;
        public const int LUA_RIDX_MAINTHREAD = 1;
        public const int LUA_NOREF = -2;
        public const int LUA_REFNIL = -1;

        // A C# function must not raise a Lua error itself (longjmp cannot cross managed frames), so
        // luaL_error returns this marker and the message as two results; the Lua wrapper every C#
        // function is pushed in (see ObjectTranslator.PushCSFunction) turns them into error(msg, 0).
        public static readonly IntPtr ErrorMarker = Marshal.AllocHGlobal(1);

        // ---- state ----
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr luaL_newstate();

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void luaL_openlibs(IntPtr L);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_close(IntPtr L);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_gc(IntPtr L, int what, int data, int data2);

        public static int lua_gc(IntPtr L, LuaGCOptions what, int data)
        {
            return lua_gc(L, (int)what, data, 0);
        }

        // ---- stack ----
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_gettop(IntPtr L);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_settop(IntPtr L, int newTop);

        public static void lua_pop(IntPtr L, int amount)
        {
            lua_settop(L, -amount - 1);
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_absindex(IntPtr L, int idx);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_pushvalue(IntPtr L, int idx);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_rotate(IntPtr L, int idx, int n);

        public static void lua_insert(IntPtr L, int idx)
        {
            lua_rotate(L, idx, 1);
        }

        public static void lua_remove(IntPtr L, int idx)
        {
            lua_rotate(L, idx, -1);
            lua_pop(L, 1);
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_checkstack(IntPtr L, int n);

        // ---- reading ----
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_type")]
        static extern int lua_type_native(IntPtr L, int idx);

        public static LuaTypes lua_type(IntPtr L, int idx)
        {
            return (LuaTypes)lua_type_native(L, idx);
        }

        public static bool lua_isnil(IntPtr L, int idx)
        {
            return lua_type(L, idx) == LuaTypes.LUA_TNIL;
        }

        public static bool lua_isnone(IntPtr L, int idx)
        {
            return lua_type(L, idx) == LuaTypes.LUA_TNONE;
        }

        public static bool lua_isfunction(IntPtr L, int idx)
        {
            return lua_type(L, idx) == LuaTypes.LUA_TFUNCTION;
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_isinteger")]
        static extern int lua_isinteger_native(IntPtr L, int idx);

        public static bool lua_isinteger(IntPtr L, int idx)
        {
            return lua_isinteger_native(L, idx) != 0;
        }

        // Lua 5.4 has 64-bit integers of its own, so an int64 is a Lua integer.
        public static bool lua_isint64(IntPtr L, int idx)
        {
            return lua_isinteger_native(L, idx) != 0;
        }

        public static bool lua_isuint64(IntPtr L, int idx)
        {
            return lua_isinteger_native(L, idx) != 0;
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_toboolean")]
        static extern int lua_toboolean_native(IntPtr L, int idx);

        public static bool lua_toboolean(IntPtr L, int idx)
        {
            return lua_toboolean_native(L, idx) != 0;
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern double lua_tonumberx(IntPtr L, int idx, out int isnum);

        public static double lua_tonumber(IntPtr L, int idx)
        {
            int isnum;
            return lua_tonumberx(L, idx, out isnum);
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern long lua_tointegerx(IntPtr L, int idx, out int isnum);

        // A number with a fraction has no exact integer: it is truncated, as a C cast would do.
        public static long lua_toint64(IntPtr L, int idx)
        {
            int isnum;
            long v = lua_tointegerx(L, idx, out isnum);
            if (isnum != 0)
            {
                return v;
            }
            return (long)lua_tonumberx(L, idx, out isnum);
        }

        public static ulong lua_touint64(IntPtr L, int idx)
        {
            return (ulong)lua_toint64(L, idx);
        }

        public static int xlua_tointeger(IntPtr L, int idx)
        {
            return (int)lua_toint64(L, idx);
        }

        public static uint xlua_touint(IntPtr L, int idx)
        {
            return (uint)lua_toint64(L, idx);
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr lua_tolstring(IntPtr L, int idx, out UIntPtr len);

        public static string lua_tostring(IntPtr L, int idx)
        {
            UIntPtr len;
            IntPtr p = lua_tolstring(L, idx, out len);
            if (p == IntPtr.Zero)
            {
                return null;
            }
            int n = (int)len.ToUInt64();
            if (n == 0)
            {
                return string.Empty;
            }
            unsafe
            {
                return Encoding.UTF8.GetString((byte*)p, n);
            }
        }

        public static byte[] lua_tobytes(IntPtr L, int idx)
        {
            UIntPtr len;
            IntPtr p = lua_tolstring(L, idx, out len);
            if (p == IntPtr.Zero)
            {
                return null;
            }
            byte[] bytes = new byte[(int)len.ToUInt64()];
            Marshal.Copy(p, bytes, 0, bytes.Length);
            return bytes;
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr lua_touserdata(IntPtr L, int idx);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr lua_tothread(IntPtr L, int idx);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr lua_topointer(IntPtr L, int idx);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern UIntPtr lua_rawlen(IntPtr L, int idx);

        public static int xlua_objlen(IntPtr L, int idx)
        {
            return (int)lua_rawlen(L, idx).ToUInt64();
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_rawequal")]
        static extern int lua_rawequal_native(IntPtr L, int idx1, int idx2);

        public static bool lua_rawequal(IntPtr L, int idx1, int idx2)
        {
            return lua_rawequal_native(L, idx1, idx2) != 0;
        }

        // ---- pushing ----
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_pushnil(IntPtr L);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_pushnumber(IntPtr L, double n);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_pushinteger(IntPtr L, long n);

        public static void xlua_pushinteger(IntPtr L, int n)
        {
            lua_pushinteger(L, n);
        }

        public static void xlua_pushuint(IntPtr L, uint n)
        {
            lua_pushinteger(L, n);
        }

        public static void lua_pushint64(IntPtr L, long n)
        {
            lua_pushinteger(L, n);
        }

        public static void lua_pushuint64(IntPtr L, ulong n)
        {
            lua_pushinteger(L, (long)n);
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_pushboolean")]
        static extern void lua_pushboolean_native(IntPtr L, int b);

        public static void lua_pushboolean(IntPtr L, bool b)
        {
            lua_pushboolean_native(L, b ? 1 : 0);
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr lua_pushlstring(IntPtr L, byte[] s, UIntPtr len);

        public static void lua_pushstring(IntPtr L, string s)
        {
            if (s == null)
            {
                lua_pushnil(L);
                return;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(s);
            lua_pushlstring(L, bytes, (UIntPtr)bytes.Length);
        }

        public static void lua_pushstring(IntPtr L, byte[] bytes)
        {
            if (bytes == null)
            {
                lua_pushnil(L);
                return;
            }
            lua_pushlstring(L, bytes, (UIntPtr)bytes.Length);
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_pushlightuserdata(IntPtr L, IntPtr p);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_pushcclosure(IntPtr L, IntPtr fn, int n);

        // ---- tables ----
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_createtable(IntPtr L, int narr, int nrec);

        public static void lua_newtable(IntPtr L)
        {
            lua_createtable(L, 0, 0);
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_getglobal(IntPtr L, string name);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_setglobal(IntPtr L, string name);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_gettable(IntPtr L, int idx);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_settable(IntPtr L, int idx);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_getfield(IntPtr L, int idx, string k);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_setfield(IntPtr L, int idx, string k);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_rawget(IntPtr L, int idx);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_rawset(IntPtr L, int idx);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_rawgeti(IntPtr L, int idx, long n);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_rawseti(IntPtr L, int idx, long n);

        public static void xlua_rawgeti(IntPtr L, int idx, long n)
        {
            lua_rawgeti(L, idx, n);
        }

        public static void xlua_rawseti(IntPtr L, int idx, long n)
        {
            lua_rawseti(L, idx, n);
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_getmetatable")]
        static extern int lua_getmetatable_native(IntPtr L, int idx);

        public static bool lua_getmetatable(IntPtr L, int idx)
        {
            return lua_getmetatable_native(L, idx) != 0;
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_setmetatable(IntPtr L, int idx);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_next(IntPtr L, int idx);

        // ---- userdata ----
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr lua_newuserdatauv(IntPtr L, UIntPtr size, int nuvalue);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_getiuservalue(IntPtr L, int idx, int n);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_setiuservalue(IntPtr L, int idx, int n);

        // A struct travels by value as a full userdata of `size` bytes; its first user value holds
        // the type id (the registry reference of the type's metatable), which also becomes the
        // userdata's metatable. Returns the data block to pack into.
        public static IntPtr xlua_pushstruct(IntPtr L, uint size, int typeId)
        {
            IntPtr buff = lua_newuserdatauv(L, (UIntPtr)(size == 0 ? 1 : size), 1);
            lua_pushinteger(L, typeId);
            lua_setiuservalue(L, -2, 1);
            lua_rawgeti(L, LUA_REGISTRYINDEX, typeId);
            lua_setmetatable(L, -2);
            return buff;
        }

        // The type id of a struct userdata, -1 for anything else.
        public static int xlua_gettypeid(IntPtr L, int idx)
        {
            if (lua_type(L, idx) != LuaTypes.LUA_TUSERDATA)
            {
                return -1;
            }
            int t = lua_getiuservalue(L, idx, 1);
            int id = -1;
            if (t == (int)LuaTypes.LUA_TNUMBER)
            {
                id = (int)lua_toint64(L, -1);
            }
            lua_pop(L, 1);
            return id;
        }

        // ---- references ----
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int luaL_ref(IntPtr L, int t);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void luaL_unref(IntPtr L, int t, int reference);

        public static int luaL_ref(IntPtr L)
        {
            return luaL_ref(L, LUA_REGISTRYINDEX);
        }

        public static void lua_getref(IntPtr L, int reference)
        {
            lua_rawgeti(L, LUA_REGISTRYINDEX, reference);
        }

        public static void lua_unref(IntPtr L, int reference)
        {
            luaL_unref(L, LUA_REGISTRYINDEX, reference);
        }

        // Pushes the error handler held at `reference` and returns its stack index, which is the
        // errfunc argument for the lua_pcall that follows.
        public static int load_error_func(IntPtr L, int reference)
        {
            lua_rawgeti(L, LUA_REGISTRYINDEX, reference);
            return lua_gettop(L);
        }

        // ---- calls and chunks ----
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_pcallk(IntPtr L, int nargs, int nresults, int errfunc, IntPtr ctx, IntPtr k);

        public static int lua_pcall(IntPtr L, int nArgs, int nResults, int errfunc)
        {
            return lua_pcallk(L, nArgs, nResults, errfunc, IntPtr.Zero, IntPtr.Zero);
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int luaL_loadbufferx(IntPtr L, byte[] buff, UIntPtr size, string name, string mode);

        public static int luaL_loadbuffer(IntPtr L, byte[] buff, string name)
        {
            return luaL_loadbufferx(L, buff, (UIntPtr)buff.Length, name, null);
        }

        public static int luaL_loadbuffer(IntPtr L, string chunk, string name)
        {
            byte[] buff = Encoding.UTF8.GetBytes(chunk);
            return luaL_loadbufferx(L, buff, (UIntPtr)buff.Length, name, null);
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_setupvalue")]
        static extern IntPtr lua_setupvalue_ptr(IntPtr L, int funcindex, int n);

        public static string lua_setupvalue(IntPtr L, int funcindex, int n)
        {
            IntPtr p = lua_setupvalue_ptr(L, funcindex, n);
            return p == IntPtr.Zero ? null : Marshal.PtrToStringAnsi(p);
        }

        // The message and the error marker are left as the C# function's two results (see
        // ErrorMarker); `return luaL_error(L, msg)` is how every generated function reports.
        public static int luaL_error(IntPtr L, string message)
        {
            lua_pushlightuserdata(L, ErrorMarker);
            lua_pushstring(L, message);
            return 2;
        }
    }
}
