// Stand-in for XLua's ObjectTranslator core (the generated pieces in src/XLua are partial parts of
// this class): C# objects in Lua as userdata (one per object, one metatable per type), structs by
// value, conversion both ways, the generated wraps loaded on first use, and reflection for the rest.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using LuaAPI = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua
{
    public class ObjectCasters
    {
        readonly ObjectTranslator translator;
        readonly Dictionary<Type, ObjectCast> casters = new Dictionary<Type, ObjectCast>();

        public ObjectCasters(ObjectTranslator translator)
        {
            this.translator = translator;
        }

        // The general conversion for a type; it never goes through the type's own registered Get,
        // so a registered Get may fall back on it.
        public ObjectCast GetCaster(Type type)
        {
            // Every type gets the same fallback, which calls ConvertTo, in this stub; XLua's
            // ObjectCasters instead builds casters for particular kinds of type, such as
            // primitives, arrays, delegates and nullables.
            ObjectCast caster;
            if (!casters.TryGetValue(type, out caster))
            {
                caster = (L, idx, target) => translator.ConvertTo(L, idx, type);
                casters[type] = caster;
            }
            return caster;
        }

        public void AddCaster(Type type, ObjectCast caster)
        {
            casters[type] = caster;
        }
    }

    public partial class ObjectTranslator
    {
        internal readonly LuaEnv luaEnv;
        internal readonly IntPtr mainL;
        public ObjectCasters objectCasters;

        public int UnityEngineVector2_TypeID = -1;
        public int UnityEngineVector3_TypeID = -1;
        public int UnityEngineVector4_TypeID = -1;
        public int UnityEngineColor_TypeID = -1;
        public int UnityEngineQuaternion_TypeID = -1;
        public int UnityEngineRay_TypeID = -1;
        public int UnityEngineBounds_TypeID = -1;
        public int UnityEngineRay2D_TypeID = -1;

        static readonly List<Action<ObjectTranslator>> initers = new List<Action<ObjectTranslator>>();

        // C# objects held by Lua: index in the userdata -> object.
        readonly Dictionary<int, object> objects = new Dictionary<int, object>();
        readonly Stack<int> freeIndexes = new Stack<int>();
        int nextIndex = 1;
        readonly Dictionary<object, int> reverseMap = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        readonly Dictionary<object, int> enumMap = new Dictionary<object, int>();
        int cacheRef;

        readonly Dictionary<Type, int> typeIdMap = new Dictionary<Type, int>();
        readonly Dictionary<int, Type> typeMap = new Dictionary<int, Type>();
        readonly Dictionary<Type, Action<IntPtr>> delayWrap = new Dictionary<Type, Action<IntPtr>>();
        readonly Dictionary<Type, int> classRefs = new Dictionary<Type, int>();

        readonly Dictionary<Type, Action<IntPtr, object>> customPush = new Dictionary<Type, Action<IntPtr, object>>();
        readonly Dictionary<Type, Action<IntPtr, int, object>> customUpdate = new Dictionary<Type, Action<IntPtr, int, object>>();
        readonly Dictionary<Type, ObjectCast> customCasters = new Dictionary<Type, ObjectCast>();

        readonly List<Delegate> keepAlive = new List<Delegate>();
        /// <summary>
        /// Bridges are held by strong reference, keyed by the Lua function's pointer, until
        /// ReleaseBridges clears them; XLua instead keeps its delegate bridges by weak reference,
        /// keyed by a registry reference.
        /// </summary>
        readonly Dictionary<IntPtr, DelegateBridgeBase> bridges = new Dictionary<IntPtr, DelegateBridgeBase>();

        int wrapFuncRef = -1;
        int gcFuncRef = -1;

        public static void AddIniter(Action<ObjectTranslator> initer)
        {
            initers.Add(initer);
        }

        public ObjectTranslator(LuaEnv luaenv, IntPtr L)
        {
            luaEnv = luaenv;
            mainL = L;
            objectCasters = new ObjectCasters(this);
            RegisterUnityStructs();
            foreach (Type nested in typeof(ObjectTranslator).GetNestedTypes(BindingFlags.NonPublic | BindingFlags.Public))
            {
                if (nested.Name.StartsWith("IniterAdder", StringComparison.Ordinal))
                {
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(nested.TypeHandle);
                }
            }
            foreach (Action<ObjectTranslator> initer in initers)
            {
                initer(this);
            }
        }

        // Called by LuaEnv once the Lua helpers exist: the function wrapper and the object cache.
        internal void OpenLib(IntPtr L, int wrapRef)
        {
            wrapFuncRef = wrapRef;
            LuaAPI.lua_newtable(L);
            LuaAPI.lua_newtable(L);
            LuaAPI.lua_pushstring(L, "v");
            LuaAPI.lua_setfield(L, -2, "__mode");
            LuaAPI.lua_setmetatable(L, -2);
            cacheRef = LuaAPI.luaL_ref(L);
            LuaCSFunction gc = ObjectGC;
            keepAlive.Add(gc);
            LuaAPI.lua_pushcclosure(L, Marshal.GetFunctionPointerForDelegate(gc), 0);
            gcFuncRef = LuaAPI.luaL_ref(L);
        }

        // ------------------------------------------------------------------ registration

        public void DelayWrapLoader(Type type, Action<IntPtr> loader)
        {
            delayWrap[type] = loader;
        }

        // RegisterCaster and RegisterPushAndGetAndUpdate are in src/XLua/ObjectTranslator.RegisterMethods.cs, beside
        // the GetFunc delegate they take (ObjectTranslator.TypeRegistrations.cs).
        internal void AddCustomCaster(Type type, ObjectCast caster)
        {
            customCasters[type] = caster;
        }

        internal void AddCustomPushAndUpdate(Type type, Action<IntPtr, object> push, Action<IntPtr, int, object> update)
        {
            customPush[type] = push;
            customUpdate[type] = update;
        }

        // Pushes a C# function as a Lua function. It is wrapped in a Lua function that turns the
        // (ErrorMarker, message) results of luaL_error into a real Lua error.
        public void PushCSFunction(IntPtr L, LuaCSFunction f)
        {
            keepAlive.Add(f);
            LuaAPI.lua_getref(L, wrapFuncRef);
            LuaAPI.lua_pushcclosure(L, Marshal.GetFunctionPointerForDelegate(f), 0);
            LuaAPI.lua_pcall(L, 1, 1, 0);
        }

        // ------------------------------------------------------------------ types and metatables

        public int getTypeId(IntPtr L, Type type, out bool isFirst)
        {
            int id;
            if (typeIdMap.TryGetValue(type, out id))
            {
                isFirst = false;
                return id;
            }
            isFirst = true;
            LuaAPI.lua_newtable(L);
            LuaAPI.lua_getref(L, gcFuncRef);
            LuaAPI.lua_setfield(L, -2, "__gc");
            PushCSFunction(L, luaEnv.reflection.ObjIndex);
            LuaAPI.lua_setfield(L, -2, "__index");
            PushCSFunction(L, luaEnv.reflection.ObjNewIndex);
            LuaAPI.lua_setfield(L, -2, "__newindex");
            PushCSFunction(L, luaEnv.reflection.ObjToString);
            LuaAPI.lua_setfield(L, -2, "__tostring");
            PushCSFunction(L, luaEnv.reflection.ObjEq);
            LuaAPI.lua_setfield(L, -2, "__eq");
            luaEnv.reflection.AddMetaMethods(L, type);
            id = LuaAPI.luaL_ref(L);
            typeIdMap[type] = id;
            typeMap[id] = type;

            Action<IntPtr> loader;
            if (delayWrap.TryGetValue(type, out loader) || (loader = FindWrap(type)) != null)
            {
                delayWrap.Remove(type);
                int top = LuaAPI.lua_gettop(L);
                loader(L);
                LuaAPI.lua_settop(L, top);
            }
            return id;
        }

        // A generated wrap that XLua_Gen_Initer_Register__ did not hand over (while that file is
        // not in the build): CSObjectWrap.<full name without dots>Wrap.__Register.
        static Action<IntPtr> FindWrap(Type type)
        {
            if (type.FullName == null)
            {
                return null;
            }
            Type wrap = typeof(ObjectTranslator).Assembly.GetType("CSObjectWrap." + type.FullName.Replace(".", "").Replace("+", "") + "Wrap");
            MethodInfo register = wrap == null ? null : wrap.GetMethod("__Register", BindingFlags.Public | BindingFlags.Static, null, new Type[] { typeof(IntPtr) }, null);
            return register == null ? null : (Action<IntPtr>)Delegate.CreateDelegate(typeof(Action<IntPtr>), register);
        }

        public int GetTypeId(IntPtr L, Type type)
        {
            bool isFirst;
            return getTypeId(L, type, out isFirst);
        }

        internal Type TypeOfId(int id)
        {
            Type type;
            typeMap.TryGetValue(id, out type);
            return type;
        }

        // Pushes the class table that Lua's CS.<Type> gives: the generated wrap's if there is one,
        // else a reflection one.
        public void PushClassTable(IntPtr L, Type type)
        {
            int r;
            if (!classRefs.TryGetValue(type, out r))
            {
                GetTypeId(L, type);
                if (!classRefs.TryGetValue(type, out r))
                {
                    luaEnv.reflection.BuildClassTable(L, type);
                    r = classRefs[type];
                }
            }
            LuaAPI.lua_getref(L, r);
        }

        // The class table is on the top of the stack; it stays there.
        internal void SetClassTable(IntPtr L, Type type)
        {
            LuaAPI.lua_pushvalue(L, -1);
            classRefs[type] = LuaAPI.luaL_ref(L);
        }

        public bool HasWrap(Type type)
        {
            return delayWrap.ContainsKey(type);
        }

        // ------------------------------------------------------------------ objects

        int AddObject(object obj)
        {
            int index = freeIndexes.Count > 0 ? freeIndexes.Pop() : nextIndex++;
            objects[index] = obj;
            return index;
        }

        void PushObject(IntPtr L, object obj, Type type)
        {
            bool cacheable = !type.IsValueType || type.IsEnum;
            Dictionary<object, int> map = type.IsEnum ? enumMap : reverseMap;
            int index;
            if (cacheable && map.TryGetValue(obj, out index))
            {
                LuaAPI.lua_getref(L, cacheRef);
                LuaAPI.lua_rawgeti(L, -1, index);
                if (LuaAPI.lua_type(L, -1) == LuaTypes.LUA_TUSERDATA)
                {
                    LuaAPI.lua_remove(L, -2);
                    return;
                }
                LuaAPI.lua_pop(L, 2);
            }
            int typeId = GetTypeId(L, type);
            index = AddObject(obj);
            if (cacheable)
            {
                map[obj] = index;
            }
            IntPtr block = LuaAPI.lua_newuserdatauv(L, (UIntPtr)4, 0);
            Marshal.WriteInt32(block, index);
            LuaAPI.lua_getref(L, typeId);
            LuaAPI.lua_setmetatable(L, -2);
            if (cacheable)
            {
                LuaAPI.lua_getref(L, cacheRef);
                LuaAPI.lua_pushvalue(L, -2);
                LuaAPI.lua_rawseti(L, -2, index);
                LuaAPI.lua_pop(L, 1);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        int ObjectGC(IntPtr L)
        {
            if (LuaAPI.xlua_gettypeid(L, 1) != -1)
            {
                return 0;
            }
            IntPtr block = LuaAPI.lua_touserdata(L, 1);
            if (block == IntPtr.Zero)
            {
                return 0;
            }
            int index = Marshal.ReadInt32(block);
            object obj;
            if (objects.TryGetValue(index, out obj))
            {
                objects.Remove(index);
                freeIndexes.Push(index);
                if (obj != null)
                {
                    Dictionary<object, int> map = obj is Enum ? enumMap : reverseMap;
                    int mapped;
                    if (map.TryGetValue(obj, out mapped) && mapped == index)
                    {
                        map.Remove(obj);
                    }
                }
            }
            return 0;
        }

        public object FastGetCSObj(IntPtr L, int index)
        {
            if (LuaAPI.lua_type(L, index) != LuaTypes.LUA_TUSERDATA)
            {
                return null;
            }
            int typeId = LuaAPI.xlua_gettypeid(L, index);
            if (typeId != -1)
            {
                return UnpackStruct(L, index, typeId);
            }
            IntPtr block = LuaAPI.lua_touserdata(L, index);
            object obj;
            objects.TryGetValue(Marshal.ReadInt32(block), out obj);
            return obj;
        }

        object UnpackStruct(IntPtr L, int index, int typeId)
        {
            Type type = TypeOfId(typeId);
            IntPtr buff = LuaAPI.lua_touserdata(L, index);
            return type == null ? null : CopyByValue.UnPackBoxed(type, buff);
        }

        // Puts a changed value back where Lua holds it: into a struct userdata's bytes, or in place
        // of the boxed value an object userdata stands for.
        public void Update(IntPtr L, int index, object obj)
        {
            if (obj == null)
            {
                return;
            }
            index = LuaAPI.lua_absindex(L, index);
            Action<IntPtr, int, object> update;
            if (customUpdate.TryGetValue(obj.GetType(), out update))
            {
                update(L, index, obj);
                return;
            }
            UpdateBoxed(L, index, obj);
        }

        internal void UpdateBoxed(IntPtr L, int index, object obj)
        {
            if (LuaAPI.lua_type(L, index) != LuaTypes.LUA_TUSERDATA || LuaAPI.xlua_gettypeid(L, index) != -1)
            {
                throw new Exception("try to update a data with lua type:" + LuaAPI.lua_type(L, index));
            }
            objects[Marshal.ReadInt32(LuaAPI.lua_touserdata(L, index))] = obj;
        }

        // ------------------------------------------------------------------ push

        public void Push(IntPtr L, object o)
        {
            if (o == null)
            {
                LuaAPI.lua_pushnil(L);
                return;
            }
            Type type = o.GetType();
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    LuaAPI.lua_pushboolean(L, (bool)o);
                    return;
                case TypeCode.String:
                    LuaAPI.lua_pushstring(L, (string)o);
                    return;
                case TypeCode.Int32:
                    if (type.IsEnum)
                    {
                        break;
                    }
                    LuaAPI.lua_pushinteger(L, (int)o);
                    return;
                case TypeCode.Int64:
                case TypeCode.Int16:
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.Char:
                    if (type.IsEnum)
                    {
                        break;
                    }
                    LuaAPI.lua_pushinteger(L, Convert.ToInt64(o));
                    return;
                case TypeCode.UInt64:
                    if (type.IsEnum)
                    {
                        break;
                    }
                    LuaAPI.lua_pushinteger(L, unchecked((long)(ulong)o));
                    return;
                case TypeCode.Single:
                case TypeCode.Double:
                // Decimal goes to Lua as a double here, so precision can be lost; XLua instead
                // pushes decimal as a struct value.
                case TypeCode.Decimal:
                    LuaAPI.lua_pushnumber(L, Convert.ToDouble(o));
                    return;
            }
            if (o is LuaBase)
            {
                ((LuaBase)o).push(L);
                return;
            }
            if (o is IntPtr)
            {
                LuaAPI.lua_pushlightuserdata(L, (IntPtr)o);
                return;
            }
            if (o is LuaCSFunction)
            {
                PushCSFunction(L, (LuaCSFunction)o);
                return;
            }
            Action<IntPtr, object> push;
            if (customPush.TryGetValue(type, out push))
            {
                push(L, o);
                return;
            }
            PushObject(L, o, type);
        }

        public void PushAny(IntPtr L, object o)
        {
            Push(L, o);
        }

        public void PushByType<T>(IntPtr L, T o)
        {
            // The static type T plays no part here: only the runtime type chooses how to push, and
            // a null value gives nil. XLua instead first looks for a push function registered for
            // typeof(T).
            Push(L, o);
        }

        // ------------------------------------------------------------------ get

        // The general conversion, or the type's own typed Get of src when one is registered (a
        // registered Get never falls back on this generic one, so they cannot call each other).
        public void Get<T>(IntPtr L, int index, out T val)
        {
            ObjectCast caster;
            object o = customCasters.TryGetValue(typeof(T), out caster) ? caster(L, LuaAPI.lua_absindex(L, index), null) : ConvertTo(L, index, typeof(T));
            val = o == null ? default(T) : (T)o;
        }

        public object GetObject(IntPtr L, int index, Type type)
        {
            index = LuaAPI.lua_absindex(L, index);
            ObjectCast caster;
            if (customCasters.TryGetValue(type, out caster))
            {
                return caster(L, index, null);
            }
            return ConvertTo(L, index, type);
        }

        public T GetByType<T>(IntPtr L, int index)
        {
            T val;
            Get(L, index, out val);
            return val;
        }

        public bool Assignable<T>(IntPtr L, int index)
        {
            return Assignable(L, index, typeof(T));
        }

        public bool Assignable(IntPtr L, int index, Type type)
        {
            LuaTypes lt = LuaAPI.lua_type(L, index);
            Type under = Nullable.GetUnderlyingType(type);
            if (under != null)
            {
                if (lt == LuaTypes.LUA_TNIL || lt == LuaTypes.LUA_TNONE)
                {
                    return true;
                }
                type = under;
            }
            if (type == typeof(object))
            {
                return true;
            }
            switch (lt)
            {
                case LuaTypes.LUA_TNIL:
                case LuaTypes.LUA_TNONE:
                    return !type.IsValueType;
                case LuaTypes.LUA_TNUMBER:
                    return type.IsPrimitive && type != typeof(bool) && type != typeof(IntPtr) || type.IsEnum || type == typeof(decimal);
                case LuaTypes.LUA_TBOOLEAN:
                    return type == typeof(bool);
                case LuaTypes.LUA_TSTRING:
                    return type == typeof(string) || type == typeof(byte[]) || type.IsEnum;
                case LuaTypes.LUA_TLIGHTUSERDATA:
                    return type == typeof(IntPtr);
                case LuaTypes.LUA_TFUNCTION:
                    return typeof(Delegate).IsAssignableFrom(type) && type != typeof(Delegate) || type == typeof(LuaFunction);
                case LuaTypes.LUA_TTABLE:
                    if (type == typeof(LuaTable) || type.IsArray)
                    {
                        return true;
                    }
                    if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(List<>) || type.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
                    {
                        return true;
                    }
                    if (type.IsValueType)
                    {
                        return !type.IsPrimitive && !type.IsEnum;
                    }
                    return type.IsClass && !type.IsAbstract && type != typeof(string) && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null;
                case LuaTypes.LUA_TUSERDATA:
                    {
                        int typeId = LuaAPI.xlua_gettypeid(L, index);
                        if (typeId != -1)
                        {
                            Type st = TypeOfId(typeId);
                            return st != null && type.IsAssignableFrom(st);
                        }
                        object obj = FastGetCSObj(L, index);
                        return obj != null && type.IsInstanceOfType(obj);
                    }
            }
            return false;
        }

        // The natural C# value of a Lua value: integer -> long, float -> double, table -> LuaTable,
        // function -> LuaFunction, userdata -> its object.
        public object ToNatural(IntPtr L, int index)
        {
            switch (LuaAPI.lua_type(L, index))
            {
                case LuaTypes.LUA_TNUMBER:
                    if (LuaAPI.lua_isinteger(L, index))
                    {
                        return LuaAPI.lua_toint64(L, index);
                    }
                    return LuaAPI.lua_tonumber(L, index);
                case LuaTypes.LUA_TBOOLEAN:
                    return LuaAPI.lua_toboolean(L, index);
                case LuaTypes.LUA_TSTRING:
                    return LuaAPI.lua_tostring(L, index);
                case LuaTypes.LUA_TTABLE:
                    LuaAPI.lua_pushvalue(L, index);
                    return new LuaTable(LuaAPI.luaL_ref(L), luaEnv);
                case LuaTypes.LUA_TFUNCTION:
                    LuaAPI.lua_pushvalue(L, index);
                    return new LuaFunction(LuaAPI.luaL_ref(L), luaEnv);
                case LuaTypes.LUA_TUSERDATA:
                    return FastGetCSObj(L, index);
                case LuaTypes.LUA_TLIGHTUSERDATA:
                    return LuaAPI.lua_touserdata(L, index);
            }
            return null;
        }

        // The general Lua -> C# conversion.
        internal object ConvertTo(IntPtr L, int index, Type type)
        {
            index = LuaAPI.lua_absindex(L, index);
            LuaTypes lt = LuaAPI.lua_type(L, index);
            if (lt == LuaTypes.LUA_TNIL || lt == LuaTypes.LUA_TNONE)
            {
                return null;
            }
            if (type == typeof(object))
            {
                return ToNatural(L, index);
            }
            Type under = Nullable.GetUnderlyingType(type);
            if (under != null)
            {
                type = under;
            }
            switch (lt)
            {
                case LuaTypes.LUA_TNUMBER:
                    return NumberTo(L, index, type);
                case LuaTypes.LUA_TBOOLEAN:
                    if (type == typeof(bool))
                    {
                        return LuaAPI.lua_toboolean(L, index);
                    }
                    break;
                case LuaTypes.LUA_TSTRING:
                    if (type == typeof(string))
                    {
                        return LuaAPI.lua_tostring(L, index);
                    }
                    if (type == typeof(byte[]))
                    {
                        return LuaAPI.lua_tobytes(L, index);
                    }
                    if (type.IsEnum)
                    {
                        return Enum.Parse(type, LuaAPI.lua_tostring(L, index));
                    }
                    if (type.IsPrimitive && LuaAPI.lua_type(L, index) == LuaTypes.LUA_TSTRING)
                    {
                        return Convert.ChangeType(LuaAPI.lua_tostring(L, index), type, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    break;
                case LuaTypes.LUA_TLIGHTUSERDATA:
                    if (type == typeof(IntPtr))
                    {
                        return LuaAPI.lua_touserdata(L, index);
                    }
                    break;
                case LuaTypes.LUA_TFUNCTION:
                    if (type == typeof(LuaFunction))
                    {
                        LuaAPI.lua_pushvalue(L, index);
                        return new LuaFunction(LuaAPI.luaL_ref(L), luaEnv);
                    }
                    if (typeof(Delegate).IsAssignableFrom(type))
                    {
                        return CreateDelegateBridge(L, type, index);
                    }
                    break;
                case LuaTypes.LUA_TTABLE:
                    return TableTo(L, index, type);
                case LuaTypes.LUA_TUSERDATA:
                    {
                        object obj = FastGetCSObj(L, index);
                        if (obj == null || type.IsInstanceOfType(obj))
                        {
                            return obj;
                        }
                        if (type.IsEnum && obj.GetType().IsEnum)
                        {
                            return Enum.ToObject(type, Convert.ToInt64(obj));
                        }
                        if (type.IsPrimitive && obj is IConvertible)
                        {
                            return Convert.ChangeType(obj, type);
                        }
                        break;
                    }
            }
            throw new InvalidCastException("can not convert lua " + lt + " to " + type);
        }

        static object NumberTo(IntPtr L, int index, Type type)
        {
            bool isInt = LuaAPI.lua_isinteger(L, index);
            if (type.IsEnum)
            {
                return Enum.ToObject(type, LuaAPI.lua_toint64(L, index));
            }
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Int32: return (int)LuaAPI.lua_toint64(L, index);
                case TypeCode.Int64: return LuaAPI.lua_toint64(L, index);
                case TypeCode.Int16: return (short)LuaAPI.lua_toint64(L, index);
                case TypeCode.SByte: return (sbyte)LuaAPI.lua_toint64(L, index);
                case TypeCode.Byte: return (byte)LuaAPI.lua_toint64(L, index);
                case TypeCode.UInt16: return (ushort)LuaAPI.lua_toint64(L, index);
                case TypeCode.UInt32: return (uint)LuaAPI.lua_toint64(L, index);
                case TypeCode.UInt64: return (ulong)LuaAPI.lua_toint64(L, index);
                case TypeCode.Char: return (char)LuaAPI.lua_toint64(L, index);
                case TypeCode.Single: return (float)LuaAPI.lua_tonumber(L, index);
                case TypeCode.Double: return LuaAPI.lua_tonumber(L, index);
                case TypeCode.Decimal: return (decimal)LuaAPI.lua_tonumber(L, index);
                case TypeCode.String: return LuaAPI.lua_tostring(L, index);
            }
            if (type == typeof(object) || type == typeof(ValueType))
            {
                return isInt ? (object)LuaAPI.lua_toint64(L, index) : LuaAPI.lua_tonumber(L, index);
            }
            throw new InvalidCastException("can not convert lua number to " + type);
        }

        // A Lua table read as a C# value: LuaTable, array, List, Dictionary, or a struct/class filled
        // field by field (missing keys keep their defaults).
        object TableTo(IntPtr L, int index, Type type)
        {
            if (type == typeof(LuaTable))
            {
                LuaAPI.lua_pushvalue(L, index);
                return new LuaTable(LuaAPI.luaL_ref(L), luaEnv);
            }
            if (type.IsArray)
            {
                Type et = type.GetElementType();
                int n = LuaAPI.xlua_objlen(L, index);
                Array arr = Array.CreateInstance(et, n);
                for (int i = 0; i < n; i++)
                {
                    LuaAPI.lua_rawgeti(L, index, i + 1);
                    arr.SetValue(ConvertElement(L, et), i);
                    LuaAPI.lua_pop(L, 1);
                }
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(type);
                int n = LuaAPI.xlua_objlen(L, index);
                for (int i = 0; i < n; i++)
                {
                    LuaAPI.lua_rawgeti(L, index, i + 1);
                    list.Add(ConvertElement(L, et));
                    LuaAPI.lua_pop(L, 1);
                }
                return list;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                Type[] args = type.GetGenericArguments();
                IDictionary dict = (IDictionary)Activator.CreateInstance(type);
                LuaAPI.lua_pushnil(L);
                while (LuaAPI.lua_next(L, index) != 0)
                {
                    object key = GetObject(L, -2, args[0]);
                    dict[key] = ConvertElement(L, args[1]);
                    LuaAPI.lua_pop(L, 1);
                }
                return dict;
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsAbstract || typeof(Delegate).IsAssignableFrom(type))
            {
                throw new InvalidCastException("can not convert lua table to " + type);
            }
            object obj = Activator.CreateInstance(type);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (LuaAPI.lua_getfield(L, index, field.Name) != (int)LuaTypes.LUA_TNIL)
                {
                    field.SetValue(obj, ConvertElement(L, field.FieldType));
                }
                LuaAPI.lua_pop(L, 1);
            }
            foreach (PropertyInfo prop in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!prop.CanWrite || prop.GetIndexParameters().Length != 0)
                {
                    continue;
                }
                if (LuaAPI.lua_getfield(L, index, prop.Name) != (int)LuaTypes.LUA_TNIL)
                {
                    prop.SetValue(obj, ConvertElement(L, prop.PropertyType));
                }
                LuaAPI.lua_pop(L, 1);
            }
            return obj;
        }

        object ConvertElement(IntPtr L, Type type)
        {
            object o = GetObject(L, -1, type);
            if (o == null && type.IsValueType)
            {
                return Activator.CreateInstance(type);
            }
            return o;
        }

        // ------------------------------------------------------------------ delegates

        // A Lua function as a C# delegate of `type`: the generated DelegateBridge's method when it
        // has one for the type, else a bridge built by reflection. One bridge per Lua function.
        public Delegate CreateDelegateBridge(IntPtr L, Type type, int index)
        {
            index = LuaAPI.lua_absindex(L, index);
            IntPtr key = LuaAPI.lua_topointer(L, index);
            DelegateBridgeBase bridge;
            if (!bridges.TryGetValue(key, out bridge))
            {
                LuaAPI.lua_pushvalue(L, index);
                int reference = LuaAPI.luaL_ref(L);
                bridge = NewBridge(reference);
                bridges[key] = bridge;
            }
            try
            {
                return bridge.GetDelegateByType(type);
            }
            catch (InvalidCastException)
            {
                return bridge.BuildReflectionDelegate(type);
            }
        }

        static ConstructorInfo generatedBridge;
        static bool generatedBridgeLooked;

        // The generated XLua.DelegateBridge of src when it is in the build, else a bridge that only
        // builds delegates by reflection.
        DelegateBridgeBase NewBridge(int reference)
        {
            if (!generatedBridgeLooked)
            {
                Type t = typeof(ObjectTranslator).Assembly.GetType("XLua.DelegateBridge");
                if (t != null)
                {
                    generatedBridge = t.GetConstructor(new Type[] { typeof(int), typeof(LuaEnv) });
                }
                generatedBridgeLooked = true;
            }
            if (generatedBridge != null)
            {
                return (DelegateBridgeBase)generatedBridge.Invoke(new object[] { reference, luaEnv });
            }
            return new ReflectionBridge(reference, luaEnv);
        }

        class ReflectionBridge : DelegateBridgeBase
        {
            public ReflectionBridge(int reference, LuaEnv luaenv) : base(reference, luaenv)
            {
            }

            public override Delegate GetDelegateByType(Type type)
            {
                return BuildReflectionDelegate(type);
            }
        }

        internal void ReleaseBridges()
        {
            bridges.Clear();
        }
    }
}
