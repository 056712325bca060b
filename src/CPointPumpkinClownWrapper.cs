/*
 * Exposes the fields of a CPointPumpkinClown by string key, so callers can read or write them
 * without naming the type's members directly. Copy fills an instance from a
 * LuaWorldMapUtils.PointPumpkinClown struct. _TryGet and _TrySet switch on the label that
 * GameUtils.GetTypeStr returns for T's type name, then hand off to one private reader or writer
 * per type label. Each of those switches over a fixed set of keys. The 15 keys are each handled
 * under exactly one type label, and the reader and writer for a label accept the same keys, so a
 * key read with a mismatched type simply fails.
 */
using UnityEngine;

public static class CPointPumpkinClownWrapper
{
    /// <summary>
    /// Fills cls from pointStruct. The shared point fields come from the nested pointCommon, and
    /// the clown-specific fields come from the struct itself. The struct is taken by ref and only
    /// read, never written.
    /// </summary>
    public static void Copy(this CPointPumpkinClown cls, ref LuaWorldMapUtils.PointPumpkinClown pointStruct)
    {
        // These nine assignments pull from pointStruct.pointCommon. The field names match one to
        // one, so a field added to pointCommon must be added here by hand.
        cls.pointType = pointStruct.pointCommon.pointType;
        cls.tileKey = pointStruct.pointCommon.tileKey;
        cls.pos = pointStruct.pointCommon.pos;
        cls.playerID = pointStruct.pointCommon.playerID;
        cls.name = pointStruct.pointCommon.name;
        cls.unionID = pointStruct.pointCommon.unionID;
        cls.unionFlag = pointStruct.pointCommon.unionFlag;
        cls.owner = pointStruct.pointCommon.owner;
        cls.battleID = pointStruct.pointCommon.battleID;
        // These four fields sit directly on the clown struct rather than in pointCommon.
        cls.allChatContents = pointStruct.allChatContents;
        cls.prefab = pointStruct.prefab;
        cls.point = pointStruct.point;
        cls.extraArgs = pointStruct.extraArgs;
        // The struct carries no game object names, so both are set to empty, clearing any names
        // cls held before this call.
        cls.gameObjectName = string.Empty;
        cls.gameObjectPrefName = string.Empty;
    }
    /// <summary>
    /// Reads the field named key into val as T and returns whether the key was recognised. Whether
    /// the read succeeds or fails, val ends up holding the result of GetValue&lt;T&gt; on the
    /// chosen MixedValue. On failure, that is the default stored by the reader, or
    /// MixValuePool.Default&lt;T&gt;() for an unknown type label. This method logs nothing on
    /// failure.
    /// </summary>
    public static bool _TryGet<T>(this CPointPumpkinClown cls, string key, out T val)
    {
        bool suc = false;
        MixedValue value;
        // The type label, not the key, picks the reader. For example, "tileKey" is only handled by
        // TryGetInt, so asking for it under the "Long" label goes to TryGetLong, finds no case,
        // and returns false.
        switch (GameUtils.GetTypeStr(typeof(T).Name))
        {
            case "Int":
                suc = cls.TryGetInt(key, out value);
                break;
            case "Long":
                suc = cls.TryGetLong(key, out value);
                break;
            case "Float":
                suc = cls.TryGetFloat(key, out value);
                break;
            case "Bool":
                suc = cls.TryGetBool(key, out value);
                break;
            case "Byte":
                suc = cls.TryGetByte(key, out value);
                break;
            case "String":
                suc = cls.TryGetString(key, out value);
                break;
            case "Double":
                suc = cls.TryGetDouble(key, out value);
                break;
            case "Int[]":
                suc = cls.TryGetIntArray(key, out value);
                break;
            case "Long[]":
                suc = cls.TryGetLongArray(key, out value);
                break;
            case "Float[]":
                suc = cls.TryGetFloatArray(key, out value);
                break;
            case "Bool[]":
                suc = cls.TryGetBoolArray(key, out value);
                break;
            case "Byte[]":
                suc = cls.TryGetByteArray(key, out value);
                break;
            case "String[]":
                suc = cls.TryGetStringArray(key, out value);
                break;
            case "Double[]":
                suc = cls.TryGetDoubleArray(key, out value);
                break;
            default:
                // No reader exists for this label, so suc stays false and value is filled with the
                // default for T. This keeps the GetValue<T> call below valid.
                value = MixValuePool.Default<T>();
                break;
        }
        // This runs on both paths, so the out parameter is always assigned before the method
        // returns.
        val = value.GetValue<T>();
        return suc;
    }


    /// <summary>
    /// Handles the three int fields. val starts as the int default, so an unknown key returns false
    /// with that default rather than leaving val unset.
    /// </summary>
    static bool TryGetInt(this CPointPumpkinClown cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<int>();
        bool suc = false;
        // The C# string switch compares keys exactly and case-sensitively, so "TileKey" or
        // "tilekey" falls through to false.
        switch(key)
        {
            case "tileKey":
                val = MixValuePool.TempValue(cls.tileKey);
                suc = true;
                break;
            case "pos":
                val = MixValuePool.TempValue(cls.pos);
                suc = true;
                break;
            case "owner":
                val = MixValuePool.TempValue(cls.owner);
                suc = true;
                break;
            
        }
        return suc;
                
    }
    /// <summary>
    /// No key is handled for the float label, so this always returns false with the float default
    /// in val.
    /// </summary>
    static bool TryGetFloat(this CPointPumpkinClown cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float>();
        bool suc = false;
        switch(key)
        {
            
        }
        return suc;
                
    }
    /// <summary>
    /// Handles the three long fields, the IDs. For example, "playerID" wraps cls.playerID and
    /// returns true, while "tileKey" falls through and leaves Default&lt;long&gt;().
    /// </summary>
    static bool TryGetLong(this CPointPumpkinClown cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<long>();
        bool suc = false;
        switch(key)
        {
            case "playerID":
                val = MixValuePool.TempValue(cls.playerID);
                suc = true;
                break;
            case "unionID":
                val = MixValuePool.TempValue(cls.unionID);
                suc = true;
                break;
            case "battleID":
                val = MixValuePool.TempValue(cls.battleID);
                suc = true;
                break;
            
        }
        return suc;
                
    }
    /// <summary>
    /// No key is handled for the byte label, so every call returns false with the byte default.
    /// </summary>
    static bool TryGetByte(this CPointPumpkinClown cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte>();
        bool suc = false;
        switch(key)
        {
            
        }
        return suc;
                
    }
    /// <summary>
    /// Handles the seven string fields. This includes pointType, which is read as a string here. It
    /// also includes the two game object names that Copy resets to empty.
    /// </summary>
    static bool TryGetString(this CPointPumpkinClown cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string>();
        bool suc = false;
        switch(key)
        {
            case "prefab":
                val = MixValuePool.TempValue(cls.prefab);
                suc = true;
                break;
            case "point":
                val = MixValuePool.TempValue(cls.point);
                suc = true;
                break;
            case "pointType":
                val = MixValuePool.TempValue(cls.pointType);
                suc = true;
                break;
            case "name":
                val = MixValuePool.TempValue(cls.name);
                suc = true;
                break;
            case "unionFlag":
                val = MixValuePool.TempValue(cls.unionFlag);
                suc = true;
                break;
            case "gameObjectName":
                val = MixValuePool.TempValue(cls.gameObjectName);
                suc = true;
                break;
            case "gameObjectPrefName":
                val = MixValuePool.TempValue(cls.gameObjectPrefName);
                suc = true;
                break;
            
        }
        return suc;
                
    }
    /// <summary>
    /// No key is handled for the bool label, so every call returns false with the bool default in
    /// val.
    /// </summary>
    static bool TryGetBool(this CPointPumpkinClown cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<bool>();
        bool suc = false;
        switch(key)
        {
            
        }
        return suc;
                
    }
    /// <summary>
    /// The switch has no cases, so the double default is always returned together with false.
    /// </summary>
    static bool TryGetDouble(this CPointPumpkinClown cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double>();
        bool suc = false;
        switch(key)
        {
            
        }
        return suc;
                
    }
    /// <summary>
    /// No int array key exists, so val keeps Default&lt;int[]&gt;() and the method returns false.
    /// </summary>
    static bool TryGetIntArray(this CPointPumpkinClown cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<int[]>();
        bool suc = false;
        switch(key)
        {
            
        }
        return suc;
                
    }
    /// <summary>
    /// The float array reader handles no keys and always fails with the float array default.
    /// </summary>
    static bool TryGetFloatArray(this CPointPumpkinClown cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float[]>();
        bool suc = false;
        switch(key)
        {
            
        }
        return suc;
                
    }
    /// <summary>
    /// The long array reader handles no keys and always fails with the long array default.
    /// </summary>
    static bool TryGetLongArray(this CPointPumpkinClown cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<long[]>();
        bool suc = false;
        switch(key)
        {
            
        }
        return suc;
                
    }
    /// <summary>
    /// The byte array reader handles no keys and always fails with the byte array default.
    /// </summary>
    static bool TryGetByteArray(this CPointPumpkinClown cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte[]>();
        bool suc = false;
        switch(key)
        {
            
        }
        return suc;
                
    }
    /// <summary>
    /// Only allChatContents is an array of strings. It is wrapped as it is held on cls.
    /// </summary>
    static bool TryGetStringArray(this CPointPumpkinClown cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<string[]>();
        bool suc = false;
        switch(key)
        {
            case "allChatContents":
                val = MixValuePool.TempValue(cls.allChatContents);
                suc = true;
                break;
            
        }
        return suc;
                
    }
    /// <summary>
    /// The bool array reader handles no keys and always fails with the bool array default.
    /// </summary>
    static bool TryGetBoolArray(this CPointPumpkinClown cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<bool[]>();
        bool suc = false;
        switch(key)
        {
            
        }
        return suc;
                
    }
    /// <summary>
    /// Only extraArgs is read as a double array. Any other key returns false with the double array
    /// default.
    /// </summary>
    static bool TryGetDoubleArray(this CPointPumpkinClown cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double[]>();
        bool suc = false;
        switch(key)
        {
            case "extraArgs":
                val = MixValuePool.TempValue(cls.extraArgs);
                suc = true;
                break;
            
        }
        return suc;
                
    }

    /// <summary>
    /// Writes val into the field named key, choosing the writer from T's type label the same way
    /// _TryGet chooses the reader. On any failure it logs an error that names the key and returns
    /// false. A failure means either an unknown type label or a key that the chosen writer does not
    /// handle.
    /// </summary>
    public static bool _TrySet<T>(this CPointPumpkinClown cls, string key, T val)
    {
        bool suc = false;
        // val is wrapped once, before dispatch, so every writer receives a MixedValue and unwraps
        // it with its own GetValue call.
        MixedValue value = MixValuePool.TempValue(val);
        // The labels here mirror those in _TryGet, so a key that is readable under one label is
        // writable only under that same label.
        switch (GameUtils.GetTypeStr(typeof(T).Name))
        {
            case "Int":
                suc = cls.TrySetInt(key, value);
                break;
            case "Long":
                suc = cls.TrySetLong(key, value);
                break;
            case "Float":
                suc = cls.TrySetFloat(key, value);
                break;
            case "Bool":
                suc = cls.TrySetBool(key, value);
                break;
            case "Byte":
                suc = cls.TrySetByte(key, value);
                break;
            case "String":
                suc = cls.TrySetString(key, value);
                break;
            case "Double":
                suc = cls.TrySetDouble(key, value);
                break;
            case "Int[]":
                suc = cls.TrySetIntArray(key, value);
                break;
            case "Long[]":
                suc = cls.TrySetLongArray(key, value);
                break;
            case "Float[]":
                suc = cls.TrySetFloatArray(key, value);
                break;
            case "Bool[]":
                suc = cls.TrySetBoolArray(key, value);
                break;
            case "Byte[]":
                suc = cls.TrySetByteArray(key, value);
                break;
            case "String[]":
                suc = cls.TrySetStringArray(key, value);
                break;
            case "Double[]":
                suc = cls.TrySetDoubleArray(key, value);
                break;
            default:
                // An unknown label leaves suc false, which leads to the error log below.
                break;
        }
        // The log gives the key but not the type label, so the same message appears both for a
        // wrong key and for a right key passed with the wrong T.
        if (!suc)
        {
            Debug.LogError(string.Format("TrySet failed, key = {0}", key));
        }
        return suc;
    }
    /// <summary>
    /// Writes one of the three int fields by unwrapping val as int. Unmatched keys change nothing
    /// on cls and return false.
    /// </summary>
    static bool TrySetInt(this CPointPumpkinClown cls, string key, MixedValue val)
    {
        bool suc = false;
        switch(key)
        {
            case "tileKey":
                cls.tileKey = val.GetValue<int>();
                suc = true;
                break;
            case "pos":
                cls.pos = val.GetValue<int>();
                suc = true;
                break;
            case "owner":
                cls.owner = val.GetValue<int>();
                suc = true;
                break;
            
        }
        return suc;
                
    }
    /// <summary>
    /// The float writer has no cases, so it leaves cls unchanged and returns false.
    /// </summary>
    static bool TrySetFloat(this CPointPumpkinClown cls, string key, MixedValue val)
    {
        bool suc = false;
        switch(key)
        {
            
        }
        return suc;
                
    }
    /// <summary>
    /// Writes playerID, unionID or battleID by unwrapping val as long. Any other key is left to
    /// fail.
    /// </summary>
    static bool TrySetLong(this CPointPumpkinClown cls, string key, MixedValue val)
    {
        bool suc = false;
        switch(key)
        {
            case "playerID":
                cls.playerID = val.GetValue<long>();
                suc = true;
                break;
            case "unionID":
                cls.unionID = val.GetValue<long>();
                suc = true;
                break;
            case "battleID":
                cls.battleID = val.GetValue<long>();
                suc = true;
                break;
            
        }
        return suc;
                
    }
    /// <summary>
    /// The byte writer has no keys, so every call leaves cls unchanged and returns false.
    /// </summary>
    static bool TrySetByte(this CPointPumpkinClown cls, string key, MixedValue val)
    {
        bool suc = false;
        switch(key)
        {
            
        }
        return suc;
                
    }
    /// <summary>
    /// Writes one of the seven string fields. Setting gameObjectName or gameObjectPrefName here
    /// lasts only until the next Copy, which resets both to empty.
    /// </summary>
    static bool TrySetString(this CPointPumpkinClown cls, string key, MixedValue val)
    {
        bool suc = false;
        switch(key)
        {
            case "prefab":
                cls.prefab = val.GetValue<string>();
                suc = true;
                break;
            case "point":
                cls.point = val.GetValue<string>();
                suc = true;
                break;
            case "pointType":
                cls.pointType = val.GetValue<string>();
                suc = true;
                break;
            case "name":
                cls.name = val.GetValue<string>();
                suc = true;
                break;
            case "unionFlag":
                cls.unionFlag = val.GetValue<string>();
                suc = true;
                break;
            case "gameObjectName":
                cls.gameObjectName = val.GetValue<string>();
                suc = true;
                break;
            case "gameObjectPrefName":
                cls.gameObjectPrefName = val.GetValue<string>();
                suc = true;
                break;
            
        }
        return suc;
                
    }
    /// <summary>
    /// No bool field is writable, so this returns false for every key.
    /// </summary>
    static bool TrySetBool(this CPointPumpkinClown cls, string key, MixedValue val)
    {
        bool suc = false;
        switch(key)
        {
            
        }
        return suc;
                
    }
    /// <summary>
    /// No double field is writable, so this returns false for every key.
    /// </summary>
    static bool TrySetDouble(this CPointPumpkinClown cls, string key, MixedValue val)
    {
        bool suc = false;
        switch(key)
        {
            
        }
        return suc;
                
    }
    /// <summary>
    /// No int array field is writable, so the switch falls through and the method returns false.
    /// </summary>
    static bool TrySetIntArray(this CPointPumpkinClown cls, string key, MixedValue val)
    {
        bool suc = false;
        switch(key)
        {
            
        }
        return suc;
                
    }
    /// <summary>
    /// The float array writer has no keys and always returns false.
    /// </summary>
    static bool TrySetFloatArray(this CPointPumpkinClown cls, string key, MixedValue val)
    {
        bool suc = false;
        switch(key)
        {
            
        }
        return suc;
                
    }
    /// <summary>
    /// The long array writer has no keys and always returns false.
    /// </summary>
    static bool TrySetLongArray(this CPointPumpkinClown cls, string key, MixedValue val)
    {
        bool suc = false;
        switch(key)
        {
            
        }
        return suc;
                
    }
    /// <summary>
    /// The byte array writer has no keys and always returns false.
    /// </summary>
    static bool TrySetByteArray(this CPointPumpkinClown cls, string key, MixedValue val)
    {
        bool suc = false;
        switch(key)
        {
            
        }
        return suc;
                
    }
    /// <summary>
    /// Replaces allChatContents with the array unwrapped from val.
    /// </summary>
    static bool TrySetStringArray(this CPointPumpkinClown cls, string key, MixedValue val)
    {
        bool suc = false;
        switch(key)
        {
            case "allChatContents":
                cls.allChatContents = val.GetValue<string[]>();
                suc = true;
                break;
            
        }
        return suc;
                
    }
    /// <summary>
    /// The bool array writer has no keys and always returns false.
    /// </summary>
    static bool TrySetBoolArray(this CPointPumpkinClown cls, string key, MixedValue val)
    {
        bool suc = false;
        switch(key)
        {
            
        }
        return suc;
                
    }
    /// <summary>
    /// Replaces extraArgs with the double array unwrapped from val. Other keys leave cls as it was.
    /// </summary>
    static bool TrySetDoubleArray(this CPointPumpkinClown cls, string key, MixedValue val)
    {
        bool suc = false;
        switch(key)
        {
            case "extraArgs":
                cls.extraArgs = val.GetValue<double[]>();
                suc = true;
                break;
            
        }
        return suc;
                
    }


}
