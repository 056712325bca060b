/*
 * Lets a CPointNPCDepotB be filled from a LuaWorldMapUtils.PointNPCDepotB struct, then read or
 * written one field at a time through a string key and a generic type. Copy moves the struct's
 * nested pointCommon block and its own fields onto the object, and blanks the two game-object name
 * fields. _TryGet and _TrySet turn the generic type into a type label and pass the call to one
 * typed helper per label. Each helper then switches on the key to reach one field, wrapping or
 * unwrapping the value through MixedValue. A key only resolves when it is asked for with the type
 * its helper lists, so the same key under another type fails.
 */
using System;
using UnityEngine;

public static class CPointNPCDepotBWrapper
{
	/**
	*   @brief   将数据结构的值拷贝到主类中 
	**/
	public static void Copy(this CPointNPCDepotB cls, ref LuaWorldMapUtils.PointNPCDepotB pointStruct)
	{
		// The shared point data sits in the nested pointCommon block, and each of its fields is
		// copied onto the flat field of the same name.
		cls.pointType = pointStruct.pointCommon.pointType;
		cls.tileKey = pointStruct.pointCommon.tileKey;
		cls.pos = pointStruct.pointCommon.pos;
		cls.playerID = pointStruct.pointCommon.playerID;
		cls.name = pointStruct.pointCommon.name;
		cls.unionID = pointStruct.pointCommon.unionID;
		cls.unionFlag = pointStruct.pointCommon.unionFlag;
		cls.owner = pointStruct.pointCommon.owner;
		cls.battleID = pointStruct.pointCommon.battleID;


		// Fields specific to this point kind follow. extraArgs is an array, so this assignment
		// makes the object and the struct refer to the same double array.
		cls.point = pointStruct.point;
		cls.prefab = pointStruct.prefab;
		cls.level = pointStruct.level;
		cls.rotateY = pointStruct.rotateY;
		cls.extraArgs = pointStruct.extraArgs;
		// Both game-object name fields are reset to empty on every Copy, so names set earlier
		// through _TrySet do not survive a new Copy.
		cls.gameObjectName = string.Empty;
		cls.gameObjectPrefName = string.Empty;
	}
	/**
	*   @brief   根据具体类型对value赋值 
	**/
	public static bool _TryGet<T>(this CPointNPCDepotB cls, string key, out T val)
	{
		// ret starts false, so any type label not listed below reports failure. mixVal must be
		// assigned on every branch, including default, because it is read after the switch.
		bool ret = false;
		MixedValue mixVal;
		Type t = typeof(T);
		// The switch matches the label returned by GameUtils.GetTypeStr against names such as Int,
		// Long or Double[], one label per helper below.
		var typeName = GameUtils.GetTypeStr(t.Name);
		switch (typeName)
		{
		case "Int":
			ret = TryGetInt(cls, key, out mixVal);
			break;
		case "Long":
			ret = TryGetLong(cls, key, out mixVal);
			break;
		case "Float":
			ret = TryGetFloat(cls, key, out mixVal);
			break;
		case "Bool":
			ret = TryGetBool(cls, key, out mixVal);
			break;
		case "Byte":
			ret = TryGetByte(cls, key, out mixVal);
			break;
		case "String":
			ret = TryGetString(cls, key, out mixVal);
			break;
		case "Double":
			ret = TryGetDouble(cls, key, out mixVal);
			break;
		case "Int[]":
			ret = TryGetIntArray(cls, key, out mixVal);
			break;
		case "Long[]":
			ret = TryGetLongArray(cls, key, out mixVal);
			break;
		case "Float[]":
			ret = TryGetFloatArray(cls, key, out mixVal);
			break;
		case "Bool[]":
			ret = TryGetBoolArray(cls, key, out mixVal);
			break;
		case "Byte[]":
			ret = TryGetByteArray(cls, key, out mixVal);
			break;
		case "String[]":
			ret = TryGetStringArray(cls, key, out mixVal);
			break;
		case "Double[]":
			ret = TryGetDoubleArray(cls, key, out mixVal);
			break;
		default:
			// For an unlisted type no key lookup happens, and the result is the pool's default for
			// T together with false.
			mixVal = MixValuePool.Default<T>();
			break;
		}
		// On a key miss the helper has already put its type's default in mixVal, so val receives
		// that default. Example: _TryGet<long>(cls, "level", out v) reaches TryGetLong, which has
		// no level case. It returns false, and v gets the value from MixValuePool.Default<long>(),
		// even though level holds data as an int.
		val = mixVal.GetValue<T>();
		return ret;
	}

	private static bool TryGetInt(this CPointNPCDepotB cls, string key, out MixedValue val)
	{
		// Each getter first stores its type's default so the out parameter is set when the key is
		// unknown, then overwrites it on a match. The int keys are level, rotateY, tileKey, pos
		// and owner.
		val = MixValuePool.Default<int>();
		bool ret = true;
		switch (key)
		{
		case "level":
			val = MixValuePool.TempValue<int>(cls.level);
			break;
		case "rotateY":
			val = MixValuePool.TempValue<int>(cls.rotateY);
			break;
		case "tileKey":
			val = MixValuePool.TempValue<int>(cls.tileKey);
			break;
		case "pos":
			val = MixValuePool.TempValue<int>(cls.pos);
			break;
		case "owner":
			val = MixValuePool.TempValue<int>(cls.owner);
			break;
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TryGetFloat(this CPointNPCDepotB cls, string key, out MixedValue val)
	{
		// No float key is mapped, so every call returns false with the float default.
		val = MixValuePool.Default<float>();
		bool ret = true;
		switch (key)
		{
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TryGetLong(this CPointNPCDepotB cls, string key, out MixedValue val)
	{
		// The three ids are reachable only as long, so asking for them as int goes to TryGetInt
		// and fails there.
		val = MixValuePool.Default<long>();
		bool ret = true;
		switch (key)
		{
		case "playerID":
			val = MixValuePool.TempValue<long>(cls.playerID);
			break;
		case "unionID":
			val = MixValuePool.TempValue<long>(cls.unionID);
			break;
		case "battleID":
			val = MixValuePool.TempValue<long>(cls.battleID);
			break;
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TryGetByte(this CPointNPCDepotB cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<byte>();
		bool ret = true;
		switch (key)
		{
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TryGetString(this CPointNPCDepotB cls, string key, out MixedValue val)
	{
		// The string keys include the two game-object name fields, which Copy empties, so those
		// read as empty strings until they are set through _TrySet.
		val = MixValuePool.Default<string>();
		bool ret = true;
		switch (key)
		{
		case "point":
			val = MixValuePool.TempValue<string>(cls.point);
			break;
		case "prefab":
			val = MixValuePool.TempValue<string>(cls.prefab);
			break;
		case "pointType":
			val = MixValuePool.TempValue<string>(cls.pointType);
			break;
		case "name":
			val = MixValuePool.TempValue<string>(cls.name);
			break;
		case "unionFlag":
			val = MixValuePool.TempValue<string>(cls.unionFlag);
			break;
		case "gameObjectName":
			val = MixValuePool.TempValue<string>(cls.gameObjectName);
			break;
		case "gameObjectPrefName":
			val = MixValuePool.TempValue<string>(cls.gameObjectPrefName);
			break;
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TryGetBool(this CPointNPCDepotB cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool>();
		bool ret = true;
		switch (key)
		{
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TryGetDouble(this CPointNPCDepotB cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<double>();
		bool ret = true;
		switch (key)
		{
		default:
			ret = false;
			break;
		}
		return ret;
	}
	/// <summary>
	/// Apart from the double array getter, the array getters map no key, so they always return
	/// false with their array type's default.
	/// </summary>
	private static bool TryGetIntArray(this CPointNPCDepotB cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<int[]>();
		bool ret = true;
		switch (key)
		{
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TryGetFloatArray(this CPointNPCDepotB cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<float[]>();
		bool ret = true;
		switch (key)
		{
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TryGetLongArray(this CPointNPCDepotB cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<long[]>();
		bool ret = true;
		switch (key)
		{
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TryGetByteArray(this CPointNPCDepotB cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<byte[]>();
		bool ret = true;
		switch (key)
		{
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TryGetStringArray(this CPointNPCDepotB cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<string[]>();
		bool ret = true;
		switch (key)
		{
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TryGetBoolArray(this CPointNPCDepotB cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool[]>();
		bool ret = true;
		switch (key)
		{
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TryGetDoubleArray(this CPointNPCDepotB cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<double[]>();
		bool ret = true;
		switch (key)
		{
		// extraArgs is the only key reachable through any array-typed getter.
		case "extraArgs":
			val = MixValuePool.TempValue<double[]>(cls.extraArgs);
			break;
		default:
			ret = false;
			break;
		}
		return ret;
	}

	/**
	*   @brief  动态对value赋值 
	**/
	public static bool _TrySet<T>(this CPointNPCDepotB cls, string key, T val)
	{
		bool ret = false;
		// _TrySet wraps the value before dispatch, and each setter unwraps it with GetValue for
		// its field's own type.
		var mixVal = MixValuePool.TempValue<T>(val);
		Type t = typeof(T);
		var typeName = GameUtils.GetTypeStr(t.Name);
		// Unlike _TryGet, this switch has no default branch, so an unlisted type leaves ret false
		// and falls through to the error log.
		switch (typeName)
		{
		case "Int":
			ret = TrySetInt(cls, key, mixVal);
			break;
		case "Long":
			ret = TrySetLong(cls, key, mixVal);
			break;
		case "Float":
			ret = TrySetFloat(cls, key, mixVal);
			break;
		case "Bool":
			ret = TrySetBool(cls, key, mixVal);
			break;
		case "Byte":
			ret = TrySetByte(cls, key, mixVal);
			break;
		case "String":
			ret = TrySetString(cls, key, mixVal);
			break;
		case "Double":
			ret = TrySetDouble(cls, key, mixVal);
			break;
		case "Int[]":
			ret = TrySetIntArray(cls, key, mixVal);
			break;
		case "Long[]":
			ret = TrySetLongArray(cls, key, mixVal);
			break;
		case "Float[]":
			ret = TrySetFloatArray(cls, key, mixVal);
			break;
		case "Bool[]":
			ret = TrySetBoolArray(cls, key, mixVal);
			break;
		case "Byte[]":
			ret = TrySetByteArray(cls, key, mixVal);
			break;
		case "String[]":
			ret = TrySetStringArray(cls, key, mixVal);
			break;
		case "Double[]":
			ret = TrySetDoubleArray(cls, key, mixVal);
			break;
		}
		// Both an unknown type and a key missing from the matching setter end here. The key is
		// logged and no field of the object is changed.
		if (!ret)
			Debug.LogError(string.Format("TrySet failed, key = {0}", key));
		return ret;
	}

	private static bool TrySetInt(this CPointNPCDepotB cls, string key, MixedValue val)
	{
		// The setters use exactly the same key sets as the getters, so a key read under a type can
		// be written back under that same type. Example: _TrySet<int>(cls, "level", 3) reaches
		// this case, sets level to 3 and returns true.
		bool ret = true;
		switch (key)
		{
		case "level":
			cls.level = val.GetValue<int>();
			break;
		case "rotateY":
			cls.rotateY = val.GetValue<int>();
			break;
		case "tileKey":
			cls.tileKey = val.GetValue<int>();
			break;
		case "pos":
			cls.pos = val.GetValue<int>();
			break;
		case "owner":
			cls.owner = val.GetValue<int>();
			break;
		default:
			ret = false;
			break;
		}
		return ret;
	}
	/// <summary>
	/// Setters with no cases always return false, so _TrySet logs an error for any key passed with
	/// these types.
	/// </summary>
	private static bool TrySetFloat(this CPointNPCDepotB cls, string key, MixedValue val)
	{
		bool ret = true;
		switch (key)
		{
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TrySetLong(this CPointNPCDepotB cls, string key, MixedValue val)
	{
		bool ret = true;
		switch (key)
		{
		// playerID, unionID and battleID accept only long. Passing an int value lands in
		// TrySetInt, which has none of these keys, so the call fails.
		case "playerID":
			cls.playerID = val.GetValue<long>();
			break;
		case "unionID":
			cls.unionID = val.GetValue<long>();
			break;
		case "battleID":
			cls.battleID = val.GetValue<long>();
			break;
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TrySetByte(this CPointNPCDepotB cls, string key, MixedValue val)
	{
		bool ret = true;
		switch (key)
		{
		default:
			ret = false;
			break;
		}
		return ret;
	}
	/// <summary>
	/// Besides direct field access, this is the path that gives gameObjectName and
	/// gameObjectPrefName non-empty values, since Copy blanks them.
	/// </summary>
	private static bool TrySetString(this CPointNPCDepotB cls, string key, MixedValue val)
	{
		bool ret = true;
		switch (key)
		{
		case "point":
			cls.point = val.GetValue<string>();
			break;
		case "prefab":
			cls.prefab = val.GetValue<string>();
			break;
		case "pointType":
			cls.pointType = val.GetValue<string>();
			break;
		case "name":
			cls.name = val.GetValue<string>();
			break;
		case "unionFlag":
			cls.unionFlag = val.GetValue<string>();
			break;
		case "gameObjectName":
			cls.gameObjectName = val.GetValue<string>();
			break;
		case "gameObjectPrefName":
			cls.gameObjectPrefName = val.GetValue<string>();
			break;
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TrySetBool(this CPointNPCDepotB cls, string key, MixedValue val)
	{
		bool ret = true;
		switch (key)
		{
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TrySetDouble(this CPointNPCDepotB cls, string key, MixedValue val)
	{
		bool ret = true;
		switch (key)
		{
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TrySetIntArray(this CPointNPCDepotB cls, string key, MixedValue val)
	{
		bool ret = true;
		switch (key)
		{
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TrySetFloatArray(this CPointNPCDepotB cls, string key, MixedValue val)
	{
		bool ret = true;
		switch (key)
		{
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TrySetLongArray(this CPointNPCDepotB cls, string key, MixedValue val)
	{
		bool ret = true;
		switch (key)
		{
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TrySetByteArray(this CPointNPCDepotB cls, string key, MixedValue val)
	{
		bool ret = true;
		switch (key)
		{
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TrySetStringArray(this CPointNPCDepotB cls, string key, MixedValue val)
	{
		bool ret = true;
		switch (key)
		{
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TrySetBoolArray(this CPointNPCDepotB cls, string key, MixedValue val)
	{
		bool ret = true;
		switch (key)
		{
		default:
			ret = false;
			break;
		}
		return ret;
	}
	private static bool TrySetDoubleArray(this CPointNPCDepotB cls, string key, MixedValue val)
	{
		bool ret = true;
		switch (key)
		{
		// extraArgs takes the array held in the MixedValue, so the field is replaced as a whole
		// rather than filled element by element.
		case "extraArgs":
			cls.extraArgs = val.GetValue<double[]>();
			break;
		default:
			ret = false;
			break;
		}
		return ret;
	}

}
