/*
 * Gives typed, string-keyed read and write access to the fields of a CPointAllianceFlag, and
 * bulk-fills it from a LuaWorldMapUtils.PointAllianceFlag. _TryGet and _TrySet turn the generic
 * type argument into a tag string with GameUtils.GetTypeStr and pick the private helper for that
 * tag. That helper switches on the key to read or assign one field through a MixedValue. A key
 * succeeds only when both its name and the requested type match the field, so asking for "level"
 * as a long fails even though "level" exists as an int. Copy overwrites every field those helpers
 * expose and clears the two game object name fields.
 */
using System;
public static class CPointAllianceFlagWrapper{
    /// <summary>
    /// Returns true only when the tag selects a helper that knows the key. On false, val still
    /// receives a value: the helper's typed default, or MixValuePool.Default&lt;T&gt;() for a tag
    /// outside the list, so callers need not initialise it. Unlike _TrySet, a miss here is not
    /// logged.
    /// </summary>
    public static bool _TryGet<T>(this CPointAllianceFlag cls, string key, out T val)
    {
        bool ret = false;
        MixedValue mixedVal;
        // A lookup happens only when this tag equals one of the fourteen case strings below, and
        // the comparison is exact and case-sensitive. Any other tag falls to the default branch
        // and yields false.
        string type = GameUtils.GetTypeStr(typeof(T).Name);
        // Example: with T = long and key "unionID", a tag of "Long" sends the call to TryGetLong,
        // which wraps cls.unionID and sets ret to true. With key "level" the same helper has no
        // matching case, so ret stays false and val comes from MixValuePool.Default<long>().
        switch(type)
        {
            case "Int":
                ret = TryGetInt(cls, key, out mixedVal);
                break;
            case "Long":
                ret = TryGetLong(cls, key, out mixedVal);
                break;
            case "Float":
                ret = TryGetFloat(cls, key, out mixedVal);
                break;
            case "Bool":
                ret = TryGetBool(cls, key, out mixedVal);
                break;
            case "Byte":
                ret = TryGetByte(cls, key, out mixedVal);
                break;
            case "String":
                ret = TryGetString(cls, key, out mixedVal);
                break;
            case "Double":
                ret = TryGetDouble(cls, key, out mixedVal);
                break;
            case "Int[]":
                ret = TryGetIntArray(cls, key, out mixedVal);
                break;
            case "Long[]":
                ret = TryGetLongArray(cls, key, out mixedVal);
                break;
            case "Float[]":
                ret = TryGetFloatArray(cls, key, out mixedVal);
                break;
            case "Bool[]":
                ret = TryGetBoolArray(cls, key, out mixedVal);
                break;
            case "Byte[]":
                ret = TryGetByteArray(cls, key, out mixedVal);
                break;
            case "String[]":
                ret = TryGetStringArray(cls, key, out mixedVal);
                break;
            case "Double[]":
                ret = TryGetDoubleArray(cls, key, out mixedVal);
                break;
            default:
                // No typed helper ran on this path, so mixedVal must be assigned here to satisfy
                // definite assignment before it is read below.
                mixedVal = MixValuePool.Default<T>();
                break;
        }

        // Every branch leaves mixedVal assigned, so the out value is produced on hits and misses
        // alike. On a miss it is whatever default the branch chose.
        val = mixedVal.GetValue<T>();
        return ret;
    }
    /// <summary>
    /// String switch matching is ordinal and case-sensitive, so "Level" misses. A null key matches
    /// no case and returns false with the int default.
    /// </summary>
    private static bool TryGetInt(this CPointAllianceFlag cls, string key, out MixedValue val)
    {
        // Each getter assigns its typed default first, so the out parameter is set on every path,
        // including a key that matches no case.
        val = MixValuePool.Default<int>();
        bool ret = false;
        switch(key)
        {
            case "level":
                // The int is passed by value at call time, so later changes to cls.level do not
                // alter this MixedValue.
                val = MixValuePool.TempValue<int>(cls.level);
                ret = true;
                break;
            case "state":
                val = MixValuePool.TempValue<int>(cls.state);
                ret = true;
                break;
            case "tileKey":
                val = MixValuePool.TempValue<int>(cls.tileKey);
                ret = true;
                break;
            case "pos":
                val = MixValuePool.TempValue<int>(cls.pos);
                ret = true;
                break;
            case "owner":
                val = MixValuePool.TempValue<int>(cls.owner);
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// No float field is mapped, so every key returns false with the float default.
    /// </summary>
    private static bool TryGetFloat(this CPointAllianceFlag cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float>();
        bool ret = false;
        switch(key)
        {
        }
        return ret;
    }

    /// <summary>
    /// These three identifiers are reachable only as long. The same names requested through the int
    /// helper miss.
    /// </summary>
    private static bool TryGetLong(this CPointAllianceFlag cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<long>();
        bool ret = false;
        switch(key)
        {
            case "playerID":
                val = MixValuePool.TempValue<long>(cls.playerID);
                ret = true;
                break;
            case "unionID":
                val = MixValuePool.TempValue<long>(cls.unionID);
                ret = true;
                break;
            case "battleID":
                val = MixValuePool.TempValue<long>(cls.battleID);
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// No byte field is mapped, so every key returns false with the byte default.
    /// </summary>
    private static bool TryGetByte(this CPointAllianceFlag cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte>();
        bool ret = false;
        switch(key)
        {
        }
        return ret;
    }

    /// <summary>
    /// A hit returns true whatever the field holds, including null, because ret is set without
    /// inspecting the value.
    /// </summary>
    private static bool TryGetString(this CPointAllianceFlag cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string>();
        bool ret = false;
        switch(key)
        {
            case "point":
                val = MixValuePool.TempValue<string>(cls.point);
                ret = true;
                break;
            case "prefab":
                val = MixValuePool.TempValue<string>(cls.prefab);
                ret = true;
                break;
            case "unionName":
                val = MixValuePool.TempValue<string>(cls.unionName);
                ret = true;
                break;
            case "unionIcon":
                val = MixValuePool.TempValue<string>(cls.unionIcon);
                ret = true;
                break;
            case "pointType":
                val = MixValuePool.TempValue<string>(cls.pointType);
                ret = true;
                break;
            case "name":
                val = MixValuePool.TempValue<string>(cls.name);
                ret = true;
                break;
            case "unionFlag":
                val = MixValuePool.TempValue<string>(cls.unionFlag);
                ret = true;
                break;
            case "gameObjectName":
                val = MixValuePool.TempValue<string>(cls.gameObjectName);
                ret = true;
                break;
            case "gameObjectPrefName":
                val = MixValuePool.TempValue<string>(cls.gameObjectPrefName);
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// Only these two keys succeed for a bool request. Any other key returns false with the bool
    /// default.
    /// </summary>
    private static bool TryGetBool(this CPointAllianceFlag cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<bool>();
        bool ret = false;
        switch(key)
        {
            case "isActive":
                val = MixValuePool.TempValue<bool>(cls.isActive);
                ret = true;
                break;
            case "isBurn":
                val = MixValuePool.TempValue<bool>(cls.isBurn);
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// The five double fields are returned as stored, with no conversion applied.
    /// </summary>
    private static bool TryGetDouble(this CPointAllianceFlag cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double>();
        bool ret = false;
        switch(key)
        {
            case "endTime":
                val = MixValuePool.TempValue<double>(cls.endTime);
                ret = true;
                break;
            case "delTime":
                val = MixValuePool.TempValue<double>(cls.delTime);
                ret = true;
                break;
            case "nextTime":
                val = MixValuePool.TempValue<double>(cls.nextTime);
                ret = true;
                break;
            case "percentPro":
                val = MixValuePool.TempValue<double>(cls.percentPro);
                ret = true;
                break;
            case "activeTime":
                val = MixValuePool.TempValue<double>(cls.activeTime);
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// This getter and the other array getters below map no keys, so each returns false with the
    /// default for its own array type.
    /// </summary>
    private static bool TryGetIntArray(this CPointAllianceFlag cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<int[]>();
        bool ret = false;
        switch(key)
        {
        }
        return ret;
    }

    private static bool TryGetFloatArray(this CPointAllianceFlag cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float[]>();
        bool ret = false;
        switch(key)
        {
        }
        return ret;
    }

    private static bool TryGetLongArray(this CPointAllianceFlag cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<long[]>();
        bool ret = false;
        switch(key)
        {
        }
        return ret;
    }

    private static bool TryGetByteArray(this CPointAllianceFlag cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte[]>();
        bool ret = false;
        switch(key)
        {
        }
        return ret;
    }

    private static bool TryGetStringArray(this CPointAllianceFlag cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string[]>();
        bool ret = false;
        switch(key)
        {
        }
        return ret;
    }

    private static bool TryGetBoolArray(this CPointAllianceFlag cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<bool[]>();
        bool ret = false;
        switch(key)
        {
        }
        return ret;
    }

    private static bool TryGetDoubleArray(this CPointAllianceFlag cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double[]>();
        bool ret = false;
        switch(key)
        {
        }
        return ret;
    }

    /// <summary>
    /// Wraps val once, then routes by tag like _TryGet. Any miss returns false and writes an error
    /// to the Unity console, and cls is left untouched because fields are assigned only inside
    /// matching cases. A miss can be a tag outside the list, a key absent from that type's helper,
    /// or a type with no mapped keys.
    /// </summary>
    public static bool _TrySet<T>(this CPointAllianceFlag cls, string key, T val)
    {
        bool ret = false;
        // The wrapper is built before the tag is checked, so even a T with no matching tag passes
        // through TempValue.
        MixedValue mixedVal = MixValuePool.TempValue<T>(val);
        string type = GameUtils.GetTypeStr(typeof(T).Name);
        switch(type)
        {
            case "Int":
                ret = TrySetInt(cls, key, mixedVal);
                break;
            case "Long":
                ret = TrySetLong(cls, key, mixedVal);
                break;
            case "Float":
                ret = TrySetFloat(cls, key, mixedVal);
                break;
            case "Bool":
                ret = TrySetBool(cls, key, mixedVal);
                break;
            case "Byte":
                ret = TrySetByte(cls, key, mixedVal);
                break;
            case "String":
                ret = TrySetString(cls, key, mixedVal);
                break;
            case "Double":
                ret = TrySetDouble(cls, key, mixedVal);
                break;
            case "Int[]":
                ret = TrySetIntArray(cls, key, mixedVal);
                break;
            case "Long[]":
                ret = TrySetLongArray(cls, key, mixedVal);
                break;
            case "Float[]":
                ret = TrySetFloatArray(cls, key, mixedVal);
                break;
            case "Bool[]":
                ret = TrySetBoolArray(cls, key, mixedVal);
                break;
            case "Byte[]":
                ret = TrySetByteArray(cls, key, mixedVal);
                break;
            case "String[]":
                ret = TrySetStringArray(cls, key, mixedVal);
                break;
            case "Double[]":
                ret = TrySetDoubleArray(cls, key, mixedVal);
                break;
        }
        // This switch has no default case, so an unmatched tag leaves ret false and ends up in
        // this log along with unmatched keys.
        if (!ret)
        {
            UnityEngine.Debug.LogError(string.Format("TrySet failed, key = {0}", key));
        }
        return ret;
    }
    /// <summary>
    /// The field is written through GetValue&lt;int&gt;() after the tag has routed here. A key that
    /// belongs to another type, such as "unionID", matches no case, so nothing is written and false
    /// comes back.
    /// </summary>
    private static bool TrySetInt(this CPointAllianceFlag cls, string key, MixedValue val)
    {
        bool ret = false;
        switch(key)
        {
            case "level":
                cls.level = val.GetValue<int>();
                ret = true;
                break;
            case "state":
                cls.state = val.GetValue<int>();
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
    /// No float field is mapped, so every float write is refused and then logged by _TrySet.
    /// </summary>
    private static bool TrySetFloat(this CPointAllianceFlag cls, string key, MixedValue val)
    {
        bool ret = false;
        switch(key)
        {
        }
        return ret;
    }

    /// <summary>
    /// Example: _TrySet(flag, "battleID", 5L) reaches here when the tag is "Long", sets
    /// flag.battleID to 5 and returns true. Passing 5 as an int goes to TrySetInt instead, which
    /// has no "battleID" case, so the write is refused and logged.
    /// </summary>
    private static bool TrySetLong(this CPointAllianceFlag cls, string key, MixedValue val)
    {
        bool ret = false;
        switch(key)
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

    /// <summary>
    /// No byte field is mapped, so every byte write is refused and then logged by _TrySet.
    /// </summary>
    private static bool TrySetByte(this CPointAllianceFlag cls, string key, MixedValue val)
    {
        bool ret = false;
        switch(key)
        {
        }
        return ret;
    }

    /// <summary>
    /// All nine string keys are writable here, including the two game object names that Copy
    /// resets. Setting those must therefore happen after Copy if the values are to survive.
    /// </summary>
    private static bool TrySetString(this CPointAllianceFlag cls, string key, MixedValue val)
    {
        bool ret = false;
        switch(key)
        {
            case "point":
                cls.point = val.GetValue<string>();
                ret = true;
                break;
            case "prefab":
                cls.prefab = val.GetValue<string>();
                ret = true;
                break;
            case "unionName":
                cls.unionName = val.GetValue<string>();
                ret = true;
                break;
            case "unionIcon":
                cls.unionIcon = val.GetValue<string>();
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
    /// Only these two keys accept a bool. Any other key leaves the flag unchanged and returns
    /// false.
    /// </summary>
    private static bool TrySetBool(this CPointAllianceFlag cls, string key, MixedValue val)
    {
        bool ret = false;
        switch(key)
        {
            case "isActive":
                cls.isActive = val.GetValue<bool>();
                ret = true;
                break;
            case "isBurn":
                cls.isBurn = val.GetValue<bool>();
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// Values are stored exactly as GetValue&lt;double&gt;() returns them, with no range check on
    /// the time or percentPro fields.
    /// </summary>
    private static bool TrySetDouble(this CPointAllianceFlag cls, string key, MixedValue val)
    {
        bool ret = false;
        switch(key)
        {
            case "endTime":
                cls.endTime = val.GetValue<double>();
                ret = true;
                break;
            case "delTime":
                cls.delTime = val.GetValue<double>();
                ret = true;
                break;
            case "nextTime":
                cls.nextTime = val.GetValue<double>();
                ret = true;
                break;
            case "percentPro":
                cls.percentPro = val.GetValue<double>();
                ret = true;
                break;
            case "activeTime":
                cls.activeTime = val.GetValue<double>();
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// This setter and the array setters below map no keys, so any array write returns false and
    /// triggers the error log in _TrySet.
    /// </summary>
    private static bool TrySetIntArray(this CPointAllianceFlag cls, string key, MixedValue val)
    {
        bool ret = false;
        switch(key)
        {
        }
        return ret;
    }

    private static bool TrySetFloatArray(this CPointAllianceFlag cls, string key, MixedValue val)
    {
        bool ret = false;
        switch(key)
        {
        }
        return ret;
    }

    private static bool TrySetLongArray(this CPointAllianceFlag cls, string key, MixedValue val)
    {
        bool ret = false;
        switch(key)
        {
        }
        return ret;
    }

    private static bool TrySetByteArray(this CPointAllianceFlag cls, string key, MixedValue val)
    {
        bool ret = false;
        switch(key)
        {
        }
        return ret;
    }

    private static bool TrySetStringArray(this CPointAllianceFlag cls, string key, MixedValue val)
    {
        bool ret = false;
        switch(key)
        {
        }
        return ret;
    }

    private static bool TrySetBoolArray(this CPointAllianceFlag cls, string key, MixedValue val)
    {
        bool ret = false;
        switch(key)
        {
        }
        return ret;
    }

    private static bool TrySetDoubleArray(this CPointAllianceFlag cls, string key, MixedValue val)
    {
        bool ret = false;
        switch(key)
        {
        }
        return ret;
    }


    /// <summary>
    /// Overwrites all fields reachable through the getters and setters, with no tag or key lookup
    /// and no logging. The nine fields under pointCommon come first, then the fields held directly
    /// on pointStruct. Each assignment targets a distinct field, so their order does not affect the
    /// result.
    /// </summary>
    public static  void Copy(this CPointAllianceFlag cls, ref LuaWorldMapUtils.PointAllianceFlag pointStruct)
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

        // These fields live directly on pointStruct rather than under pointCommon.
        cls.point = pointStruct.point;
        cls.prefab = pointStruct.prefab;
        cls.level = pointStruct.level;
        cls.unionIcon = pointStruct.unionIcon;
        cls.unionName = pointStruct.unionName;
        cls.endTime = pointStruct.endTime;
        cls.delTime = pointStruct.delTime;
        cls.nextTime = pointStruct.nextTime;
        cls.state = pointStruct.state;
        cls.percentPro = pointStruct.percentPro;
        cls.isActive = pointStruct.isActive;
        cls.activeTime = pointStruct.activeTime;
        cls.isBurn = pointStruct.isBurn;

		// pointStruct has no source for the two game object name fields. They are reset to empty
		// so names left from an earlier state are not kept. Callers that need them must set them
		// after Copy, for example through _TrySet with "gameObjectName".
		cls.gameObjectName = string.Empty;
        cls.gameObjectPrefName = string.Empty;
	}
}
