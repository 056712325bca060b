using System;

namespace XLua
{
    /// <summary>
    /// The register methods ObjectTranslator.TypeRegistrations.cs's initer calls, beside the GetFunc they take.
    /// </summary>
    public partial class ObjectTranslator
    {
        // A typed Get of src becomes the reader GetObject uses for T; the generic Get<T> of the
        // stand-in is the general conversion already, so it is not registered.
        public void RegisterCaster<T>(GetFunc<T> caster)
        {
            if (caster.Method.IsGenericMethod)
            {
                return;
            }
            AddCustomCaster(typeof(T), (L, idx, target) =>
            {
                T val;
                caster(L, idx, out val);
                return val;
            });
        }

        public void RegisterPushAndGetAndUpdate<T>(Action<IntPtr, T> push, GetFunc<T> get, Action<IntPtr, int, T> update)
        {
            AddCustomPushAndUpdate(typeof(T), (L, o) => push(L, (T)o), (L, idx, o) => update(L, idx, (T)o));
            RegisterCaster(get);
        }
    }
}
