/// <summary>
/// Reads and writes the fields of a CPointSwirlMonster by string key and by a type string from
/// GameUtils.GetTypeStr, and fills the object from a LuaWorldMapUtils.PointSwirlMonster struct.
/// _TryGet and _TrySet first pick a per-type helper from the type string of T, then that helper
/// picks a field by key. The two levels must agree: a key is found only under the type whose helper
/// lists it, so the same key under another type fails. Values travel in MixedValue wrappers from
/// MixValuePool and are unwrapped with GetValue. Getters and setters share no state beyond the
/// target object.
/// </summary>
public static class CPointSwirlMonsterWrapper{
    /// <summary>
    /// Overwrites every field the key helpers know, so after Copy the object reflects only this
    /// struct. The struct is taken by ref and only read here.
    /// </summary>
    public static void Copy(this CPointSwirlMonster cls, ref LuaWorldMapUtils.PointSwirlMonster pointStruct){
        cls.pointType = pointStruct.pointCommon.pointType;
        cls.tileKey = pointStruct.pointCommon.tileKey;
        cls.pos = pointStruct.pointCommon.pos;
        cls.playerID = pointStruct.pointCommon.playerID;
        cls.name = pointStruct.pointCommon.name;
        cls.unionID = pointStruct.pointCommon.unionID;
        cls.unionFlag = pointStruct.pointCommon.unionFlag;
        cls.owner = pointStruct.pointCommon.owner;
        cls.battleID = pointStruct.pointCommon.battleID;

        // These four come from the struct's own members; the nine above come from its nested
        // pointCommon part.
        cls.point = pointStruct.point;
        cls.prefab = pointStruct.prefab;
        cls.level = pointStruct.level;
        cls.rotateY = pointStruct.rotateY;

        // The struct carries no game object names, so both are reset to empty rather than left as
        // they were from an earlier Copy into the same object.
        cls.gameObjectName = string.Empty;
        cls.gameObjectPrefName = string.Empty;
    }

    /// <summary>
    /// Returns true only when the type string of T selects a helper that knows the key. For
    /// example, with type string "Long" and key "unionID", TryGetLong wraps cls.unionID and the
    /// result is true. The same key with type string "Int" matches no case in TryGetInt, so the
    /// result is false and val gets that helper's default int.
    /// </summary>
    public static bool _TryGet<T>(this CPointSwirlMonster cls, string key, out T val){
        bool ok = false;
        MixedValue mval;
        // Dispatch depends only on the string GameUtils.GetTypeStr gives for the CLR name of T. A
        // type string not listed below takes the default branch.
        var type = GameUtils.GetTypeStr(typeof(T).Name);
        switch (type){
            case "Int":
                ok = cls.TryGetInt(key, out mval);
                break;
            case "Long":
                ok = cls.TryGetLong(key, out mval);
                break;
            case "Float":
                ok = cls.TryGetFloat(key, out mval);
                break;
            case "Bool":
                ok = cls.TryGetBool(key, out mval);
                break;
            case "Byte":
                ok = cls.TryGetByte(key, out mval);
                break;
            case "String":
                ok = cls.TryGetString(key, out mval);
                break;
            case "Double":
                ok = cls.TryGetDouble(key, out mval);
                break;
            case "Int[]":
                ok = cls.TryGetIntArray(key, out mval);
                break;
            case "Long[]":
                ok = cls.TryGetLongArray(key, out mval);
                break;
            case "Float[]":
                ok = cls.TryGetFloatArray(key, out mval);
                break;
            case "Bool[]":
                ok = cls.TryGetBoolArray(key, out mval);
                break;
            case "Byte[]":
                ok = cls.TryGetByteArray(key, out mval);
                break;
            case "String[]":
                ok = cls.TryGetStringArray(key, out mval);
                break;
            case "Double[]":
                ok = cls.TryGetDoubleArray(key, out mval);
                break;
            // For an unlisted type string no field is read and the result stays false. Unlike
            // _TrySet, nothing is logged here.
            default:
                mval = MixValuePool.Default<T>();
                break;
        }
        // val is always assigned, including on failure, when it holds the default that the chosen
        // helper or the default branch put into mval.
        val = mval.GetValue<T>();
        return ok;
    }
    
    /// <summary>
    /// Knows five int keys. Any other key, including null, matches no case, so the default int from
    /// the first line is returned with false. Matching is exact and case-sensitive.
    /// </summary>
    private static bool TryGetInt(this CPointSwirlMonster cls, string key, out MixedValue val){
        val = MixValuePool.Default<int>();
        bool ok = false;
        switch (key){
            case "level":
                val = MixValuePool.TempValue(cls.level);
                ok = true;
                break;
            case "rotateY":
                val = MixValuePool.TempValue(cls.rotateY);
                ok = true;
                break;
            case "tileKey":
                val = MixValuePool.TempValue(cls.tileKey);
                ok = true;
                break;
            case "pos":
                val = MixValuePool.TempValue(cls.pos);
                ok = true;
                break;
            case "owner":
                val = MixValuePool.TempValue(cls.owner);
                ok = true;
                break;
        }
        return ok;
    }
    
    /// <summary>
    /// Lists no keys, so it returns false with the default float for every key. The byte, bool,
    /// double and array getters below work the same way for their own types.
    /// </summary>
    private static bool TryGetFloat(this CPointSwirlMonster cls, string key, out MixedValue val){
        val = MixValuePool.Default<float>();
        bool ok = false;
        switch (key){
        }
        return ok;
    }
    
    /// <summary>
    /// playerID, unionID and battleID are the only keys read as long. Asking for them under "Int"
    /// fails.
    /// </summary>
    private static bool TryGetLong(this CPointSwirlMonster cls, string key, out MixedValue val){
        val = MixValuePool.Default<long>();
        bool ok = false;
        switch (key){
            case "playerID":
                val = MixValuePool.TempValue(cls.playerID);
                ok = true;
                break;
            case "unionID":
                val = MixValuePool.TempValue(cls.unionID);
                ok = true;
                break;
            case "battleID":
                val = MixValuePool.TempValue(cls.battleID);
                ok = true;
                break;
        }
        return ok;
    }
    
    private static bool TryGetByte(this CPointSwirlMonster cls, string key, out MixedValue val){
        val = MixValuePool.Default<byte>();
        bool ok = false;
        switch (key){
        }
        return ok;
    }
    
    /// <summary>
    /// Seven string keys, including the two game object names that Copy resets to empty. Asking for
    /// those right after Copy gives empty strings.
    /// </summary>
    private static bool TryGetString(this CPointSwirlMonster cls, string key, out MixedValue val){
        val = MixValuePool.Default<string>();
        bool ok = false;
        switch (key){
            case "point":
                val = MixValuePool.TempValue(cls.point);
                ok = true;
                break;
            case "prefab":
                val = MixValuePool.TempValue(cls.prefab);
                ok = true;
                break;
            case "pointType":
                val = MixValuePool.TempValue(cls.pointType);
                ok = true;
                break;
            case "name":
                val = MixValuePool.TempValue(cls.name);
                ok = true;
                break;
            case "unionFlag":
                val = MixValuePool.TempValue(cls.unionFlag);
                ok = true;
                break;
            case "gameObjectName":
                val = MixValuePool.TempValue(cls.gameObjectName);
                ok = true;
                break;
            case "gameObjectPrefName":
                val = MixValuePool.TempValue(cls.gameObjectPrefName);
                ok = true;
                break;
        }
        return ok;
    }
    
    private static bool TryGetBool(this CPointSwirlMonster cls, string key, out MixedValue val){
        val = MixValuePool.Default<bool>();
        bool ok = false;
        switch (key){
        }
        return ok;
    }
    
    private static bool TryGetDouble(this CPointSwirlMonster cls, string key, out MixedValue val){
        val = MixValuePool.Default<double>();
        bool ok = false;
        switch (key){
        }
        return ok;
    }
    
    /// <summary>
    /// Has no cases, so array lookups by any key give false and the default int[] from
    /// MixValuePool.
    /// </summary>
    private static bool TryGetIntArray(this CPointSwirlMonster cls, string key, out MixedValue val){
        val = MixValuePool.Default<int[]>();
        bool ok = false;
        switch (key){
        }
        return ok;
    }
    
    private static bool TryGetFloatArray(this CPointSwirlMonster cls, string key, out MixedValue val){
        val = MixValuePool.Default<float[]>();
        bool ok = false;
        switch (key){
        }
        return ok;
    }
    
    private static bool TryGetLongArray(this CPointSwirlMonster cls, string key, out MixedValue val){
        val = MixValuePool.Default<long[]>();
        bool ok = false;
        switch (key){
        }
        return ok;
    }
    
    private static bool TryGetByteArray(this CPointSwirlMonster cls, string key, out MixedValue val){
        val = MixValuePool.Default<byte[]>();
        bool ok = false;
        switch (key){
        }
        return ok;
    }
    
    private static bool TryGetStringArray(this CPointSwirlMonster cls, string key, out MixedValue val){
        val = MixValuePool.Default<string[]>();
        bool ok = false;
        switch (key){
        }
        return ok;
    }
    
    private static bool TryGetBoolArray(this CPointSwirlMonster cls, string key, out MixedValue val){
        val = MixValuePool.Default<bool[]>();
        bool ok = false;
        switch (key){
        }
        return ok;
    }
    
    private static bool TryGetDoubleArray(this CPointSwirlMonster cls, string key, out MixedValue val){
        val = MixValuePool.Default<double[]>();
        bool ok = false;
        switch (key){
        }
        return ok;
    }

    //_TrySet
    public static bool _TrySet<T>(this CPointSwirlMonster cls, string key, T val){
        // Mirrors _TryGet: the type string of T picks a setter, and the setter picks a field by
        // key. The return value is true only when a field was written.
        bool ok = false;
        // The value is wrapped before the type is known, so each setter receives the same
        // MixedValue and unwraps it as its own field type.
        MixedValue mval = MixValuePool.TempValue(val);
        var type = GameUtils.GetTypeStr(typeof(T).Name);
        switch (type){
            case "Int":
                ok = cls.TrySetInt(key, mval);
                break;
            case "Long":
                ok = cls.TrySetLong(key, mval);
                break;
            case "Float":
                ok = cls.TrySetFloat(key, mval);
                break;
            case "Bool":
                ok = cls.TrySetBool(key, mval);
                break;
            case "Byte":
                ok = cls.TrySetByte(key, mval);
                break;
            case "String":
                ok = cls.TrySetString(key, mval);
                break;
            case "Double":
                ok = cls.TrySetDouble(key, mval);
                break;
            case "Int[]":
                ok = cls.TrySetIntArray(key, mval);
                break;
            case "Long[]":
                ok = cls.TrySetLongArray(key, mval);
                break;
            case "Float[]":
                ok = cls.TrySetFloatArray(key, mval);
                break;
            case "Bool[]":
                ok = cls.TrySetBoolArray(key, mval);
                break;
            case "Byte[]":
                ok = cls.TrySetByteArray(key, mval);
                break;
            case "String[]":
                ok = cls.TrySetStringArray(key, mval);
                break;
            case "Double[]":
                ok = cls.TrySetDoubleArray(key, mval);
                break;
        }
        // Every failure is logged with the key: an unknown type string, which has no default case
        // here, a known type with an unknown key, or a type whose setter has no cases.
        if (!ok){
            UnityEngine.Debug.LogError(string.Format("TrySet failed, key = {0}", key));
        }
        return ok;
    }
    
    /// <summary>
    /// Accepts the same five keys that TryGetInt reads, so a value written here under a type string
    /// can be read back under the same one. Each write converts through GetValue&lt;int&gt;.
    /// </summary>
    private static bool TrySetInt(this CPointSwirlMonster cls, string key, MixedValue val){
        bool ok = false;
        switch (key){
            case "level":
                cls.level = val.GetValue<int>();
                ok = true;
                break;
            case "rotateY":
                cls.rotateY = val.GetValue<int>();
                ok = true;
                break;
            case "tileKey":
                cls.tileKey = val.GetValue<int>();
                ok = true;
                break;
            case "pos":
                cls.pos = val.GetValue<int>();
                ok = true;
                break;
            case "owner":
                cls.owner = val.GetValue<int>();
                ok = true;
                break;
        }
        return ok;
    }
    
    private static bool TrySetFloat(this CPointSwirlMonster cls, string key, MixedValue val){
        bool ok = false;
        switch (key){
        }
        return ok;
    }
    
    /// <summary>
    /// Writes one of the three long fields. Any other key leaves the object unchanged and returns
    /// false, so _TrySet logs it.
    /// </summary>
    private static bool TrySetLong(this CPointSwirlMonster cls, string key, MixedValue val){
        bool ok = false;
        switch (key){
            case "playerID":
                cls.playerID = val.GetValue<long>();
                ok = true;
                break;
            case "unionID":
                cls.unionID = val.GetValue<long>();
                ok = true;
                break;
            case "battleID":
                cls.battleID = val.GetValue<long>();
                ok = true;
                break;
        }
        return ok;
    }
    
    private static bool TrySetByte(this CPointSwirlMonster cls, string key, MixedValue val){
        bool ok = false;
        switch (key){
        }
        return ok;
    }
    
    /// <summary>
    /// Can set gameObjectName and gameObjectPrefName, which Copy never fills from the struct. This
    /// writes the value in place until the next Copy resets both to empty.
    /// </summary>
    private static bool TrySetString(this CPointSwirlMonster cls, string key, MixedValue val){
        bool ok = false;
        switch (key){
            case "point":
                cls.point = val.GetValue<string>();
                ok = true;
                break;
            case "prefab":
                cls.prefab = val.GetValue<string>();
                ok = true;
                break;
            case "pointType":
                cls.pointType = val.GetValue<string>();
                ok = true;
                break;
            case "name":
                cls.name = val.GetValue<string>();
                ok = true;
                break;
            case "unionFlag":
                cls.unionFlag = val.GetValue<string>();
                ok = true;
                break;
            case "gameObjectName":
                cls.gameObjectName = val.GetValue<string>();
                ok = true;
                break;
            case "gameObjectPrefName":
                cls.gameObjectPrefName = val.GetValue<string>();
                ok = true;
                break;
        }
        return ok;
    }
    
    /// <summary>
    /// No bool field is settable, so every key fails and _TrySet logs an error. The double, float,
    /// byte and array setters behave the same.
    /// </summary>
    private static bool TrySetBool(this CPointSwirlMonster cls, string key, MixedValue val){
        bool ok = false;
        switch (key){
        }
        return ok;
    }
    
    private static bool TrySetDouble(this CPointSwirlMonster cls, string key, MixedValue val){
        bool ok = false;
        switch (key){
        }
        return ok;
    }
    
    /// <summary>
    /// The array setters list no keys, so for every array type string the call ends in the logged
    /// failure path of _TrySet.
    /// </summary>
    private static bool TrySetIntArray(this CPointSwirlMonster cls, string key, MixedValue val){
        bool ok = false;
        switch (key){
        }
        return ok;
    }
    
    private static bool TrySetFloatArray(this CPointSwirlMonster cls, string key, MixedValue val){
        bool ok = false;
        switch (key){
        }
        return ok;
    }
    
    private static bool TrySetLongArray(this CPointSwirlMonster cls, string key, MixedValue val){
        bool ok = false;
        switch (key){
        }
        return ok;
    }
    
    private static bool TrySetByteArray(this CPointSwirlMonster cls, string key, MixedValue val){
        bool ok = false;
        switch (key){
        }
        return ok;
    }
    
    private static bool TrySetStringArray(this CPointSwirlMonster cls, string key, MixedValue val){
        bool ok = false;
        switch (key){
        }
        return ok;
    }
    
    private static bool TrySetBoolArray(this CPointSwirlMonster cls, string key, MixedValue val){
        bool ok = false;
        switch (key){
        }
        return ok;
    }
    
    /// <summary>
    /// Like the other array setters, writes nothing and returns false for any key.
    /// </summary>
    private static bool TrySetDoubleArray(this CPointSwirlMonster cls, string key, MixedValue val){
        bool ok = false;
        switch (key){
        }
        return ok;
    }
}
