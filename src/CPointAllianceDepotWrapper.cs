/*
 * Extension methods that fill a CPointAllianceDepot from a Lua-side struct and expose its fields
 * for typed reads and writes by string key. _TryGet and _TrySet pass the name of T through
 * GameUtils.GetTypeStr to get a category label. They then send the call to a private method for
 * that category, which switches on the key and moves the value through a MixedValue taken from
 * MixValuePool. Only the Int, Long, String and Double categories have keys; every other category
 * method returns false. Copy empties the two gameObject name fields, so those read back as empty
 * strings until _TrySet assigns them.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class CPointAllianceDepotWrapper
{
    /// <summary>
    /// Flattens the nested pointCommon fields and the depot-specific fields onto cls, overwriting
    /// each one. The struct is passed by ref, so it is not copied, and this method only reads it.
    /// </summary>
    public static void Copy(this CPointAllianceDepot cls, ref LuaWorldMapUtils.PointAllianceDepot pointStruct)
    {
        cls.pointType = pointStruct.pointCommon.pointType;
        cls.tileKey = pointStruct.pointCommon.tileKey;
        cls.pos = pointStruct.pointCommon.pos;
        cls.playerID = pointStruct.pointCommon.playerID;
        cls.name = pointStruct.pointCommon.name;
        cls.unionID = pointStruct.pointCommon.unionID;
        cls.unionFlag = pointStruct.pointCommon.unionFlag;
        cls.owner = pointStruct.pointCommon.owner;
        cls.battleID = pointStruct.pointCommon.battleID;
        cls.point = pointStruct.point;
        cls.prefab = pointStruct.prefab;
        cls.level = pointStruct.level;
        cls.unionIcon = pointStruct.unionIcon;
        cls.unionName = pointStruct.unionName;
        cls.state = pointStruct.state;
        cls.endTime = pointStruct.endTime;
        cls.delTime = pointStruct.delTime;
        // These two names are not taken from the struct. Every Copy discards whatever names cls
        // held before and leaves empty strings.
        cls.gameObjectName = string.Empty;
        cls.gameObjectPrefName = string.Empty;
    }

    /// <summary>
    /// Always assigns val, even on failure, using the default value the chosen category method
    /// supplies. For example, if T maps to "Int" and the key is "level", TryGetInt wraps cls.level
    /// and ret is true. With the key "point" under "Int", no case matches, so the result is false
    /// and val holds the Int32 default.
    /// </summary>
    public static bool _TryGet<T>(this CPointAllianceDepot cls, string key, out T val)
    {
        bool ret = false;
        MixedValue outVal;
        string typeStr = GameUtils.GetTypeStr(typeof(T).Name);
        // The labels here must match GetTypeStr's output exactly. A label with no case falls to
        // default.
        switch (typeStr)
        {
            case "Int":
                ret = cls.TryGetInt(key, out outVal);
                break;
            case "Long":
                ret = cls.TryGetLong(key, out outVal);
                break;
            case "Float":
                ret = cls.TryGetFloat(key, out outVal);
                break;
            case "Bool":
                ret = cls.TryGetBool(key, out outVal);
                break;
            case "Byte":
                ret = cls.TryGetByte(key, out outVal);
                break;
            case "String":
                ret = cls.TryGetString(key, out outVal);
                break;
            case "Double":
                ret = cls.TryGetDouble(key, out outVal);
                break;
            case "Int[]":
                ret = cls.TryGetIntArray(key, out outVal);
                break;
            case "Long[]":
                ret = cls.TryGetLongArray(key, out outVal);
                break;
            case "Float[]":
                ret = cls.TryGetFloatArray(key, out outVal);
                break;
            case "Bool[]":
                ret = cls.TryGetBoolArray(key, out outVal);
                break;
            case "Byte[]":
                ret = cls.TryGetByteArray(key, out outVal);
                break;
            case "String[]":
                ret = cls.TryGetStringArray(key, out outVal);
                break;
            case "Double[]":
                ret = cls.TryGetDoubleArray(key, out outVal);
                break;
            default:
                // The compiler needs outVal assigned before it is read below. Here it gets T's
                // default, and ret stays false.
                outVal = MixValuePool.Default<T>();
                break;
        }
        // On a key hit the wrapped value has the field's type, so this unwraps to T only when T
        // agrees with the category that was matched.
        val = outVal.GetValue<T>();
        return ret;
    }

    /// <summary>
    /// val is preset to the Int32 default, so a miss still returns a definite value. ret turns true
    /// only when a key matches.
    /// </summary>
    private static bool TryGetInt(this CPointAllianceDepot cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Int32>();
        bool ret = false;
        string text = key;
        // The string switch compares case-sensitively, so "Level" misses. A null key matches no
        // case and returns false.
        switch (text)
        {
            case "level":
                val = MixValuePool.TempValue(cls.level);
                ret = true;
                break;
            case "state":
                val = MixValuePool.TempValue(cls.state);
                ret = true;
                break;
            case "tileKey":
                val = MixValuePool.TempValue(cls.tileKey);
                ret = true;
                break;
            // pos is exposed as an Int, like tileKey, so reading it under any other category
            // fails.
            case "pos":
                val = MixValuePool.TempValue(cls.pos);
                ret = true;
                break;
            case "owner":
                val = MixValuePool.TempValue(cls.owner);
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// No float fields are exposed, so this always returns false with the Single default.
    /// </summary>
    private static bool TryGetFloat(this CPointAllianceDepot cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Single>();
        var ret = false;
        string text = key;
        switch (text)
        {
        }
        return ret;
    }

    /// <summary>
    /// The three 64-bit ids are reachable only through the Long category, so asking for them as Int
    /// fails.
    /// </summary>
    private static bool TryGetLong(this CPointAllianceDepot cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Int64>();
        bool ret = false;
        string text = key;
        switch (text)
        {
            case "playerID":
                val = MixValuePool.TempValue(cls.playerID);
                ret = true;
                break;
            case "unionID":
                val = MixValuePool.TempValue(cls.unionID);
                ret = true;
                break;
            case "battleID":
                val = MixValuePool.TempValue(cls.battleID);
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// Has no keys, so it always returns false with the Byte default.
    /// </summary>
    private static bool TryGetByte(this CPointAllianceDepot cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Byte>();
        var ret = false;
        string text = key;
        switch (text)
        {
        }
        return ret;
    }

    /// <summary>
    /// Nine keys, including both gameObject names. These read back as empty strings after Copy
    /// until they are set.
    /// </summary>
    private static bool TryGetString(this CPointAllianceDepot cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string>();
        bool ret = false;
        string text = key;
        switch (text)
        {
            case "point":
                val = MixValuePool.TempValue(cls.point);
                ret = true;
                break;
            case "prefab":
                val = MixValuePool.TempValue(cls.prefab);
                ret = true;
                break;
            case "unionIcon":
                val = MixValuePool.TempValue(cls.unionIcon);
                ret = true;
                break;
            case "unionName":
                val = MixValuePool.TempValue(cls.unionName);
                ret = true;
                break;
            case "pointType":
                val = MixValuePool.TempValue(cls.pointType);
                ret = true;
                break;
            case "name":
                val = MixValuePool.TempValue(cls.name);
                ret = true;
                break;
            case "unionFlag":
                val = MixValuePool.TempValue(cls.unionFlag);
                ret = true;
                break;
            case "gameObjectName":
                val = MixValuePool.TempValue(cls.gameObjectName);
                ret = true;
                break;
            case "gameObjectPrefName":
                val = MixValuePool.TempValue(cls.gameObjectPrefName);
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// Has no keys, so it always returns false with the Boolean default.
    /// </summary>
    private static bool TryGetBool(this CPointAllianceDepot cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Boolean>();
        var ret = false;
        string text = key;
        switch (text)
        {
        }
        return ret;
    }

    /// <summary>
    /// The two time fields are doubles and are matched only under the Double category.
    /// </summary>
    private static bool TryGetDouble(this CPointAllianceDepot cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Double>();
        bool ret = false;
        string text = key;
        switch (text)
        {
            case "endTime":
                val = MixValuePool.TempValue(cls.endTime);
                ret = true;
                break;
            case "delTime":
                val = MixValuePool.TempValue(cls.delTime);
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// Like every array getter below, this has no keys, so it returns false with the default for
    /// its array type.
    /// </summary>
    private static bool TryGetIntArray(this CPointAllianceDepot cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Int32[]>();
        var ret = false;
        string text = key;
        switch (text)
        {
        }
        return ret;
    }

    /// <summary>
    /// Has no keys, so it always returns false with the Single[] default.
    /// </summary>
    private static bool TryGetFloatArray(this CPointAllianceDepot cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Single[]>();
        var ret = false;
        string text = key;
        switch (text)
        {
        }
        return ret;
    }

    /// <summary>
    /// Has no keys, so it always returns false with the Int64[] default.
    /// </summary>
    private static bool TryGetLongArray(this CPointAllianceDepot cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Int64[]>();
        var ret = false;
        string text = key;
        switch (text)
        {
        }
        return ret;
    }

    /// <summary>
    /// Has no keys, so it always returns false with the Byte[] default.
    /// </summary>
    private static bool TryGetByteArray(this CPointAllianceDepot cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Byte[]>();
        var ret = false;
        string text = key;
        switch (text)
        {
        }
        return ret;
    }

    /// <summary>
    /// Has no keys, so it always returns false with the String[] default.
    /// </summary>
    private static bool TryGetStringArray(this CPointAllianceDepot cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<String[]>();
        var ret = false;
        string text = key;
        switch (text)
        {
        }
        return ret;
    }

    /// <summary>
    /// Has no keys, so it always returns false with the Boolean[] default.
    /// </summary>
    private static bool TryGetBoolArray(this CPointAllianceDepot cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Boolean[]>();
        var ret = false;
        string text = key;
        switch (text)
        {
        }
        return ret;
    }

    /// <summary>
    /// Has no keys, so it always returns false with the Double[] default.
    /// </summary>
    private static bool TryGetDoubleArray(this CPointAllianceDepot cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Double[]>();
        var ret = false;
        string text = key;
        switch (text)
        {
        }
        return ret;
    }

    /// <summary>
    /// Wraps val once and hands the wrapper to the category setter, which unwraps it as the field's
    /// own type. An unknown category, an unknown key or a category with no keys all leave ret
    /// false. Then an error naming the key is logged and cls is left unchanged. For example, if a
    /// double maps to "Double" and the key is "level", TrySetDouble finds no case, the call returns
    /// false and level keeps its value.
    /// </summary>
    public static bool _TrySet<T>(this CPointAllianceDepot cls, string key, T val)
    {
        var ret = false;
        var inVal = MixValuePool.TempValue(val);
        string typeStr = GameUtils.GetTypeStr(typeof(T).Name);
        // There is no default branch. An unmatched label leaves ret false and falls through to the
        // error log.
        switch (typeStr)
        {
            case "Int":
                ret = cls.TrySetInt(key, inVal);
                break;
            case "Long":
                ret = cls.TrySetLong(key, inVal);
                break;
            case "Float":
                ret = cls.TrySetFloat(key, inVal);
                break;
            case "Bool":
                ret = cls.TrySetBool(key, inVal);
                break;
            case "Byte":
                ret = cls.TrySetByte(key, inVal);
                break;
            case "String":
                ret = cls.TrySetString(key, inVal);
                break;
            case "Double":
                ret = cls.TrySetDouble(key, inVal);
                break;
            case "Int[]":
                ret = cls.TrySetIntArray(key, inVal);
                break;
            case "Long[]":
                ret = cls.TrySetLongArray(key, inVal);
                break;
            case "Float[]":
                ret = cls.TrySetFloatArray(key, inVal);
                break;
            case "Bool[]":
                ret = cls.TrySetBoolArray(key, inVal);
                break;
            case "Byte[]":
                ret = cls.TrySetByteArray(key, inVal);
                break;
            case "String[]":
                ret = cls.TrySetStringArray(key, inVal);
                break;
            case "Double[]":
                ret = cls.TrySetDoubleArray(key, inVal);
                break;
        }
        // Every false result is logged here, so callers that probe for keys will produce errors in
        // the log.
        if (!ret)
        {
            UnityEngine.Debug.LogError(string.Format("TrySet failed, key = {0}", key));
        }
        return ret;
    }

    /// <summary>
    /// Uses the same five keys as TryGetInt. When a field is added or moved, the getter and setter
    /// key lists must be changed together, or reads and writes will disagree.
    /// </summary>
    private static bool TrySetInt(this CPointAllianceDepot cls, string key, MixedValue val)
    {
        bool ret = false;
        string text = key;
        switch (text)
        {
            case "level":
                cls.level = val.GetValue<Int32>();
                ret = true;
                break;
            case "state":
                cls.state = val.GetValue<Int32>();
                ret = true;
                break;
            case "tileKey":
                cls.tileKey = val.GetValue<Int32>();
                ret = true;
                break;
            case "pos":
                // pos is stored as an Int32, matching how TryGetInt exposes it.
                cls.pos = val.GetValue<Int32>();
                ret = true;
                break;
            case "owner":
                cls.owner = val.GetValue<Int32>();
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// Has no keys, so it always returns false, and _TrySet logs an error.
    /// </summary>
    private static bool TrySetFloat(this CPointAllianceDepot cls, string key, MixedValue val)
    {
        var ret = false;
        string text = key;
        switch (text)
        {
        }
        return ret;
    }

    /// <summary>
    /// Same keys as TryGetLong; each id is unwrapped as Int64.
    /// </summary>
    private static bool TrySetLong(this CPointAllianceDepot cls, string key, MixedValue val)
    {
        bool ret = false;
        string text = key;
        switch (text)
        {
            case "playerID":
                cls.playerID = val.GetValue<Int64>();
                ret = true;
                break;
            case "unionID":
                cls.unionID = val.GetValue<Int64>();
                ret = true;
                break;
            case "battleID":
                cls.battleID = val.GetValue<Int64>();
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// Has no keys, so it always returns false, and _TrySet logs an error.
    /// </summary>
    private static bool TrySetByte(this CPointAllianceDepot cls, string key, MixedValue val)
    {
        var ret = false;
        string text = key;
        switch (text)
        {
        }
        return ret;
    }

    /// <summary>
    /// Mirrors TryGetString. In this file it is the only route that gives the gameObject names a
    /// non-empty value after Copy has cleared them.
    /// </summary>
    private static bool TrySetString(this CPointAllianceDepot cls, string key, MixedValue val)
    {
        bool ret = false;
        string text = key;
        switch (text)
        {
            case "point":
                cls.point = val.GetValue<string>();
                ret = true;
                break;
            case "prefab":
                cls.prefab = val.GetValue<string>();
                ret = true;
                break;
            case "unionIcon":
                cls.unionIcon = val.GetValue<string>();
                ret = true;
                break;
            case "unionName":
                cls.unionName = val.GetValue<string>();
                ret = true;
                break;
            case "pointType":
                cls.pointType = val.GetValue<string>();
                ret = true;
                break;
            case "name":
                cls.name = val.GetValue<string>();
                ret = true;
                break;
            case "unionFlag":
                cls.unionFlag = val.GetValue<string>();
                ret = true;
                break;
            case "gameObjectName":
                cls.gameObjectName = val.GetValue<string>();
                ret = true;
                break;
            case "gameObjectPrefName":
                cls.gameObjectPrefName = val.GetValue<string>();
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// Has no keys, so it always returns false, and _TrySet logs an error.
    /// </summary>
    private static bool TrySetBool(this CPointAllianceDepot cls, string key, MixedValue val)
    {
        var ret = false;
        string text = key;
        switch (text)
        {
        }
        return ret;
    }

    /// <summary>
    /// Writes only endTime and delTime, each unwrapped as Double.
    /// </summary>
    private static bool TrySetDouble(this CPointAllianceDepot cls, string key, MixedValue val)
    {
        bool ret = false;
        string text = key;
        switch (text)
        {
            case "endTime":
                cls.endTime = val.GetValue<Double>();
                ret = true;
                break;
            case "delTime":
                cls.delTime = val.GetValue<Double>();
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// Like every array setter below, this has no keys, so it always returns false and leaves cls
    /// unchanged.
    /// </summary>
    private static bool TrySetIntArray(this CPointAllianceDepot cls, string key, MixedValue val)
    {
        var ret = false;
        string text = key;
        switch (text)
        {
        }
        return ret;
    }

    /// <summary>
    /// Has no keys, so it always returns false, and _TrySet logs an error.
    /// </summary>
    private static bool TrySetFloatArray(this CPointAllianceDepot cls, string key, MixedValue val)
    {
        var ret = false;
        string text = key;
        switch (text)
        {
        }
        return ret;
    }

    /// <summary>
    /// Has no keys, so it always returns false, and _TrySet logs an error.
    /// </summary>
    private static bool TrySetLongArray(this CPointAllianceDepot cls, string key, MixedValue val)
    {
        var ret = false;
        string text = key;
        switch (text)
        {
        }
        return ret;
    }

    /// <summary>
    /// Has no keys, so it always returns false, and _TrySet logs an error.
    /// </summary>
    private static bool TrySetByteArray(this CPointAllianceDepot cls, string key, MixedValue val)
    {
        var ret = false;
        string text = key;
        switch (text)
        {
        }
        return ret;
    }

    /// <summary>
    /// Has no keys, so it always returns false, and _TrySet logs an error.
    /// </summary>
    private static bool TrySetStringArray(this CPointAllianceDepot cls, string key, MixedValue val)
    {
        var ret = false;
        string text = key;
        switch (text)
        {
        }
        return ret;
    }

    /// <summary>
    /// Has no keys, so it always returns false, and _TrySet logs an error.
    /// </summary>
    private static bool TrySetBoolArray(this CPointAllianceDepot cls, string key, MixedValue val)
    {
        var ret = false;
        string text = key;
        switch (text)
        {
        }
        return ret;
    }

    /// <summary>
    /// Has no keys, so it always returns false, and _TrySet logs an error.
    /// </summary>
    private static bool TrySetDoubleArray(this CPointAllianceDepot cls, string key, MixedValue val)
    {
        var ret = false;
        string text = key;
        switch (text)
        {
        }
        return ret;
    }

}
