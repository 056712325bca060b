// Stand-in for XLua's DelegateBridgeBase: one Lua function (a registry reference) that C# calls
// as a delegate. The generated DelegateBridge in src supplies typed methods for the delegate types
// it knows; any other delegate type gets a bridge built here by reflection.
using System;
using System.Linq.Expressions;
using System.Reflection;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public abstract class DelegateBridgeBase : LuaBase
    {
        protected int errorFuncRef;

        public DelegateBridgeBase(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
            errorFuncRef = luaenv.errorFuncRef;
        }

        public virtual Delegate GetDelegateByType(Type type)
        {
            return null;
        }

        // Calls the Lua function with args and converts its first result to returnType.
        public object InvokeDynamic(object[] args, Type returnType)
        {
            IntPtr L = luaEnv.L;
            ObjectTranslator translator = luaEnv.translator;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            for (int i = 0; i < args.Length; i++)
            {
                translator.Push(L, args[i]);
            }
            bool hasResult = returnType != typeof(void);
            if (LuaAPI.lua_pcall(L, args.Length, hasResult ? 1 : 0, errFunc) != 0)
            {
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            }
            object ret = null;
            if (hasResult)
            {
                ret = translator.GetObject(L, errFunc + 1, returnType);
                if (ret == null && returnType.IsValueType)
                {
                    ret = Activator.CreateInstance(returnType);
                }
            }
            LuaAPI.lua_settop(L, errFunc - 1);
            return ret;
        }

        internal Delegate BuildReflectionDelegate(Type delegateType)
        {
            MethodInfo invoke = delegateType.GetMethod("Invoke");
            ParameterInfo[] ps = invoke.GetParameters();
            ParameterExpression[] parameters = new ParameterExpression[ps.Length];
            Expression[] boxed = new Expression[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                parameters[i] = Expression.Parameter(ps[i].ParameterType, ps[i].Name);
                boxed[i] = Expression.Convert(parameters[i], typeof(object));
            }
            Expression call = Expression.Call(Expression.Constant(this), typeof(DelegateBridgeBase).GetMethod("InvokeDynamic"),
                Expression.NewArrayInit(typeof(object), boxed), Expression.Constant(invoke.ReturnType, typeof(Type)));
            Expression body = invoke.ReturnType == typeof(void) ? (Expression)call : Expression.Convert(call, invoke.ReturnType);
            return Expression.Lambda(delegateType, body, parameters).Compile();
        }
    }
}
