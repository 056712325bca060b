/*
 * Gives CPointAllianceRes extension methods that load it from a LuaWorldMapUtils.PointAllianceRes
 * struct and that read or write its fields by string key. Copy flattens the struct's nested
 * pointCommon block and its own fields onto the object, and it clears the two game-object name
 * fields. _TryGet and _TrySet choose a typed helper from the name of the generic type. That helper
 * maps the key to one field of that type through a switch, passing values through MixValuePool's
 * MixedValue wrapper. A request succeeds only when both the key and the requested type match a
 * field, and failed sets are logged.
 */
using UnityEngine;

public static class CPointAllianceResWrapper
{
    /// <summary>
    /// Overwrites every listed field of cls from the struct. The struct is taken by ref, so it is
    /// read in place rather than copied. Fields shared by the point kinds come from
    /// pointStruct.pointCommon, and the rest come from the struct itself.
    /// </summary>
    public static void Copy(this CPointAllianceRes cls, ref LuaWorldMapUtils.PointAllianceRes pointStruct)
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
        // From here on the values come from the struct's own alliance-resource fields rather than
        // from pointCommon.
        cls.point = pointStruct.point;
        cls.prefab = pointStruct.prefab;
        cls.level = pointStruct.level;
        cls.unionIcon = pointStruct.unionIcon;
        cls.unionName = pointStruct.unionName;
        cls.state = pointStruct.state;
        cls.endTime = pointStruct.endTime;
        cls.delTime = pointStruct.delTime;
        cls.resType = pointStruct.resType;
        cls.refreshTime = pointStruct.refreshTime;
        cls.gatherCnt = pointStruct.gatherCnt;
        // The two game-object names are not in the struct and are reset to empty on every Copy.
        // Any name set earlier through _TrySet is lost when the object is reloaded.
        cls.gameObjectName = string.Empty;
        cls.gameObjectPrefName = string.Empty;
    }
    #region Try getter and setter
    /// <summary>
    /// Reads the field named key as a T. The type string chooses which helper runs, and that helper
    /// knows only fields of its own type, so the key and the type must both match. If T yields
    /// "Int", key "level" returns true with cls.level. If T yields "Long", the same key reaches
    /// TryGetLong, finds no case and returns false.
    /// </summary>
    public static bool _TryGet<T>(this CPointAllianceRes cls, string key, out T val)
    {
        bool ret = false;
        MixedValue mixedVal;
        // The case labels are the strings GameUtils.GetTypeStr produces from T's type name, not
        // the CLR names themselves.
        switch (GameUtils.GetTypeStr(typeof(T).Name))
        {
            case "Int": ret = TryGetInt(cls, key, out mixedVal); break;
            case "Long": ret = TryGetLong(cls, key, out mixedVal); break;
            // Several helpers below, such as TryGetFloat, have no keys, so these branches return
            // false with a default value for this class.
            case "Float": ret = TryGetFloat(cls, key, out mixedVal); break;
            case "Bool": ret = TryGetBool(cls, key, out mixedVal); break;
            case "Byte": ret = TryGetByte(cls, key, out mixedVal); break;
            case "String": ret = TryGetString(cls, key, out mixedVal); break;
            case "Double": ret = TryGetDouble(cls, key, out mixedVal); break;
            case "Int[]": ret = TryGetIntArray(cls, key, out mixedVal); break;
            case "Long[]": ret = TryGetLongArray(cls, key, out mixedVal); break;
            case "Float[]": ret = TryGetFloatArray(cls, key, out mixedVal); break;
            case "Bool[]": ret = TryGetBoolArray(cls, key, out mixedVal); break;
            case "Byte[]": ret = TryGetByteArray(cls, key, out mixedVal); break;
            case "String[]": ret = TryGetStringArray(cls, key, out mixedVal); break;
            case "Double[]": ret = TryGetDoubleArray(cls, key, out mixedVal); break;
            // An unrecognised type string leaves ret false but still gives mixedVal a default, so
            // the GetValue call below has something to read.
            default: mixedVal = MixValuePool.Default<T>(); break; 
        }
        // Runs on success and on failure alike. On failure, val is whatever default the helper or
        // the default branch stored, and unlike _TrySet nothing is logged.
        val = mixedVal.GetValue<T>();
        return ret;
    }  
    /// <summary>
    /// Seven int fields are readable here. val is set to a default first so the out parameter is
    /// assigned even when the key matches nothing.
    /// </summary>
    static bool TryGetInt(this CPointAllianceRes cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<int>();
        bool ret = false;
        switch (key)
        {
            case "level": { val = MixValuePool.TempValue(cls.level); ret = true; break; }
            case "state": { val = MixValuePool.TempValue(cls.state); ret = true; break; }
            case "resType": { val = MixValuePool.TempValue(cls.resType); ret = true; break; }
            case "gatherCnt": { val = MixValuePool.TempValue(cls.gatherCnt); ret = true; break; }
            case "tileKey": { val = MixValuePool.TempValue(cls.tileKey); ret = true; break; }
            case "pos": { val = MixValuePool.TempValue(cls.pos); ret = true; break; }
            case "owner": { val = MixValuePool.TempValue(cls.owner); ret = true; break; }
        }
        return ret;
    }   
    /// <summary>
    /// No float field is exposed, so this returns false with the default float.
    /// </summary>
    static bool TryGetFloat(this CPointAllianceRes cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }   
    /// <summary>
    /// The three identifier fields are stored as long. Asking for them through the Int helper
    /// fails, because TryGetInt has no case for them.
    /// </summary>
    static bool TryGetLong(this CPointAllianceRes cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<long>();
        bool ret = false;
        switch (key)
        {
            case "playerID": { val = MixValuePool.TempValue(cls.playerID); ret = true; break; }
            case "unionID": { val = MixValuePool.TempValue(cls.unionID); ret = true; break; }
            case "battleID": { val = MixValuePool.TempValue(cls.battleID); ret = true; break; }
        }
        return ret;
    }   
    static bool TryGetByte(this CPointAllianceRes cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }   
    /// <summary>
    /// All nine string fields are read here, including the two game-object names that Copy blanks.
    /// </summary>
    static bool TryGetString(this CPointAllianceRes cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string>();
        bool ret = false;
        switch (key)
        {
            case "point": { val = MixValuePool.TempValue(cls.point); ret = true; break; }
            case "prefab": { val = MixValuePool.TempValue(cls.prefab); ret = true; break; }
            case "unionIcon": { val = MixValuePool.TempValue(cls.unionIcon); ret = true; break; }
            case "unionName": { val = MixValuePool.TempValue(cls.unionName); ret = true; break; }
            case "pointType": { val = MixValuePool.TempValue(cls.pointType); ret = true; break; }
            case "name": { val = MixValuePool.TempValue(cls.name); ret = true; break; }
            case "unionFlag": { val = MixValuePool.TempValue(cls.unionFlag); ret = true; break; }
            case "gameObjectName": { val = MixValuePool.TempValue(cls.gameObjectName); ret = true; break; }
            case "gameObjectPrefName": { val = MixValuePool.TempValue(cls.gameObjectPrefName); ret = true; break; }
        }
        return ret;
    }   
    static bool TryGetBool(this CPointAllianceRes cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<bool>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }   
    /// <summary>
    /// The three time fields are doubles. Reading endTime through the Float or Long helper fails,
    /// because neither lists it.
    /// </summary>
    static bool TryGetDouble(this CPointAllianceRes cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double>();
        bool ret = false;
        switch (key)
        {
            case "endTime": { val = MixValuePool.TempValue(cls.endTime); ret = true; break; }
            case "delTime": { val = MixValuePool.TempValue(cls.delTime); ret = true; break; }
            case "refreshTime": { val = MixValuePool.TempValue(cls.refreshTime); ret = true; break; }
        }
        return ret;
    }   
    /// <summary>
    /// This getter and the other array getters below have empty switches, so each returns false
    /// with its default array value.
    /// </summary>
    static bool TryGetIntArray(this CPointAllianceRes cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<int[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }   
    static bool TryGetFloatArray(this CPointAllianceRes cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }   
    static bool TryGetLongArray(this CPointAllianceRes cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<long[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }   
    static bool TryGetByteArray(this CPointAllianceRes cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }   
    static bool TryGetStringArray(this CPointAllianceRes cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }   
    static bool TryGetBoolArray(this CPointAllianceRes cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<bool[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }   
    static bool TryGetDoubleArray(this CPointAllianceRes cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }   
    /// <summary>
    /// Writes val into the field named key when T's type string and the key both match a field. val
    /// is wrapped once before dispatch, and the chosen helper unwraps it as its own type. If T
    /// yields "Int", _TrySet(cls, "pos", 5) sets cls.pos to 5 and returns true. If T yields
    /// "String", the pos key reaches TrySetString, matches nothing and returns false.
    /// </summary>
    public static bool _TrySet<T>(this CPointAllianceRes cls, string key, T val)
    {
        bool ret = false;
        var mixedValue = MixValuePool.TempValue(val);
        // Uses the same type-string dispatch as _TryGet but has no default branch, so an unknown
        // type string simply leaves ret false.
        switch (GameUtils.GetTypeStr(typeof(T).Name))
        {
            case "Int": ret = TrySetInt(cls, key, mixedValue); break;
            case "Long": ret = TrySetLong(cls, key, mixedValue); break;
            case "Float": ret = TrySetFloat(cls, key, mixedValue); break;
            case "Bool": ret = TrySetBool(cls, key, mixedValue); break;
            case "Byte": ret = TrySetByte(cls, key, mixedValue); break;
            case "String": ret = TrySetString(cls, key, mixedValue); break;
            case "Double": ret = TrySetDouble(cls, key, mixedValue); break;
            case "Int[]": ret = TrySetIntArray(cls, key, mixedValue); break;
            case "Long[]": ret = TrySetLongArray(cls, key, mixedValue); break;
            case "Float[]": ret = TrySetFloatArray(cls, key, mixedValue); break;
            case "Bool[]": ret = TrySetBoolArray(cls, key, mixedValue); break;
            case "Byte[]": ret = TrySetByteArray(cls, key, mixedValue); break;
            case "String[]": ret = TrySetStringArray(cls, key, mixedValue); break;
            case "Double[]": ret = TrySetDoubleArray(cls, key, mixedValue); break;
        }
        // Every failed set is logged with its key before false is returned, whether the cause is
        // an unknown type, an unknown key or a type mismatch.
        if (!ret)
        {
            Debug.LogError(string.Format("TrySet failed, key = {0}", key));
        }
        return ret;
    }  
    /// <summary>
    /// Mirrors TryGetInt's key list, so each int field that can be read can also be written.
    /// </summary>
    static bool TrySetInt(this CPointAllianceRes cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
            case "level": { cls.level = val.GetValue<int>(); ret = true; break; }
            case "state": { cls.state = val.GetValue<int>(); ret = true; break; }
            case "resType": { cls.resType = val.GetValue<int>(); ret = true; break; }
            case "gatherCnt": { cls.gatherCnt = val.GetValue<int>(); ret = true; break; }
            case "tileKey": { cls.tileKey = val.GetValue<int>(); ret = true; break; }
            case "pos": { cls.pos = val.GetValue<int>(); ret = true; break; }
            case "owner": { cls.owner = val.GetValue<int>(); ret = true; break; }
        }
        return ret;
    }   
    /// <summary>
    /// No float field is writable. Like the other empty setters, this returns false and _TrySet
    /// logs the failure.
    /// </summary>
    static bool TrySetFloat(this CPointAllianceRes cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }   
    /// <summary>
    /// The keys match TryGetLong's. A value whose type string is "Int" goes to TrySetInt instead
    /// and is rejected for these keys.
    /// </summary>
    static bool TrySetLong(this CPointAllianceRes cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
            case "playerID": { cls.playerID = val.GetValue<long>(); ret = true; break; }
            case "unionID": { cls.unionID = val.GetValue<long>(); ret = true; break; }
            case "battleID": { cls.battleID = val.GetValue<long>(); ret = true; break; }
        }
        return ret;
    }   
    static bool TrySetByte(this CPointAllianceRes cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }   
    /// <summary>
    /// A value set here for gameObjectName or gameObjectPrefName lasts only until the next Copy,
    /// which blanks both.
    /// </summary>
    static bool TrySetString(this CPointAllianceRes cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
            case "point": { cls.point = val.GetValue<string>(); ret = true; break; }
            case "prefab": { cls.prefab = val.GetValue<string>(); ret = true; break; }
            case "unionIcon": { cls.unionIcon = val.GetValue<string>(); ret = true; break; }
            case "unionName": { cls.unionName = val.GetValue<string>(); ret = true; break; }
            case "pointType": { cls.pointType = val.GetValue<string>(); ret = true; break; }
            case "name": { cls.name = val.GetValue<string>(); ret = true; break; }
            case "unionFlag": { cls.unionFlag = val.GetValue<string>(); ret = true; break; }
            case "gameObjectName": { cls.gameObjectName = val.GetValue<string>(); ret = true; break; }
            case "gameObjectPrefName": { cls.gameObjectPrefName = val.GetValue<string>(); ret = true; break; }
        }
        return ret;
    }   
    static bool TrySetBool(this CPointAllianceRes cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }   
    /// <summary>
    /// endTime, delTime and refreshTime are written only when T's type string resolves to "Double".
    /// </summary>
    static bool TrySetDouble(this CPointAllianceRes cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
            case "endTime": { cls.endTime = val.GetValue<double>(); ret = true; break; }
            case "delTime": { cls.delTime = val.GetValue<double>(); ret = true; break; }
            case "refreshTime": { cls.refreshTime = val.GetValue<double>(); ret = true; break; }
        }
        return ret;
    }   
    /// <summary>
    /// The array setters from here on have no keys, so any array write to this class fails and is
    /// logged.
    /// </summary>
    static bool TrySetIntArray(this CPointAllianceRes cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }   
    static bool TrySetFloatArray(this CPointAllianceRes cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }   
    static bool TrySetLongArray(this CPointAllianceRes cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }   
    static bool TrySetByteArray(this CPointAllianceRes cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }   
    static bool TrySetStringArray(this CPointAllianceRes cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }   
    static bool TrySetBoolArray(this CPointAllianceRes cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }   
    static bool TrySetDoubleArray(this CPointAllianceRes cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }   
    #endregion
}
