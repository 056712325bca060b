/*
 * Lets callers read and write fields of a CPointTreasureMap by string key and generic type, and
 * fills those fields from a LuaWorldMapUtils.PointTreasureMap. Copy moves the shared pointCommon
 * values and the treasure-specific values onto the object and blanks its two game-object names.
 * _TryGet and _TrySet turn T into a label through GameUtils.GetTypeStr and pick the private helper
 * for that label. The helper matches the key against a fixed list of fields and wraps or unwraps
 * the value as a MixedValue. A key is found only under the type category it is listed for, so the
 * same key under another type fails.
 */
using System;
using UnityEngine;

/// <summary>
/// 藏宝点,Wrapper类
/// </summary>
public static class CPointTreasureMapWrapper
{
    /// <summary>
    /// Overwrites each field assigned below from the source: the nine shared values come from
    /// pointStruct.pointCommon and the rest from pointStruct itself. Any field of cls not assigned
    /// here is left as it was.
    /// </summary>
    public static void Copy(this CPointTreasureMap cls, ref LuaWorldMapUtils.PointTreasureMap pointStruct)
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
        cls.objName = pointStruct.objName;
        cls.isInMission = pointStruct.isInMission;
        cls.TipType = pointStruct.TipType;
        cls.TipArgs = pointStruct.TipArgs;
        cls.TipTime = pointStruct.TipTime;
        // The two game-object names have no source in pointStruct, so every Copy resets them to
        // empty instead of keeping names set by an earlier _TrySet; TryGetString and TrySetString
        // still expose both by key.
        cls.gameObjectName = string.Empty;
        cls.gameObjectPrefName = string.Empty;
    }
    #region TrySet,TryGet

    /// <summary>
    /// Reads a field by key as type T. It returns true and the field's value when the key is listed
    /// under T's category, otherwise false and MixValuePool's default for T. For example,
    /// _TryGet&lt;long&gt;(cls, "playerID", out v) routes through TryGetLong, matches playerID and
    /// sets v to cls.playerID. _TryGet&lt;long&gt;(cls, "tileKey", out v) returns false because
    /// tileKey is listed only in TryGetInt. Unlike _TrySet, a miss logs nothing.
    /// </summary>
    public static bool _TryGet<T>(this CPointTreasureMap cls, string key, out T val)
    {
        bool ret = false;
        MixedValue mixVal;
        // The case labels compare this string against short names such as "Int" or "String[]"; a
        // type whose label matches none of them falls to the default case.
        string tp = GameUtils.GetTypeStr(typeof(T).Name);
        switch (tp)
        {
            case "Int":
                ret = cls.TryGetInt(key, out mixVal);
                break;
            case "Long":
                ret = cls.TryGetLong(key, out mixVal);
                break;
            case "Float":
                ret = cls.TryGetFloat(key, out mixVal);
                break;
            case "Bool":
                ret = cls.TryGetBool(key, out mixVal);
                break;
            case "Byte":
                ret = cls.TryGetByte(key, out mixVal);
                break;
            case "String":
                ret = cls.TryGetString(key, out mixVal);
                break;
            case "Double":
                ret = cls.TryGetDouble(key, out mixVal);
                break;
            case "Int[]":
                ret = cls.TryGetIntArray(key, out mixVal);
                break;
            case "Long[]":
                ret = cls.TryGetLongArray(key, out mixVal);
                break;
            case "Float[]":
                ret = cls.TryGetFloatArray(key, out mixVal);
                break;
            case "Bool[]":
                ret = cls.TryGetBoolArray(key, out mixVal);
                break;
            case "Byte[]":
                ret = cls.TryGetByteArray(key, out mixVal);
                break;
            case "String[]":
                ret = cls.TryGetStringArray(key, out mixVal);
                break;
            case "Double[]":
                ret = cls.TryGetDoubleArray(key, out mixVal);
                break;

            // An unsupported type still leaves mixVal assigned, so the read below has a value and
            // the method returns false.
            default:
                mixVal = MixValuePool.Default<T>();
                break;
        }

        // Every branch has assigned mixVal, either from a field or from a default, so this runs on
        // hits and misses alike; the out value reflects a field only when ret is true.
        val = mixVal.GetValue<T>();       

        return ret;
    }

    /// <summary>
    /// Int-typed keys. isInMission is stored and exposed as an Int32, so it is reached with an int
    /// type and not with bool, since TryGetBool lists no keys.
    /// </summary>
    private static bool TryGetInt(this CPointTreasureMap cls, string key, out MixedValue val)
    {
        // Each getter first sets val to its own type's default, so a key that matches no case
        // still returns a MixedValue alongside false.
        val = MixValuePool.Default<Int32>();
        bool ret = false;
        switch (key)
        {
            case "isInMission":
                val = MixValuePool.TempValue<Int32>(cls.isInMission);
                ret = true;
                break;
            case "tileKey":
                val = MixValuePool.TempValue<Int32>(cls.tileKey);
                ret = true;
                break;
            case "pos":
                val = MixValuePool.TempValue<Int32>(cls.pos);
                ret = true;
                break;
            case "owner":
                val = MixValuePool.TempValue<Int32>(cls.owner);
                ret = true;
                break;

        }
        return ret;
    }

    /// <summary>
    /// No key has a float type, so this returns false with a float default for any key; the byte,
    /// bool and all array getters below behave the same way.
    /// </summary>
    private static bool TryGetFloat(this CPointTreasureMap cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float>();
        bool ret = false;
        switch (key)
        {

        }
        return ret;
    }

    /// <summary>
    /// The three id fields copied from pointCommon are long-typed and are readable only through
    /// this getter, not with an int type.
    /// </summary>
    private static bool TryGetLong(this CPointTreasureMap cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<long>();
        bool ret = false;
        switch (key)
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

    private static bool TryGetByte(this CPointTreasureMap cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Byte>();
        bool ret = false;
        switch (key)
        {

        }
        return ret;
    }

    /// <summary>
    /// String keys cover both the values filled by Copy and the two game-object names that Copy
    /// blanks, so those names can be read and written only through this getter and TrySetString.
    /// </summary>
    private static bool TryGetString(this CPointTreasureMap cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string>();
        bool ret = false;
        switch (key)
        {
            case "point":
                val = MixValuePool.TempValue<string>(cls.point);
                ret = true;
                break;
            case "prefab":
                val = MixValuePool.TempValue<string>(cls.prefab);
                ret = true;
                break;
            case "objName":
                val = MixValuePool.TempValue<string>(cls.objName);
                ret = true;
                break;
            case "TipType":
                val = MixValuePool.TempValue<string>(cls.TipType);
                ret = true;
                break;
            case "TipArgs":
                val = MixValuePool.TempValue<string>(cls.TipArgs);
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

    private static bool TryGetBool(this CPointTreasureMap cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<bool>();
        bool ret = false;
        switch (key)
        {

        }
        return ret;
    }

    /// <summary>
    /// TipTime is the only double-typed key; reading it with float or long fails because those
    /// getters do not list it.
    /// </summary>
    private static bool TryGetDouble(this CPointTreasureMap cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double>();
        bool ret = false;
        switch (key)
        {
            case "TipTime":
                val = MixValuePool.TempValue<double>(cls.TipTime);
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// Empty switch: any key returns false together with MixValuePool's Int32[] default.
    /// </summary>
    private static bool TryGetIntArray(this CPointTreasureMap cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Int32[]>();
        bool ret = false;
        switch (key)
        {

        }
        return ret;
    }

    private static bool TryGetFloatArray(this CPointTreasureMap cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float[]>();
        bool ret = false;
        switch (key)
        {

        }
        return ret;
    }

    private static bool TryGetLongArray(this CPointTreasureMap cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Int64[]>();
        bool ret = false;
        switch (key)
        {

        }
        return ret;
    }

    private static bool TryGetByteArray(this CPointTreasureMap cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte[]>();
        bool ret = false;
        switch (key)
        {

        }
        return ret;
    }

    /// <summary>
    /// Empty switch: no string-array field is exposed, so any key returns false.
    /// </summary>
    private static bool TryGetStringArray(this CPointTreasureMap cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string[]>();
        bool ret = false;
        switch (key)
        {

        }
        return ret;
    }

    private static bool TryGetBoolArray(this CPointTreasureMap cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<bool[]>();
        bool ret = false;
        switch (key)
        {

        }
        return ret;
    }

    /// <summary>
    /// Empty switch, like the other array getters: any key returns false with the double[] default.
    /// </summary>
    private static bool TryGetDoubleArray(this CPointTreasureMap cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double[]>();
        bool ret = false;
        switch (key)
        {

        }
        return ret;
    }

    /// <summary>
    /// Writes val into the field named by key when the key is listed under T's category and returns
    /// true. Otherwise it leaves cls unchanged, logs an error naming the key and returns false. For
    /// example, a string-typed call with key "name" reaches TrySetString and assigns cls.name. The
    /// same key with an int type finds no case in TrySetInt, so it is logged.
    /// </summary>
    public static bool _TrySet<T>(this CPointTreasureMap cls, string key, T val)
    {
        bool ret = false;
        // val is wrapped before the type label is checked; each helper unwraps it with GetValue of
        // its field's own type, which agrees with T because the label chose that helper.
        MixedValue mixVal = MixValuePool.TempValue<T>(val);
        string tp = GameUtils.GetTypeStr(typeof(T).Name);
        // Unlike _TryGet there is no default case: an unsupported type leaves ret false and goes
        // on to the error log below.
        switch (tp)
        {
            case "Int":
                ret = cls.TrySetInt(key, mixVal);
                break;
            case "Long":
                ret = cls.TrySetLong(key, mixVal);
                break;
            case "Float":
                ret = cls.TrySetFloat(key, mixVal);
                break;
            case "Bool":
                ret = cls.TrySetBool(key, mixVal);
                break;
            case "Byte":
                ret = cls.TrySetByte(key, mixVal);
                break;
            case "String":
                ret = cls.TrySetString(key, mixVal);
                break;
            case "Double":
                ret = cls.TrySetDouble(key, mixVal);
                break;
            case "Int[]":
                ret = cls.TrySetIntArray(key, mixVal);
                break;
            case "Long[]":
                ret = cls.TrySetLongArray(key, mixVal);
                break;
            case "Float[]":
                ret = cls.TrySetFloatArray(key, mixVal);
                break;
            case "Bool[]":
                ret = cls.TrySetBoolArray(key, mixVal);
                break;
            case "Byte[]":
                ret = cls.TrySetByteArray(key, mixVal);
                break;
            case "String[]":
                ret = cls.TrySetStringArray(key, mixVal);
                break;
            case "Double[]":
                ret = cls.TrySetDoubleArray(key, mixVal);
                break;
        }
        // One log line covers both an unknown key and a key used under the wrong type category,
        // since the helpers return false in both cases without telling them apart.
        if (!ret)
        {
            Debug.LogError(string.Format("TrySet failed, key = {0}", key));
        }
        return ret;
    }

    /// <summary>
    /// Lists the same keys as TryGetInt, so an int written by _TrySet can be read back by _TryGet
    /// under the same type.
    /// </summary>
    private static bool TrySetInt(this CPointTreasureMap cls,string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
            case "isInMission":
                cls.isInMission = val.GetValue<Int32>();
                ret = true;
                break;
            case "tileKey":
                cls.tileKey = val.GetValue<Int32>();
                ret = true;
                break;
            case "pos":
                cls.pos = val.GetValue<Int32>();
                ret = true;
                break;
            case "owner":
                cls.owner = val.GetValue<Int32>();
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// No float keys: every float write returns false and is logged by _TrySet.
    /// </summary>
    private static bool TrySetFloat(this CPointTreasureMap cls,string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {

        }
        return ret;
    }
    /// <summary>
    /// Sets one of the three long ids; these cannot be written with an int type because TrySetInt
    /// does not list them.
    /// </summary>
    private static bool TrySetLong(this CPointTreasureMap cls,string key, MixedValue val)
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
    /// No byte keys: every byte write returns false and is logged by _TrySet.
    /// </summary>
    private static bool TrySetByte(this CPointTreasureMap cls,string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {

        }
        return ret;
    }
    /// <summary>
    /// Also sets gameObjectName and gameObjectPrefName, which the next Copy call resets to empty.
    /// </summary>
    private static bool TrySetString(this CPointTreasureMap cls,string key, MixedValue val)
    {
        bool ret = false;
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
            case "objName":
                cls.objName = val.GetValue<string>();
                ret = true;
                break;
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
    /// No bool keys, so isInMission cannot be written with a bool; that write returns false and is
    /// logged.
    /// </summary>
    private static bool TrySetBool(this CPointTreasureMap cls,string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {

        }
        return ret;
    }
    /// <summary>
    /// TipTime can be written only with a double type, matching TryGetDouble.
    /// </summary>
    private static bool TrySetDouble(this CPointTreasureMap cls,string key, MixedValue val)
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
    /// This and every array setter below have empty switches, so any array write returns false and
    /// _TrySet logs it.
    /// </summary>
    private static bool TrySetIntArray(this CPointTreasureMap cls,string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {

        }
        return ret;
    }
    private static bool TrySetFloatArray(this CPointTreasureMap cls,string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {

        }
        return ret;
    }
    private static bool TrySetLongArray(this CPointTreasureMap cls,string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {

        }
        return ret;
    }
    private static bool TrySetByteArray(this CPointTreasureMap cls,string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {

        }
        return ret;
    }
    private static bool TrySetStringArray(this CPointTreasureMap cls,string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {

        }
        return ret;
    }
    private static bool TrySetBoolArray(this CPointTreasureMap cls,string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {

        }
        return ret;
    }
    /// <summary>
    /// Empty switch, like the other array setters: any key returns false and cls is not changed.
    /// </summary>
    private static bool TrySetDoubleArray(this CPointTreasureMap cls,string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {

        }
        return ret;
    }

        #endregion
}
