/// <summary>
/// Copies a LuaWorldMapUtils.PointAllianceFortress struct into a CPointAllianceFortress and gives
/// string-keyed, generically typed read and write access to that object's fields. _TryGet and
/// _TrySet pass the name of T through GameUtils.GetTypeStr to get a type tag, then hand the key to
/// a helper for that tag, which switches on the key. Getters wrap the field value with
/// MixValuePool.TempValue, and setters unwrap it with GetValue of the field's type. A read or write
/// succeeds only when both the tag and the key match a case in that helper. For example, "level"
/// under the "Long" tag is rejected, because "level" is listed only in the Int helpers.
/// </summary>
public static class CPointAllianceFortressWrapper
{
    /// <summary>
    /// The struct is passed by ref, so it is read in place without being copied. Nothing in it is
    /// written. Every field listed here is overwritten on each call, whatever cls held before.
    /// </summary>
    public static void Copy(this CPointAllianceFortress cls, ref LuaWorldMapUtils.PointAllianceFortress pointStruct)
    {
        //pointCommon
        cls.pointType = pointStruct.pointCommon.pointType;
        cls.tileKey = pointStruct.pointCommon.tileKey;
        cls.pos = pointStruct.pointCommon.pos;
        cls.playerID = pointStruct.pointCommon.playerID;
        cls.name = pointStruct.pointCommon.name;
        cls.unionID = pointStruct.pointCommon.unionID;
        cls.unionFlag = pointStruct.pointCommon.unionFlag;
        cls.owner = pointStruct.pointCommon.owner;
        cls.battleID = pointStruct.pointCommon.battleID;
        // From here on, the fields come straight from the fortress struct itself rather than from
        // its nested pointCommon part.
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
        cls.isBurn = pointStruct.isBurn;

        // These two names are not taken from the struct. They are reset to empty on every copy, so
        // any value set earlier through _TrySet is discarded. They can still be read or set by key
        // afterwards.
        cls.gameObjectName = string.Empty;
        cls.gameObjectPrefName = string.Empty;
    }

    /// <summary>
    /// Returns true only if the tag for T and the key select a field. On false, val still holds
    /// whatever default MixValuePool gave for the chosen helper or for T, so callers must check the
    /// result before trusting val.
    /// </summary>
    public static bool _TryGet<T>(this CPointAllianceFortress cls, string key, out T val)
    {
        // Stays false for any tag that matches no case, because the default branch never sets it.
        var success = false;
        MixedValue v;

        // The case labels are the tags that GetTypeStr is expected to return. Any other tag falls
        // to the default branch.
        switch (GameUtils.GetTypeStr(typeof(T).Name))
        {
            case "Int":
                success = TryGetInt(cls, key, out v);
                break;
            case "Long":
                success = TryGetLong(cls, key, out v);
                break;
            case "Float":
                success = TryGetFloat(cls, key, out v);
                break;
            case "Bool":
                success = TryGetBool(cls, key, out v);
                break;
            case "Byte":
                success = TryGetByte(cls, key, out v);
                break;
            case "String":
                success = TryGetString(cls, key, out v);
                break;
            case "Double":
                success = TryGetDouble(cls, key, out v);
                break;
            case "Int[]":
                success = TryGetIntArray(cls, key, out v);
                break;
            case "Long[]":
                success = TryGetLongArray(cls, key, out v);
                break;
            case "Float[]":
                success = TryGetFloatArray(cls, key, out v);
                break;
            case "Bool[]":
                success = TryGetBoolArray(cls, key, out v);
                break;
            case "Byte[]":
                success = TryGetByteArray(cls, key, out v);
                break;
            case "String[]":
                success = TryGetStringArray(cls, key, out v);
                break;
            case "Double[]":
                success = TryGetDoubleArray(cls, key, out v);
                break;
            default:
                // An unrecognised tag still gives v a value, so the conversion below always has
                // something to read.
                v = MixValuePool.Default<T>();
                break;
        }

        // The MixedValue from the helper is converted to T here, both on success and on failure.
        // With tag "Double" and key "endTime", for example, v wraps cls.endTime and val receives
        // it as T.
        val = v.GetValue<T>();
        return success;
    }

    /// <summary>
    /// Handles the int-typed keys. Each key name is the same as the field it reads, and the same
    /// five keys are accepted by TrySetInt.
    /// </summary>
    static bool TryGetInt(this CPointAllianceFortress cls, string key, out MixedValue val)
    {
        // The default is assigned before the switch, so the out parameter is set even when the key
        // is unknown and false is returned.
        val = MixValuePool.Default<int>();
        bool success = false;
        // The match is on exact, case-sensitive strings. A key such as "Level" matches nothing and
        // returns false.
        switch (key)
        {
            case "level":
                val = MixValuePool.TempValue(cls.level); success = true;
                break;
            case "state":
                val = MixValuePool.TempValue(cls.state); success = true;
                break;
            case "tileKey":
                val = MixValuePool.TempValue(cls.tileKey); success = true;
                break;
            case "pos":
                val = MixValuePool.TempValue(cls.pos); success = true;
                break;
            case "owner":
                val = MixValuePool.TempValue(cls.owner); success = true;
                break;

        }
        return success;
    }

    /// <summary>
    /// No key is listed under the Float tag. Every call returns false with the float default.
    /// </summary>
    static bool TryGetFloat(this CPointAllianceFortress cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float>();
        bool success = false;
        switch (key)
        {

        }
        return success;
    }

    /// <summary>
    /// Reads the three long-typed id fields. The keys are the same ones that TrySetLong writes.
    /// </summary>
    static bool TryGetLong(this CPointAllianceFortress cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<long>();
        bool success = false;
        switch (key)
        {
            case "playerID":
                val = MixValuePool.TempValue(cls.playerID); success = true;
                break;
            case "unionID":
                val = MixValuePool.TempValue(cls.unionID); success = true;
                break;
            case "battleID":
                val = MixValuePool.TempValue(cls.battleID); success = true;
                break;

        }
        return success;
    }

    /// <summary>
    /// No key is listed under the Byte tag, so this always returns false with the byte default.
    /// </summary>
    static bool TryGetByte(this CPointAllianceFortress cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte>();
        bool success = false;
        switch (key)
        {

        }
        return success;
    }

    /// <summary>
    /// Reads the nine string fields. These include the two game-object names, which Copy always
    /// clears to empty.
    /// </summary>
    static bool TryGetString(this CPointAllianceFortress cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string>();
        bool success = false;
        switch (key)
        {
            case "point":
                val = MixValuePool.TempValue(cls.point); success = true;
                break;
            case "prefab":
                val = MixValuePool.TempValue(cls.prefab); success = true;
                break;
            case "unionName":
                val = MixValuePool.TempValue(cls.unionName); success = true;
                break;
            case "unionIcon":
                val = MixValuePool.TempValue(cls.unionIcon); success = true;
                break;
            case "pointType":
                val = MixValuePool.TempValue(cls.pointType); success = true;
                break;
            case "name":
                val = MixValuePool.TempValue(cls.name); success = true;
                break;
            case "unionFlag":
                val = MixValuePool.TempValue(cls.unionFlag); success = true;
                break;
            case "gameObjectName":
                val = MixValuePool.TempValue(cls.gameObjectName); success = true;
                break;
            case "gameObjectPrefName":
                val = MixValuePool.TempValue(cls.gameObjectPrefName); success = true;
                break;

        }
        return success;
    }

    /// <summary>
    /// The only bool field reachable by key is isBurn.
    /// </summary>
    static bool TryGetBool(this CPointAllianceFortress cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<bool>();
        bool success = false;
        switch (key)
        {
            case "isBurn":
                val = MixValuePool.TempValue(cls.isBurn); success = true;
                break;

        }
        return success;
    }

    /// <summary>
    /// Reads the four double fields. These are the three time values and percentPro.
    /// </summary>
    static bool TryGetDouble(this CPointAllianceFortress cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double>();
        bool success = false;
        switch (key)
        {
            case "endTime":
                val = MixValuePool.TempValue(cls.endTime); success = true;
                break;
            case "delTime":
                val = MixValuePool.TempValue(cls.delTime); success = true;
                break;
            case "nextTime":
                val = MixValuePool.TempValue(cls.nextTime); success = true;
                break;
            case "percentPro":
                val = MixValuePool.TempValue(cls.percentPro); success = true;
                break;

        }
        return success;
    }

    /// <summary>
    /// None of the array helpers, here or below, lists a key. Every array tag therefore returns
    /// false with that array type's default.
    /// </summary>
    static bool TryGetIntArray(this CPointAllianceFortress cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<int[]>();
        bool success = false;
        switch (key)
        {

        }
        return success;
    }

    static bool TryGetFloatArray(this CPointAllianceFortress cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float[]>();
        bool success = false;
        switch (key)
        {

        }
        return success;
    }

    static bool TryGetLongArray(this CPointAllianceFortress cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<long[]>();
        bool success = false;
        switch (key)
        {

        }
        return success;
    }

    static bool TryGetByteArray(this CPointAllianceFortress cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte[]>();
        bool success = false;
        switch (key)
        {

        }
        return success;
    }

    static bool TryGetStringArray(this CPointAllianceFortress cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string[]>();
        bool success = false;
        switch (key)
        {

        }
        return success;
    }

    static bool TryGetBoolArray(this CPointAllianceFortress cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<bool[]>();
        bool success = false;
        switch (key)
        {

        }
        return success;
    }

    static bool TryGetDoubleArray(this CPointAllianceFortress cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double[]>();
        bool success = false;
        switch (key)
        {

        }
        return success;
    }

    /// <summary>
    /// Mirrors _TryGet. It returns true only when a helper for the tag of T writes the field named
    /// by key. On false, cls is left unchanged and an error is logged.
    /// </summary>
    public static bool _TrySet<T>(this CPointAllianceFortress cls, string key, T val)
    {
        var success = false;
        // The value is wrapped once, before the dispatch. Every setter then receives the same
        // MixedValue, and each one unwraps it as its own field type.
        var v = MixValuePool.TempValue(val);

        // Unlike _TryGet, this switch has no default branch. An unknown tag simply leaves success
        // false.
        switch (GameUtils.GetTypeStr(typeof(T).Name))
        {
            case "Int":
                success = TrySetInt(cls, key, v);
                break;
            case "Long":
                success = TrySetLong(cls, key, v);
                break;
            case "Float":
                success = TrySetFloat(cls, key, v);
                break;
            case "Bool":
                success = TrySetBool(cls, key, v);
                break;
            case "Byte":
                success = TrySetByte(cls, key, v);
                break;
            case "String":
                success = TrySetString(cls, key, v);
                break;
            case "Double":
                success = TrySetDouble(cls, key, v);
                break;
            case "Int[]":
                success = TrySetIntArray(cls, key, v);
                break;
            case "Long[]":
                success = TrySetLongArray(cls, key, v);
                break;
            case "Float[]":
                success = TrySetFloatArray(cls, key, v);
                break;
            case "Bool[]":
                success = TrySetBoolArray(cls, key, v);
                break;
            case "Byte[]":
                success = TrySetByteArray(cls, key, v);
                break;
            case "String[]":
                success = TrySetStringArray(cls, key, v);
                break;
            case "Double[]":
                success = TrySetDoubleArray(cls, key, v);
                break;
        }

        // Logs a failure caused either by an unknown key or by a tag that does not match the key's
        // field type. Only the key is logged, not the type or the value.
        if (!success)
            UnityEngine.Debug.LogError(string.Format("TrySet failed, key = {0}", key));

        return success;
    }

    /// <summary>
    /// Writes the int fields. Each one is unwrapped with GetValue&lt;int&gt;, which relies on
    /// _TrySet having routed only the Int tag here.
    /// </summary>
    static bool TrySetInt(this CPointAllianceFortress cls, string key, MixedValue val)
    {
        bool success = false;
        switch (key)
        {
            case "level":
                cls.level = val.GetValue<int>(); success = true;
                break;
            case "state":
                cls.state = val.GetValue<int>(); success = true;
                break;
            case "tileKey":
                cls.tileKey = val.GetValue<int>(); success = true;
                break;
            case "pos":
                cls.pos = val.GetValue<int>(); success = true;
                break;
            case "owner":
                cls.owner = val.GetValue<int>(); success = true;
                break;

        }
        return success;
    }

    /// <summary>
    /// No key is listed under the Float tag, so nothing is written and false is returned.
    /// </summary>
    static bool TrySetFloat(this CPointAllianceFortress cls, string key, MixedValue val)
    {
        bool success = false;
        switch (key)
        {

        }
        return success;
    }

    /// <summary>
    /// Writes playerID, unionID or battleID. The value is unwrapped as long.
    /// </summary>
    static bool TrySetLong(this CPointAllianceFortress cls, string key, MixedValue val)
    {
        bool success = false;
        switch (key)
        {
            case "playerID":
                cls.playerID = val.GetValue<long>(); success = true;
                break;
            case "unionID":
                cls.unionID = val.GetValue<long>(); success = true;
                break;
            case "battleID":
                cls.battleID = val.GetValue<long>(); success = true;
                break;

        }
        return success;
    }

    /// <summary>
    /// No key is listed under the Byte tag, so every call fails.
    /// </summary>
    static bool TrySetByte(this CPointAllianceFortress cls, string key, MixedValue val)
    {
        bool success = false;
        switch (key)
        {

        }
        return success;
    }

    /// <summary>
    /// Writes one of the nine string fields. Setting gameObjectName or gameObjectPrefName here
    /// lasts only until the next Copy, which clears them.
    /// </summary>
    static bool TrySetString(this CPointAllianceFortress cls, string key, MixedValue val)
    {
        bool success = false;
        switch (key)
        {
            case "point":
                cls.point = val.GetValue<string>(); success = true;
                break;
            case "prefab":
                cls.prefab = val.GetValue<string>(); success = true;
                break;
            case "unionName":
                cls.unionName = val.GetValue<string>(); success = true;
                break;
            case "unionIcon":
                cls.unionIcon = val.GetValue<string>(); success = true;
                break;
            case "pointType":
                cls.pointType = val.GetValue<string>(); success = true;
                break;
            case "name":
                cls.name = val.GetValue<string>(); success = true;
                break;
            case "unionFlag":
                cls.unionFlag = val.GetValue<string>(); success = true;
                break;
            case "gameObjectName":
                cls.gameObjectName = val.GetValue<string>(); success = true;
                break;
            case "gameObjectPrefName":
                cls.gameObjectPrefName = val.GetValue<string>(); success = true;
                break;

        }
        return success;
    }

    /// <summary>
    /// Only isBurn can be written through the Bool tag.
    /// </summary>
    static bool TrySetBool(this CPointAllianceFortress cls, string key, MixedValue val)
    {
        bool success = false;
        switch (key)
        {
            case "isBurn":
                cls.isBurn = val.GetValue<bool>(); success = true;
                break;

        }
        return success;
    }

    /// <summary>
    /// Writes the time fields or percentPro. The value is unwrapped as double.
    /// </summary>
    static bool TrySetDouble(this CPointAllianceFortress cls, string key, MixedValue val)
    {
        bool success = false;
        switch (key)
        {
            case "endTime":
                cls.endTime = val.GetValue<double>(); success = true;
                break;
            case "delTime":
                cls.delTime = val.GetValue<double>(); success = true;
                break;
            case "nextTime":
                cls.nextTime = val.GetValue<double>(); success = true;
                break;
            case "percentPro":
                cls.percentPro = val.GetValue<double>(); success = true;
                break;

        }
        return success;
    }

    /// <summary>
    /// None of the array setters, here or below, matches a key. Any array-typed _TrySet call
    /// returns false and logs the error.
    /// </summary>
    static bool TrySetIntArray(this CPointAllianceFortress cls, string key, MixedValue val)
    {
        bool success = false;
        switch (key)
        {

        }
        return success;
    }

    static bool TrySetFloatArray(this CPointAllianceFortress cls, string key, MixedValue val)
    {
        bool success = false;
        switch (key)
        {

        }
        return success;
    }

    static bool TrySetLongArray(this CPointAllianceFortress cls, string key, MixedValue val)
    {
        bool success = false;
        switch (key)
        {

        }
        return success;
    }

    static bool TrySetByteArray(this CPointAllianceFortress cls, string key, MixedValue val)
    {
        bool success = false;
        switch (key)
        {

        }
        return success;
    }

    static bool TrySetStringArray(this CPointAllianceFortress cls, string key, MixedValue val)
    {
        bool success = false;
        switch (key)
        {

        }
        return success;
    }

    static bool TrySetBoolArray(this CPointAllianceFortress cls, string key, MixedValue val)
    {
        bool success = false;
        switch (key)
        {

        }
        return success;
    }

    static bool TrySetDoubleArray(this CPointAllianceFortress cls, string key, MixedValue val)
    {
        bool success = false;
        switch (key)
        {

        }
        return success;
    }
}
