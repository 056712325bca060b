/*
 * Copies a Lua-side treasure point struct into a CPointTreasure and exposes that object's fields
 * through string keys, so callers can read or write a field by name and value type. _TryGet and
 * _TrySet pass typeof(T).Name through GameUtils.GetTypeStr and match the result against names such
 * as "Int", "Long", "String" or "Int[]". That choice selects a private per-type helper, which then
 * switches on the key. A field is found only when both the type and the name match, so reading
 * "playerID" as an int fails even though the field exists. Values move through MixedValue wrappers
 * obtained from MixValuePool.
 */
using UnityEngine;


   public static class CPointTreasureWrapper {
    /// <summary>
    /// Copies the nine fields of pointCommon plus point, prefab and objName from the struct. It
    /// then sets gameObjectName and gameObjectPrefName to empty strings, so names left on an object
    /// that is filled again are not carried over.
    /// </summary>
    public static void Copy(this CPointTreasure cls, ref LuaWorldMapUtils.PointTreasure pointStruct)
    {
        //pointtype
        	cls.pointType = pointStruct.pointCommon.pointType;
        //tilekey
        	cls.tileKey = pointStruct.pointCommon.tileKey;
        //pos
        	cls.pos = pointStruct.pointCommon.pos;
        //playerid
        	cls.playerID = pointStruct.pointCommon.playerID;
        //name
        	cls.name = pointStruct.pointCommon.name;
        //unionid
        	cls.unionID = pointStruct.pointCommon.unionID;
        //unionflag
        	cls.unionFlag = pointStruct.pointCommon.unionFlag;
        //owner
        	cls.owner = pointStruct.pointCommon.owner;
        //battleid
        	cls.battleID = pointStruct.pointCommon.battleID;
        //point
        	cls.point = pointStruct.point;
        //prefab
        	cls.prefab = pointStruct.prefab;
        //objName
        	cls.objName = pointStruct.objName;
        //gameObjectName
        	cls.gameObjectName = string.Empty;
        //gameObjectPrefName
        	cls.gameObjectPrefName = string.Empty;
    }

    /// <summary>
    /// Reads a field by key as type T and returns whether the key was found in the bucket chosen
    /// for T. For example, _TryGet&lt;long&gt;(cls, "battleID", out v) takes the "Long" case,
    /// TryGetLong matches "battleID", and v receives cls.battleID with true returned.
    /// </summary>
    public static bool _TryGet<T>(this CPointTreasure cls, string key, out T val) {
        bool ret = false;
        MixedValue retValue;
        var t = typeof(T);
        // Only this string's value picks the helper, so a T whose name maps to none of the listed
        // cases falls to the default branch.
        var lCodeGenTypeName = GameUtils.GetTypeStr(t.Name);
        switch (lCodeGenTypeName)
        {
           case "Int": ret = cls.TryGetInt(key, out retValue); break;
           case "Long": ret = cls.TryGetLong(key, out retValue); break;
           case "Float": ret = cls.TryGetFloat(key, out retValue); break;
           case "Bool": ret = cls.TryGetBool(key, out retValue); break;
           case "Byte": ret = cls.TryGetByte(key, out retValue); break;
           case "String": ret = cls.TryGetString(key, out retValue); break;
           case "Double": ret = cls.TryGetDouble(key, out retValue); break;
           case "Int[]": ret = cls.TryGetIntArray(key, out retValue); break;
           case "Long[]": ret = cls.TryGetLongArray(key, out retValue); break;
           case "Float[]": ret = cls.TryGetFloatArray(key, out retValue); break;
           case "Bool[]": ret = cls.TryGetBoolArray(key, out retValue); break;
           case "Byte[]": ret = cls.TryGetByteArray(key, out retValue); break;
           case "String[]": ret = cls.TryGetStringArray(key, out retValue); break;
           case "Double[]": ret = cls.TryGetDoubleArray(key, out retValue); break;
           // For an unlisted type no lookup happens, ret stays false and val becomes the pool's
           // default for T, so callers get a defined out value.
           default: retValue = MixValuePool.Default<T>(); break;
        }
        // Every branch above assigns retValue, and its type matches T, so this unwrap reads back
        // the type that was chosen. The wrapper is used only here and does not leave the method.
        val = retValue.GetValue<T>();
        return ret;
    }

    /// <summary>
    /// Int bucket, covering tileKey, pos and owner. val is preset to the int default, so an
    /// unmatched key returns false with that default.
    /// </summary>
    private static bool TryGetInt (this CPointTreasure cls, string key, out MixedValue val) {
        val = MixValuePool.Default<int>();
        var ret = false;
        switch (key)
        {
            case "tileKey": val = MixValuePool.TempValue<int>(cls.tileKey); ret = true; break;
            case "pos": val = MixValuePool.TempValue<int>(cls.pos); ret = true; break;
            case "owner": val = MixValuePool.TempValue<int>(cls.owner); ret = true; break;
        }
        return ret;
    }
    /// <summary>
    /// The float, byte, bool and double getters have no cases, so they return false for every key
    /// along with their type's default.
    /// </summary>
    private static bool TryGetFloat (this CPointTreasure cls, string key, out MixedValue val) {
        val = MixValuePool.Default<float>();
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// Long bucket, covering playerID, unionID and battleID. A call such as _TryGet&lt;int&gt;(cls,
    /// "unionID", ...) never reaches this method and returns false.
    /// </summary>
    private static bool TryGetLong (this CPointTreasure cls, string key, out MixedValue val) {
        val = MixValuePool.Default<long>();
        var ret = false;
        switch (key)
        {
            case "playerID": val = MixValuePool.TempValue<long>(cls.playerID); ret = true; break;
            case "unionID": val = MixValuePool.TempValue<long>(cls.unionID); ret = true; break;
            case "battleID": val = MixValuePool.TempValue<long>(cls.battleID); ret = true; break;
        }
        return ret;
    }
    private static bool TryGetByte (this CPointTreasure cls, string key, out MixedValue val) {
        val = MixValuePool.Default<byte>();
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// String bucket, holding most of the fields, including the two gameObject names that Copy
    /// clears. A field whose value is empty or null still counts as found and returns true.
    /// </summary>
    private static bool TryGetString (this CPointTreasure cls, string key, out MixedValue val) {
        val = MixValuePool.Default<string>();
        var ret = false;
        switch (key)
        {
            case "point": val = MixValuePool.TempValue<string>(cls.point); ret = true; break;
            case "prefab": val = MixValuePool.TempValue<string>(cls.prefab); ret = true; break;
            case "objName": val = MixValuePool.TempValue<string>(cls.objName); ret = true; break;
            case "pointType": val = MixValuePool.TempValue<string>(cls.pointType); ret = true; break;
            case "name": val = MixValuePool.TempValue<string>(cls.name); ret = true; break;
            case "unionFlag": val = MixValuePool.TempValue<string>(cls.unionFlag); ret = true; break;
            case "gameObjectName": val = MixValuePool.TempValue<string>(cls.gameObjectName); ret = true; break;
            case "gameObjectPrefName": val = MixValuePool.TempValue<string>(cls.gameObjectPrefName); ret = true; break;
        }
        return ret;
    }
    private static bool TryGetBool (this CPointTreasure cls, string key, out MixedValue val) {
        val = MixValuePool.Default<bool>();
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TryGetDouble (this CPointTreasure cls, string key, out MixedValue val) {
        val = MixValuePool.Default<double>();
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// The array getters have no cases either, so _TryGet with any array type returns false and the
    /// pool's default array value.
    /// </summary>
    private static bool TryGetIntArray (this CPointTreasure cls, string key, out MixedValue val) {
        val = MixValuePool.Default<int[]>();
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TryGetFloatArray (this CPointTreasure cls, string key, out MixedValue val) {
        val = MixValuePool.Default<float[]>();
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TryGetLongArray (this CPointTreasure cls, string key, out MixedValue val) {
        val = MixValuePool.Default<long[]>();
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TryGetByteArray (this CPointTreasure cls, string key, out MixedValue val) {
        val = MixValuePool.Default<byte[]>();
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TryGetStringArray (this CPointTreasure cls, string key, out MixedValue val) {
        val = MixValuePool.Default<string[]>();
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TryGetBoolArray (this CPointTreasure cls, string key, out MixedValue val) {
        val = MixValuePool.Default<bool[]>();
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TryGetDoubleArray (this CPointTreasure cls, string key, out MixedValue val) {
        val = MixValuePool.Default<double[]>();
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }

    /// <summary>
    /// Writes val into the field named by key when T's bucket has that key, and returns whether the
    /// write happened. Any miss is logged by key, whether the cause is an unknown type, an unknown
    /// key or a wrong type for the key.
    /// </summary>
    public static bool _TrySet<T>(this CPointTreasure cls, string key, T val) {
        bool ret = false;
        // The value is wrapped before the type is known, so that every setter can take the same
        // MixedValue argument.
        var tempValue = MixValuePool.TempValue<T>(val);
        var t = typeof(T);
        var lCodeGenTypeName = GameUtils.GetTypeStr(t.Name);
        // No default case here; for an unlisted type ret stays false and the log below reports it.
        switch (lCodeGenTypeName)
        {
           case "Int": ret = cls.TrySetInt(key, tempValue); break;
           case "Long": ret = cls.TrySetLong(key, tempValue); break;
           case "Float": ret = cls.TrySetFloat(key, tempValue); break;
           case "Bool": ret = cls.TrySetBool(key, tempValue); break;
           case "Byte": ret = cls.TrySetByte(key, tempValue); break;
           case "String": ret = cls.TrySetString(key, tempValue); break;
           case "Double": ret = cls.TrySetDouble(key, tempValue); break;
           case "Int[]": ret = cls.TrySetIntArray(key, tempValue); break;
           case "Long[]": ret = cls.TrySetLongArray(key, tempValue); break;
           case "Float[]": ret = cls.TrySetFloatArray(key, tempValue); break;
           case "Bool[]": ret = cls.TrySetBoolArray(key, tempValue); break;
           case "Byte[]": ret = cls.TrySetByteArray(key, tempValue); break;
           case "String[]": ret = cls.TrySetStringArray(key, tempValue); break;
           case "Double[]": ret = cls.TrySetDoubleArray(key, tempValue); break;
        }
        
        // The log shows only the key, not T, so a type mismatch reads the same as a misspelled
        // key.
        if (!ret)
        {
            Debug.LogError( string.Format("TrySet failed, key = {0}", key) );
        }
        return ret;
    }

    /// <summary>
    /// Int setters for tileKey, pos and owner. They unwrap as int, which matches the wrapper built
    /// from T only because the "Int" bucket selected this method.
    /// </summary>
    private static bool TrySetInt (this CPointTreasure cls, string key, MixedValue val) {
        var ret = false;
        switch (key)
        {
            case "tileKey": cls.tileKey = val.GetValue<int>(); ret = true; break;
            case "pos": cls.pos = val.GetValue<int>(); ret = true; break;
            case "owner": cls.owner = val.GetValue<int>(); ret = true; break;
        }
        return ret;
    }
    /// <summary>
    /// The float, byte, bool and double setters have no cases, so every call through them fails and
    /// is logged by _TrySet.
    /// </summary>
    private static bool TrySetFloat (this CPointTreasure cls, string key, MixedValue val) {
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// Long setters for playerID, unionID and battleID.
    /// </summary>
    private static bool TrySetLong (this CPointTreasure cls, string key, MixedValue val) {
        var ret = false;
        switch (key)
        {
            case "playerID": cls.playerID = val.GetValue<long>(); ret = true; break;
            case "unionID": cls.unionID = val.GetValue<long>(); ret = true; break;
            case "battleID": cls.battleID = val.GetValue<long>(); ret = true; break;
        }
        return ret;
    }
    private static bool TrySetByte (this CPointTreasure cls, string key, MixedValue val) {
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// String setters overwrite the field with the unwrapped value, so any string passed, including
    /// null, is stored as given.
    /// </summary>
    private static bool TrySetString (this CPointTreasure cls, string key, MixedValue val) {
        var ret = false;
        switch (key)
        {
            case "point": cls.point = val.GetValue<string>(); ret = true; break;
            case "prefab": cls.prefab = val.GetValue<string>(); ret = true; break;
            case "objName": cls.objName = val.GetValue<string>(); ret = true; break;
            case "pointType": cls.pointType = val.GetValue<string>(); ret = true; break;
            case "name": cls.name = val.GetValue<string>(); ret = true; break;
            case "unionFlag": cls.unionFlag = val.GetValue<string>(); ret = true; break;
            case "gameObjectName": cls.gameObjectName = val.GetValue<string>(); ret = true; break;
            case "gameObjectPrefName": cls.gameObjectPrefName = val.GetValue<string>(); ret = true; break;
        }
        return ret;
    }
    private static bool TrySetBool (this CPointTreasure cls, string key, MixedValue val) {
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TrySetDouble (this CPointTreasure cls, string key, MixedValue val) {
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// None of the array setters has a case, so _TrySet with any array type returns false and logs
    /// an error.
    /// </summary>
    private static bool TrySetIntArray (this CPointTreasure cls, string key, MixedValue val) {
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TrySetFloatArray (this CPointTreasure cls, string key, MixedValue val) {
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TrySetLongArray (this CPointTreasure cls, string key, MixedValue val) {
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TrySetByteArray (this CPointTreasure cls, string key, MixedValue val) {
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TrySetStringArray (this CPointTreasure cls, string key, MixedValue val) {
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    private static bool TrySetBoolArray (this CPointTreasure cls, string key, MixedValue val) {
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }
    /// <summary>
    /// The last array bucket, with the same result: it writes nothing and returns false for every
    /// key.
    /// </summary>
    private static bool TrySetDoubleArray (this CPointTreasure cls, string key, MixedValue val) {
        var ret = false;
        switch (key)
        {
        }
        return ret;
    }

}
