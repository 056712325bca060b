// Reaches C# members from Lua by reflection, as XLua does for types without generated code (and
// for members a generated wrap leaves out): fields, properties, methods with overloads by argument
// count and type (out/ref results come back as extra results, params and optional arguments),
// constructors, events ('+'/'-'), nested types, delegates called from Lua, operators, arrays/lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using LuaAPI = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua
{
    public class ReflectionAccess
    {
        const BindingFlags InstanceFlags = BindingFlags.Public | BindingFlags.Instance;
        const BindingFlags StaticFlags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;

        readonly LuaEnv env;
        readonly ObjectTranslator translator;

        public readonly LuaCSFunction ObjIndex;
        public readonly LuaCSFunction ObjNewIndex;
        public readonly LuaCSFunction ObjToString;
        public readonly LuaCSFunction ObjEq;

        // (type, name, static) -> registry reference of the Lua function for that method group.
        readonly Dictionary<(Type, string, bool), int> methodRefs = new Dictionary<(Type, string, bool), int>();
        readonly Dictionary<(Type, string, bool), MemberInfo[]> members = new Dictionary<(Type, string, bool), MemberInfo[]>();

        public ReflectionAccess(LuaEnv env, ObjectTranslator translator)
        {
            this.env = env;
            this.translator = translator;
            ObjIndex = IndexObject;
            ObjNewIndex = NewIndexObject;
            ObjToString = ToStringObject;
            ObjEq = EqObject;
        }

        MemberInfo[] GetMembers(Type type, string name, bool isStatic)
        {
            var key = (type, name, isStatic);
            MemberInfo[] found;
            if (!members.TryGetValue(key, out found))
            {
                found = type.GetMember(name, MemberTypes.Field | MemberTypes.Property | MemberTypes.Method | MemberTypes.Event | MemberTypes.NestedType, isStatic ? StaticFlags : InstanceFlags);
                if (found.Length == 0 && !isStatic && type.IsInterface == false)
                {
                    // An interface's members are public on the interface only.
                    foreach (Type itf in type.GetInterfaces())
                    {
                        found = itf.GetMember(name, MemberTypes.Property | MemberTypes.Method, InstanceFlags);
                        if (found.Length != 0)
                        {
                            break;
                        }
                    }
                }
                // The most derived member first, as C# takes a member that hides a base one.
                for (int i = 1; i < found.Length; i++)
                {
                    if (found[i].DeclaringType.IsSubclassOf(found[0].DeclaringType))
                    {
                        (found[0], found[i]) = (found[i], found[0]);
                    }
                }
                members[key] = found;
            }
            return found;
        }

        // ------------------------------------------------------------------ instances

        object Self(IntPtr L, out Type type)
        {
            object obj = translator.FastGetCSObj(L, 1);
            if (obj == null)
            {
                throw new InvalidOperationException("attempt to use a destroyed or null C# object");
            }
            type = obj.GetType();
            return obj;
        }

        int IndexObject(IntPtr L)
        {
            try
            {
                Type type;
                object obj = Self(L, out type);
                LuaTypes kt = LuaAPI.lua_type(L, 2);
                if (kt == LuaTypes.LUA_TNUMBER)
                {
                    int i = (int)LuaAPI.lua_toint64(L, 2);
                    IList list = obj as IList;
                    if (list != null)
                    {
                        // An index outside 0..Count-1 gives nil here, whereas in XLua reading past
                        // the end of an array or list raises a Lua error.
                        if (i < 0 || i >= list.Count)
                        {
                            LuaAPI.lua_pushnil(L);
                            return 1;
                        }
                        translator.Push(L, list[i]);
                        return 1;
                    }
                }
                if (kt != LuaTypes.LUA_TSTRING)
                {
                    IDictionary dict = obj as IDictionary;
                    if (dict != null)
                    {
                        object key = translator.GetObject(L, 2, typeof(object));
                        translator.Push(L, dict.Contains(key) ? dict[key] : null);
                        return 1;
                    }
                    LuaAPI.lua_pushnil(L);
                    return 1;
                }
                string name = LuaAPI.lua_tostring(L, 2);
                MemberInfo[] found = GetMembers(type, name, false);
                if (found.Length == 0)
                {
                    if (obj is Array && name == "Length")
                    {
                        LuaAPI.xlua_pushinteger(L, ((Array)obj).Length);
                        return 1;
                    }
                    LuaAPI.lua_pushnil(L);
                    return 1;
                }
                return PushMember(L, type, obj, found, name, false);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + Unwrap(e));
            }
        }

        int PushMember(IntPtr L, Type type, object obj, MemberInfo[] found, string name, bool isStatic)
        {
            MemberInfo m = found[0];
            switch (m.MemberType)
            {
                case MemberTypes.Field:
                    translator.Push(L, ((FieldInfo)m).GetValue(obj));
                    return 1;
                case MemberTypes.Property:
                    {
                        PropertyInfo p = (PropertyInfo)m;
                        if (p.GetIndexParameters().Length == 0)
                        {
                            translator.Push(L, p.GetValue(obj, null));
                            return 1;
                        }
                        break;
                    }
                case MemberTypes.Event:
                    PushEventFunction(L, (EventInfo)m, isStatic);
                    return 1;
                case MemberTypes.NestedType:
                    translator.PushClassTable(L, (Type)m);
                    return 1;
            }
            PushMethodGroup(L, type, name, isStatic);
            return 1;
        }

        int NewIndexObject(IntPtr L)
        {
            try
            {
                Type type;
                object obj = Self(L, out type);
                if (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)
                {
                    IList list = obj as IList;
                    if (list != null)
                    {
                        Type et = type.IsArray ? type.GetElementType() : (type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object));
                        list[(int)LuaAPI.lua_toint64(L, 2)] = translator.GetObject(L, 3, et);
                        return 0;
                    }
                }
                string name = LuaAPI.lua_tostring(L, 2);
                MemberInfo[] found = name == null ? new MemberInfo[0] : GetMembers(type, name, false);
                if (found.Length == 0)
                {
                    return LuaAPI.luaL_error(L, "no such member " + name + " in " + type);
                }
                if (!SetMember(L, found[0], obj, 3))
                {
                    return LuaAPI.luaL_error(L, "member " + name + " of " + type + " can not be set");
                }
                if (type.IsValueType)
                {
                    translator.Update(L, 1, obj);
                }
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + Unwrap(e));
            }
        }

        bool SetMember(IntPtr L, MemberInfo m, object obj, int valueIdx)
        {
            if (m.MemberType == MemberTypes.Field)
            {
                FieldInfo f = (FieldInfo)m;
                if (f.IsLiteral || f.IsInitOnly)
                {
                    return false;
                }
                f.SetValue(obj, Arg(L, valueIdx, f.FieldType));
                return true;
            }
            if (m.MemberType == MemberTypes.Property)
            {
                PropertyInfo p = (PropertyInfo)m;
                if (!p.CanWrite || p.GetSetMethod() == null)
                {
                    return false;
                }
                p.SetValue(obj, Arg(L, valueIdx, p.PropertyType), null);
                return true;
            }
            return false;
        }

        object Arg(IntPtr L, int idx, Type type)
        {
            object o = translator.GetObject(L, idx, type);
            if (o == null && type.IsValueType && Nullable.GetUnderlyingType(type) == null)
            {
                return Activator.CreateInstance(type);
            }
            return o;
        }

        int ToStringObject(IntPtr L)
        {
            try
            {
                object obj = translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, obj == null ? "null" : obj.ToString() + ": " + obj.GetHashCode());
                return 1;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + Unwrap(e));
            }
        }

        int EqObject(IntPtr L)
        {
            try
            {
                object a = translator.FastGetCSObj(L, 1);
                object b = translator.FastGetCSObj(L, 2);
                LuaAPI.lua_pushboolean(L, a == null ? b == null : a.Equals(b));
                return 1;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + Unwrap(e));
            }
        }

        // Metamethods that depend on the type: calling a delegate, and C# operators.
        internal void AddMetaMethods(IntPtr L, Type type)
        {
            if (typeof(Delegate).IsAssignableFrom(type) && type != typeof(Delegate) && type != typeof(MulticastDelegate))
            {
                MethodInfo invoke = type.GetMethod("Invoke");
                LuaCSFunction call = l =>
                {
                    try
                    {
                        Delegate d = (Delegate)translator.FastGetCSObj(l, 1);
                        return Call(l, new MethodBase[] { invoke }, d, 2, -1);
                    }
                    catch (Exception e)
                    {
                        return LuaAPI.luaL_error(l, "c# exception:" + Unwrap(e));
                    }
                };
                translator.PushCSFunction(L, call);
                LuaAPI.lua_setfield(L, -2, "__call");
            }
            AddOperator(L, type, "__add", "op_Addition", -1);
            AddOperator(L, type, "__sub", "op_Subtraction", -1);
            AddOperator(L, type, "__mul", "op_Multiply", -1);
            AddOperator(L, type, "__div", "op_Division", -1);
            AddOperator(L, type, "__unm", "op_UnaryNegation", 1);
            AddOperator(L, type, "__lt", "op_LessThan", -1);
            AddOperator(L, type, "__le", "op_LessThanOrEqual", -1);
        }

        void AddOperator(IntPtr L, Type type, string meta, string opName, int argCount)
        {
            List<MethodBase> ops = new List<MethodBase>();
            foreach (MethodInfo mi in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                if (mi.Name == opName)
                {
                    ops.Add(mi);
                }
            }
            if (ops.Count == 0)
            {
                return;
            }
            MethodBase[] candidates = ops.ToArray();
            LuaCSFunction f = l =>
            {
                try
                {
                    return Call(l, candidates, null, 1, argCount);
                }
                catch (Exception e)
                {
                    return LuaAPI.luaL_error(l, "c# exception:" + Unwrap(e));
                }
            };
            translator.PushCSFunction(L, f);
            LuaAPI.lua_setfield(L, -2, meta);
        }

        // ------------------------------------------------------------------ classes

        public LuaCSFunction StaticIndexer(Type type)
        {
            return L =>
            {
                try
                {
                    if (LuaAPI.lua_type(L, 2) != LuaTypes.LUA_TSTRING)
                    {
                        LuaAPI.lua_pushnil(L);
                        return 1;
                    }
                    string name = LuaAPI.lua_tostring(L, 2);
                    MemberInfo[] found = GetMembers(type, name, true);
                    if (found.Length == 0)
                    {
                        LuaAPI.lua_pushnil(L);
                        return 1;
                    }
                    int n = PushMember(L, type, null, found, name, true);
                    MemberTypes mt = found[0].MemberType;
                    if (mt == MemberTypes.Method || mt == MemberTypes.NestedType || (mt == MemberTypes.Field && ((FieldInfo)found[0]).IsLiteral))
                    {
                        // These never change: keep them in the class table.
                        LuaAPI.lua_pushvalue(L, 2);
                        LuaAPI.lua_pushvalue(L, -2);
                        LuaAPI.lua_rawset(L, 1);
                    }
                    return n;
                }
                catch (Exception e)
                {
                    return LuaAPI.luaL_error(L, "c# exception:" + Unwrap(e));
                }
            };
        }

        public LuaCSFunction StaticNewIndexer(Type type)
        {
            return L =>
            {
                try
                {
                    string name = LuaAPI.lua_tostring(L, 2);
                    MemberInfo[] found = name == null ? new MemberInfo[0] : GetMembers(type, name, true);
                    if (found.Length == 0 || !SetMember(L, found[0], null, 3))
                    {
                        return LuaAPI.luaL_error(L, "no static member " + name + " to set in " + type);
                    }
                    return 0;
                }
                catch (Exception e)
                {
                    return LuaAPI.luaL_error(L, "c# exception:" + Unwrap(e));
                }
            };
        }

        public LuaCSFunction Constructor(Type type)
        {
            ConstructorInfo[] ctors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance);
            return L =>
            {
                try
                {
                    if (type.IsValueType && LuaAPI.lua_gettop(L) == 1)
                    {
                        translator.Push(L, Activator.CreateInstance(type));
                        return 1;
                    }
                    if (ctors.Length == 0)
                    {
                        return LuaAPI.luaL_error(L, type + " has no public constructor");
                    }
                    return Call(L, ctors, null, 2, -1);
                }
                catch (Exception e)
                {
                    return LuaAPI.luaL_error(L, "c# exception:" + Unwrap(e));
                }
            };
        }

        // A class table made by reflection: static members through __index/__newindex, the
        // constructor through __call, UnderlyingSystemType for typeof.
        internal void BuildClassTable(IntPtr L, Type type)
        {
            LuaAPI.lua_newtable(L);
            LuaAPI.lua_pushstring(L, "UnderlyingSystemType");
            translator.Push(L, type);
            LuaAPI.lua_rawset(L, -3);
            LuaAPI.lua_newtable(L);
            translator.PushCSFunction(L, StaticIndexer(type));
            LuaAPI.lua_setfield(L, -2, "__index");
            translator.PushCSFunction(L, StaticNewIndexer(type));
            LuaAPI.lua_setfield(L, -2, "__newindex");
            translator.PushCSFunction(L, Constructor(type));
            LuaAPI.lua_setfield(L, -2, "__call");
            LuaAPI.lua_setmetatable(L, -2);
            translator.SetClassTable(L, type);
            LuaAPI.lua_pop(L, 1);
        }

        // ------------------------------------------------------------------ methods

        void PushMethodGroup(IntPtr L, Type type, string name, bool isStatic)
        {
            var key = (type, name, isStatic);
            int r;
            if (!methodRefs.TryGetValue(key, out r))
            {
                List<MethodBase> list = new List<MethodBase>();
                foreach (MemberInfo m in GetMembers(type, name, isStatic))
                {
                    if (m.MemberType == MemberTypes.Method && !((MethodInfo)m).IsGenericMethodDefinition)
                    {
                        list.Add((MethodBase)m);
                    }
                }
                MethodBase[] candidates = list.ToArray();
                LuaCSFunction f = l =>
                {
                    try
                    {
                        if (isStatic)
                        {
                            return Call(l, candidates, null, 1, -1);
                        }
                        object self = translator.FastGetCSObj(l, 1);
                        if (self == null)
                        {
                            return LuaAPI.luaL_error(l, "call " + name + " on a null or non-C# object (use ':' to call methods)");
                        }
                        int n = Call(l, candidates, self, 2, -1);
                        if (self.GetType().IsValueType)
                        {
                            translator.Update(l, 1, self);
                        }
                        return n;
                    }
                    catch (Exception e)
                    {
                        return LuaAPI.luaL_error(l, "c# exception:" + Unwrap(e));
                    }
                };
                translator.PushCSFunction(L, f);
                r = LuaAPI.luaL_ref(L);
                methodRefs[key] = r;
            }
            LuaAPI.lua_getref(L, r);
        }

        // Picks the overload that fits the Lua arguments from `first` on, converts them, calls it
        // and pushes the result and any out/ref values. argCount >= 0 limits the arguments read.
        internal int Call(IntPtr L, MethodBase[] candidates, object target, int first, int argCount)
        {
            int top = LuaAPI.lua_gettop(L);
            int nargs = argCount >= 0 ? Math.Min(argCount, top - first + 1) : top - first + 1;
            MethodBase best = null;
            int bestScore = int.MaxValue;
            foreach (MethodBase mb in candidates)
            {
                int score = Match(L, mb.GetParameters(), first, nargs);
                if (score >= 0 && score < bestScore)
                {
                    best = mb;
                    bestScore = score;
                }
            }
            if (best == null)
            {
                string name = candidates.Length > 0 ? candidates[0].DeclaringType + "." + candidates[0].Name : "?";
                return LuaAPI.luaL_error(L, "invalid arguments to " + name);
            }
            ParameterInfo[] ps = best.GetParameters();
            object[] args = new object[ps.Length];
            int luaIdx = first;
            int last = first + nargs - 1;
            for (int i = 0; i < ps.Length; i++)
            {
                ParameterInfo p = ps[i];
                Type pt = p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType;
                if (p.IsOut && p.ParameterType.IsByRef)
                {
                    args[i] = pt.IsValueType ? Activator.CreateInstance(pt) : null;
                    continue;
                }
                if (i == ps.Length - 1 && p.IsDefined(typeof(ParamArrayAttribute), false))
                {
                    Type et = pt.GetElementType();
                    int count = Math.Max(0, last - luaIdx + 1);
                    Array rest = Array.CreateInstance(et, count);
                    for (int j = 0; j < count; j++)
                    {
                        rest.SetValue(Arg(L, luaIdx + j, et), j);
                    }
                    args[i] = rest;
                    luaIdx = last + 1;
                    continue;
                }
                if (luaIdx <= last)
                {
                    args[i] = Arg(L, luaIdx++, pt);
                }
                else
                {
                    args[i] = p.DefaultValue;
                }
            }
            object ret;
            try
            {
                ret = best is ConstructorInfo ? ((ConstructorInfo)best).Invoke(args) : best.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException ?? e;
            }
            int n = 0;
            MethodInfo mi = best as MethodInfo;
            if (best is ConstructorInfo || mi.ReturnType != typeof(void))
            {
                translator.Push(L, ret);
                n++;
            }
            for (int i = 0; i < ps.Length; i++)
            {
                if (ps[i].ParameterType.IsByRef)
                {
                    translator.Push(L, args[i]);
                    n++;
                }
            }
            return n;
        }

        // -1 when the parameters do not take the Lua arguments, else a cost (lower fits better).
        int Match(IntPtr L, ParameterInfo[] ps, int first, int nargs)
        {
            int score = 0;
            int luaIdx = first;
            int last = first + nargs - 1;
            for (int i = 0; i < ps.Length; i++)
            {
                ParameterInfo p = ps[i];
                Type pt = p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType;
                if (p.IsOut && p.ParameterType.IsByRef)
                {
                    continue;
                }
                if (i == ps.Length - 1 && p.IsDefined(typeof(ParamArrayAttribute), false))
                {
                    Type et = pt.GetElementType();
                    if (luaIdx == last && translator.Assignable(L, luaIdx, pt) && LuaAPI.lua_type(L, luaIdx) != LuaTypes.LUA_TNIL)
                    {
                        return score;
                    }
                    for (; luaIdx <= last; luaIdx++)
                    {
                        if (!translator.Assignable(L, luaIdx, et))
                        {
                            return -1;
                        }
                    }
                    return score + 10;
                }
                if (luaIdx > last)
                {
                    if (!p.HasDefaultValue)
                    {
                        return -1;
                    }
                    score += 5;
                    continue;
                }
                if (!translator.Assignable(L, luaIdx, pt))
                {
                    return -1;
                }
                score += Cost(L, luaIdx, pt);
                luaIdx++;
            }
            return luaIdx > last ? score : -1;
        }

        static int Cost(IntPtr L, int idx, Type pt)
        {
            if (pt == typeof(object))
            {
                return 2;
            }
            if (LuaAPI.lua_type(L, idx) == LuaTypes.LUA_TNUMBER)
            {
                bool isInt = LuaAPI.lua_isinteger(L, idx);
                bool intParam = pt != typeof(float) && pt != typeof(double) && pt != typeof(decimal);
                if (isInt != intParam)
                {
                    return 1;
                }
            }
            return 0;
        }

        // obj:Event('+', handler) / obj:Event('-', handler); Class.Event('+', handler) for statics.
        void PushEventFunction(IntPtr L, EventInfo ev, bool isStatic)
        {
            LuaCSFunction f = l =>
            {
                try
                {
                    int first = isStatic ? 1 : 2;
                    object target = isStatic ? null : translator.FastGetCSObj(l, 1);
                    string op = LuaAPI.lua_tostring(l, first);
                    Delegate handler = (Delegate)translator.GetObject(l, first + 1, ev.EventHandlerType);
                    if (op == "+")
                    {
                        ev.AddEventHandler(target, handler);
                    }
                    else if (op == "-")
                    {
                        ev.RemoveEventHandler(target, handler);
                    }
                    else
                    {
                        return LuaAPI.luaL_error(l, "event " + ev.Name + " takes '+' or '-'");
                    }
                    return 0;
                }
                catch (Exception e)
                {
                    return LuaAPI.luaL_error(l, "c# exception:" + Unwrap(e));
                }
            };
            translator.PushCSFunction(L, f);
        }

        static Exception Unwrap(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            return e;
        }
    }
}
