/*
 * Extension methods that fill a CPointNPCDepotM from a LuaWorldMapUtils.PointNPCDepotM struct and
 * read or write its fields by string key. _TryGet and _TrySet turn typeof(T).Name into a type
 * label with GameUtils.GetTypeStr, then pass the key to the private helper for that label. Each
 * helper switches on the key. A key resolves only in the helper for its own type, so "tileKey"
 * works with int but fails with long. Values pass between the public and private methods wrapped
 * in MixedValue objects from MixValuePool.
 */
using UnityEngine;

public static class CPointNPCDepotMWrapper
{
    /// <summary>
    /// Copies the shared pointCommon fields and the depot's own fields from the struct onto cls.
    /// The struct is taken by ref but is only read here.
    /// </summary>
    public static void Copy(this CPointNPCDepotM cls, ref LuaWorldMapUtils.PointNPCDepotM pointStruct)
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
	cls.stateText = pointStruct.stateText;
	cls.extraArgs = pointStruct.extraArgs;

	// The struct has no fields for these two names, so Copy sets them to empty instead of keeping
	// values an earlier _TrySet may have stored.
	cls.gameObjectName = string.Empty;
	cls.gameObjectPrefName = string.Empty;
    }

    /// <summary>
    /// Reads a field by key and type. It returns true only when the label for T matches a case
    /// below and that type's helper knows the key; otherwise val gets the pooled default for the
    /// type.
    /// </summary>
    public static bool _TryGet<T>(this CPointNPCDepotM cls, string key, out T val)
    {
	var ret = false;
	MixedValue tempVal;
	var typeMember = typeof(T);
	// The cases below match labels such as "Int" or "String[]". Any label GetTypeStr gives that is
	// not listed goes to the default case.
	var typeStr = GameUtils.GetTypeStr(typeMember.Name);
	switch(typeStr)
	{
	case "Int":
		ret = cls.TryGetInt(key, out tempVal);
		break;
	case "Long":
		ret = cls.TryGetLong(key, out tempVal);
		break;
	case "Float":
		ret = cls.TryGetFloat(key, out tempVal);
		break;
	case "Bool":
		ret = cls.TryGetBool(key, out tempVal);
		break;
	case "Byte":
		ret = cls.TryGetByte(key, out tempVal);
		break;
	case "String":
		ret = cls.TryGetString(key, out tempVal);
		break;
	case "Double":
		ret = cls.TryGetDouble(key, out tempVal);
		break;
	case "Int[]":
		ret = cls.TryGetIntArray(key, out tempVal);
		break;
	case "Long[]":
		ret = cls.TryGetLongArray(key, out tempVal);
		break;
	case "Float[]":
		ret = cls.TryGetFloatArray(key, out tempVal);
		break;
	case "Bool[]":
		ret = cls.TryGetBoolArray(key, out tempVal);
		break;
	case "Byte[]":
		ret = cls.TryGetByteArray(key, out tempVal);
		break;
	case "String[]":
		ret = cls.TryGetStringArray(key, out tempVal);
		break;
	case "Double[]":
		ret = cls.TryGetDoubleArray(key, out tempVal);
		break;
	default:
		// For an unsupported T nothing is looked up, so ret stays false and val receives
		// MixValuePool's default for T.
		tempVal = MixValuePool.Default<T>();
		break;
	}
	
	// When a helper misses, tempVal still holds the default that helper preset, so a miss yields a
	// default value rather than an unassigned one.
	val = tempVal.GetValue<T>();
	
	return ret;
    }

    /// <summary>
    /// Int-typed keys: tileKey, pos and owner. Any other key returns false.
    /// </summary>
    private static bool TryGetInt(this CPointNPCDepotM cls, string key, out MixedValue val)
    {
	// Preset so the out parameter is always assigned, even when the switch finds no key.
	val = MixValuePool.Default<int>();
	var ret = false;
	switch(key)
	{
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
	default:
		break;
	}
	
	return ret;
    }

    /// <summary>
    /// No float fields are exposed, so this always returns false with a float default.
    /// </summary>
    private static bool TryGetFloat(this CPointNPCDepotM cls, string key, out MixedValue val)
    {
	val = MixValuePool.Default<float>();
	var ret = false;
	switch(key)
	{
	default:
		break;
	}
	
	return ret;
    }

    /// <summary>
    /// Long-typed keys: playerID, unionID and battleID. For example, _TryGet&lt;long&gt;("unionID",
    /// out v) lands here, and _TryGet&lt;int&gt;("unionID", out v) returns false.
    /// </summary>
    private static bool TryGetLong(this CPointNPCDepotM cls, string key, out MixedValue val)
    {
	val = MixValuePool.Default<long>();
	var ret = false;
	switch(key)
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
	default:
		break;
	}
	
	return ret;
    }

    /// <summary>
    /// No byte fields are exposed; always false.
    /// </summary>
    private static bool TryGetByte(this CPointNPCDepotM cls, string key, out MixedValue val)
    {
	val = MixValuePool.Default<byte>();
	var ret = false;
	switch(key)
	{
	default:
		break;
	}
	
	return ret;
    }

    /// <summary>
    /// String-typed keys, including the two gameObject names that Copy resets to empty, so right
    /// after Copy they read back as empty strings.
    /// </summary>
    private static bool TryGetString(this CPointNPCDepotM cls, string key, out MixedValue val)
    {
	val = MixValuePool.Default<string>();
	var ret = false;
	switch(key)
	{
	case "point":
		val = MixValuePool.TempValue(cls.point);
		ret = true;			
		break;
	case "prefab":
		val = MixValuePool.TempValue(cls.prefab);
		ret = true;			
		break;
	case "stateText":
		val = MixValuePool.TempValue(cls.stateText);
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
	default:
		break;
	}
	
	return ret;
    }

    /// <summary>
    /// No bool fields are exposed; always false.
    /// </summary>
    private static bool TryGetBool(this CPointNPCDepotM cls, string key, out MixedValue val)
    {
	val = MixValuePool.Default<bool>();
	var ret = false;
	switch(key)
	{
	default:
		break;
	}
	
	return ret;
    }

    /// <summary>
    /// No scalar double fields are exposed; always false.
    /// </summary>
    private static bool TryGetDouble(this CPointNPCDepotM cls, string key, out MixedValue val)
    {
	val = MixValuePool.Default<double>();
	var ret = false;
	switch(key)
	{
	default:
		break;
	}
	
	return ret;
    }

    /// <summary>
    /// No int[] fields are exposed; always false, and likewise for the other array helpers below
    /// except double[].
    /// </summary>
    private static bool TryGetIntArray(this CPointNPCDepotM cls, string key, out MixedValue val)
    {
	val = MixValuePool.Default<int[]>();
	var ret = false;
	switch(key)
	{
	default:
		break;
	}
	
	return ret;
    }

    private static bool TryGetFloatArray(this CPointNPCDepotM cls, string key, out MixedValue val)
    {
	val = MixValuePool.Default<float[]>();
	var ret = false;
	switch(key)
	{
	default:
		break;
	}
	
	return ret;
    }

    private static bool TryGetLongArray(this CPointNPCDepotM cls, string key, out MixedValue val)
    {
	val = MixValuePool.Default<long[]>();
	var ret = false;
	switch(key)
	{
	default:
		break;
	}
	
	return ret;
    }

    private static bool TryGetByteArray(this CPointNPCDepotM cls, string key, out MixedValue val)
    {
	val = MixValuePool.Default<byte[]>();
	var ret = false;
	switch(key)
	{
	default:
		break;
	}
	
	return ret;
    }

    private static bool TryGetStringArray(this CPointNPCDepotM cls, string key, out MixedValue val)
    {
	val = MixValuePool.Default<string[]>();
	var ret = false;
	switch(key)
	{
	default:
		break;
	}
	
	return ret;
    }

    private static bool TryGetBoolArray(this CPointNPCDepotM cls, string key, out MixedValue val)
    {
	val = MixValuePool.Default<bool[]>();
	var ret = false;
	switch(key)
	{
	default:
		break;
	}
	
	return ret;
    }

    /// <summary>
    /// extraArgs is the only array-typed key, so it is read only when T is double[].
    /// </summary>
    private static bool TryGetDoubleArray(this CPointNPCDepotM cls, string key, out MixedValue val)
    {
	val = MixValuePool.Default<double[]>();
	var ret = false;
	switch(key)
	{
	case "extraArgs":
		// The pooled wrapper holds cls.extraArgs itself, an array reference, so changes a caller
		// makes to the returned array reach the object's array.
		val = MixValuePool.TempValue(cls.extraArgs);
		ret = true;			
		break;
	default:
		break;
	}
	
	return ret;
    }

    /// <summary>
    /// Writes a field by key and type. It uses the same label dispatch as _TryGet, but the value is
    /// wrapped before dispatch and each helper unwraps it with GetValue.
    /// </summary>
    public static bool _TrySet<T>(this CPointNPCDepotM cls, string key, T val)
    {
	var ret = false;
	var tempVal = MixValuePool.TempValue(val);
	var typeMember = typeof(T);
	var typeStr = GameUtils.GetTypeStr(typeMember.Name);
	switch(typeStr)
	{
	case "Int":
		ret = cls.TrySetInt(key, tempVal);
		break;
	case "Long":
		ret = cls.TrySetLong(key, tempVal);
		break;
	case "Float":
		ret = cls.TrySetFloat(key, tempVal);
		break;
	case "Bool":
		ret = cls.TrySetBool(key, tempVal);
		break;
	case "Byte":
		ret = cls.TrySetByte(key, tempVal);
		break;
	case "String":
		ret = cls.TrySetString(key, tempVal);
		break;
	case "Double":
		ret = cls.TrySetDouble(key, tempVal);
		break;
	case "Int[]":
		ret = cls.TrySetIntArray(key, tempVal);
		break;
	case "Long[]":
		ret = cls.TrySetLongArray(key, tempVal);
		break;
	case "Float[]":
		ret = cls.TrySetFloatArray(key, tempVal);
		break;
	case "Bool[]":
		ret = cls.TrySetBoolArray(key, tempVal);
		break;
	case "Byte[]":
		ret = cls.TrySetByteArray(key, tempVal);
		break;
	case "String[]":
		ret = cls.TrySetStringArray(key, tempVal);
		break;
	case "Double[]":
		ret = cls.TrySetDoubleArray(key, tempVal);
		break;
	default:
		// An unsupported T leaves ret false, which also leads to the error log below.
		break;
	}
	
	// Any failure logs only the key, not the type. For example, _TrySet<long>("tileKey", 5)
	// reaches TrySetLong, misses the key and is logged as "TrySet failed, key = tileKey".
	if(ret == false)
	{
		Debug.LogError(string.Format("TrySet failed, key = {0}", key));
	}
	
	return ret;
    }

    /// <summary>
    /// Sets tileKey, pos or owner from the wrapped value read as int. An unknown key changes
    /// nothing and returns false.
    /// </summary>
    private static bool TrySetInt(this CPointNPCDepotM cls, string key, MixedValue val)
    {
	var ret = false;
	switch(key)
	{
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
	default:
		break;
	}
	
	return ret;
    }

    /// <summary>
    /// No float fields are settable, so every float write fails and is logged by _TrySet.
    /// </summary>
    private static bool TrySetFloat(this CPointNPCDepotM cls, string key, MixedValue val)
    {
	var ret = false;
	switch(key)
	{
	default:
		break;
	}
	
	return ret;
    }

    /// <summary>
    /// Sets playerID, unionID or battleID from the value read as long.
    /// </summary>
    private static bool TrySetLong(this CPointNPCDepotM cls, string key, MixedValue val)
    {
	var ret = false;
	switch(key)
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
	default:
		break;
	}
	
	return ret;
    }

    /// <summary>
    /// No byte fields are settable; always false.
    /// </summary>
    private static bool TrySetByte(this CPointNPCDepotM cls, string key, MixedValue val)
    {
	var ret = false;
	switch(key)
	{
	default:
		break;
	}
	
	return ret;
    }

    /// <summary>
    /// Sets any of the eight string keys, including gameObjectName and gameObjectPrefName. These
    /// are the only way to give those names a value, since Copy clears them.
    /// </summary>
    private static bool TrySetString(this CPointNPCDepotM cls, string key, MixedValue val)
    {
	var ret = false;
	switch(key)
	{
	case "point":
		cls.point = val.GetValue<string>();
		ret = true;		
		break;
	case "prefab":
		cls.prefab = val.GetValue<string>();
		ret = true;		
		break;
	case "stateText":
		cls.stateText = val.GetValue<string>();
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
	default:
		break;
	}
	
	return ret;
    }

    /// <summary>
    /// No bool fields are settable; always false.
    /// </summary>
    private static bool TrySetBool(this CPointNPCDepotM cls, string key, MixedValue val)
    {
	var ret = false;
	switch(key)
	{
	default:
		break;
	}
	
	return ret;
    }

    /// <summary>
    /// No scalar double fields are settable; always false.
    /// </summary>
    private static bool TrySetDouble(this CPointNPCDepotM cls, string key, MixedValue val)
    {
	var ret = false;
	switch(key)
	{
	default:
		break;
	}
	
	return ret;
    }

    /// <summary>
    /// No int[] fields are settable; always false.
    /// </summary>
    private static bool TrySetIntArray(this CPointNPCDepotM cls, string key, MixedValue val)
    {
	var ret = false;
	switch(key)
	{
	default:
		break;
	}
	
	return ret;
    }

    /// <summary>
    /// No float[] fields are settable; always false.
    /// </summary>
    private static bool TrySetFloatArray(this CPointNPCDepotM cls, string key, MixedValue val)
    {
	var ret = false;
	switch(key)
	{
	default:
		break;
	}
	
	return ret;
    }

    /// <summary>
    /// No long[] fields are settable; always false.
    /// </summary>
    private static bool TrySetLongArray(this CPointNPCDepotM cls, string key, MixedValue val)
    {
	var ret = false;
	switch(key)
	{
	default:
		break;
	}
	
	return ret;
    }

    /// <summary>
    /// No byte[] fields are settable; always false.
    /// </summary>
    private static bool TrySetByteArray(this CPointNPCDepotM cls, string key, MixedValue val)
    {
	var ret = false;
	switch(key)
	{
	default:
		break;
	}
	
	return ret;
    }

    /// <summary>
    /// No string[] fields are settable; always false.
    /// </summary>
    private static bool TrySetStringArray(this CPointNPCDepotM cls, string key, MixedValue val)
    {
	var ret = false;
	switch(key)
	{
	default:
		break;
	}
	
	return ret;
    }

    /// <summary>
    /// No bool[] fields are settable; always false.
    /// </summary>
    private static bool TrySetBoolArray(this CPointNPCDepotM cls, string key, MixedValue val)
    {
	var ret = false;
	switch(key)
	{
	default:
		break;
	}
	
	return ret;
    }

    /// <summary>
    /// Only extraArgs is settable as an array. It stores the double[] that GetValue returns,
    /// replacing the array Copy assigned.
    /// </summary>
    private static bool TrySetDoubleArray(this CPointNPCDepotM cls, string key, MixedValue val)
    {
	var ret = false;
	switch(key)
	{
	case "extraArgs":
		cls.extraArgs = val.GetValue<double[]>();
		ret = true;		
		break;
	default:
		break;
	}
	
	return ret;
    }
}
