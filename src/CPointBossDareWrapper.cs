/*
 * Provides string-keyed, typed access to the fields of a CPointBossDare, plus a bulk fill from a
 * LuaWorldMapUtils.PointBossDare struct. Copy flattens the struct's pointCommon sub-struct and its
 * own fields onto the object. _TryGet and _TrySet turn T into a type name through
 * GameUtils.GetTypeStr and hand off to one helper per type name, which switches on the key.
 * Getters wrap field values with MixValuePool.TempValue, and setters unwrap them with GetValue.
 * Only the Int, Long and String helpers know any keys; every other helper has an empty switch and
 * reports failure.
 */
using System;
using UnityEngine;

public static class CPointBossDareWrapper {
    /// <summary>
    /// The struct comes in by ref, so the caller's struct is read in place rather than copied for
    /// the call. This method only reads it and never writes to it.
    /// </summary>
    public static void Copy(this CPointBossDare pointData, ref  LuaWorldMapUtils.PointBossDare pointStruct)
    {
        pointData.pointType = pointStruct.pointCommon.pointType;
        pointData.tileKey = pointStruct.pointCommon.tileKey;
        pointData.pos = pointStruct.pointCommon.pos;
        pointData.playerID = pointStruct.pointCommon.playerID;
        pointData.name = pointStruct.pointCommon.name;
        pointData.unionID = pointStruct.pointCommon.unionID;
        pointData.unionFlag = pointStruct.pointCommon.unionFlag;
        pointData.owner = pointStruct.pointCommon.owner;
        pointData.battleID = pointStruct.pointCommon.battleID;
        pointData.point = pointStruct.point;
        pointData.prefab = pointStruct.prefab;
        pointData.level = pointStruct.level;
        pointData.state = pointStruct.state;
        pointData.endTime = pointStruct.endTime;
        // These two names are never taken from the struct. They are reset to empty on every Copy,
        // so any value stored earlier through _TrySet under "gameObjectName" or
        // "gameObjectPrefName" is lost.
        pointData.gameObjectName = string.Empty;
        pointData.gameObjectPrefName = string.Empty;
    }

    /// <summary>
    /// Returns true only when GetTypeStr maps T to a name that has a helper and that helper has a
    /// case for key. The out value is assigned on every path, including failure. For example, key
    /// "level" with a T that maps to "Int" yields pointData.level and true. The same key with a T
    /// that maps to "Long" returns false, because TryGetLong has no "level" case.
    /// </summary>
    public static bool _TryGet<T>(this CPointBossDare pointData, string key, out T val)
    {
        bool ret = false;
        MixedValue mv;

        System.Type type = typeof(T);
        // Whatever string GetTypeStr returns picks the case below, so T matches a helper only if
        // its mapped name equals one of these labels exactly.
        string typeName = GameUtils.GetTypeStr(type.Name);
        switch (typeName) {
        case "Int":
            ret = TryGetInt(pointData, key, out mv);
            break;
        case "Long":
            ret = TryGetLong(pointData, key, out mv);
            break;
        case "Float":
            ret = TryGetFloat(pointData, key, out mv);
            break;
        case "Bool":
            ret = TryGetBool(pointData, key, out mv);
            break;
        case "Byte":
            ret = TryGetByte(pointData, key, out mv);
            break;
        case "String":
            ret = TryGetString(pointData, key, out mv);
            break;
        case "Double":
            ret = TryGetDouble(pointData, key, out mv);
            break;
        case "Int[]":
            ret = TryGetIntArray(pointData, key, out mv);
            break;
        case "Long[]":
            ret = TryGetLongArray(pointData, key, out mv);
            break;
        case "Float[]":
            ret = TryGetFloatArray(pointData, key, out mv);
            break;
        case "Bool[]":
            ret = TryGetBoolArray(pointData, key, out mv);
            break;
        case "Byte[]":
            ret = TryGetByteArray(pointData, key, out mv);
            break;
        case "String[]":
            ret = TryGetStringArray(pointData, key, out mv);
            break;
        case "Double[]":
            ret = TryGetDoubleArray(pointData, key, out mv);
            break;
        // A T whose mapped name is not listed gets a default of its own type, and ret stays false.
        default:
            mv = MixValuePool.Default<T>();
            break;
        }
        // This runs on success and failure alike, so on failure val holds whatever the pool's
        // default for the chosen helper unwraps to as T.
        val = mv.GetValue<T>();
        return ret;
    }

    /// <summary>
    /// val is preset to the pool default so the out parameter is assigned even when key matches no
    /// case. In that case the method returns false. These five keys mirror TrySetInt.
    /// </summary>
    static bool TryGetInt(this CPointBossDare pointData, string key, out MixedValue val)
    {
        val = MixValuePool.Default<int>();
        bool ret = false;
        switch (key) {
        case "level":
            val = MixValuePool.TempValue<int>(pointData.level);
            ret = true;
            break;
        case "state":
            val = MixValuePool.TempValue<int>(pointData.state);
            ret = true;
            break;
        case "tileKey":
            val = MixValuePool.TempValue<int>(pointData.tileKey);
            ret = true;
            break;
        case "pos":
            val = MixValuePool.TempValue<int>(pointData.pos);
            ret = true;
            break;
        case "owner":
            val = MixValuePool.TempValue<int>(pointData.owner);
            ret = true;
            break;
        }
        return ret;
    }

    /// <summary>
    /// No float keys exist, so this always returns false with the float default.
    /// </summary>
    static bool TryGetFloat(this CPointBossDare pointData, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float>();
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// Holds the four long-typed keys. They are the same keys that TrySetLong writes, so a value
    /// set under one of them reads back through this method.
    /// </summary>
    static bool TryGetLong(this CPointBossDare pointData, string key, out MixedValue val)
    {
        val = MixValuePool.Default<long>();
        bool ret = false;
        switch (key) {
        case "endTime":
            val = MixValuePool.TempValue<long>(pointData.endTime);
            ret = true;
            break;
        case "playerID":
            val = MixValuePool.TempValue<long>(pointData.playerID);
            ret = true;
            break;
        case "unionID":
            val = MixValuePool.TempValue<long>(pointData.unionID);
            ret = true;
            break;
        case "battleID":
            val = MixValuePool.TempValue<long>(pointData.battleID);
            ret = true;
            break;
        }
        return ret;
    }

    /// <summary>
    /// No byte keys exist, so this always returns false with the byte default.
    /// </summary>
    static bool TryGetByte(this CPointBossDare pointData, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte>();
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// Holds the seven string-typed keys. The two gameObject names read here are empty right after
    /// Copy, unless _TrySet filled them in afterwards.
    /// </summary>
    static bool TryGetString(this CPointBossDare pointData, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string>();
        bool ret = false;
        switch (key) {
        case "point":
            val = MixValuePool.TempValue<string>(pointData.point);
            ret = true;
            break;
        case "prefab":
            val = MixValuePool.TempValue<string>(pointData.prefab);
            ret = true;
            break;
        case "pointType":
            val = MixValuePool.TempValue<string>(pointData.pointType);
            ret = true;
            break;
        case "name":
            val = MixValuePool.TempValue<string>(pointData.name);
            ret = true;
            break;
        case "unionFlag":
            val = MixValuePool.TempValue<string>(pointData.unionFlag);
            ret = true;
            break;
        case "gameObjectName":
            val = MixValuePool.TempValue<string>(pointData.gameObjectName);
            ret = true;
            break;
        case "gameObjectPrefName":
            val = MixValuePool.TempValue<string>(pointData.gameObjectPrefName);
            ret = true;
            break;
        }
        return ret;
    }

    /// <summary>
    /// No bool keys exist, so this always returns false with the bool default.
    /// </summary>
    static bool TryGetBool(this CPointBossDare pointData, string key, out MixedValue val)
    {
        val = MixValuePool.Default<bool>();
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// No double keys exist, so this always returns false with the double default.
    /// </summary>
    static bool TryGetDouble(this CPointBossDare pointData, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double>();
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// No int-array keys exist, so this always returns false with the int[] default.
    /// </summary>
    static bool TryGetIntArray(this CPointBossDare pointData, string key, out MixedValue val)
    {
        val = MixValuePool.Default<int[]>();
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// No float-array keys exist, so this always returns false with the float[] default.
    /// </summary>
    static bool TryGetFloatArray(this CPointBossDare pointData, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float[]>();
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// No long-array keys exist, so this always returns false with the long[] default.
    /// </summary>
    static bool TryGetLongArray(this CPointBossDare pointData, string key, out MixedValue val)
    {
        val = MixValuePool.Default<long[]>();
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// No byte-array keys exist, so this always returns false with the byte[] default.
    /// </summary>
    static bool TryGetByteArray(this CPointBossDare pointData, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte[]>();
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// No string-array keys exist, so this always returns false with the string[] default.
    /// </summary>
    static bool TryGetStringArray(this CPointBossDare pointData, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string[]>();
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// No bool-array keys exist, so this always returns false with the bool[] default.
    /// </summary>
    static bool TryGetBoolArray(this CPointBossDare pointData, string key, out MixedValue val)
    {
        val = MixValuePool.Default<bool[]>();
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// No double-array keys exist, so this always returns false with the double[] default.
    /// </summary>
    static bool TryGetDoubleArray(this CPointBossDare pointData, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double[]>();
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// Writes val into the field named by key, provided T maps to that field's type helper. For
    /// example, key "level" with a T mapped to "Int" and value 5 sets level to 5 and returns true.
    /// The same key with a long value goes to TrySetLong, finds no case, and leaves level
    /// unchanged. It then logs "TrySet failed, key = level" and returns false.
    /// </summary>
    public static bool _TrySet<T>(this CPointBossDare pointData, string key, T val)
    {
        bool ret = false;
        // The value is wrapped before the type is checked, so a wrapper is created even when T
        // matches no helper.
        MixedValue mv = MixValuePool.TempValue<T>(val);

        Type type = typeof(T);
        string typeName = GameUtils.GetTypeStr(type.Name);
        switch (typeName) {
        case "Int":
            ret = TrySetInt(pointData, key, mv);
            break;
        case "Long":
            ret = TrySetLong(pointData, key, mv);
            break;
        case "Float":
            ret = TrySetFloat(pointData, key, mv);
            break;
        case "Bool":
            ret = TrySetBool(pointData, key, mv);
            break;
        case "Byte":
            ret = TrySetByte(pointData, key, mv);
            break;
        case "String":
            ret = TrySetString(pointData, key, mv);
            break;
        case "Double":
            ret = TrySetDouble(pointData, key, mv);
            break;
        case "Int[]":
            ret = TrySetIntArray(pointData, key, mv);
            break;
        case "Long[]":
            ret = TrySetLongArray(pointData, key, mv);
            break;
        case "Float[]":
            ret = TrySetFloatArray(pointData, key, mv);
            break;
        case "Bool[]":
            ret = TrySetBoolArray(pointData, key, mv);
            break;
        case "Byte[]":
            ret = TrySetByteArray(pointData, key, mv);
            break;
        case "String[]":
            ret = TrySetStringArray(pointData, key, mv);
            break;
        case "Double[]":
            ret = TrySetDoubleArray(pointData, key, mv);
            break;
        // An unknown type name leaves ret false, so control falls through to the error log below.
        default:
            break;
        }

        // Any failure is logged, whether the type is unknown or the key is unknown for that type,
        // but no exception is thrown. Callers must check the return value.
        if (!ret)
            Debug.LogError(string.Format("TrySet failed, key = {0}", key));
        return ret;
    }

    /// <summary>
    /// Each case unwraps the value as int and assigns it directly; no range or validity check is
    /// made on the value.
    /// </summary>
    static bool TrySetInt(this CPointBossDare pointData, string key, MixedValue val)
    {
        bool ret = false;
        switch (key) {
        case "level":
            pointData.level = val.GetValue<int>();
            ret = true;
            break;
        case "state":
            pointData.state = val.GetValue<int>();
            ret = true;
            break;
        case "tileKey":
            pointData.tileKey = val.GetValue<int>();
            ret = true;
            break;
        case "pos":
            pointData.pos = val.GetValue<int>();
            ret = true;
            break;
        case "owner":
            pointData.owner = val.GetValue<int>();
            ret = true;
            break;
        }
        return ret;
    }

    /// <summary>
    /// No float keys exist, so _TrySet always logs a failure for float values.
    /// </summary>
    static bool TrySetFloat(this CPointBossDare pointData, string key, MixedValue val)
    {
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// Each case unwraps the value as long and overwrites the field. Unknown keys return false
    /// without changing anything.
    /// </summary>
    static bool TrySetLong(this CPointBossDare pointData, string key, MixedValue val)
    {
        bool ret = false;
        switch (key) {
        case "endTime":
            pointData.endTime = val.GetValue<long>();
            ret = true;
            break;
        case "playerID":
            pointData.playerID = val.GetValue<long>();
            ret = true;
            break;
        case "unionID":
            pointData.unionID = val.GetValue<long>();
            ret = true;
            break;
        case "battleID":
            pointData.battleID = val.GetValue<long>();
            ret = true;
            break;
        }
        return ret;
    }

    /// <summary>
    /// No byte keys exist, so this always returns false.
    /// </summary>
    static bool TrySetByte(this CPointBossDare pointData, string key, MixedValue val)
    {
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// Accepts the same seven keys as TryGetString. The gameObject names set here are cleared again
    /// by the next Copy.
    /// </summary>
    static bool TrySetString(this CPointBossDare pointData, string key, MixedValue val)
    {
        bool ret = false;
        switch (key) {
        case "point":
            pointData.point = val.GetValue<string>();
            ret = true;
            break;
        case "prefab":
            pointData.prefab = val.GetValue<string>();
            ret = true;
            break;
        case "pointType":
            pointData.pointType = val.GetValue<string>();
            ret = true;
            break;
        case "name":
            pointData.name = val.GetValue<string>();
            ret = true;
            break;
        case "unionFlag":
            pointData.unionFlag = val.GetValue<string>();
            ret = true;
            break;
        case "gameObjectName":
            pointData.gameObjectName = val.GetValue<string>();
            ret = true;
            break;
        case "gameObjectPrefName":
            pointData.gameObjectPrefName = val.GetValue<string>();
            ret = true;
            break;
        }
        return ret;
    }

    /// <summary>
    /// No bool keys exist, so this always returns false.
    /// </summary>
    static bool TrySetBool(this CPointBossDare pointData, string key, MixedValue val)
    {
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// No double keys exist, so this always returns false.
    /// </summary>
    static bool TrySetDouble(this CPointBossDare pointData, string key, MixedValue val)
    {
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// No int-array keys exist, so this always returns false.
    /// </summary>
    static bool TrySetIntArray(this CPointBossDare pointData, string key, MixedValue val)
    {
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// No float-array keys exist, so this always returns false.
    /// </summary>
    static bool TrySetFloatArray(this CPointBossDare pointData, string key, MixedValue val)
    {
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// No long-array keys exist, so this always returns false.
    /// </summary>
    static bool TrySetLongArray(this CPointBossDare pointData, string key, MixedValue val)
    {
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// No byte-array keys exist, so this always returns false.
    /// </summary>
    static bool TrySetByteArray(this CPointBossDare pointData, string key, MixedValue val)
    {
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// No string-array keys exist, so this always returns false.
    /// </summary>
    static bool TrySetStringArray(this CPointBossDare pointData, string key, MixedValue val)
    {
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// No bool-array keys exist, so this always returns false.
    /// </summary>
    static bool TrySetBoolArray(this CPointBossDare pointData, string key, MixedValue val)
    {
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// No double-array keys exist, so this always returns false and _TrySet logs the key.
    /// </summary>
    static bool TrySetDoubleArray(this CPointBossDare pointData, string key, MixedValue val)
    {
        bool ret = false;
        switch (key) {
        }
        return ret;
    }
}
