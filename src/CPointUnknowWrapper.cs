/*
 * Gives CPointUnknow extension methods that fill it from a LuaWorldMapUtils.PointUnknow struct and
 * that read or write its fields by string key and generic type. _TryGet and _TrySet turn
 * typeof(T).Name into a type tag through GameUtils.GetTypeStr. They then hand off to one private
 * helper per tag, which switches on the key. Values cross that boundary wrapped in a MixedValue
 * made by MixValuePool and unwrapped with GetValue<T>. A lookup succeeds only when both tag and
 * key match: Int helpers cover size, tileKey, pos and owner, Long helpers cover playerID, unionID
 * and battleID, String helpers cover seven text fields, and every other helper matches nothing.
 */
using System;

/// <summary>
/// Holds no state of its own; every method works only on the CPointUnknow instance passed in as the
/// extension target.
/// </summary>
public static class CPointUnknowWrapper
{
    /// <summary>
    /// Overwrites every mapped field of cls from the struct: nine come from the nested pointCommon
    /// part, and point, prefab and size come from the struct itself. The struct is taken by ref so
    /// it is not copied on the call, and Copy only reads from it.
    /// </summary>
    public static void Copy(this CPointUnknow cls, ref  LuaWorldMapUtils.PointUnknow pointStruct)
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
        cls.size = pointStruct.size;

        // The struct has no source for the two game object names, so they are reset to empty
        // rather than left holding values from an earlier use of the same instance.
        cls.gameObjectName = string.Empty;
        cls.gameObjectPrefName = string.Empty;
    }
    /// <summary>
    /// Reads the field named by key as a T and returns true only when the type tag and the key both
    /// match. Unlike _TrySet, a miss logs nothing, and val still receives a default value.
    /// </summary>
    public static bool _TryGet<T>(this CPointUnknow cls, string key, out T val)
    {
        bool ret = false;
        MixedValue mv;
        Type type = typeof(T);
        // type.Name is the CLR name, for example Int32 for int or Int64[] for long[]. The cases
        // below compare the result of GetTypeStr against tags such as Int or Long[].
        var tn = GameUtils.GetTypeStr(type.Name);
        switch (tn)
        {
            case "Int":
            {
                // Example: _TryGet<int>(cls, "owner", out v) lands here and returns true with
                // cls.owner. Asking for "playerID" as an int also lands here but matches no key,
                // so it returns false and v gets the Int32 default.
                ret = TryGetInt(cls , key, out mv);
                break;
            }
            case "Long":
            {
                ret = TryGetLong(cls , key, out mv);
                break;
            }
            case "Float":
            {
                ret = TryGetFloat(cls , key, out mv);
                break;
            }
            case "Bool":
            {
                ret = TryGetBool(cls , key, out mv);
                break;
            }
            case "Byte":
            {
                ret = TryGetByte(cls , key, out mv);
                break;
            }
            case "String":
            {
                ret = TryGetString(cls , key, out mv);
                break;
            }
            case "Double":
            {
                ret = TryGetDouble(cls , key, out mv);
                break;
            }
            case "Int[]":
            {
                ret = TryGetIntArray(cls , key, out mv);
                break;
            }
            case "Long[]":
            {
                ret = TryGetLongArray(cls , key, out mv);
                break;
            }
            case "Float[]":
            {
                ret = TryGetFloatArray(cls , key, out mv);
                break;
            }
            case "Bool[]":
            {
                ret = TryGetBoolArray(cls , key, out mv);
                break;
            }
            case "Byte[]":
            {
                ret = TryGetByteArray(cls , key, out mv);
                break;
            }
            case "String[]":
            {
                ret = TryGetStringArray(cls , key, out mv);
                break;
            }
            case "Double[]":
            {
                ret = TryGetDoubleArray(cls , key, out mv);
                break;
            }
            default:
            {
                // A T with no tag falls through to here: ret stays false and mv holds T's own
                // default, so GetValue<T> below still has something to unwrap.
                mv = MixValuePool.Default<T>();
                break;
            }
        }
        // Every path assigns mv, so the out parameter is always set. On a key miss, mv holds the
        // default built for the helper's own type, which is then unwrapped as T.
        val = mv.GetValue<T>();
        return ret;
    }
    /// <summary>
    /// Sets val to the Int32 default first so it is assigned on every path, then replaces it with
    /// the field for the four int keys. The string switch compares ordinally and case-sensitively,
    /// so "Size" or a null key matches no case and returns false.
    /// </summary>
    private static bool TryGetInt(this CPointUnknow cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Int32>();
        bool ret = false;
        switch (key)
        {
            case "size":
            {
                val = MixValuePool.TempValue<Int32>(cls.size);
                ret = true;
                break;
            }
            case "tileKey":
            {
                val = MixValuePool.TempValue<Int32>(cls.tileKey);
                ret = true;
                break;
            }
            case "pos":
            {
                val = MixValuePool.TempValue<Int32>(cls.pos);
                ret = true;
                break;
            }
            case "owner":
            {
                val = MixValuePool.TempValue<Int32>(cls.owner);
                ret = true;
                break;
            }
        }
        return ret;
    }

    /// <summary>
    /// No float key is handled, so this always returns false with the Single default in val.
    /// </summary>
    private static bool TryGetFloat(this CPointUnknow cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Single>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// Follows the same default-first pattern as TryGetInt for the three Int64 identifiers; any
    /// other key returns false with the Int64 default.
    /// </summary>
    private static bool TryGetLong(this CPointUnknow cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Int64>();
        bool ret = false;
        switch (key)
        {
            case "playerID":
            {
                val = MixValuePool.TempValue<Int64>(cls.playerID);
                ret = true;
                break;
            }
            case "unionID":
            {
                val = MixValuePool.TempValue<Int64>(cls.unionID);
                ret = true;
                break;
            }
            case "battleID":
            {
                val = MixValuePool.TempValue<Int64>(cls.battleID);
                ret = true;
                break;
            }
        }
        return ret;
    }

    /// <summary>
    /// Matches no key, so this always returns false with the Byte default.
    /// </summary>
    private static bool TryGetByte(this CPointUnknow cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Byte>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// Covers seven string fields. Copy sets gameObjectName and gameObjectPrefName to empty, so
    /// after Copy those two read as empty strings until they are set through _TrySet.
    /// </summary>
    private static bool TryGetString(this CPointUnknow cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<String>();
        bool ret = false;
        switch (key)
        {
            case "point":
            {
                val = MixValuePool.TempValue<String>(cls.point);
                ret = true;
                break;
            }
            case "prefab":
            {
                val = MixValuePool.TempValue<String>(cls.prefab);
                ret = true;
                break;
            }
            case "pointType":
            {
                val = MixValuePool.TempValue<String>(cls.pointType);
                ret = true;
                break;
            }
            case "name":
            {
                val = MixValuePool.TempValue<String>(cls.name);
                ret = true;
                break;
            }
            case "unionFlag":
            {
                val = MixValuePool.TempValue<String>(cls.unionFlag);
                ret = true;
                break;
            }
            case "gameObjectName":
            {
                val = MixValuePool.TempValue<String>(cls.gameObjectName);
                ret = true;
                break;
            }
            case "gameObjectPrefName":
            {
                val = MixValuePool.TempValue<String>(cls.gameObjectPrefName);
                ret = true;
                break;
            }
        }
        return ret;
    }

    /// <summary>
    /// Matches no key, so this always returns false with the Boolean default.
    /// </summary>
    private static bool TryGetBool(this CPointUnknow cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Boolean>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// Matches no key, so this always returns false with the Double default.
    /// </summary>
    private static bool TryGetDouble(this CPointUnknow cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Double>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// This helper and the five array getters below it match no key, so each always returns false
    /// with a default of its own array type in val. A key added to any getter also needs the
    /// matching TrySet case before _TrySet will accept it.
    /// </summary>
    private static bool TryGetIntArray(this CPointUnknow cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Int32[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    private static bool TryGetFloatArray(this CPointUnknow cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Single[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    private static bool TryGetLongArray(this CPointUnknow cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Int64[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    private static bool TryGetByteArray(this CPointUnknow cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Byte[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    private static bool TryGetStringArray(this CPointUnknow cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<String[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    private static bool TryGetBoolArray(this CPointUnknow cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Boolean[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    private static bool TryGetDoubleArray(this CPointUnknow cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Double[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    
    



    /// <summary>
    /// Writes val into the field named by key and returns true only on a tag and key match. The
    /// helper unwraps the value with GetValue of the field's own type, for example
    /// GetValue&lt;Int64&gt; for playerID.
    /// </summary>
    public static bool _TrySet<T>(this CPointUnknow cls, string key, T val)
    {
        bool ret = false;
        // The value is wrapped before the type is checked, so this runs even when no helper ends
        // up matching.
        MixedValue mv = MixValuePool.TempValue<T>(val);
        Type type = typeof(T);
        // Uses the same tags as _TryGet, and each setter accepts exactly the keys its getter
        // reads, so any key readable as T is also writable as T.
        var tn = GameUtils.GetTypeStr(type.Name);
        switch (tn)
        {
            case "Int":
            {
                ret = TrySetInt(cls , key , mv);
                break;
            }
            case "Long":
            {
                ret = TrySetLong(cls , key , mv);
                break;
            }
            case "Float":
            {
                ret = TrySetFloat(cls , key , mv);
                break;
            }
            case "Bool":
            {
                ret = TrySetBool(cls , key , mv);
                break;
            }
            case "Byte":
            {
                ret = TrySetByte(cls , key , mv);
                break;
            }
            case "String":
            {
                ret = TrySetString(cls , key , mv);
                break;
            }
            case "Double":
            {
                ret = TrySetDouble(cls , key , mv);
                break;
            }
            case "Int[]":
            {
                ret = TrySetIntArray(cls , key , mv);
                break;
            }
            case "Long[]":
            {
                ret = TrySetLongArray(cls , key , mv);
                break;
            }
            case "Float[]":
            {
                ret = TrySetFloatArray(cls , key , mv);
                break;
            }
            case "Bool[]":
            {
                ret = TrySetBoolArray(cls , key , mv);
                break;
            }
            case "Byte[]":
            {
                ret = TrySetByteArray(cls , key , mv);
                break;
            }
            case "String[]":
            {
                ret = TrySetStringArray(cls , key , mv);
                break;
            }
            case "Double[]":
            {
                ret = TrySetDoubleArray(cls , key , mv);
                break;
            }
        }
        // There is no default case, so a T with no tag leaves ret false and reaches this point
        // like an unknown key would. Each failure is logged with the key but not the type, and the
        // method returns false rather than throwing.
        if(!ret)
            UnityEngine.Debug.LogError(string.Format("TrySet failed, key = {0}" , key));
        return ret;
    }
    /// <summary>
    /// Changes cls only when the key matches; otherwise the object is left as it was and false is
    /// returned. Example: _TrySet&lt;int&gt;(cls, "size", 3) sets size to 3 and returns true, while
    /// the key "Size" returns false and is logged.
    /// </summary>
    private static bool TrySetInt(this CPointUnknow cls , string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
            case "size":
            {
                cls.size = val.GetValue<Int32>();
                ret = true;
                break;
            }
            case "tileKey":
            {
                cls.tileKey = val.GetValue<Int32>();
                ret = true;
                break;
            }
            case "pos":
            {
                cls.pos = val.GetValue<Int32>();
                ret = true;
                break;
            }
            case "owner":
            {
                cls.owner = val.GetValue<Int32>();
                ret = true;
                break;
            }
        }
        return ret;
    }
    /// <summary>
    /// Matches no key, so this always returns false and _TrySet then logs the key.
    /// </summary>
    private static bool TrySetFloat(this CPointUnknow cls , string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// Writes one of the three Int64 identifiers. A key from the Int group, such as owner, is not
    /// accepted here even though both groups hold numbers.
    /// </summary>
    private static bool TrySetLong(this CPointUnknow cls , string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
            case "playerID":
            {
                cls.playerID = val.GetValue<Int64>();
                ret = true;
                break;
            }
            case "unionID":
            {
                cls.unionID = val.GetValue<Int64>();
                ret = true;
                break;
            }
            case "battleID":
            {
                cls.battleID = val.GetValue<Int64>();
                ret = true;
                break;
            }
        }
        return ret;
    }
    /// <summary>
    /// Matches no key, so this always returns false.
    /// </summary>
    private static bool TrySetByte(this CPointUnknow cls , string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// Accepts the seven string keys. Within this class, this is the only way to give
    /// gameObjectName or gameObjectPrefName a value other than the empty string that Copy sets.
    /// </summary>
    private static bool TrySetString(this CPointUnknow cls , string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
            case "point":
            {
                cls.point = val.GetValue<String>();
                ret = true;
                break;
            }
            case "prefab":
            {
                cls.prefab = val.GetValue<String>();
                ret = true;
                break;
            }
            case "pointType":
            {
                cls.pointType = val.GetValue<String>();
                ret = true;
                break;
            }
            case "name":
            {
                cls.name = val.GetValue<String>();
                ret = true;
                break;
            }
            case "unionFlag":
            {
                cls.unionFlag = val.GetValue<String>();
                ret = true;
                break;
            }
            case "gameObjectName":
            {
                cls.gameObjectName = val.GetValue<String>();
                ret = true;
                break;
            }
            case "gameObjectPrefName":
            {
                cls.gameObjectPrefName = val.GetValue<String>();
                ret = true;
                break;
            }
        }
        return ret;
    }
    /// <summary>
    /// Matches no key, so this always returns false.
    /// </summary>
    private static bool TrySetBool(this CPointUnknow cls , string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// Matches no key, so this always returns false.
    /// </summary>
    private static bool TrySetDouble(this CPointUnknow cls , string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// This setter and the array setters below it, down to TrySetDoubleArray, match no key and
    /// always return false. As a result, _TrySet logs an error for any array type T.
    /// </summary>
    private static bool TrySetIntArray(this CPointUnknow cls , string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TrySetFloatArray(this CPointUnknow cls , string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TrySetLongArray(this CPointUnknow cls , string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TrySetByteArray(this CPointUnknow cls , string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TrySetStringArray(this CPointUnknow cls , string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TrySetBoolArray(this CPointUnknow cls , string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// Matches no key, so this always returns false; this is the last helper _TrySet can reach.
    /// </summary>
    private static bool TrySetDoubleArray(this CPointUnknow cls , string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
}
