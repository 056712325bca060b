/*
 * Gives string-keyed read and write access to the fields of a CPointAllianceBossBattle, and fills
 * it from a LuaWorldMapUtils.PointAllianceBossBattle struct. _TryGet and _TrySet turn the type
 * argument T into a tag with GameUtils.GetTypeStr and use that tag to pick a per-type helper. That
 * helper then matches the key against the field names stored as that type. Values pass between
 * them wrapped in MixedValue objects taken from MixValuePool. A key succeeds only when it is
 * paired with the type its field is stored as, so "playerID" works as a long but fails as an int.
 */
using UnityEngine;
using System;

public static class CPointAllianceBossBattleWrapper
{
    /// <summary>
    /// Overwrites each mapped field of cls from the struct. The ref parameter lets the struct be
    /// read in place without copying it, and nothing in the struct is changed.
    /// </summary>
    public static void Copy(this CPointAllianceBossBattle cls, ref LuaWorldMapUtils.PointAllianceBossBattle pointStruct)
    {
        // The shared point fields come from the nested pointCommon part of the struct.
        cls.pointType = pointStruct.pointCommon.pointType;
        cls.tileKey = pointStruct.pointCommon.tileKey;
        cls.pos = pointStruct.pointCommon.pos;
        cls.playerID = pointStruct.pointCommon.playerID;
        cls.name = pointStruct.pointCommon.name;
        cls.unionID = pointStruct.pointCommon.unionID;
        cls.unionFlag = pointStruct.pointCommon.unionFlag;
        cls.owner = pointStruct.pointCommon.owner;
        cls.battleID = pointStruct.pointCommon.battleID;
        // The remaining fields come directly from the battle struct itself.
        cls.point = pointStruct.point;
        cls.prefab = pointStruct.prefab;
        cls.viewKey = pointStruct.viewKey;
        cls.objName = pointStruct.objName;
        cls.beToPos = pointStruct.beToPos;
        // The two game object name fields have no source in the struct, so they are reset to empty
        // here. Any names set on cls before are cleared by each Copy.
        cls.gameObjectName = string.Empty;
        cls.gameObjectPrefName = string.Empty;
    }
    /// <summary>
    /// Reads the field named key as a T. Example: if GetTypeStr gives "Long" for long,
    /// _TryGet&lt;long&gt;(cls, "playerID", out v) runs TryGetLong, which wraps cls.playerID, so v
    /// gets that number and the call returns true. With T = int and the same key, TryGetInt has no
    /// such case, so v is the pooled int default and the call returns false. This path logs nothing
    /// on failure, unlike _TrySet.
    /// </summary>
    public static bool _TryGet<T>(this CPointAllianceBossBattle cls, string key, out T val)
    {
        bool isGood = false;
        MixedValue mixVal = null;
        // The tag is compared with the literal cases below. A T whose tag matches none of them
        // falls to the default branch.
        string typeName = GameUtils.GetTypeStr(typeof(T).Name);
        switch(typeName)
        {
            case "Int":
                isGood = cls.TryGetInt(key, out mixVal);
                break;
            case "Long":
                isGood = cls.TryGetLong(key, out mixVal);
                break;
            case "Float":
                isGood = cls.TryGetFloat(key, out mixVal);
                break;
            case "Bool":
                isGood = cls.TryGetBool(key, out mixVal);
                break;
            case "Byte":
                isGood = cls.TryGetByte(key, out mixVal);
                break;
            case "String":
                isGood = cls.TryGetString(key, out mixVal);
                break;
            case "Double":
                isGood = cls.TryGetDouble(key, out mixVal);
                break;
            case "Int[]":
                isGood = cls.TryGetIntArray(key, out mixVal);
                break;
            case "Long[]":
                isGood = cls.TryGetLongArray(key, out mixVal);
                break;
            case "Float[]":
                isGood = cls.TryGetFloatArray(key, out mixVal);
                break;
            case "Bool[]":
                isGood = cls.TryGetBoolArray(key, out mixVal);
                break;
            case "Byte[]":
                isGood = cls.TryGetByteArray(key, out mixVal);
                break;
            case "String[]":
                isGood = cls.TryGetStringArray(key, out mixVal);
                break;
            case "Double[]":
                isGood = cls.TryGetDoubleArray(key, out mixVal);
                break;
            default:
                // For an unsupported T, val becomes the pooled default for T and isGood stays
                // false.
                mixVal = MixValuePool.Default<T>();
                break;
        }
        // mixVal is set on every branch before this read. Each helper assigns its default before
        // matching, and the default case assigns one too, so there is always a wrapper to unwrap
        // here.
        val = mixVal.GetValue<T>();
        // The result is true only when a helper matched the key for this tag. False means val
        // holds a default, not a field value.
        return isGood;
    }
    
    /// <summary>
    /// Handles keys stored as int fields. String switches match exactly and are case-sensitive, so
    /// "TileKey" does not match "tileKey".
    /// </summary>
    private static bool TryGetInt(this CPointAllianceBossBattle cls, string key, out MixedValue val)
    {
        // Assigned before the switch, so the out value is set even when no key matches.
        val = MixValuePool.Default<int>();
        bool isGood = false;
        switch(key)
        {
            case "beToPos":
                
                val = MixValuePool.TempValue<int>(cls.beToPos);
                isGood = true;
                break;
            case "tileKey":
            
                val = MixValuePool.TempValue<int>(cls.tileKey);
                isGood = true;
                break;
            case "pos":
            
                val = MixValuePool.TempValue<int>(cls.pos);
                isGood = true;
                break;
            case "owner":
            
                val = MixValuePool.TempValue<int>(cls.owner);
                isGood = true;
                break;
        }
        return isGood;
    }
    /// <summary>
    /// No float field is mapped, so every key returns false with the float default.
    /// </summary>
    private static bool TryGetFloat(this CPointAllianceBossBattle cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float>();
        bool isGood = false;
        switch(key)
        {
        }
        return isGood;
    }
    /// <summary>
    /// Handles keys stored as long fields. An unmatched key keeps the long default set just above.
    /// </summary>
    private static bool TryGetLong(this CPointAllianceBossBattle cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<long>();
        bool isGood = false;
        switch(key)
        {
            case "playerID":
            
                val = MixValuePool.TempValue<long>(cls.playerID);
                isGood = true;
                break;
            case "unionID":
            
                val = MixValuePool.TempValue<long>(cls.unionID);
                isGood = true;
                break;
            case "battleID":
            
                val = MixValuePool.TempValue<long>(cls.battleID);
                isGood = true;
                break;
        }
        return isGood;
    }
    /// <summary>
    /// No byte field is mapped, so every key returns false.
    /// </summary>
    private static bool TryGetByte(this CPointAllianceBossBattle cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte>();
        bool isGood = false;
        switch(key)
        {
        }
        return isGood;
    }
    /// <summary>
    /// Handles the same nine string keys as TrySetString, so each string key can be both read and
    /// written. This includes the two game object name fields that Copy resets.
    /// </summary>
    private static bool TryGetString(this CPointAllianceBossBattle cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string>();
        bool isGood = false;
        switch(key)
        {
            case "point":
            
                val = MixValuePool.TempValue<string>(cls.point);
                isGood = true;
                break;
            case "prefab":
            
                val = MixValuePool.TempValue<string>(cls.prefab);
                isGood = true;
                break;
            case "viewKey":
            
                val = MixValuePool.TempValue<string>(cls.viewKey);
                isGood = true;
                break;
            case "objName":
            
                val = MixValuePool.TempValue<string>(cls.objName);
                isGood = true;
                break;
            case "pointType":
            
                val = MixValuePool.TempValue<string>(cls.pointType);
                isGood = true;
                break;
            case "name":
            
                val = MixValuePool.TempValue<string>(cls.name);
                isGood = true;
                break;
            case "unionFlag":
            
                val = MixValuePool.TempValue<string>(cls.unionFlag);
                isGood = true;
                break;
            case "gameObjectName":
            
                val = MixValuePool.TempValue<string>(cls.gameObjectName);
                isGood = true;
                break;
            case "gameObjectPrefName":
            
                val = MixValuePool.TempValue<string>(cls.gameObjectPrefName);
                isGood = true;
                break;
        }
        return isGood;
    }
    /// <summary>
    /// No bool field is mapped, so every key returns false with the bool default.
    /// </summary>
    private static bool TryGetBool(this CPointAllianceBossBattle cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<bool>();
        bool isGood = false;
        switch(key)
        {
        }
        return isGood;
    }
    
    /// <summary>
    /// No double field is mapped, so every key returns false.
    /// </summary>
    private static bool TryGetDouble(this CPointAllianceBossBattle cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double>();
        bool isGood = false;
        switch(key)
        {
        }
        return isGood;
    }
    
    /// <summary>
    /// None of the array helpers from here on maps a key, so each returns false with its typed
    /// default for any key.
    /// </summary>
    private static bool TryGetIntArray(this CPointAllianceBossBattle cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<int[]>();
        bool isGood = false;
        switch(key)
        {
        }
        return isGood;
    }
    
    private static bool TryGetFloatArray(this CPointAllianceBossBattle cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float[]>();
        bool isGood = false;
        switch(key)
        {
        }
        return isGood;
    }
    
    private static bool TryGetLongArray(this CPointAllianceBossBattle cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<long[]>();
        bool isGood = false;
        switch(key)
        {
        }
        return isGood;
    }
    
    private static bool TryGetByteArray(this CPointAllianceBossBattle cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte[]>();
        bool isGood = false;
        switch(key)
        {
        }
        return isGood;
    }
    
    private static bool TryGetStringArray(this CPointAllianceBossBattle cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string[]>();
        bool isGood = false;
        switch(key)
        {
        }
        return isGood;
    }
    
    private static bool TryGetBoolArray(this CPointAllianceBossBattle cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<bool[]>();
        bool isGood = false;
        switch(key)
        {
        }
        return isGood;
    }
    
    private static bool TryGetDoubleArray(this CPointAllianceBossBattle cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double[]>();
        bool isGood = false;
        switch(key)
        {
        }
        return isGood;
    }
    
    /// <summary>
    /// Writes val into the field named key. val is wrapped first, the tag of T picks a helper, and
    /// that helper unwraps the value into the matching field. Example: _TrySet&lt;int&gt;(cls,
    /// "owner", 3) sets cls.owner to 3 and returns true. _TrySet&lt;string&gt;(cls, "owner", "3")
    /// finds no string key named owner, leaves the field unchanged, logs an error and returns
    /// false.
    /// </summary>
    public static bool _TrySet<T>(this CPointAllianceBossBattle cls, string key, T val)
    {
        bool isGood = false;
        // The value is wrapped once, up front, and every helper receives that same MixedValue.
        MixedValue mixVal = MixValuePool.TempValue<T>(val);
        string typeName = GameUtils.GetTypeStr(typeof(T).Name);
        // Uses the same tag list as _TryGet, so every type that can be read is also dispatched
        // here.
        switch(typeName)
        {
            case "Int":
                isGood = cls.TrySetInt(key, mixVal);
                break;
            case "Long":
                isGood = cls.TrySetLong(key, mixVal);
                break;
            case "Float":
                isGood = cls.TrySetFloat(key, mixVal);
                break;
            case "Bool":
                isGood = cls.TrySetBool(key, mixVal);
                break;
            case "Byte":
                isGood = cls.TrySetByte(key, mixVal);
                break;
            case "String":
                isGood = cls.TrySetString(key, mixVal);
                break;
            case "Double":
                isGood = cls.TrySetDouble(key, mixVal);
                break;
            case "Int[]":
                isGood = cls.TrySetIntArray(key, mixVal);
                break;
            case "Long[]":
                isGood = cls.TrySetLongArray(key, mixVal);
                break;
            case "Float[]":
                isGood = cls.TrySetFloatArray(key, mixVal);
                break;
            case "Bool[]":
                isGood = cls.TrySetBoolArray(key, mixVal);
                break;
            case "Byte[]":
                isGood = cls.TrySetByteArray(key, mixVal);
                break;
            case "String[]":
                isGood = cls.TrySetStringArray(key, mixVal);
                break;
            case "Double[]":
                isGood = cls.TrySetDoubleArray(key, mixVal);
                break;
            // An unsupported T leaves isGood false, and it is reported below just like an unknown
            // key.
            default:
                break;
        }
        // A failure from either an unknown tag or an unmatched key ends in this single log line,
        // and no field is changed in either case.
        if(!isGood)
        {
            // The message names only the key, not the type, so a type mismatch looks the same as a
            // misspelled key.
            Debug.LogError(string.Format("TrySet failed, key = {0}", key));
        }
        return isGood;
    }
    
    /// <summary>
    /// Handles the same four int keys as TryGetInt, keeping reads and writes symmetric.
    /// </summary>
    private static bool TrySetInt(this CPointAllianceBossBattle cls, string key, MixedValue val)
    {
        bool isGood = false;
        switch(key)
        {
            case "beToPos":
            
                cls.beToPos = val.GetValue<int>();
                isGood = true;
                break;
            case "tileKey":
            
                cls.tileKey = val.GetValue<int>();
                isGood = true;
                break;
            case "pos":
            
                cls.pos = val.GetValue<int>();
                isGood = true;
                break;
            case "owner":
            
                cls.owner = val.GetValue<int>();
                isGood = true;
                break;
        }
        return isGood;
    }
    
    /// <summary>
    /// No float field is mapped, so every key fails and _TrySet logs an error.
    /// </summary>
    private static bool TrySetFloat(this CPointAllianceBossBattle cls, string key, MixedValue val)
    {
        bool isGood = false;
        switch(key)
        {
        }
        return isGood;
    }
    
    /// <summary>
    /// Handles the same three long keys as TryGetLong.
    /// </summary>
    private static bool TrySetLong(this CPointAllianceBossBattle cls, string key, MixedValue val)
    {
        bool isGood = false;
        switch(key)
        {
            case "playerID":
            
                cls.playerID = val.GetValue<long>();
                isGood = true;
                break;
            case "unionID":
            
                cls.unionID = val.GetValue<long>();
                isGood = true;
                break;
            case "battleID":
            
                cls.battleID = val.GetValue<long>();
                isGood = true;
                break;
        }
        return isGood;
    }
    
    /// <summary>
    /// No byte field is mapped, so every key fails.
    /// </summary>
    private static bool TrySetByte(this CPointAllianceBossBattle cls, string key, MixedValue val)
    {
        bool isGood = false;
        switch(key)
        {
        }
        return isGood;
    }
    
    /// <summary>
    /// Handles the same nine string keys as TryGetString. A game object name written here lasts
    /// only until the next Copy resets it.
    /// </summary>
    private static bool TrySetString(this CPointAllianceBossBattle cls, string key, MixedValue val)
    {
        bool isGood = false;
        switch(key)
        {
            case "point":
            
                cls.point = val.GetValue<string>();
                isGood = true;
                break;
            case "prefab":
            
                cls.prefab = val.GetValue<string>();
                isGood = true;
                break;
            case "viewKey":
            
                cls.viewKey = val.GetValue<string>();
                isGood = true;
                break;
            case "objName":
            
                cls.objName = val.GetValue<string>();
                isGood = true;
                break;
            case "pointType":
            
                cls.pointType = val.GetValue<string>();
                isGood = true;
                break;
            case "name":
            
                cls.name = val.GetValue<string>();
                isGood = true;
                break;
            case "unionFlag":
            
                cls.unionFlag = val.GetValue<string>();
                isGood = true;
                break;
            case "gameObjectName":
            
                cls.gameObjectName = val.GetValue<string>();
                isGood = true;
                break;
            case "gameObjectPrefName":
            
                cls.gameObjectPrefName = val.GetValue<string>();
                isGood = true;
                break;
        }
        return isGood;
    }
    /// <summary>
    /// No bool field is mapped, so every key fails.
    /// </summary>
    private static bool TrySetBool(this CPointAllianceBossBattle cls, string key, MixedValue val)
    {
        bool isGood = false;
        switch(key)
        {
        }
        return isGood;
    }
    
    /// <summary>
    /// No double field is mapped, so every key fails.
    /// </summary>
    private static bool TrySetDouble(this CPointAllianceBossBattle cls, string key, MixedValue val)
    {
        bool isGood = false;
        switch(key)
        {
        }
        return isGood;
    }
    
    /// <summary>
    /// None of the array setters from here on maps a key, so each returns false for any key.
    /// </summary>
    private static bool TrySetIntArray(this CPointAllianceBossBattle cls, string key, MixedValue val)
    {
        bool isGood = false;
        switch(key)
        {
        }
        return isGood;
    }
    
    private static bool TrySetFloatArray(this CPointAllianceBossBattle cls, string key, MixedValue val)
    {
        bool isGood = false;
        switch(key)
        {
        }
        return isGood;
    }
    
    private static bool TrySetLongArray(this CPointAllianceBossBattle cls, string key, MixedValue val)
    {
        bool isGood = false;
        switch(key)
        {
        }
        return isGood;
    }
    
    private static bool TrySetByteArray(this CPointAllianceBossBattle cls, string key, MixedValue val)
    {
        bool isGood = false;
        switch(key)
        {
        }
        return isGood;
    }
    
    private static bool TrySetStringArray(this CPointAllianceBossBattle cls, string key, MixedValue val)
    {
        bool isGood = false;
        switch(key)
        {
        }
        return isGood;
    }
    
    private static bool TrySetBoolArray(this CPointAllianceBossBattle cls, string key, MixedValue val)
    {
        bool isGood = false;
        switch(key)
        {
        }
        return isGood;
    }
    
    /// <summary>
    /// This is the last of the array setters. Like the others it accepts no key, so _TrySet with a
    /// double array always logs an error and returns false.
    /// </summary>
    private static bool TrySetDoubleArray(this CPointAllianceBossBattle cls, string key, MixedValue val)
    {
        bool isGood = false;
        switch(key)
        {
        }
        return isGood;
    }
    
}
