/*
 * Keeps one MixedValue per type for defaults and one per type for temporaries, each created on
 * first request. A TempValue result is overwritten by the next TempValue call for the same type,
 * so read it before making that call.
 */
using System;
using System.Collections.Generic;


public class MixValuePool
{
    private static Dictionary<Type, MixedValue> defaultVals = new Dictionary<Type, MixedValue>();
    private static Dictionary<Type, MixedValue> tmp = new Dictionary<Type, MixedValue>();
    
    public static MixedValue Default<T>()
    {
        MixedValue val;
        Type t = typeof(T);
        if (!defaultVals.TryGetValue(t, out val))
        {
            val = MixedValue.New<T>(default(T));
            defaultVals.Add(t, val);
        }
        
        return val;
    }
    
    public static MixedValue TempValue<T>(T val)
    {
        MixedValue mVal;
        Type t = typeof(T);
        if (!tmp.TryGetValue(t, out mVal))
        {
            mVal = MixedValue.New<T>(default(T));
            tmp.Add(t, mVal);
        }
        mVal.SetValue(val);
        return mVal;
    }
}
