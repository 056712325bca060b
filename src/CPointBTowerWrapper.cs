/*
 * Copies a tower point's data from a LuaWorldMapUtils.PointBTower struct into a CPointBTower
 * object, and gives string-keyed, type-tagged read and write access to its fields. Copy fills the
 * object, taking the shared fields from the struct's nested pointCommon part. _TryGet and _TrySet
 * turn the generic type T into a tag through GameUtils.GetTypeStr, pick the getter or setter for
 * that tag, and then match the key against the field names that this tag serves. Values pass
 * through MixedValue holders from MixValuePool, so a lookup succeeds only when both the key and
 * the type tag match the same field.
 */
using UnityEngine;
using System;

public static class CPointBTowerWrapper
{

    /// <summary>
    /// Overwrites eighteen fields of cls with the struct's values: nine shared fields from
    /// pointStruct.pointCommon and nine tower fields from the struct itself. The struct is passed
    /// by ref but is only read here. It then clears the two game object name fields, which the
    /// struct does not carry.
    /// </summary>
    public static void Copy(this CPointBTower cls, ref LuaWorldMapUtils.PointBTower pointStruct)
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

        // The tower-specific fields are read directly from the struct, not from pointCommon.
        cls.point = pointStruct.point;
        cls.prefab = pointStruct.prefab;
        cls.viewKey = pointStruct.viewKey;
        cls.objName = pointStruct.objName;
        cls.beToPos = pointStruct.beToPos;
        cls.endTime = pointStruct.endTime;
        cls.scoutState = pointStruct.scoutState;
        cls.checkPoint = pointStruct.checkPoint;
        cls.holeNpcID = pointStruct.holeNpcID;

        // Both are reset to empty so that names left from earlier data in this object are cleared.
        // After Copy, only _TrySet can give them a value.
        cls.gameObjectName = string.Empty;
        cls.gameObjectPrefName = string.Empty;

    }
    /// <summary>
    /// Reads the field named key as type T. It returns true only when T's tag has a getter and that
    /// getter knows the key. On any miss, val is read from the default holder that was left in
    /// temp.
    /// </summary>
    public static bool _TryGet<T>(this CPointBTower cls, string key, out T val)
    {
        var ret = false;
        MixedValue temp;
        // The switch is on the tag string returned for T's type name, not on T itself. If the tag
        // is none of these fourteen, the default branch runs and ret stays false.
        switch (GameUtils.GetTypeStr(typeof(T).Name))
        {
            case "Int":
                ret = cls.TryGetInt(key, out temp);
                break;
            case "Long":
                ret = cls.TryGetLong(key, out temp);
                break;
            case "Float":
                ret = cls.TryGetFloat(key, out temp);
                break;
            case "Bool":
                ret = cls.TryGetBool(key, out temp);
                break;
            case "Byte":
                ret = cls.TryGetByte(key, out temp);
                break;
            case "String":
                ret = cls.TryGetString(key, out temp);
                break;
            case "Double":
                ret = cls.TryGetDouble(key, out temp);
                break;
            case "Int[]":
                ret = cls.TryGetIntArray(key, out temp);
                break;
            case "Long[]":
                ret = cls.TryGetLongArray(key, out temp);
                break;
            case "Float[]":
                ret = cls.TryGetFloatArray(key, out temp);
                break;
            case "Bool[]":
                ret = cls.TryGetBoolArray(key, out temp);
                break;
            case "Byte[]":
                ret = cls.TryGetByteArray(key, out temp);
                break;
            case "String[]":
                ret = cls.TryGetStringArray(key, out temp);
                break;
            case "Double[]":
                ret = cls.TryGetDoubleArray(key, out temp);
                break;
            default:
                // No getter exists for this tag. A default holder for T is used so that the
                // GetValue call below still has a value to read.
                temp = MixValuePool.Default<T>();
                break;
        }
        // This runs for hits and misses alike. On a miss, each typed getter has already placed a
        // default holder of its own type in temp.
        val = temp.GetValue<T>();
        return ret;
    }

    /// <summary>
    /// Serves the seven int fields. Key matching is exact and case-sensitive, and a null or unknown
    /// key matches no case. For example, with the tag "Int", the key "pos" yields cls.pos and true.
    /// The key "playerID" returns false here, because only TryGetLong serves that field.
    /// </summary>
    static bool TryGetInt(this CPointBTower cls, string key, out MixedValue val)
    {
        // This is assigned first so that the out parameter holds a value on every path, including
        // misses.
        val = MixValuePool.Default<int>();
        var ret = false;
        switch (key)
        {
            case "beToPos":
                val = MixValuePool.TempValue(cls.beToPos);
                ret = true;
                break;
            case "scoutState":
                val = MixValuePool.TempValue(cls.scoutState);
                ret = true;
                break;
            case "checkPoint":
                val = MixValuePool.TempValue(cls.checkPoint);
                ret = true;
                break;
            case "holeNpcID":
                val = MixValuePool.TempValue(cls.holeNpcID);
                ret = true;
                break;
            case "tileKey":
                val = MixValuePool.TempValue(cls.tileKey);
                ret = true;
                break;
            case "pos":
                val = MixValuePool.TempValue(cls.pos);
                ret = true;
                break;
            case "owner":
                val = MixValuePool.TempValue(cls.owner);
                ret = true;
                break;
        }
        // ret stays false unless a case matched. This lets the caller tell an unknown key apart
        // from a field that holds a default value.
        return ret;
    }
    /// <summary>
    /// The switch has no cases, so every key returns false with the float default. The same holds
    /// for the byte, bool and double getters below.
    /// </summary>
    static bool TryGetFloat(this CPointBTower cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float>();
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// Serves playerID, unionID and battleID, the three long fields that Copy takes from
    /// pointCommon.
    /// </summary>
    static bool TryGetLong(this CPointBTower cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<long>();
        var ret = false;
        switch (key)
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
    static bool TryGetByte(this CPointBTower cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte>();
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// Covers ten string fields, including the two game object names. endTime is held as a string,
    /// so a request for it under the "Int" or "Long" tag fails.
    /// </summary>
    static bool TryGetString(this CPointBTower cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string>();
        var ret = false;
        switch (key)
        {
            case "point":
                val = MixValuePool.TempValue(cls.point);
                ret = true;
                break;
            case "prefab":
                val = MixValuePool.TempValue(cls.prefab);
                ret = true;
                break;
            case "viewKey":
                val = MixValuePool.TempValue(cls.viewKey);
                ret = true;
                break;
            case "objName":
                val = MixValuePool.TempValue(cls.objName);
                ret = true;
                break;
            case "endTime":
                val = MixValuePool.TempValue(cls.endTime);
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
    static bool TryGetBool(this CPointBTower cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<bool>();
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    static bool TryGetDouble(this CPointBTower cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double>();
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// None of the array getters lists any key, so any array-tagged read on this class returns
    /// false and the array default.
    /// </summary>
    static bool TryGetIntArray(this CPointBTower cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<int[]>();
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    static bool TryGetFloatArray(this CPointBTower cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float[]>();
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    static bool TryGetLongArray(this CPointBTower cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<long[]>();
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    static bool TryGetByteArray(this CPointBTower cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte[]>();
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    static bool TryGetStringArray(this CPointBTower cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string[]>();
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    static bool TryGetBoolArray(this CPointBTower cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<bool[]>();
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    static bool TryGetDoubleArray(this CPointBTower cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double[]>();
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// Writes val into the field named key. The value is wrapped once and handed to the setter
    /// chosen by T's tag. A setter that does not know the key leaves cls unchanged. A false result
    /// is logged with the key before it is returned. Causes include an unknown tag, an unknown key,
    /// or a tag mismatch, such as writing "pos" through the "Long" setter.
    /// </summary>
    public static bool _TrySet<T>(this CPointBTower cls, string key, T val)
    {
        var ret = false;
        // The value is wrapped before the switch, so this happens even when no setter ends up
        // using it.
        var temp = MixValuePool.TempValue(val);
        // There is no default branch here. An unmatched tag leaves ret false and falls through to
        // the error log.
        switch (GameUtils.GetTypeStr(typeof(T).Name))
        {
            case "Int":
                ret = cls.TrySetInt(key, temp);
                break;
            case "Long":
                ret = cls.TrySetLong(key, temp);
                break;
            case "Float":
                ret = cls.TrySetFloat(key, temp);
                break;
            case "Bool":
                ret = cls.TrySetBool(key, temp);
                break;
            case "Byte":
                ret = cls.TrySetByte(key, temp);
                break;
            case "String":
                ret = cls.TrySetString(key, temp);
                break;
            case "Double":
                ret = cls.TrySetDouble(key, temp);
                break;
            case "Int[]":
                ret = cls.TrySetIntArray(key, temp);
                break;
            case "Long[]":
                ret = cls.TrySetLongArray(key, temp);
                break;
            case "Float[]":
                ret = cls.TrySetFloatArray(key, temp);
                break;
            case "Bool[]":
                ret = cls.TrySetBoolArray(key, temp);
                break;
            case "Byte[]":
                ret = cls.TrySetByteArray(key, temp);
                break;
            case "String[]":
                ret = cls.TrySetStringArray(key, temp);
                break;
            case "Double[]":
                ret = cls.TrySetDoubleArray(key, temp);
                break;
        }
        // Unlike _TryGet, which returns false without logging, every failed write is reported
        // through Unity's error log.
        if (!ret)
        {
            Debug.LogError(string.Format("TrySet failed, key = {0}", key));
        }
        return ret;
    }

    /// <summary>
    /// Mirrors the seven keys of TryGetInt, so a value written here reads back under the same key
    /// and tag. Each hit unwraps the holder with GetValue&lt;int&gt;() and assigns it directly,
    /// with no range check.
    /// </summary>
    static bool TrySetInt(this CPointBTower cls, string key, MixedValue val)
    {
        var ret = false;
        switch (key)
        {
            case "beToPos":
                cls.beToPos = val.GetValue<int>();
                ret = true;
                break;
            case "scoutState":
                cls.scoutState = val.GetValue<int>();
                ret = true;
                break;
            case "checkPoint":
                cls.checkPoint = val.GetValue<int>();
                ret = true;
                break;
            case "holeNpcID":
                cls.holeNpcID = val.GetValue<int>();
                ret = true;
                break;
            case "tileKey":
                cls.tileKey = val.GetValue<int>();
                ret = true;
                break;
            case "pos":
                cls.pos = val.GetValue<int>();
                ret = true;
                break;
            case "owner":
                cls.owner = val.GetValue<int>();
                ret = true;
                break;
        }
        return ret;
    }
    /// <summary>
    /// No float fields are writable, so this always returns false and _TrySet logs the key.
    /// </summary>
    static bool TrySetFloat(this CPointBTower cls, string key, MixedValue val)
    {
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// The three long identifiers are the only fields that the "Long" tag can write.
    /// </summary>
    static bool TrySetLong(this CPointBTower cls, string key, MixedValue val)
    {
        var ret = false;
        switch (key)
        {
            case "playerID":
                cls.playerID = val.GetValue<long>();
                ret = true;
                break;
            case "unionID":
                cls.unionID = val.GetValue<long>();
                ret = true;
                break;
            case "battleID":
                cls.battleID = val.GetValue<long>();
                ret = true;
                break;
        }
        return ret;
    }
    static bool TrySetByte(this CPointBTower cls, string key, MixedValue val)
    {
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// Accepts the same ten keys as TryGetString. This is the only path in the code shown that can
    /// give gameObjectName and gameObjectPrefName a non-empty value after Copy.
    /// </summary>
    static bool TrySetString(this CPointBTower cls, string key, MixedValue val)
    {
        var ret = false;
        switch (key)
        {
            case "point":
                cls.point = val.GetValue<string>();
                ret = true;
                break;
            case "prefab":
                cls.prefab = val.GetValue<string>();
                ret = true;
                break;
            case "viewKey":
                cls.viewKey = val.GetValue<string>();
                ret = true;
                break;
            case "objName":
                cls.objName = val.GetValue<string>();
                ret = true;
                break;
            case "endTime":
                cls.endTime = val.GetValue<string>();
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
    /// Empty like the other scalar setters beside it. The bool, double and byte tags fail for every
    /// key.
    /// </summary>
    static bool TrySetBool(this CPointBTower cls, string key, MixedValue val)
    {
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    static bool TrySetDouble(this CPointBTower cls, string key, MixedValue val)
    {
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// Like every array setter below, this has no keys. Array-tagged writes always fail and are
    /// logged by _TrySet.
    /// </summary>
    static bool TrySetIntArray(this CPointBTower cls, string key, MixedValue val)
    {
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    static bool TrySetFloatArray(this CPointBTower cls, string key, MixedValue val)
    {
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    static bool TrySetLongArray(this CPointBTower cls, string key, MixedValue val)
    {
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    static bool TrySetByteArray(this CPointBTower cls, string key, MixedValue val)
    {
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    static bool TrySetStringArray(this CPointBTower cls, string key, MixedValue val)
    {
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    static bool TrySetBoolArray(this CPointBTower cls, string key, MixedValue val)
    {
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// This is the last of the empty array setters. A field added to CPointBTower can only be set
    /// through _TrySet once a case for it is added under its type's tag.
    /// </summary>
    static bool TrySetDoubleArray(this CPointBTower cls, string key, MixedValue val)
    {
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
}
