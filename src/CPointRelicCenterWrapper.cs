/*
 * Exposes the fields of a CPointRelicCenter to callers that name them by string key and value
 * type, and fills those fields from a LuaWorldMapUtils.PointRelicCenter struct. Copy pulls the
 * shared pointCommon fields and the relic-specific fields in one pass. _TryGet and _TrySet pick a
 * per-type helper from the generic type T, and that helper then matches the key against the
 * members of that type. A key succeeds only when it is paired with the type its member is listed
 * under, and the same twenty-one keys can be both read and written.
 */
using System;

/// <summary>
/// Every helper is an extension method on CPointRelicCenter, so the public entry points can be
/// called as instance methods on the point object.
/// </summary>
public static class CPointRelicCenterWrapper
{
    /// <summary>
    /// Overwrites every member that the getters expose. The ref parameter only avoids copying the
    /// struct on the call; pointStruct itself is never modified.
    /// </summary>
    public static void Copy(this CPointRelicCenter cls, ref LuaWorldMapUtils.PointRelicCenter pointStruct)
    {
        // These nine fields come from the nested pointCommon part, so the flat class ends up
        // holding both the common and the relic-specific data.
        cls.pointType = pointStruct.pointCommon.pointType;
        cls.tileKey = pointStruct.pointCommon.tileKey;
        cls.pos = pointStruct.pointCommon.pos;
        cls.playerID = pointStruct.pointCommon.playerID;
        cls.name = pointStruct.pointCommon.name;
        cls.unionID = pointStruct.pointCommon.unionID;
        cls.unionFlag = pointStruct.pointCommon.unionFlag;
        cls.owner = pointStruct.pointCommon.owner;
        cls.battleID = pointStruct.pointCommon.battleID;
        // The remaining fields are read straight from the top level of the struct.
        cls.unionSubName = pointStruct.unionSubName;
        cls.point = pointStruct.point;
        cls.prefab = pointStruct.prefab;
        cls.relicType = pointStruct.relicType;
        cls.unionIcon = pointStruct.unionIcon;
        cls.relicBStates = pointStruct.relicBStates;
        cls.relicState = pointStruct.relicState;
        cls.endTime = pointStruct.endTime;
        cls.stateText = pointStruct.stateText;
        cls.extraArgs = pointStruct.extraArgs;
        // These two names have no source in the struct, so Copy resets them to empty strings. Any
        // names set earlier through _TrySet are cleared each time Copy runs.
        cls.gameObjectName = string.Empty;
        cls.gameObjectPrefName = string.Empty;
    }
    
    /// <summary>
    /// Returns false when no helper owns the key for the chosen type. Even then val is set, to
    /// whatever default MixedValue the chosen branch produced, so callers must check the result and
    /// not the value.
    /// </summary>
    public static bool _TryGet<T>(this CPointRelicCenter cls, string key, out T val)
    {
        bool res = false;
        MixedValue mixedVal;

        // The helper is chosen by the name of T, not by the key. For example, T = long with key
        // "tileKey" goes to TryGetLong, which has no tileKey case, so the call fails even though
        // tileKey exists as an int.
        Type type = typeof(T);
        string memberName = type.Name;
        // The labels below are compared against whatever GameUtils.GetTypeStr returns for the CLR
        // type name. The match is exact and case-sensitive, so a type whose string matches no
        // label falls to the default branch.
        var k = GameUtils.GetTypeStr(memberName);
        switch(k)
        {
            case "Int":
                res = TryGetInt(cls, key, out mixedVal);
                break;
            case "Long":
                res = TryGetLong(cls, key, out mixedVal);
                break;
            case "Float":
                res = TryGetFloat(cls, key, out mixedVal);
                break;
            case "Bool":
                res = TryGetBool(cls, key, out mixedVal);
                break;
            case "Byte":
                res = TryGetByte(cls, key, out mixedVal);
                break;
            case "String":
                res = TryGetString(cls, key, out mixedVal);
                break;
            case "Double":
                res = TryGetDouble(cls, key, out mixedVal);
                break;
            case "Int[]":
                res = TryGetIntArray(cls, key, out mixedVal);
                break;
            case "Long[]":
                res = TryGetLongArray(cls, key, out mixedVal);
                break;
            case "Float[]":
                res = TryGetFloatArray(cls, key, out mixedVal);
                break;
            case "Bool[]":
                res = TryGetBoolArray(cls, key, out mixedVal);
                break;
            case "Byte[]":
                res = TryGetByteArray(cls, key, out mixedVal);
                break;
            case "String[]":
                res = TryGetStringArray(cls, key, out mixedVal);
                break;
            case "Double[]":
                res = TryGetDoubleArray(cls, key, out mixedVal);
                break;
            // For an unsupported T, res stays false and mixedVal still gets a value. That keeps
            // mixedVal definitely assigned before the read below.
            default:
                mixedVal = MixValuePool.Default<T>();
                break;
        }

        // Runs on every path. When a lookup failed, val holds the unwrapped default from whichever
        // pool default was assigned.
        val = mixedVal.GetValue<T>();
        return res;
    }

    /// <summary>
    /// Exposes the five int members. For example, key "pos" wraps cls.pos and returns true, while
    /// any other key leaves the int default in place and returns false.
    /// </summary>
    static bool TryGetInt(this CPointRelicCenter cls, string key, out MixedValue val)
    {
        // The default is assigned first so the out parameter is set on every path, including an
        // unmatched key, as C# requires.
        val = MixValuePool.Default<int>();

        bool isSucceed = false;
        // A string switch compares ordinally and is case-sensitive, so "Pos" or "POS" does not
        // match "pos".
        switch(key)
        {
            case "relicType":
                val = MixValuePool.TempValue<int>(cls.relicType);
                isSucceed = true;
                break;
            case "relicState":
                val = MixValuePool.TempValue<int>(cls.relicState);
                isSucceed = true;
                break;
            case "tileKey":
                val = MixValuePool.TempValue<int>(cls.tileKey);
                isSucceed = true;
                break;
            case "pos":
                val = MixValuePool.TempValue<int>(cls.pos);
                isSucceed = true;
                break;
            case "owner":
                val = MixValuePool.TempValue<int>(cls.owner);
                isSucceed = true;
                break;
        }
        return isSucceed;
    }
    /// <summary>
    /// No float member is listed here, so this returns false for every key, and val keeps the float
    /// default.
    /// </summary>
    static bool TryGetFloat(this CPointRelicCenter cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float>();

        bool isSucceed = false;
        return isSucceed;
    }
    /// <summary>
    /// Exposes the three long identifiers. They are reachable only when T resolves to the Long
    /// label; asking for "playerID" as an int fails in TryGetInt.
    /// </summary>
    static bool TryGetLong(this CPointRelicCenter cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<long>();

        bool isSucceed = false;
        switch(key)
        {
            case "playerID":
                val = MixValuePool.TempValue<long>(cls.playerID);
                isSucceed = true;
                break;
            case "unionID":
                val = MixValuePool.TempValue<long>(cls.unionID);
                isSucceed = true;
                break;
            case "battleID":
                val = MixValuePool.TempValue<long>(cls.battleID);
                isSucceed = true;
                break;
        }
        return isSucceed;
    }
    /// <summary>
    /// No byte member is listed, so this returns false for every key.
    /// </summary>
    static bool TryGetByte(this CPointRelicCenter cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte>();

        bool isSucceed = false;
        return isSucceed;
    }
    /// <summary>
    /// Covers the ten string members, including the two names that Copy clears. For example,
    /// "gameObjectName" right after Copy yields an empty string with a true result.
    /// </summary>
    static bool TryGetString(this CPointRelicCenter cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string>();

        bool isSucceed = false;
        switch(key)
        {
            case "unionSubName":
                val = MixValuePool.TempValue<string>(cls.unionSubName);
                isSucceed = true;
                break;
            case "point":
                val = MixValuePool.TempValue<string>(cls.point);
                isSucceed = true;
                break;
            case "prefab":
                val = MixValuePool.TempValue<string>(cls.prefab);
                isSucceed = true;
                break;
            case "unionIcon":
                val = MixValuePool.TempValue<string>(cls.unionIcon);
                isSucceed = true;
                break;
            case "stateText":
                val = MixValuePool.TempValue<string>(cls.stateText);
                isSucceed = true;
                break;
            case "pointType":
                val = MixValuePool.TempValue<string>(cls.pointType);
                isSucceed = true;
                break;
            case "name":
                val = MixValuePool.TempValue<string>(cls.name);
                isSucceed = true;
                break;
            case "unionFlag":
                val = MixValuePool.TempValue<string>(cls.unionFlag);
                isSucceed = true;
                break;
            case "gameObjectName":
                val = MixValuePool.TempValue<string>(cls.gameObjectName);
                isSucceed = true;
                break;
            case "gameObjectPrefName":
                val = MixValuePool.TempValue<string>(cls.gameObjectPrefName);
                isSucceed = true;
                break;
        }
        return isSucceed;
    }
    /// <summary>
    /// No bool member is listed, so this always returns false.
    /// </summary>
    static bool TryGetBool(this CPointRelicCenter cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<bool>();

        bool isSucceed = false;
        return isSucceed;
    }
    /// <summary>
    /// endTime is the only double member; any other key gets false and the double default.
    /// </summary>
    static bool TryGetDouble(this CPointRelicCenter cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double>();

        bool isSucceed = false;
        switch(key)
        {
            case "endTime":
                val = MixValuePool.TempValue<double>(cls.endTime);
                isSucceed = true;
                break;
        }
        return isSucceed;
    }
    
    /// <summary>
    /// relicBStates is the only int-array member. It is wrapped as the array reference held by cls.
    /// </summary>
    static bool TryGetIntArray(this CPointRelicCenter cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<int[]>();

        bool isSucceed = false;
        switch(key)
        {
            case "relicBStates":
                val = MixValuePool.TempValue<int[]>(cls.relicBStates);
                isSucceed = true;
                break;
        }
        return isSucceed;
    }
    /// <summary>
    /// No float-array member is listed, so this returns false for every key.
    /// </summary>
    static bool TryGetFloatArray(this CPointRelicCenter cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float[]>();

        bool isSucceed = false;
        return isSucceed;
    }
    /// <summary>
    /// No long-array member is listed, so this returns false for every key.
    /// </summary>
    static bool TryGetLongArray(this CPointRelicCenter cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<long[]>();

        bool isSucceed = false;
        return isSucceed;
    }
    /// <summary>
    /// No byte-array member is listed, so this returns false for every key.
    /// </summary>
    static bool TryGetByteArray(this CPointRelicCenter cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte[]>();

        bool isSucceed = false;
        return isSucceed;
    }
    /// <summary>
    /// No string-array member is listed, so this returns false for every key.
    /// </summary>
    static bool TryGetStringArray(this CPointRelicCenter cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string[]>();

        bool isSucceed = false;
        return isSucceed;
    }
    /// <summary>
    /// No bool-array member is listed, so this returns false for every key.
    /// </summary>
    static bool TryGetBoolArray(this CPointRelicCenter cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<bool[]>();

        bool isSucceed = false;
        return isSucceed;
    }
    /// <summary>
    /// extraArgs is the only double-array member; other keys return false with the double-array
    /// default.
    /// </summary>
    static bool TryGetDoubleArray(this CPointRelicCenter cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double[]>();

        bool isSucceed = false;
        switch(key)
        {
            case "extraArgs":
                val = MixValuePool.TempValue<double[]>(cls.extraArgs);
                isSucceed = true;
                break;
        }
        return isSucceed;
    }
    
    /// <summary>
    /// Mirrors _TryGet. The value is wrapped once, and T picks the setter helper that must own the
    /// key. A false result leaves the object unchanged and logs the key.
    /// </summary>
    public static bool _TrySet<T>(this CPointRelicCenter cls, string key, T val)
    {
        bool res = false;
        // The value is wrapped before the type check, so the wrapping runs even when no branch
        // below matches T.
        MixedValue mixedVal = MixValuePool.TempValue<T>(val);

        Type type = typeof(T);
        string memberName = type.Name;
        var k = GameUtils.GetTypeStr(memberName);
        // Unlike _TryGet, this switch has no default branch. An unsupported T leaves res false and
        // reaches the log below.
        switch(k)
        {
            case "Int":
                res = TrySetInt(cls, key, mixedVal);
                break;
            case "Long":
                res = TrySetLong(cls, key, mixedVal);
                break;
            case "Float":
                res = TrySetFloat(cls, key, mixedVal);
                break;
            case "Bool":
                res = TrySetBool(cls, key, mixedVal);
                break;
            case "Byte":
                res = TrySetByte(cls, key, mixedVal);
                break;
            case "String":
                res = TrySetString(cls, key, mixedVal);
                break;
            case "Double":
                res = TrySetDouble(cls, key, mixedVal);
                break;
            case "Int[]":
                res = TrySetIntArray(cls, key, mixedVal);
                break;
            case "Long[]":
                res = TrySetLongArray(cls, key, mixedVal);
                break;
            case "Float[]":
                res = TrySetFloatArray(cls, key, mixedVal);
                break;
            case "Bool[]":
                res = TrySetBoolArray(cls, key, mixedVal);
                break;
            case "Byte[]":
                res = TrySetByteArray(cls, key, mixedVal);
                break;
            case "String[]":
                res = TrySetStringArray(cls, key, mixedVal);
                break;
            case "Double[]":
                res = TrySetDoubleArray(cls, key, mixedVal);
                break;
        }

        // A single message covers both an unknown type and a key not owned by that type's helper.
        // For example, _TrySet<int>(cls, "playerID", 5) routes to TrySetInt, finds no case, logs
        // "TrySet failed, key = playerID" and returns false.
        if (!res)
            UnityEngine.Debug.LogError(string.Format("TrySet failed, key = {0}", key));
 
        return res;
    }
    /// <summary>
    /// Writes one of the same five int members that TryGetInt reads. Each matched case unwraps val
    /// as int before assigning it.
    /// </summary>
    static bool TrySetInt(this CPointRelicCenter cls, string key, MixedValue val)
    {
        bool isSucceed = false;
        switch(key)
        {
            case "relicType":
                cls.relicType = val.GetValue<int>();
                isSucceed = true;
                break;
            case "relicState":
                cls.relicState = val.GetValue<int>();
                isSucceed = true;
                break;
            case "tileKey":
                cls.tileKey = val.GetValue<int>();
                isSucceed = true;
                break;
            case "pos":
                cls.pos = val.GetValue<int>();
                isSucceed = true;
                break;
            case "owner":
                cls.owner = val.GetValue<int>();
                isSucceed = true;
                break;
        }
        return isSucceed;
    }
    /// <summary>
    /// Returns false for every key because no float member is listed; cls is not touched.
    /// </summary>
    static bool TrySetFloat(this CPointRelicCenter cls, string key, MixedValue val)
    {
        bool isSucceed = false;
        return isSucceed;
    }
    /// <summary>
    /// Writes the three long identifiers. These are the same keys TryGetLong reads, so a value set
    /// here can be read back with T = long.
    /// </summary>
    static bool TrySetLong(this CPointRelicCenter cls, string key, MixedValue val)
    {
        bool isSucceed = false;
        switch(key)
        {
            case "playerID":
                cls.playerID = val.GetValue<long>();
                isSucceed = true;
                break;
            case "unionID":
                cls.unionID = val.GetValue<long>();
                isSucceed = true;
                break;
            case "battleID":
                cls.battleID = val.GetValue<long>();
                isSucceed = true;
                break;
        }
        return isSucceed;
    }
    /// <summary>
    /// Returns false for every key; no byte member is listed.
    /// </summary>
    static bool TrySetByte(this CPointRelicCenter cls, string key, MixedValue val)
    {
        bool isSucceed = false;
        return isSucceed;
    }
    /// <summary>
    /// Writes the ten string members. Setting "gameObjectName" or "gameObjectPrefName" holds only
    /// until the next Copy, which resets both to empty.
    /// </summary>
    static bool TrySetString(this CPointRelicCenter cls, string key, MixedValue val)
    {
        bool isSucceed = false;
        switch(key)
        {
            case "unionSubName":
                cls.unionSubName = val.GetValue<string>();
                isSucceed = true;
                break;
            case "point":
                cls.point = val.GetValue<string>();
                isSucceed = true;
                break;
            case "prefab":
                cls.prefab = val.GetValue<string>();
                isSucceed = true;
                break;
            case "unionIcon":
                cls.unionIcon = val.GetValue<string>();
                isSucceed = true;
                break;
            case "stateText":
                cls.stateText = val.GetValue<string>();
                isSucceed = true;
                break;
            case "pointType":
                cls.pointType = val.GetValue<string>();
                isSucceed = true;
                break;
            case "name":
                cls.name = val.GetValue<string>();
                isSucceed = true;
                break;
            case "unionFlag":
                cls.unionFlag = val.GetValue<string>();
                isSucceed = true;
                break;
            case "gameObjectName":
                cls.gameObjectName = val.GetValue<string>();
                isSucceed = true;
                break;
            case "gameObjectPrefName":
                cls.gameObjectPrefName = val.GetValue<string>();
                isSucceed = true;
                break;
        }
        return isSucceed;
    }
    /// <summary>
    /// Returns false for every key; no bool member is listed.
    /// </summary>
    static bool TrySetBool(this CPointRelicCenter cls, string key, MixedValue val)
    {
        bool isSucceed = false;
        return isSucceed;
    }
    /// <summary>
    /// endTime is the only double that can be written; any other key returns false.
    /// </summary>
    static bool TrySetDouble(this CPointRelicCenter cls, string key, MixedValue val)
    {
        bool isSucceed = false;
        switch(key)
        {
            case "endTime":
                cls.endTime = val.GetValue<double>();
                isSucceed = true;
                break;
        }
        return isSucceed;
    }
    
    /// <summary>
    /// Assigns the unwrapped array to relicBStates. The field then holds what GetValue returns, not
    /// an element-by-element copy made here.
    /// </summary>
    static bool TrySetIntArray(this CPointRelicCenter cls, string key, MixedValue val)
    {
        bool isSucceed = false;
        switch(key)
        {
            case "relicBStates":
                cls.relicBStates = val.GetValue<int[]>();
                isSucceed = true;
                break;
        }
        return isSucceed;
    }
    /// <summary>
    /// Returns false for every key because no float-array member is listed.
    /// </summary>
    static bool TrySetFloatArray(this CPointRelicCenter cls, string key, MixedValue val)
    {
        bool isSucceed = false;
        return isSucceed;
    }
    /// <summary>
    /// Returns false for every key; no long-array member is listed.
    /// </summary>
    static bool TrySetLongArray(this CPointRelicCenter cls, string key, MixedValue val)
    {
        bool isSucceed = false;
        return isSucceed;
    }
    /// <summary>
    /// Returns false for every key; no byte-array member is listed.
    /// </summary>
    static bool TrySetByteArray(this CPointRelicCenter cls, string key, MixedValue val)
    {
        bool isSucceed = false;
        return isSucceed;
    }
    /// <summary>
    /// Returns false for every key; no string-array member is listed.
    /// </summary>
    static bool TrySetStringArray(this CPointRelicCenter cls, string key, MixedValue val)
    {
        bool isSucceed = false;
        return isSucceed;
    }
    /// <summary>
    /// Returns false for every key; no bool-array member is listed.
    /// </summary>
    static bool TrySetBoolArray(this CPointRelicCenter cls, string key, MixedValue val)
    {
        bool isSucceed = false;
        return isSucceed;
    }
    /// <summary>
    /// extraArgs is the only double-array member that can be written; other keys return false and
    /// leave cls unchanged.
    /// </summary>
    static bool TrySetDoubleArray(this CPointRelicCenter cls, string key, MixedValue val)
    {
        bool isSucceed = false;
        switch(key)
        {
            case "extraArgs":
                cls.extraArgs = val.GetValue<double[]>();
                isSucceed = true;
                break;
        }
        return isSucceed;
    }
}
