/*
 * Extension methods that fill a CPointAllianceEliteBoss from a
 * LuaWorldMapUtils.PointAllianceEliteBoss struct and read or write its fields by string key. Copy
 * flattens the struct's nested pointCommon fields onto the object and blanks the two game-object
 * name strings. _TryGet<T> and _TrySet<T> pick a per-type helper from the string
 * GameUtils.GetTypeStr returns for T's type name. Each helper maps its keys to fields through a
 * switch and wraps or unwraps values as MixedValue from MixValuePool. A key succeeds only under
 * the type its field is stored as, and failed sets are logged while failed gets are not.
 */
using System;
using UnityEngine;

public static class CPointAllianceEliteBossWrapper
{
    /// <summary>
    /// The struct is taken by ref, so it is not copied for the call; Copy only reads from it. The
    /// first nine fields come from pointStruct.pointCommon and the rest from the struct's own
    /// members, so the object ends up flat even though the source is nested.
    /// </summary>
    public static void Copy(this CPointAllianceEliteBoss cls, ref LuaWorldMapUtils.PointAllianceEliteBoss pointStruct)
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
        cls.playerIcon = pointStruct.playerIcon;
        cls.extraArgs = pointStruct.extraArgs;
        // Neither name comes from the struct; both are overwritten with empty strings, so any name
        // left on a reused object is dropped. They can only get a value again through _TrySet with
        // the "gameObjectName" or "gameObjectPrefName" keys.
        cls.gameObjectName = string.Empty;
        cls.gameObjectPrefName = string.Empty;
    }
    /// <summary>
    /// Returns true only when T's type string matches a case below and that helper knows the key.
    /// For example, if T maps to "Bool" and the key is "isElite", TryGetBool has no cases and
    /// returns false, because isElite is served by the Int helper.
    /// </summary>
    public static bool _TryGet<T>(this CPointAllianceEliteBoss cls, string key, out T val)
    {
        bool result = false;
        MixedValue mval;
        // The switch works on the mapped type string rather than on typeof(T) directly, so a T
        // that maps to none of these fourteen strings lands in default.
        switch (GameUtils.GetTypeStr(typeof(T).Name))
        {
            case "Int":result = cls.TryGetInt(key, out mval); break;
            case "Long":result = cls.TryGetLong(key, out mval); break;
            case "Float":result = cls.TryGetFloat(key, out mval); break;
            case "Bool":result = cls.TryGetBool(key, out mval); break;
            case "Byte":result = cls.TryGetByte(key, out mval); break;
            case "String":result = cls.TryGetString(key, out mval); break;
            case "Double":result = cls.TryGetDouble(key, out mval); break;
            case "Int[]":result = cls.TryGetIntArray(key, out mval); break;
            case "Long[]":result = cls.TryGetLongArray(key, out mval); break;
            case "Float[]":result = cls.TryGetFloatArray(key, out mval); break;
            case "Bool[]":result = cls.TryGetBoolArray(key, out mval); break;
            case "Byte[]":result = cls.TryGetByteArray(key, out mval); break;
            case "String[]":result = cls.TryGetStringArray(key, out mval); break;
            case "Double[]":result = cls.TryGetDoubleArray(key, out mval); break;
            // An unmatched type still gives mval a default of T, so the GetValue call below has
            // something to read and result stays false.
            default: mval = MixValuePool.Default<T>(); break;
        }
        // val is assigned on every path, including failed lookups, where it receives the helper's
        // or the default branch's default value; callers must check the returned bool rather than
        // the value.
        val = mval.GetValue<T>();
        return result;
    }
    /// <summary>
    /// Eight keys are answered here, three of them (tileKey, pos, owner) copied from pointCommon by
    /// Copy. The default Int32 is set first so that an unknown key leaves val holding a valid
    /// default and result false.
    /// </summary>
    private static bool TryGetInt(this CPointAllianceEliteBoss cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Int32>();
        bool result = false;
        switch(key)
        {
            case "level":
                {
                    val = MixValuePool.TempValue<Int32>(cls.level);
                    result = true;
                }
                break;
            case "strategySide":
                {
                    val = MixValuePool.TempValue<Int32>(cls.strategySide);
                    result = true;
                }
                break;
            case "isElite":
                {
                    val = MixValuePool.TempValue<Int32>(cls.isElite);
                    result = true;
                }
                break;
            case "isInMission":
                {
                    val = MixValuePool.TempValue<Int32>(cls.isInMission);
                    result = true;
                }
                break;
            case "scoutState":
                {
                    val = MixValuePool.TempValue<Int32>(cls.scoutState);
                    result = true;
                }
                break;
            case "tileKey":
                {
                    val = MixValuePool.TempValue<Int32>(cls.tileKey);
                    result = true;
                }
                break;
            case "pos":
                {
                    val = MixValuePool.TempValue<Int32>(cls.pos);
                    result = true;
                }
                break;
            case "owner":
                {
                    val = MixValuePool.TempValue<Int32>(cls.owner);
                    result = true;
                }
                break;
        }
        return result;
    }
    /// <summary>
    /// No key is listed, so every float lookup returns false with the default Single.
    /// </summary>
    private static bool TryGetFloat(this CPointAllianceEliteBoss cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Single>();
        bool result = false;
        switch(key)
        {
        }
        return result;
    }
    /// <summary>
    /// playerID, unionID and battleID are served only as Long; asking for "playerID" through the
    /// Int path returns false.
    /// </summary>
    private static bool TryGetLong(this CPointAllianceEliteBoss cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Int64>();
        bool result = false;
        switch(key)
        {
            case "playerID":
                {
                    val = MixValuePool.TempValue<Int64>(cls.playerID);
                    result = true;
                }
                break;
            case "unionID":
                {
                    val = MixValuePool.TempValue<Int64>(cls.unionID);
                    result = true;
                }
                break;
            case "battleID":
                {
                    val = MixValuePool.TempValue<Int64>(cls.battleID);
                    result = true;
                }
                break;
        }
        return result;
    }
    /// <summary>
    /// No key is listed, so every byte lookup returns false with the default Byte.
    /// </summary>
    private static bool TryGetByte(this CPointAllianceEliteBoss cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Byte>();
        bool result = false;
        switch(key)
        {
        }
        return result;
    }
    /// <summary>
    /// Eight string keys are answered. Straight after Copy, "gameObjectName" and
    /// "gameObjectPrefName" read back as empty strings until something sets them.
    /// </summary>
    private static bool TryGetString(this CPointAllianceEliteBoss cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<String>();
        bool result = false;
        switch(key)
        {
            case "TipType":
                {
                    val = MixValuePool.TempValue<String>(cls.TipType);
                    result = true;
                }
                break;
            case "TipArgs":
                {
                    val = MixValuePool.TempValue<String>(cls.TipArgs);
                    result = true;
                }
                break;
            case "playerIcon":
                {
                    val = MixValuePool.TempValue<String>(cls.playerIcon);
                    result = true;
                }
                break;
            case "pointType":
                {
                    val = MixValuePool.TempValue<String>(cls.pointType);
                    result = true;
                }
                break;
            case "name":
                {
                    val = MixValuePool.TempValue<String>(cls.name);
                    result = true;
                }
                break;
            case "unionFlag":
                {
                    val = MixValuePool.TempValue<String>(cls.unionFlag);
                    result = true;
                }
                break;
            case "gameObjectName":
                {
                    val = MixValuePool.TempValue<String>(cls.gameObjectName);
                    result = true;
                }
                break;
            case "gameObjectPrefName":
                {
                    val = MixValuePool.TempValue<String>(cls.gameObjectPrefName);
                    result = true;
                }
                break;
        }
        return result;
    }
    /// <summary>
    /// No key is listed, so every bool lookup fails. isElite and isInMission are answered only by
    /// TryGetInt.
    /// </summary>
    private static bool TryGetBool(this CPointAllianceEliteBoss cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Boolean>();
        bool result = false;
        switch(key)
        {
        }
        return result;
    }
    /// <summary>
    /// TipTime is the only key answered here.
    /// </summary>
    private static bool TryGetDouble(this CPointAllianceEliteBoss cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Double>();
        bool result = false;
        switch(key)
        {
            case "TipTime":
                {
                    val = MixValuePool.TempValue<Double>(cls.TipTime);
                    result = true;
                }
                break;
        }
        return result;
    }
    /// <summary>
    /// displayArray is the only key answered here. The stored array is handed to TempValue as is,
    /// with no copy made in this method.
    /// </summary>
    private static bool TryGetIntArray(this CPointAllianceEliteBoss cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Int32[]>();
        bool result = false;
        switch(key)
        {
            case "displayArray":
                {
                    val = MixValuePool.TempValue<Int32[]>(cls.displayArray);
                    result = true;
                }
                break;
        }
        return result;
    }
    /// <summary>
    /// No key is listed, so this always returns false with the default Single[].
    /// </summary>
    private static bool TryGetFloatArray(this CPointAllianceEliteBoss cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Single[]>();
        bool result = false;
        switch(key)
        {
        }
        return result;
    }
    /// <summary>
    /// No key is listed, so this always returns false with the default Int64[].
    /// </summary>
    private static bool TryGetLongArray(this CPointAllianceEliteBoss cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Int64[]>();
        bool result = false;
        switch(key)
        {
        }
        return result;
    }
    /// <summary>
    /// No key is listed, so this always returns false with the default Byte[].
    /// </summary>
    private static bool TryGetByteArray(this CPointAllianceEliteBoss cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Byte[]>();
        bool result = false;
        switch(key)
        {
        }
        return result;
    }
    /// <summary>
    /// No key is listed, so this always returns false with the default String[].
    /// </summary>
    private static bool TryGetStringArray(this CPointAllianceEliteBoss cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<String[]>();
        bool result = false;
        switch(key)
        {
        }
        return result;
    }
    /// <summary>
    /// No key is listed, so this always returns false with the default Boolean[].
    /// </summary>
    private static bool TryGetBoolArray(this CPointAllianceEliteBoss cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Boolean[]>();
        bool result = false;
        switch(key)
        {
        }
        return result;
    }
    /// <summary>
    /// extraArgs is the only key answered here.
    /// </summary>
    private static bool TryGetDoubleArray(this CPointAllianceEliteBoss cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<Double[]>();
        bool result = false;
        switch(key)
        {
            case "extraArgs":
                {
                    val = MixValuePool.TempValue<Double[]>(cls.extraArgs);
                    result = true;
                }
                break;
        }
        return result;
    }
    /// <summary>
    /// Mirrors _TryGet: the type string of T chooses the helper, and the helper chooses the field
    /// by key. A T whose string matches no case leaves result false. For example, setting "level"
    /// with a T that maps to "Int" assigns cls.level and returns true, while the same key under
    /// "Long" returns false and logs.
    /// </summary>
    public static bool _TrySet<T>(this CPointAllianceEliteBoss cls, string key, T val)
    {
        bool result = false;
        // The value is wrapped once, before dispatch, so every helper receives the same MixedValue
        // and unwraps it with GetValue of its own field type.
        MixedValue mval = MixValuePool.TempValue<T>(val);
        switch (GameUtils.GetTypeStr(typeof(T).Name))
        {
            case "Int":result = cls.TrySetInt(key, mval); break;
            case "Long":result = cls.TrySetLong(key, mval); break;
            case "Float":result = cls.TrySetFloat(key, mval); break;
            case "Bool":result = cls.TrySetBool(key, mval); break;
            case "Byte":result = cls.TrySetByte(key, mval); break;
            case "String":result = cls.TrySetString(key, mval); break;
            case "Double":result = cls.TrySetDouble(key, mval); break;
            case "Int[]":result = cls.TrySetIntArray(key, mval); break;
            case "Long[]":result = cls.TrySetLongArray(key, mval); break;
            case "Float[]":result = cls.TrySetFloatArray(key, mval); break;
            case "Bool[]":result = cls.TrySetBoolArray(key, mval); break;
            case "Byte[]":result = cls.TrySetByteArray(key, mval); break;
            case "String[]":result = cls.TrySetStringArray(key, mval); break;
            case "Double[]":result = cls.TrySetDoubleArray(key, mval); break;
        }
        // One message covers both failure causes, an unmatched type string and an unknown key;
        // only the key is logged, so the type must be found from the caller.
        if (!result)
        {
            Debug.LogError(string.Format("TrySet failed, key = {0}", key));
        }
        return result;
    }
    /// <summary>
    /// The key set matches TryGetInt exactly, so any Int key that can be read can also be written.
    /// Adding a field means adding it to both switches to keep reads and writes in step.
    /// </summary>
    private static bool TrySetInt(this CPointAllianceEliteBoss cls, string key, MixedValue val)
    {
        bool result = false;
        switch(key)
        {
            case "level":
                {
                    cls.level = val.GetValue<Int32>();
                    result = true;
                }
                break;
            case "strategySide":
                {
                    cls.strategySide = val.GetValue<Int32>();
                    result = true;
                }
                break;
            case "isElite":
                {
                    cls.isElite = val.GetValue<Int32>();
                    result = true;
                }
                break;
            case "isInMission":
                {
                    cls.isInMission = val.GetValue<Int32>();
                    result = true;
                }
                break;
            case "scoutState":
                {
                    cls.scoutState = val.GetValue<Int32>();
                    result = true;
                }
                break;
            case "tileKey":
                {
                    cls.tileKey = val.GetValue<Int32>();
                    result = true;
                }
                break;
            case "pos":
                {
                    cls.pos = val.GetValue<Int32>();
                    result = true;
                }
                break;
            case "owner":
                {
                    cls.owner = val.GetValue<Int32>();
                    result = true;
                }
                break;
        }
        return result;
    }
    /// <summary>
    /// No key is listed, so every float set returns false and _TrySet logs an error.
    /// </summary>
    private static bool TrySetFloat(this CPointAllianceEliteBoss cls, string key, MixedValue val)
    {
        bool result = false;
        switch(key)
        {
        }
        return result;
    }
    /// <summary>
    /// Same three keys as TryGetLong, each written from GetValue&lt;Int64&gt;.
    /// </summary>
    private static bool TrySetLong(this CPointAllianceEliteBoss cls, string key, MixedValue val)
    {
        bool result = false;
        switch(key)
        {
            case "playerID":
                {
                    cls.playerID = val.GetValue<Int64>();
                    result = true;
                }
                break;
            case "unionID":
                {
                    cls.unionID = val.GetValue<Int64>();
                    result = true;
                }
                break;
            case "battleID":
                {
                    cls.battleID = val.GetValue<Int64>();
                    result = true;
                }
                break;
        }
        return result;
    }
    /// <summary>
    /// No key is listed, so every byte set fails and is logged by _TrySet.
    /// </summary>
    private static bool TrySetByte(this CPointAllianceEliteBoss cls, string key, MixedValue val)
    {
        bool result = false;
        switch(key)
        {
        }
        return result;
    }
    /// <summary>
    /// This is the only path in the file that gives gameObjectName and gameObjectPrefName a
    /// non-empty value, since Copy always resets them.
    /// </summary>
    private static bool TrySetString(this CPointAllianceEliteBoss cls, string key, MixedValue val)
    {
        bool result = false;
        switch(key)
        {
            case "TipType":
                {
                    cls.TipType = val.GetValue<String>();
                    result = true;
                }
                break;
            case "TipArgs":
                {
                    cls.TipArgs = val.GetValue<String>();
                    result = true;
                }
                break;
            case "playerIcon":
                {
                    cls.playerIcon = val.GetValue<String>();
                    result = true;
                }
                break;
            case "pointType":
                {
                    cls.pointType = val.GetValue<String>();
                    result = true;
                }
                break;
            case "name":
                {
                    cls.name = val.GetValue<String>();
                    result = true;
                }
                break;
            case "unionFlag":
                {
                    cls.unionFlag = val.GetValue<String>();
                    result = true;
                }
                break;
            case "gameObjectName":
                {
                    cls.gameObjectName = val.GetValue<String>();
                    result = true;
                }
                break;
            case "gameObjectPrefName":
                {
                    cls.gameObjectPrefName = val.GetValue<String>();
                    result = true;
                }
                break;
        }
        return result;
    }
    /// <summary>
    /// No key is listed; isElite and isInMission must be written through the Int path.
    /// </summary>
    private static bool TrySetBool(this CPointAllianceEliteBoss cls, string key, MixedValue val)
    {
        bool result = false;
        switch(key)
        {
        }
        return result;
    }
    /// <summary>
    /// TipTime is the only key written here.
    /// </summary>
    private static bool TrySetDouble(this CPointAllianceEliteBoss cls, string key, MixedValue val)
    {
        bool result = false;
        switch(key)
        {
            case "TipTime":
                {
                    cls.TipTime = val.GetValue<Double>();
                    result = true;
                }
                break;
        }
        return result;
    }
    /// <summary>
    /// displayArray receives whatever array GetValue&lt;Int32[]&gt; returns; nothing in this method
    /// copies it.
    /// </summary>
    private static bool TrySetIntArray(this CPointAllianceEliteBoss cls, string key, MixedValue val)
    {
        bool result = false;
        switch(key)
        {
            case "displayArray":
                {
                    cls.displayArray = val.GetValue<Int32[]>();
                    result = true;
                }
                break;
        }
        return result;
    }
    /// <summary>
    /// No key is listed, so every float-array set fails and is logged.
    /// </summary>
    private static bool TrySetFloatArray(this CPointAllianceEliteBoss cls, string key, MixedValue val)
    {
        bool result = false;
        switch(key)
        {
        }
        return result;
    }
    /// <summary>
    /// No key is listed, so every long-array set fails and is logged.
    /// </summary>
    private static bool TrySetLongArray(this CPointAllianceEliteBoss cls, string key, MixedValue val)
    {
        bool result = false;
        switch(key)
        {
        }
        return result;
    }
    /// <summary>
    /// No key is listed, so every byte-array set fails and is logged.
    /// </summary>
    private static bool TrySetByteArray(this CPointAllianceEliteBoss cls, string key, MixedValue val)
    {
        bool result = false;
        switch(key)
        {
        }
        return result;
    }
    /// <summary>
    /// No key is listed, so every string-array set fails and is logged.
    /// </summary>
    private static bool TrySetStringArray(this CPointAllianceEliteBoss cls, string key, MixedValue val)
    {
        bool result = false;
        switch(key)
        {
        }
        return result;
    }
    /// <summary>
    /// No key is listed, so every bool-array set fails and is logged.
    /// </summary>
    private static bool TrySetBoolArray(this CPointAllianceEliteBoss cls, string key, MixedValue val)
    {
        bool result = false;
        switch(key)
        {
        }
        return result;
    }
    /// <summary>
    /// extraArgs is the only key written here, matching TryGetDoubleArray.
    /// </summary>
    private static bool TrySetDoubleArray(this CPointAllianceEliteBoss cls, string key, MixedValue val)
    {
        bool result = false;
        switch(key)
        {
            case "extraArgs":
                {
                    cls.extraArgs = val.GetValue<Double[]>();
                    result = true;
                }
                break;
        }
        return result;
    }
}
