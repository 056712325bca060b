/*
 * Holds one value of any type in a generic holder and remembers that type. SetValue swaps in a new
 * holder, so the stored type can change between calls. GetValue returns the value only when T is
 * exactly the stored type; otherwise it logs both type names and returns default(T).
 */
using System;


public class MixedValue
{
    private interface IMixedValue
    {
        Type GetValueType();
    }

    private class MixedValueImpl<T> : IMixedValue
    {
        public T Value = default(T);

        public Type GetValueType()
        {
            return typeof(T);
        }
    }


    private IMixedValue mValue = null;
    public MixedValue()
    {
        
    }
    
    public Type GetValueType()
    {
        if (mValue == null)
        {
            return null;
        }
        return mValue.GetValueType();
    }
    
    public T GetValue<T>()
    {
        if (mValue != null && mValue.GetValueType() == typeof(T))
        {
            // The cast cannot fail, because the check above matched the holder's own typeof(T).
            return (mValue as MixedValueImpl<T>).Value;
        }
        
        UnityEngine.Debug.LogError(string.Format("MixedValue类型是{0}，期望{1}",
                                                 mValue == null ? "null" : mValue.GetValueType().Name,
                                                 typeof(T).Name));
        return default(T);
    }
    
    public void SetValue<T>(T value)
    {
        //强制装箱，不用检查了
        MixedValueImpl<T> vImpl = new MixedValueImpl<T>();
        vImpl.Value = value;
        mValue = vImpl;
    }
    
    public static MixedValue New<T>(T value)
    {
        MixedValue val = new MixedValue();
        val.SetValue(value);
        return val;
    }
}
