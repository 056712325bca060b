/*
 * Extension methods on CPointNPCAttackCityTower that fill it from a
 * LuaWorldMapUtils.PointNPCAttackCityTower struct and read or write its fields by string key.
 * _TryGet and _TrySet first turn T into a type-name string through GameUtils.GetTypeStr. They then
 * pick the per-type helper, which switches on the key. Values travel wrapped in MixedValue objects
 * obtained from MixValuePool and are unwrapped with GetValue<T>. Only three helper pairs recognise
 * keys: int (tileKey, pos, owner), long (playerID, unionID, battleID) and string (seven keys);
 * every other helper has an empty switch and reports false.
 */
using System;
using UnityEngine;

public static class CPointNPCAttackCityTowerWrapper
{
    /// <summary>
    /// Copies the nine shared fields from pointStruct.pointCommon and the point and prefab fields
    /// from the struct's top level. The struct comes in by ref, so it is not copied for the call,
    /// and this method only reads from it.
    /// </summary>
    public static void Copy(
        this CPointNPCAttackCityTower cls,
        ref LuaWorldMapUtils.PointNPCAttackCityTower pointStruct)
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
        // Both game-object names are reset on every Copy, so names left over from an earlier use
        // of the same instance do not survive. They are set to String.Empty rather than null, so a
        // later string read of these keys yields an empty string.
        cls.gameObjectName = String.Empty;
        cls.gameObjectPrefName = String.Empty;
    }

    /// <summary>
    /// Generic read by key: returns true only when the key names a field whose type falls in the
    /// same category as T. A matching key asked for with another T, such as "pos" read as a string,
    /// lands in a helper with no such case and returns false with a default value.
    /// </summary>
    public static bool _TryGet<T>(
        this CPointNPCAttackCityTower cls,
        string key,
        out T val)
    {
        // Stays false unless a helper matches the key; the default branch below never sets it.
        bool ret = false;
        MixedValue mixedTempValue;
        Type type = typeof(T);
        // type.Name is the CLR short name, for example "Int32" for int or "Int32[]" for int[].
        // GetTypeStr must map it onto one of the case labels below, or the read falls to the
        // default branch.
        string typeName = GameUtils.GetTypeStr(type.Name);
        #region 根据值类型写成 switch.
        switch (typeName)
        {
            case "Int":
            {
                ret = TryGetInt(cls, key, out mixedTempValue);
                break;
            }
            case "Long":
            {
                ret = TryGetLong(cls, key, out mixedTempValue);
                break;
            }
            case "Float":
            {
                ret = TryGetFloat(cls, key, out mixedTempValue);
                break;
            }
            case "Bool":
            {
                ret = TryGetBool(cls, key, out mixedTempValue);
                break;
            }
            case "Byte":
            {
                ret = TryGetByte(cls, key, out mixedTempValue);
                break;
            }
            case "String":
            {
                ret = TryGetString(cls, key, out mixedTempValue);
                break;
            }
            case "Double":
            {
                ret = TryGetDouble(cls, key, out mixedTempValue);
                break;
            }
            case "Int[]":
            {
                ret = TryGetIntArray(cls, key, out mixedTempValue);
                break;
            }
            case "Long[]":
            {
                ret = TryGetLongArray(cls, key, out mixedTempValue);
                break;
            }
            case "Float[]":
            {
                ret = TryGetFloatArray(cls, key, out mixedTempValue);
                break;
            }
            case "Bool[]":
            {
                ret = TryGetBoolArray(cls, key, out mixedTempValue);
                break;
            }
            case "Byte[]":
            {
                ret = TryGetByteArray(cls, key, out mixedTempValue);
                break;
            }
            case "String[]":
            {
                ret = TryGetStringArray(cls, key, out mixedTempValue);
                break;
            }
            case "Double[]":
            {
                ret = TryGetDoubleArray(cls, key, out mixedTempValue);
                break;
            }
            default:
            {
                // For a T with no matching label there is no helper to call, so a pool default of
                // T itself is used and the method reports false.
                mixedTempValue = MixValuePool.Default<T>();
                break;
            }
        }
        #endregion
        // Runs on every path, because each helper and the default branch assign mixedTempValue
        // first. On a miss the caller therefore receives the helper's default value, not an
        // exception.
        val = mixedTempValue.GetValue<T>();
        return ret;
    }
    #region 牵涉到的所有 get 函数
    /// <summary>
    /// Seeds val with a default int so the out parameter is set even when no key matches. Only
    /// tileKey, pos and owner succeed; they are read as int fields here.
    /// </summary>
    private static bool TryGetInt(
        this CPointNPCAttackCityTower cls,
        string key,
        out MixedValue val)
    {
        val = MixValuePool.Default<int>();
        bool ret = false;
        switch (key)
        {
            case "tileKey":
            {
                val = MixValuePool.TempValue(cls.tileKey);
                ret = true;
                break;
            }
            case "pos":
            {
                val = MixValuePool.TempValue(cls.pos);
                ret = true;
                break;
            }
            case "owner":
            {
                val = MixValuePool.TempValue(cls.owner);
                ret = true;
                break;
            }
        }
        return ret;
    }
    /// <summary>
    /// Has no keys, so it always returns false with a default float.
    /// </summary>
    private static bool TryGetFloat(
        this CPointNPCAttackCityTower cls,
        string key,
        out MixedValue val)
    {
        val = MixValuePool.Default<float>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TryGetLong(
        this CPointNPCAttackCityTower cls,
        string key,
        out MixedValue val)
    {
        // Seeds a default long, then serves the three long ID fields; any other key returns false.
        val = MixValuePool.Default<long>();
        bool ret = false;
        switch (key)
        {
            case "playerID":
            {
                val = MixValuePool.TempValue(cls.playerID);
                ret = true;
                break;
            }
            case "unionID":
            {
                val = MixValuePool.TempValue(cls.unionID);
                ret = true;
                break;
            }
            case "battleID":
            {
                val = MixValuePool.TempValue(cls.battleID);
                ret = true;
                break;
            }
        }
        return ret;
    }
    /// <summary>
    /// No byte fields are exposed, so every key returns false.
    /// </summary>
    private static bool TryGetByte(
        this CPointNPCAttackCityTower cls,
        string key,
        out MixedValue val)
    {
        val = MixValuePool.Default<byte>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TryGetString(
        this CPointNPCAttackCityTower cls,
        string key,
        out MixedValue val)
    {
        // The widest helper: seven string keys, including pointType and unionFlag, which are
        // stored as strings. gameObjectName and gameObjectPrefName are empty right after Copy.
        val = MixValuePool.Default<string>();
        bool ret = false;
        switch (key)
        {
            case "point":
            {
                val = MixValuePool.TempValue(cls.point);
                ret = true;
                break;
            }
            case "prefab":
            {
                val = MixValuePool.TempValue(cls.prefab);
                ret = true;
                break;
            }
            case "pointType":
            {
                val = MixValuePool.TempValue(cls.pointType);
                ret = true;
                break;
            }
            case "name":
            {
                val = MixValuePool.TempValue(cls.name);
                ret = true;
                break;
            }
            case "unionFlag":
            {
                val = MixValuePool.TempValue(cls.unionFlag);
                ret = true;
                break;
            }
            case "gameObjectName":
            {
                val = MixValuePool.TempValue(cls.gameObjectName);
                ret = true;
                break;
            }
            case "gameObjectPrefName":
            {
                val = MixValuePool.TempValue(cls.gameObjectPrefName);
                ret = true;
                break;
            }
        }
        return ret;
    }
    private static bool TryGetBool(
        this CPointNPCAttackCityTower cls,
        string key,
        out MixedValue val)
    {
        // Always false with a default bool, because no key is listed.
        val = MixValuePool.Default<bool>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TryGetDouble(
        this CPointNPCAttackCityTower cls,
        string key,
        out MixedValue val)
    {
        // Always false with a default double.
        val = MixValuePool.Default<double>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TryGetIntArray(
        this CPointNPCAttackCityTower cls,
        string key,
        out MixedValue val)
    {
        // The array helpers from here down list no keys, so each returns false with a default
        // array value of its type.
        val = MixValuePool.Default<int[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TryGetFloatArray(
        this CPointNPCAttackCityTower cls,
        string key,
        out MixedValue val)
    {
        val = MixValuePool.Default<float[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TryGetLongArray(
        this CPointNPCAttackCityTower cls,
        string key,
        out MixedValue val)
    {
        val = MixValuePool.Default<long[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TryGetByteArray(
        this CPointNPCAttackCityTower cls,
        string key,
        out MixedValue val)
    {
        val = MixValuePool.Default<byte[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TryGetStringArray(
        this CPointNPCAttackCityTower cls,
        string key,
        out MixedValue val)
    {
        // String-array reads also always miss.
        val = MixValuePool.Default<string[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TryGetBoolArray(
        this CPointNPCAttackCityTower cls,
        string key,
        out MixedValue val)
    {
        val = MixValuePool.Default<bool[]>();
        // Nothing sets this, so the method returns false for every key.
        bool Ret = false;
        switch (key)
        {
        }
        return Ret;
    }
    private static bool TryGetDoubleArray(
        this CPointNPCAttackCityTower cls,
        string key,
        out MixedValue val)
    {
        // The last read helper; like the other array cases it always reports false.
        val = MixValuePool.Default<double[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    #endregion
    /// <summary>
    /// Generic write by key. A write succeeds only when T's category matches the field's type and
    /// the key is listed. Any miss, whether an unknown key, a mismatched type or a type with no
    /// case, leaves the instance unchanged, logs an error and returns false.
    /// </summary>
    public static bool _TrySet<T>(
        this CPointNPCAttackCityTower cls,
        string key,
        T val)
    {
        bool ret = false;
        // The value is wrapped once, before the type is examined, so the same MixedValue goes to
        // whichever helper is chosen.
        MixedValue mixedTempValue = MixValuePool.TempValue(val);
        Type type = typeof(T);
        string typeName = GameUtils.GetTypeStr(type.Name);
        #region 根据值类型写成 switch.
        // Unlike the read path there is no default branch: an unrecognised type name simply leaves
        // ret false and reaches the log below.
        switch (typeName)
        {
            case "Int":
            {
                ret = TrySetInt(cls, key, mixedTempValue);
                break;
            }
            case "Long":
            {
                ret = TrySetLong(cls, key, mixedTempValue);
                break;
            }
            case "Float":
            {
                ret = TrySetFloat(cls, key, mixedTempValue);
                break;
            }
            case "Bool":
            {
                ret = TrySetBool(cls, key, mixedTempValue);
                break;
            }
            case "Byte":
            {
                ret = TrySetByte(cls, key, mixedTempValue);
                break;
            }
            case "String":
            {
                ret = TrySetString(cls, key, mixedTempValue);
                break;
            }
            case "Double":
            {
                ret = TrySetDouble(cls, key, mixedTempValue);
                break;
            }
            case "Int[]":
            {
                ret = TrySetIntArray(cls, key, mixedTempValue);
                break;
            }
            case "Long[]":
            {
                ret = TrySetLongArray(cls, key, mixedTempValue);
                break;
            }
            case "Float[]":
            {
                ret = TrySetFloatArray(cls, key, mixedTempValue);
                break;
            }
            case "Bool[]":
            {
                ret = TrySetBoolArray(cls, key, mixedTempValue);
                break;
            }
            case "Byte[]":
            {
                ret = TrySetByteArray(cls, key, mixedTempValue);
                break;
            }
            case "String[]":
            {
                ret = TrySetStringArray(cls, key, mixedTempValue);
                break;
            }
            case "Double[]":
            {
                ret = TrySetDoubleArray(cls, key, mixedTempValue);
                break;
            }
        }
        #endregion
        // Every failed write is logged with its key, while failed reads in _TryGet are silent.
        // Callers that probe keys with _TrySet will fill the log.
        if (!ret)
            Debug.LogError(String.Format("TrySet failed, key = {0}", key));
        return ret;
    }
    #region 牵涉到的所有 set 函数
    /// <summary>
    /// Unwraps as Int32 for each listed key. For example, _TrySet&lt;int&gt;(tower, "owner", 3)
    /// stores 3 in owner and returns true.
    /// </summary>
    private static bool TrySetInt(
        this CPointNPCAttackCityTower cls,
        string key,
        MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
            case "tileKey":
            {
                cls.tileKey = val.GetValue<System.Int32>();
                ret = true;
                break;
            }
            case "pos":
            {
                cls.pos = val.GetValue<System.Int32>();
                ret = true;
                break;
            }
            case "owner":
            {
                cls.owner = val.GetValue<System.Int32>();
                ret = true;
                break;
            }
        }
        return ret;
    }
    /// <summary>
    /// Float writes never match a key and always return false, which _TrySet then logs.
    /// </summary>
    private static bool TrySetFloat(
        this CPointNPCAttackCityTower cls,
        string key,
        MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// Unwraps as Int64 for the three ID fields; the field is assigned only after its key matches.
    /// </summary>
    private static bool TrySetLong(
        this CPointNPCAttackCityTower cls,
        string key,
        MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
            case "playerID":
            {
                cls.playerID = val.GetValue<System.Int64>();
                ret = true;
                break;
            }
            case "unionID":
            {
                cls.unionID = val.GetValue<System.Int64>();
                ret = true;
                break;
            }
            case "battleID":
            {
                cls.battleID = val.GetValue<System.Int64>();
                ret = true;
                break;
            }
        }
        return ret;
    }
    /// <summary>
    /// Byte writes have no target field and always fail.
    /// </summary>
    private static bool TrySetByte(
        this CPointNPCAttackCityTower cls,
        string key,
        MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// Assigns whatever string the wrapper holds to the named field. That includes the two
    /// game-object names, which Copy would otherwise leave empty.
    /// </summary>
    private static bool TrySetString(
        this CPointNPCAttackCityTower cls,
        string key,
        MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
            case "point":
            {
                cls.point = val.GetValue<System.String>();
                ret = true;
                break;
            }
            case "prefab":
            {
                cls.prefab = val.GetValue<System.String>();
                ret = true;
                break;
            }
            case "pointType":
            {
                cls.pointType = val.GetValue<System.String>();
                ret = true;
                break;
            }
            case "name":
            {
                cls.name = val.GetValue<System.String>();
                ret = true;
                break;
            }
            case "unionFlag":
            {
                cls.unionFlag = val.GetValue<System.String>();
                ret = true;
                break;
            }
            case "gameObjectName":
            {
                cls.gameObjectName = val.GetValue<System.String>();
                ret = true;
                break;
            }
            case "gameObjectPrefName":
            {
                cls.gameObjectPrefName = val.GetValue<System.String>();
                ret = true;
                break;
            }
        }
        return ret;
    }
    /// <summary>
    /// Bool writes always fail because no key is listed.
    /// </summary>
    private static bool TrySetBool(
        this CPointNPCAttackCityTower cls,
        string key,
        MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// Double writes always fail.
    /// </summary>
    private static bool TrySetDouble(
        this CPointNPCAttackCityTower cls,
        string key,
        MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// Like the array read helpers, the array write helpers list no keys, so each one always
    /// returns false.
    /// </summary>
    private static bool TrySetIntArray(
        this CPointNPCAttackCityTower cls,
        string key,
        MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TrySetFloatArray(
        this CPointNPCAttackCityTower cls,
        string key,
        MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TrySetLongArray(
        this CPointNPCAttackCityTower cls,
        string key,
        MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TrySetByteArray(
        this CPointNPCAttackCityTower cls,
        string key,
        MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// String-array writes fail for every key.
    /// </summary>
    private static bool TrySetStringArray(
        this CPointNPCAttackCityTower cls,
        string key,
        MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TrySetBoolArray(
        this CPointNPCAttackCityTower cls,
        string key,
        MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// The last write helper; it returns false for any key, so _TrySet logs the attempt.
    /// </summary>
    private static bool TrySetDoubleArray(
        this CPointNPCAttackCityTower cls,
        string key,
        MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    #endregion
}
