/*
 * Configuration interfaces and flags that xLua's code generation reads to choose types for
 * binding, GC-optimized passing and reflection, plus delegates for checking and casting Lua stack
 * values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace XLua
{
    public interface GCOptimizeConfig
    {
        List<Type> TypeList { get; }
        Dictionary<Type, List<string>> AdditionalProperties { get; }
    }

    public interface GenConfig
    {
        List<Type> LuaCallCSharp { get; }
        List<Type> CSharpCallLua { get; }
        List<List<string>> BlackList { get; }
    }

    public enum GenFlag
    {
        No = 0,
        GCOptimize = 1,
    }

    public enum HotfixFlag
    {
        Stateless = 0,
        Stateful = 1,
    }

    public delegate object ObjectCast(IntPtr L, int idx, object target);

    public delegate bool ObjectCheck(IntPtr L, int idx);

    public interface ReflectionConfig
    {
        List<Type> ReflectionUse { get; }
    }
}

namespace XLua.LuaDLL
{
    /// <summary>
    /// Cdecl matches Lua's C calling convention, so native Lua can call this delegate, but only
    /// while a reference to it keeps it alive.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int lua_CSFunction(IntPtr L);
}
