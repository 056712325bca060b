/*
 * Extension methods that fill a CPointGveBoss from a LuaWorldMapUtils.PointGveBoss struct and read
 * or write its fields by string key. _TryGet and _TrySet turn the generic type T into a type label
 * with GameUtils.GetTypeStr, then pass control to one private helper per label. That helper
 * switches on the key and moves the value in or out through a MixedValue taken from MixValuePool.
 * A field is reached only when both the label and the key match: Int serves level, tileKey, pos
 * and owner; Long serves playerID, unionID and battleID; String serves point, prefab, pointType,
 * name, unionFlag and the two game object names.
 */
using UnityEngine;
public static class CPointGveBossWrapper
{
	/// <summary>
	/// Overwrites each field with the struct's values. The shared point data comes from
	/// pointStruct.pointCommon, and point, prefab and level come from the struct itself; the struct
	/// is passed by ref, but nothing here writes to it.
	/// </summary>
	public static void Copy(this CPointGveBoss cls, ref LuaWorldMapUtils.PointGveBoss pointStruct)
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
		cls.level = pointStruct.level;
		// The two game object names have no source in the struct, so they are set to empty; names
		// set earlier on a reused instance are cleared by each Copy.
		cls.gameObjectName = string.Empty;
		cls.gameObjectPrefName = string.Empty;
    }

	/// <summary>
	/// Reads the field named key as a T and returns true only when the helper chosen for T's label
	/// has a case for that key; on any miss val is filled from the pool's default value instead.
	/// </summary>
	public static bool _TryGet<T>(this CPointGveBoss cls, string key, out T val)
	{
		bool ret = false;
		MixedValue fieldVal = null;
		// The label picks the helper, so T must match the field's type: asking for "level" as a
		// long goes to TryGetLong, which has no "level" case, and returns false even though the
		// field exists.
		var typeName = GameUtils.GetTypeStr(typeof(T).Name);
		switch (typeName)
		{
		case "Int":
			ret = cls.TryGetInt(key, out fieldVal);
			break;
		case "Long":
			ret = cls.TryGetLong(key, out fieldVal);
			break;
		case "Float":
			ret = cls.TryGetFloat(key, out fieldVal);
			break;
		case "Bool":
			ret = cls.TryGetBool(key, out fieldVal);
			break;
		case "Byte":
			ret = cls.TryGetByte(key, out fieldVal);
			break;
		case "String":
			ret = cls.TryGetString(key, out fieldVal);
			break;
		case "Double":
			ret = cls.TryGetDouble(key, out fieldVal);
			break;
		case "Int[]":
			ret = cls.TryGetIntArray(key, out fieldVal);
			break;
		case "Long[]":
			ret = cls.TryGetLongArray(key, out fieldVal);
			break;
		case "Float[]":
			ret = cls.TryGetFloatArray(key, out fieldVal);
			break;
		case "Bool[]":
			ret = cls.TryGetBoolArray(key, out fieldVal);
			break;
		case "Byte[]":
			ret = cls.TryGetByteArray(key, out fieldVal);
			break;
		case "String[]":
			ret = cls.TryGetStringArray(key, out fieldVal);
			break;
		case "Double[]":
			ret = cls.TryGetDoubleArray(key, out fieldVal);
			break;
		default:
			// A label outside the listed ones gets the default for T and leaves ret false.
			fieldVal = MixValuePool.Default<T>();
			break;
		}
		// Each branch leaves fieldVal set, so val is assigned on success and failure alike.
		val = fieldVal.GetValue<T>();
		return ret;
	}
	
	/// <summary>
	/// Starts from the Int32 default so the out value is set even when key is not one of the four
	/// int fields; on a match the field's current value is wrapped with TempValue.
	/// </summary>
	static bool TryGetInt(this CPointGveBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<System.Int32>();
		bool ret = false;
		switch(key)
		{
		case "level":
			val = MixValuePool.TempValue<System.Int32>(cls.level);
			ret = true;
			break;
		case "tileKey":
			val = MixValuePool.TempValue<System.Int32>(cls.tileKey);
			ret = true;
			break;
		case "pos":
			val = MixValuePool.TempValue<System.Int32>(cls.pos);
			ret = true;
			break;
		case "owner":
			val = MixValuePool.TempValue<System.Int32>(cls.owner);
			ret = true;
			break;
		default:
			break;
		}
		return ret;
	}
	/// <summary>
	/// Has no cases: every key falls to default, so it returns false with the Single default.
	/// </summary>
	static	bool TryGetFloat(this CPointGveBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<System.Single>();
		bool ret = false;
		switch(key)
		{
		default:
			break;
		}
		return ret;
	}
	
	/// <summary>
	/// Covers the three 64-bit identifiers that Copy takes from pointCommon.
	/// </summary>
	static bool TryGetLong(this CPointGveBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<System.Int64>();
		bool ret = false;
		switch(key)
		{
		case "playerID":
			val = MixValuePool.TempValue<System.Int64>(cls.playerID);
			ret = true;
			break;
		case "unionID":
			val = MixValuePool.TempValue<System.Int64>(cls.unionID);
			ret = true;
			break;
		case "battleID":
			val = MixValuePool.TempValue<System.Int64>(cls.battleID);
			ret = true;
			break;
		default:
			break;
		}
		return ret;
	}
	
	/// <summary>
	/// Like TryGetFloat, every key reaches default and returns false.
	/// </summary>
	static bool TryGetByte(this CPointGveBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<System.Byte>();
		bool ret = false;
		switch(key)
		{
		default:
			break;
		}
		return ret;
	}
	
	/// <summary>
	/// Serves the seven string fields, including the two game object names that Copy sets to empty.
	/// </summary>
	static bool TryGetString(this CPointGveBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<System.String>();
		bool ret = false;
		switch(key)
		{
		case "point":
			val = MixValuePool.TempValue<System.String>(cls.point);
			ret = true;
			break;
		case "prefab":
			val = MixValuePool.TempValue<System.String>(cls.prefab);
			ret = true;
			break;
		case "pointType":
			val = MixValuePool.TempValue<System.String>(cls.pointType);
			ret = true;
			break;
		case "name":
			val = MixValuePool.TempValue<System.String>(cls.name);
			ret = true;
			break;
		case "unionFlag":
			val = MixValuePool.TempValue<System.String>(cls.unionFlag);
			ret = true;
			break;
		case "gameObjectName":
			val = MixValuePool.TempValue<System.String>(cls.gameObjectName);
			ret = true;
			break;
		case "gameObjectPrefName":
			val = MixValuePool.TempValue<System.String>(cls.gameObjectPrefName);
			ret = true;
			break;
		default:
			break;
		}
		return ret;
	}
	
	/// <summary>
	/// Matches no key, so a Bool read returns false with the Boolean default.
	/// </summary>
	static bool TryGetBool(this CPointGveBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<System.Boolean>();
		bool ret = false;
		switch(key)
		{
		default:
			break;
		}
		return ret;
	}
	
	/// <summary>
	/// Matches no key, so a Double read returns false with the Double default.
	/// </summary>
	static bool TryGetDouble(this CPointGveBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<System.Double>();
		bool ret = false;
		switch(key)
		{
		default:
			break;
		}
		return ret;
	}
	
	/// <summary>
	/// None of the array helpers from here to TryGetDoubleArray lists a key, so an array type reads
	/// back false with the pool default for that array type.
	/// </summary>
	static bool TryGetIntArray(this CPointGveBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<System.Int32[]>();
		bool ret = false;
		switch(key)
		{
		default:
			break;
		}
		return ret;
	}
	
	static bool TryGetFloatArray(this CPointGveBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<System.Single[]>();
		bool ret = false;
		switch(key)
		{
		default:
			break;
		}
		return ret;
	}
	
	static bool TryGetLongArray(this CPointGveBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<System.Int64[]>();
		bool ret = false;
		switch(key)
		{
		default:
			break;
		}
		return ret;
	}
	
	static bool TryGetByteArray(this CPointGveBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<System.Byte[]>();
		bool ret = false;
		switch(key)
		{
		default:
			break;
		}
		return ret;
	}
	
	static bool TryGetStringArray(this CPointGveBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<System.String[]>();
		bool ret = false;
		switch(key)
		{
		default:
			break;
		}
		return ret;
	}
	
	static bool TryGetBoolArray(this CPointGveBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<System.Boolean[]>();
		bool ret = false;
		switch(key)
		{
		default:
			break;
		}
		return ret;
	}
	
	static bool TryGetDoubleArray(this CPointGveBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<System.Double[]>();
		bool ret = false;
		switch(key)
		{
		default:
			break;
		}
		return ret;
	}
	
	/// <summary>
	/// Writes val into the field named key. The value is wrapped once in a MixedValue and the typed
	/// setter unwraps it with GetValue of its own type, so T must match the field: setting
	/// "playerID" with an int goes to TrySetInt, which has no such case, and fails.
	/// </summary>
	public static bool _TrySet<T>(this CPointGveBoss cls, string key, T val)
	{
		bool ret = false;
		MixedValue tmpVal = MixValuePool.TempValue<T>(val);
		var typeName = GameUtils.GetTypeStr(typeof(T).Name);
		switch(typeName)
		{
		case "Int":
			ret = cls.TrySetInt(key, tmpVal);
			break;
		case "Long":
			ret = cls.TrySetLong(key, tmpVal);
			break;
		case "Float":
			ret = cls.TrySetFloat(key, tmpVal);
			break;
		case "Bool":
			ret = cls.TrySetBool(key, tmpVal);
			break;
		case "Byte":
			ret = cls.TrySetByte(key, tmpVal);
			break;
		case "String":
			ret = cls.TrySetString(key, tmpVal);
			break;
		case "Double":
			ret = cls.TrySetDouble(key, tmpVal);
			break;
		case "Int[]":
			ret = cls.TrySetIntArray(key, tmpVal);
			break;
		case "Long[]":
			ret = cls.TrySetLongArray(key, tmpVal);
			break;
		case "Float[]":
			ret = cls.TrySetFloatArray(key, tmpVal);
			break;
		case "Bool[]":
			ret = cls.TrySetBoolArray(key, tmpVal);
			break;
		case "Byte[]":
			ret = cls.TrySetByteArray(key, tmpVal);
			break;
		case "String[]":
			ret = cls.TrySetStringArray(key, tmpVal);
			break;
		case "Double[]":
			ret = cls.TrySetDoubleArray(key, tmpVal);
			break;
		// An unlisted label leaves ret false, so it is reported the same way as an unknown key.
		default:
			break;
		}
		// Every failure, whether a wrong type or an unknown key, is logged with the key through
		// Unity's Debug.LogError and false is returned; no field is changed in that case.
		if(!ret)
		{
			Debug.LogError(string.Format("TrySet failed, key = {0}", key));
		}
		return ret;
	}
	
	
	/// <summary>
	/// Sets one of the four Int32 fields, the same keys TryGetInt reads.
	/// </summary>
	static bool TrySetInt(this CPointGveBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		case "level":
			cls.level = val.GetValue<System.Int32>();
			ret = true;
			break;
		case "tileKey":
			cls.tileKey = val.GetValue<System.Int32>();
			ret = true;
			break;
		case "pos":
			cls.pos = val.GetValue<System.Int32>();
			ret = true;
			break;
		case "owner":
			cls.owner = val.GetValue<System.Int32>();
			ret = true;
			break;
		default:
			break;
		}
		return ret;
	}
	
	/// <summary>
	/// Matches no key, so float writes return false.
	/// </summary>
	static bool TrySetFloat(this CPointGveBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		default:
			break;
		}
		return ret;
	}
	
	/// <summary>
	/// Accepts the same three Int64 keys that TryGetLong reads.
	/// </summary>
	static bool TrySetLong(this CPointGveBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		case "playerID":
			cls.playerID = val.GetValue<System.Int64>();
			ret = true;
			break;
		case "unionID":
			cls.unionID = val.GetValue<System.Int64>();
			ret = true;
			break;
		case "battleID":
			cls.battleID = val.GetValue<System.Int64>();
			ret = true;
			break;
		default:
			break;
		}
		return ret;
	}
	
	static bool TrySetByte(this CPointGveBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		default:
			break;
		}
		return ret;
	}
	
	/// <summary>
	/// Accepts all seven string keys; a gameObjectName or gameObjectPrefName written here is set
	/// back to empty by the next Copy.
	/// </summary>
	static bool TrySetString(this CPointGveBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		case "point":
			cls.point = val.GetValue<System.String>();
			ret = true;
			break;
		case "prefab":
			cls.prefab = val.GetValue<System.String>();
			ret = true;
			break;
		case "pointType":
			cls.pointType = val.GetValue<System.String>();
			ret = true;
			break;
		case "name":
			cls.name = val.GetValue<System.String>();
			ret = true;
			break;
		case "unionFlag":
			cls.unionFlag = val.GetValue<System.String>();
			ret = true;
			break;
		case "gameObjectName":
			cls.gameObjectName = val.GetValue<System.String>();
			ret = true;
			break;
		case "gameObjectPrefName":
			cls.gameObjectPrefName = val.GetValue<System.String>();
			ret = true;
			break;
		default:
			break;
		}
		return ret;
	}
	
	/// <summary>
	/// This setter and the Double and array setters below have no cases, so _TrySet with a type
	/// labelled Bool, Double or any array type returns false and logs the error.
	/// </summary>
	static bool TrySetBool(this CPointGveBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		default:
			break;
		}
		return ret;
	}
	
	static bool TrySetDouble(this CPointGveBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		default:
			break;
		}
		return ret;
	}
	
	/// <summary>
	/// Int array writes fail the same way; the remaining array setters follow this pattern.
	/// </summary>
	static bool TrySetIntArray(this CPointGveBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		default:
			break;
		}
		return ret;
	}
	
	static bool TrySetFloatArray(this CPointGveBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		default:
			break;
		}
		return ret;
	}
	
	static bool TrySetLongArray(this CPointGveBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		default:
			break;
		}
		return ret;
	}
	
	static bool TrySetByteArray(this CPointGveBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		default:
			break;
		}
		return ret;
	}
	
	static bool TrySetStringArray(this CPointGveBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		default:
			break;
		}
		return ret;
	}
	
	static bool TrySetBoolArray(this CPointGveBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		default:
			break;
		}
		return ret;
	}
	
	/// <summary>
	/// Last of the empty setters: no key matches, so a Double[] write is logged and returns false.
	/// </summary>
	static bool TrySetDoubleArray(this CPointGveBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		default:
			break;
		}
		return ret;
	}
}
