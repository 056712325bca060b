/*
 * Copies a relic NPC point from a LuaWorldMapUtils.PointRelicNPC struct into a CPointRelicNPC, and
 * gives typed get and set access to its fields by string key. _TryGet and _TrySet pass the name of
 * the generic type through GameUtils.GetTypeStr and route to one helper per type; that helper
 * switches on the key and reads or writes the matching field through a MixedValue from
 * MixValuePool. A key is found only under the helper for its own type: "playerID" with T = long
 * succeeds, but with T = int the int helper has no such case and returns false. Several helpers
 * have no cases, so every key fails for those types.
 */
using System;
using UnityEngine;

public static class CPointRelicNPCWrapper
{
    /// <summary>
    /// Shared point fields come from the nested pointCommon; relic-specific fields come from the
    /// top level of the struct. The struct is passed by ref but only read here.
    /// </summary>
    public static void Copy(this CPointRelicNPC cls, ref LuaWorldMapUtils.PointRelicNPC pointStruct)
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
        cls.mPos = pointStruct.mPos;
        cls.relicType = pointStruct.relicType;
        cls.relicBIndex = pointStruct.relicBIndex;
        cls.relicState = pointStruct.relicState;
        cls.endTime = pointStruct.endTime;
        cls.stateText = pointStruct.stateText;
        // Arrays are reference types, so after this line cls.extraArgs and pointStruct.extraArgs
        // refer to the same array, and a change to an element shows through both.
        cls.extraArgs = pointStruct.extraArgs;
        // The struct has no source for these two names, so they are set to string.Empty, replacing
        // any earlier values each time Copy runs.
        cls.gameObjectName = string.Empty;
        cls.gameObjectPrefName = string.Empty;
    }

    /// <summary>
    /// Returns true only when the helper picked by T recognises key. On a miss, val gets the
    /// default that the helper set; for an unlisted type it gets MixValuePool.Default&lt;T&gt;().
    /// </summary>
    public static bool _TryGet<T>(this CPointRelicNPC cls, string key, out T val)
    {
        bool ret = false;
        MixedValue v;
        var type = typeof(T);
        string typeName = GameUtils.GetTypeStr(type.Name);
        // The cases expect names such as "Int" or "Double[]". Any other result from GetTypeStr
        // goes to the default branch, where the lookup fails whatever the key is.
        switch (typeName)
        {
            case "Int": ret = TryGetInt(cls, key, out v); break;
            case "Long": ret = TryGetLong(cls, key, out v); break;
            case "Float": ret = TryGetFloat(cls, key, out v); break;
            case "Bool": ret = TryGetBool(cls, key, out v); break;
            case "Byte": ret = TryGetByte(cls, key, out v); break;
            case "String": ret = TryGetString(cls, key, out v); break;
            case "Double": ret = TryGetDouble(cls, key, out v); break;
            case "Int[]": ret = TryGetIntArray(cls, key, out v); break;
            case "Long[]": ret = TryGetLongArray(cls, key, out v); break;
            case "Float[]": ret = TryGetFloatArray(cls, key, out v); break;
            case "Bool[]": ret = TryGetBoolArray(cls, key, out v); break;
            case "Byte[]": ret = TryGetByteArray(cls, key, out v); break;
            case "String[]": ret = TryGetStringArray(cls, key, out v); break;
            case "Double[]": ret = TryGetDoubleArray(cls, key, out v); break;
            // The default branch still assigns v, because v is read below and the compiler
            // requires it to be definitely assigned. ret stays false.
            default: v = MixValuePool.Default<T>(); break;
        }
        // Each helper sets its out value to a pool default before its switch, so v is always set
        // here, even when the key was not found.
        val = v.GetValue<T>();
        return ret;
    }

    /// <summary>
    /// Holds the seven int-typed keys. The default set first is what a caller receives for any
    /// other key, such as "endTime" asked for as int.
    /// </summary>
    private static bool TryGetInt(this CPointRelicNPC cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<int>();
        bool ret = false;
        switch (key)
        {
            case "mPos": val = MixValuePool.TempValue<int>(cls.mPos); ret = true; break;
            case "relicType": val = MixValuePool.TempValue<int>(cls.relicType); ret = true; break;
            case "relicBIndex": val = MixValuePool.TempValue<int>(cls.relicBIndex); ret = true; break;
            case "relicState": val = MixValuePool.TempValue<int>(cls.relicState); ret = true; break;
            case "tileKey": val = MixValuePool.TempValue<int>(cls.tileKey); ret = true; break;
            case "pos": val = MixValuePool.TempValue<int>(cls.pos); ret = true; break;
            case "owner": val = MixValuePool.TempValue<int>(cls.owner); ret = true; break;
        }
        return ret;
    }

    /// <summary>
    /// Has no cases, so any key asked for as float returns false with the float default.
    /// </summary>
    private static bool TryGetFloat(this CPointRelicNPC cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// Holds the three long-typed identifier keys. Asking for "owner" here fails, because owner is
    /// listed only as int.
    /// </summary>
    private static bool TryGetLong(this CPointRelicNPC cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<long>();
        bool ret = false;
        switch (key)
        {
            case "playerID": val = MixValuePool.TempValue<long>(cls.playerID); ret = true; break;
            case "unionID": val = MixValuePool.TempValue<long>(cls.unionID); ret = true; break;
            case "battleID": val = MixValuePool.TempValue<long>(cls.battleID); ret = true; break;
        }
        return ret;
    }

    /// <summary>
    /// Has no cases, so every byte lookup returns false.
    /// </summary>
    private static bool TryGetByte(this CPointRelicNPC cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// Holds the eight string-typed keys. After Copy, gameObjectName and gameObjectPrefName read
    /// back as string.Empty until they are set.
    /// </summary>
    private static bool TryGetString(this CPointRelicNPC cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string>();
        bool ret = false;
        switch (key)
        {
            case "point": val = MixValuePool.TempValue<string>(cls.point); ret = true; break;
            case "prefab": val = MixValuePool.TempValue<string>(cls.prefab); ret = true; break;
            case "stateText": val = MixValuePool.TempValue<string>(cls.stateText); ret = true; break;
            case "pointType": val = MixValuePool.TempValue<string>(cls.pointType); ret = true; break;
            case "name": val = MixValuePool.TempValue<string>(cls.name); ret = true; break;
            case "unionFlag": val = MixValuePool.TempValue<string>(cls.unionFlag); ret = true; break;
            case "gameObjectName": val = MixValuePool.TempValue<string>(cls.gameObjectName); ret = true; break;
            case "gameObjectPrefName": val = MixValuePool.TempValue<string>(cls.gameObjectPrefName); ret = true; break;
        }
        return ret;
    }

    /// <summary>
    /// Has no cases, so every bool lookup returns false.
    /// </summary>
    private static bool TryGetBool(this CPointRelicNPC cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<bool>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// endTime is the only double key. Asking for it as float or long goes to a helper without that
    /// case and returns false.
    /// </summary>
    private static bool TryGetDouble(this CPointRelicNPC cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double>();
        bool ret = false;
        switch (key)
        {
            case "endTime": val = MixValuePool.TempValue<double>(cls.endTime); ret = true; break;
        }
        return ret;
    }

    /// <summary>
    /// This array helper and the four that follow, other than the double-array one, have no cases
    /// and always return false.
    /// </summary>
    private static bool TryGetIntArray(this CPointRelicNPC cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<int[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    private static bool TryGetFloatArray(this CPointRelicNPC cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    private static bool TryGetLongArray(this CPointRelicNPC cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<long[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    private static bool TryGetByteArray(this CPointRelicNPC cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    private static bool TryGetStringArray(this CPointRelicNPC cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    private static bool TryGetBoolArray(this CPointRelicNPC cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<bool[]>();
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// extraArgs is the only array-typed key here.
    /// </summary>
    private static bool TryGetDoubleArray(this CPointRelicNPC cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double[]>();
        bool ret = false;
        switch (key)
        {
            // The MixedValue is built from the field's array reference, not from a new array built
            // here.
            case "extraArgs": val = MixValuePool.TempValue<double[]>(cls.extraArgs); ret = true; break;
        }
        return ret;
    }

    /// <summary>
    /// The value is wrapped first and then routed by T's type name, as in _TryGet. There is no
    /// default branch, so a type name outside the list leaves ret false.
    /// </summary>
    public static bool _TrySet<T>(this CPointRelicNPC cls, string key, T val)
    {
        bool ret = false;
        // The wrapping happens before the type check, so a MixedValue is built even when T has no
        // matching helper.
        MixedValue tmp = MixValuePool.TempValue<T>(val);
        var type = typeof(T);
        string typeName = GameUtils.GetTypeStr(type.Name);
        switch (typeName)
        {
            case "Int": ret = TrySetInt(cls, key, tmp); break;
            case "Long": ret = TrySetLong(cls, key, tmp); break;
            case "Float": ret = TrySetFloat(cls, key, tmp); break;
            case "Bool": ret = TrySetBool(cls, key, tmp); break;
            case "Byte": ret = TrySetByte(cls, key, tmp); break;
            case "String": ret = TrySetString(cls, key, tmp); break;
            case "Double": ret = TrySetDouble(cls, key, tmp); break;
            case "Int[]": ret = TrySetIntArray(cls, key, tmp); break;
            case "Long[]": ret = TrySetLongArray(cls, key, tmp); break;
            case "Float[]": ret = TrySetFloatArray(cls, key, tmp); break;
            case "Bool[]": ret = TrySetBoolArray(cls, key, tmp); break;
            case "Byte[]": ret = TrySetByteArray(cls, key, tmp); break;
            case "String[]": ret = TrySetStringArray(cls, key, tmp); break;
            case "Double[]": ret = TrySetDoubleArray(cls, key, tmp); break;
        }
        // Both an unknown key and a known key under the wrong type leave ret false, so both
        // produce this log entry. The message shows only the key, not the type.
        if (!ret)
            Debug.LogError(string.Format("TrySet failed, key = {0}", key));
        return ret;
    }

    /// <summary>
    /// Uses the same seven keys as TryGetInt. A match writes the field at once and returns true.
    /// </summary>
    private static bool TrySetInt(this CPointRelicNPC cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
            case "mPos": cls.mPos = val.GetValue<int>(); ret = true; break;
            case "relicType": cls.relicType = val.GetValue<int>(); ret = true; break;
            case "relicBIndex": cls.relicBIndex = val.GetValue<int>(); ret = true; break;
            case "relicState": cls.relicState = val.GetValue<int>(); ret = true; break;
            case "tileKey": cls.tileKey = val.GetValue<int>(); ret = true; break;
            case "pos": cls.pos = val.GetValue<int>(); ret = true; break;
            case "owner": cls.owner = val.GetValue<int>(); ret = true; break;
        }
        return ret;
    }

    /// <summary>
    /// Has no cases, so a float write changes nothing and makes _TrySet log an error.
    /// </summary>
    private static bool TrySetFloat(this CPointRelicNPC cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// A long written to "owner" is not accepted here, because owner is listed only under int.
    /// </summary>
    private static bool TrySetLong(this CPointRelicNPC cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
            case "playerID": cls.playerID = val.GetValue<long>(); ret = true; break;
            case "unionID": cls.unionID = val.GetValue<long>(); ret = true; break;
            case "battleID": cls.battleID = val.GetValue<long>(); ret = true; break;
        }
        return ret;
    }

    /// <summary>
    /// Has no cases, so every byte write fails and is logged by _TrySet.
    /// </summary>
    private static bool TrySetByte(this CPointRelicNPC cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// Writing gameObjectName or gameObjectPrefName here lasts until the next Copy, which resets
    /// both to string.Empty.
    /// </summary>
    private static bool TrySetString(this CPointRelicNPC cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
            case "point": cls.point = val.GetValue<string>(); ret = true; break;
            case "prefab": cls.prefab = val.GetValue<string>(); ret = true; break;
            case "stateText": cls.stateText = val.GetValue<string>(); ret = true; break;
            case "pointType": cls.pointType = val.GetValue<string>(); ret = true; break;
            case "name": cls.name = val.GetValue<string>(); ret = true; break;
            case "unionFlag": cls.unionFlag = val.GetValue<string>(); ret = true; break;
            case "gameObjectName": cls.gameObjectName = val.GetValue<string>(); ret = true; break;
            case "gameObjectPrefName": cls.gameObjectPrefName = val.GetValue<string>(); ret = true; break;
        }
        return ret;
    }

    /// <summary>
    /// Has no cases, so every bool write fails.
    /// </summary>
    private static bool TrySetBool(this CPointRelicNPC cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// Only endTime can be written here, and only as a double.
    /// </summary>
    private static bool TrySetDouble(this CPointRelicNPC cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
            case "endTime": cls.endTime = val.GetValue<double>(); ret = true; break;
        }
        return ret;
    }

    /// <summary>
    /// Like the other empty array setters below, this one returns false for every key.
    /// </summary>
    private static bool TrySetIntArray(this CPointRelicNPC cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    private static bool TrySetFloatArray(this CPointRelicNPC cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    private static bool TrySetLongArray(this CPointRelicNPC cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    private static bool TrySetByteArray(this CPointRelicNPC cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    private static bool TrySetStringArray(this CPointRelicNPC cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    private static bool TrySetBoolArray(this CPointRelicNPC cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// The only array field that can be written.
    /// </summary>
    private static bool TrySetDoubleArray(this CPointRelicNPC cls, string key, MixedValue val)
    {
        bool ret = false;
        switch (key)
        {
            // Stores the array reference taken from the MixedValue as the field's value.
            case "extraArgs": cls.extraArgs = val.GetValue<double[]>(); ret = true; break;
        }
        return ret;
    }

}
