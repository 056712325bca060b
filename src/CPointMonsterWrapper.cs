/*
 * Maps a world-map monster point between a value struct, a CPointMonster object and access by
 * string key. Copy fills the object from a LuaWorldMapUtils.PointMonster struct. _TryGet and
 * _TrySet give generic access to single fields. Each one turns the requested type T into a type
 * string and routes to one typed helper per type group. That helper then matches the key against
 * the fields it lists. A key is reachable only through the group that lists it, so the get and set
 * helpers for a type must keep the same set of keys.
 */
using UnityEngine;
using UnityEngine.UI;


public static class CPointMonsterWrapper
{
    /// <summary>
    /// Copies the shared point fields from pointStruct.pointCommon and the monster-specific fields
    /// from pointStruct itself onto cls. pointStruct is a ref parameter, so the caller's struct is
    /// read in place and never written. Reference-typed fields such as displayArray are assigned,
    /// not cloned, so cls and the struct end up pointing at the same array object.
    /// </summary>
    public static void Copy(this CPointMonster cls,ref LuaWorldMapUtils.PointMonster pointStruct)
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

        cls.level = pointStruct.level;

        cls.strategySide = pointStruct.strategySide;

        cls.isElite = pointStruct.isElite;

        cls.isInMission = pointStruct.isInMission;

        cls.TipType = pointStruct.TipType;

        cls.TipArgs = pointStruct.TipArgs;

        cls.TipTime = pointStruct.TipTime;

        cls.displayArray = pointStruct.displayArray;

        cls.scoutState = pointStruct.scoutState;

        // Both game-object name fields are cleared on every Copy. Names set through _TrySet before
        // a later Copy are lost, so set them after copying.
        cls.gameObjectName = string.Empty;

        cls.gameObjectPrefName = string.Empty;

    }

    /// <summary>
    /// Generic read of one field by key. It returns true only when the type string for T selects a
    /// helper and that helper lists the key. For example, the key "level" is listed only under Int,
    /// so a lookup whose type string is "String" returns false. On false, val still gets a default
    /// value instead of being left undefined.
    /// </summary>
    public static bool _TryGet<T>(this CPointMonster cls, string key, out T val)
    {
        bool ret = false;
        MixedValue mv;
        var type = typeof(T);
        // The switch compares the string GameUtils.GetTypeStr gives for typeof(T).Name against the
        // labels below. Any type whose string matches no label goes to the default branch.
        var val_str = GameUtils.GetTypeStr(type.Name);
        switch (val_str)
        {
            case "Int":
                ret = cls.TryGetInt(key, out mv);
                break;
            case "Long":
                ret = cls.TryGetLong(key, out mv);
                break;
            case "Float":
                ret = cls.TryGetFloat(key, out mv);
                break;
            case "Bool":
                ret = cls.TryGetBool(key, out mv);
                break;
            case "Byte":
                ret = cls.TryGetByte(key, out mv);
                break;
            case "String":
                ret = cls.TryGetString(key, out mv);
                break;
            case "Double":
                ret = cls.TryGetDouble(key, out mv);
                break;
            case "Int[]":
                ret = cls.TryGetIntArray(key, out mv);
                break;
            case "Long[]":
                ret = cls.TryGetLongArray(key, out mv);
                break;
            case "Float[]":
                ret = cls.TryGetFloatArray(key, out mv);
                break;
            case "Bool[]":
                ret = cls.TryGetBoolArray(key, out mv);
                break;
            case "Byte[]":
                ret = cls.TryGetByteArray(key, out mv);
                break;
            case "String[]":
                ret = cls.TryGetStringArray(key, out mv);
                break;
            case "Double[]":
                ret = cls.TryGetDoubleArray(key, out mv);
                break;
            // An unrecognised type string leaves ret false and supplies a default MixedValue for
            // T, so the GetValue call after the switch still has a value to read.
            default:
                mv = MixValuePool.Default<T>();
                break;
        }
        // Every path has assigned mv by this point: either a helper's field value or its default.
        // So the conversion to T runs whether or not the lookup succeeded.
        val = mv.GetValue<T>();
        return ret;
    }

    /// <summary>
    /// Resolves the keys stored as int: level, strategySide, isElite, isInMission, scoutState,
    /// tileKey, pos and owner. It wraps the matching field through MixValuePool.TempValue.
    /// </summary>
    static bool TryGetInt(this CPointMonster cls, string key, out MixedValue val)
    {
        // The out parameter gets a default first so that a key matching no case still returns a
        // usable value along with false.
        val = MixValuePool.Default<int>();
        bool ret = false;
        switch (key)
        {
            case "level":
                val = MixValuePool.TempValue(cls.level);
                ret = true;
                break;
            case "strategySide":
                val = MixValuePool.TempValue(cls.strategySide);
                ret = true;
                break;
            case "isElite":
                val = MixValuePool.TempValue(cls.isElite);
                ret = true;
                break;
            case "isInMission":
                val = MixValuePool.TempValue(cls.isInMission);
                ret = true;
                break;
            case "scoutState":
                val = MixValuePool.TempValue(cls.scoutState);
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
        return ret;
    }

    /// <summary>
    /// No key is listed for float, so this always returns false with a default float value.
    /// </summary>
    static bool TryGetFloat(this CPointMonster cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// Resolves the keys stored as long: playerID, unionID and battleID. Any other key keeps the
    /// default long and returns false.
    /// </summary>
    static bool TryGetLong(this CPointMonster cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<long>();
        bool ret = false;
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

    /// <summary>
    /// No key is listed for byte, so the result is always false with a default byte value.
    /// </summary>
    static bool TryGetByte(this CPointMonster cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// Resolves the string-typed keys, including the two game-object names that Copy resets to
    /// empty. For example, right after Copy, "gameObjectName" returns true with an empty string.
    /// </summary>
    static bool TryGetString(this CPointMonster cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string>();
        bool ret = false;
        switch (key)
        {
            case "TipType":
                val = MixValuePool.TempValue(cls.TipType);
                ret = true;
                break;
            case "TipArgs":
                val = MixValuePool.TempValue(cls.TipArgs);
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
    /// No key is listed for bool, so this always returns false.
    /// </summary>
    static bool TryGetBool(this CPointMonster cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<bool>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// TipTime is the only field read as double.
    /// </summary>
    static bool TryGetDouble(this CPointMonster cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double>();
        bool ret = false;
        switch (key)
        {
            case "TipTime":
                val = MixValuePool.TempValue(cls.TipTime);
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// displayArray is the only field read as an int array. The wrapped value is the field's
    /// current array reference.
    /// </summary>
    static bool TryGetIntArray(this CPointMonster cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<int[]>();
        bool ret = false;
        switch (key)
        {
            case "displayArray":
                val = MixValuePool.TempValue(cls.displayArray);
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// No key is listed for float arrays, so this always returns false.
    /// </summary>
    static bool TryGetFloatArray(this CPointMonster cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// No key is listed for long arrays, so this always returns false.
    /// </summary>
    static bool TryGetLongArray(this CPointMonster cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<long[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// No key is listed for byte arrays, so this always returns false.
    /// </summary>
    static bool TryGetByteArray(this CPointMonster cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// No key is listed for string arrays, so this always returns false.
    /// </summary>
    static bool TryGetStringArray(this CPointMonster cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// No key is listed for bool arrays, so this always returns false.
    /// </summary>
    static bool TryGetBoolArray(this CPointMonster cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<bool[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// No key is listed for double arrays, so this always returns false.
    /// </summary>
    static bool TryGetDoubleArray(this CPointMonster cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// Generic write of one field by key, the mirror of _TryGet. It returns true only when the type
    /// string for T selects a setter and that setter lists the key. Any failure is logged and
    /// leaves every field unchanged.
    /// </summary>
    public static bool _TrySet<T>(this CPointMonster cls, string key, T val)
    {
        bool ret = false;
        // The incoming value is wrapped once, before dispatch, so every typed setter reads it back
        // through GetValue.
        MixedValue mv = MixValuePool.TempValue(val);
        var type = typeof(T);
        var val_str = GameUtils.GetTypeStr(type.Name);
        // There is no default branch. A type string matching no label leaves ret false and falls
        // through to the error log below.
        switch (val_str)
        {
            case "Int":
                ret = cls.TrySetInt(key, mv);
                break;
            case "Long":
                ret = cls.TrySetLong(key, mv);
                break;
            case "Float":
                ret = cls.TrySetFloat(key, mv);
                break;
            case "Bool":
                ret = cls.TrySetBool(key, mv);
                break;
            case "Byte":
                ret = cls.TrySetByte(key, mv);
                break;
            case "String":
                ret = cls.TrySetString(key, mv);
                break;
            case "Double":
                ret = cls.TrySetDouble(key, mv);
                break;
            case "Int[]":
                ret = cls.TrySetIntArray(key, mv);
                break;
            case "Long[]":
                ret = cls.TrySetLongArray(key, mv);
                break;
            case "Float[]":
                ret = cls.TrySetFloatArray(key, mv);
                break;
            case "Bool[]":
                ret = cls.TrySetBoolArray(key, mv);
                break;
            case "Byte[]":
                ret = cls.TrySetByteArray(key, mv);
                break;
            case "String[]":
                ret = cls.TrySetStringArray(key, mv);
                break;
            case "Double[]":
                ret = cls.TrySetDoubleArray(key, mv);
                break;
        }
        // Unlike _TryGet, a failed write is reported through Debug.LogError with the key. This
        // covers both an unknown type string and a key the chosen setter does not list.
        if (!ret)
        {
            Debug.LogError("TrySet failed, key = " + key);
        }
        return ret;
    }

    /// <summary>
    /// Writes the int-typed keys, the same eight that TryGetInt reads. Each case unwraps val as int
    /// before assigning it.
    /// </summary>
    static bool TrySetInt(this CPointMonster cls, string key, MixedValue val)
    {
       bool ret = false;
        switch (key)
        {
            case "level":
                cls.level = val.GetValue<int>();
                ret = true;
                break;
            case "strategySide":
                cls.strategySide = val.GetValue<int>();
                ret = true;
                break;
            case "isElite":
                cls.isElite = val.GetValue<int>();
                ret = true;
                break;
            case "isInMission":
                cls.isInMission = val.GetValue<int>();
                ret = true;
                break;
            case "scoutState":
                cls.scoutState = val.GetValue<int>();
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
    /// No key is listed for float, so every float write returns false and _TrySet logs the error.
    /// </summary>
    static bool TrySetFloat(this CPointMonster cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// Writes playerID, unionID or battleID, each unwrapped as long.
    /// </summary>
    static bool TrySetLong(this CPointMonster cls, string key, MixedValue val)
    {
       bool ret = false;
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

    /// <summary>
    /// No key is listed for byte, so writes always fail.
    /// </summary>
    static bool TrySetByte(this CPointMonster cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// Writes the string-typed keys. gameObjectName and gameObjectPrefName written here keep their
    /// values only until the next Copy clears them.
    /// </summary>
    static bool TrySetString(this CPointMonster cls, string key, MixedValue val)
    {
       bool ret = false;
        switch (key)
        {
            case "TipType":
                cls.TipType = val.GetValue<string>();
                ret = true;
                break;
            case "TipArgs":
                cls.TipArgs = val.GetValue<string>();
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
    /// No key is listed for bool, so writes always fail.
    /// </summary>
    static bool TrySetBool(this CPointMonster cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// TipTime is the only field written as double.
    /// </summary>
    static bool TrySetDouble(this CPointMonster cls, string key, MixedValue val)
    {
       bool ret = false;
        switch (key)
        {
            case "TipTime":
                cls.TipTime = val.GetValue<double>();
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// Assigns the array held by val to displayArray as a reference, with no element copy.
    /// </summary>
    static bool TrySetIntArray(this CPointMonster cls, string key, MixedValue val)
    {
       bool ret = false;
        switch (key)
        {
            case "displayArray":
                cls.displayArray = val.GetValue<int[]>();
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// No key is listed for float arrays, so writes always fail.
    /// </summary>
    static bool TrySetFloatArray(this CPointMonster cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// No key is listed for long arrays, so writes always fail.
    /// </summary>
    static bool TrySetLongArray(this CPointMonster cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// No key is listed for byte arrays, so writes always fail.
    /// </summary>
    static bool TrySetByteArray(this CPointMonster cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// No key is listed for string arrays, so writes always fail.
    /// </summary>
    static bool TrySetStringArray(this CPointMonster cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// No key is listed for bool arrays, so writes always fail.
    /// </summary>
    static bool TrySetBoolArray(this CPointMonster cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// No key is listed for double arrays, so writes always fail.
    /// </summary>
    static bool TrySetDoubleArray(this CPointMonster cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }
}
