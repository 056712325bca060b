/*
 * Extension methods give string-keyed, typed read and write access to the fields of a CPointNPC,
 * and fill one from a LuaWorldMapUtils.PointNPC struct. Reads go through _TryGet, which turns T
 * into a type category with GameUtils.GetTypeStr and passes the key to that category's private
 * getter. Writes go through _TrySet and a matching private setter in the same way. Every getter
 * and setter is a switch on the key, so a key only succeeds when asked for under the category of
 * its own field. Values pass between caller and field wrapped in MixedValue objects from
 * MixValuePool.
 */
using UnityEngine;

public static class CPointNPCWrapper
{
	/// <summary>
	/// Copies each field of the struct onto the instance, flattening pointCommon into top-level
	/// fields. The struct is passed by ref and only read here.
	/// </summary>
	public static void Copy(this CPointNPC cls, ref LuaWorldMapUtils.PointNPC pointStruct)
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
		cls.isInMission = pointStruct.isInMission;
		cls.TipType = pointStruct.TipType;
		cls.TipArgs = pointStruct.TipArgs;
		cls.TipTime = pointStruct.TipTime;
		cls.npcEffect = pointStruct.npcEffect;
		cls.patrol = pointStruct.patrol;
		cls.extParams = pointStruct.extParams;
		cls.objName = pointStruct.objName;
		cls.playerIcon = pointStruct.playerIcon;
		// The struct has no game object names, so a copy resets both to empty instead of keeping
		// values left over from an earlier use of this instance.
		cls.gameObjectName = string.Empty;
		cls.gameObjectPrefName = string.Empty;
	}
	/// <summary>
	/// Looks up key under T's category and returns whether the key matched. On a match, val holds
	/// the field's value read back as T. On a miss, val holds the category default. For example, if
	/// T maps to "Long" and key is "playerID", TryGetLong matches and val becomes playerID. The
	/// same key with a T that maps to "Int" misses, because playerID exists only in the long table.
	/// </summary>
	public static bool _TryGet<T>(this CPointNPC cls, string key, out T val)
	{
		bool result = false;
		MixedValue value;
		// The category comes from T's CLR type name, not from the key. The caller's choice of T
		// therefore decides which table is searched.
		switch (GameUtils.GetTypeStr(typeof(T).Name))
		{
		case "Int":
			result = cls.TryGetInt(key, out value);
			break;
		case "Long":
			result = cls.TryGetLong(key, out value);
			break;
		case "Float":
			result = cls.TryGetFloat(key, out value);
			break;
		case "Bool":
			result = cls.TryGetBool(key, out value);
			break;
		case "Byte":
			result = cls.TryGetByte(key, out value);
			break;
		case "String":
			result = cls.TryGetString(key, out value);
			break;
		case "Double":
			result = cls.TryGetDouble(key, out value);
			break;
		case "Int[]":
			result = cls.TryGetIntArray(key, out value);
			break;
		case "Long[]":
			result = cls.TryGetLongArray(key, out value);
			break;
		case "Float[]":
			result = cls.TryGetFloatArray(key, out value);
			break;
		case "Bool[]":
			result = cls.TryGetBoolArray(key, out value);
			break;
		case "Byte[]":
			result = cls.TryGetByteArray(key, out value);
			break;
		case "String[]":
			result = cls.TryGetStringArray(key, out value);
			break;
		case "Double[]":
			result = cls.TryGetDoubleArray(key, out value);
			break;
		// If T maps to no known category, no getter runs. result stays false and val is the
		// default for T.
		default:
			value = MixValuePool.Default<T>();
			break;
		}
		// Runs on hits and misses alike, so the out parameter is always assigned.
		val = value.GetValue<T>();
		return result;
	}
	/// <summary>
	/// Int-backed keys. val starts as the int default, so a key that is not listed returns false
	/// with that default.
	/// </summary>
	private static bool TryGetInt(this CPointNPC cls, string key, out MixedValue val)
	{
		// The out value is set before the switch because an unmatched key must still leave it
		// assigned.
		val = MixValuePool.Default<int>();
		bool result = false;
		switch (key)
		{
		case "isInMission":
			val = MixValuePool.TempValue<int>(cls.isInMission);
			result = true;
			break;
		case "npcEffect":
			val = MixValuePool.TempValue<int>(cls.npcEffect);
			result = true;
			break;
		case "tileKey":
			val = MixValuePool.TempValue<int>(cls.tileKey);
			result = true;
			break;
		case "pos":
			val = MixValuePool.TempValue<int>(cls.pos);
			result = true;
			break;
		case "owner":
			val = MixValuePool.TempValue<int>(cls.owner);
			result = true;
			break;
		}
		return result;
	}
	/// <summary>
	/// No keys are listed under this category, so the call returns false and val keeps the float
	/// default.
	/// </summary>
	private static bool TryGetFloat(this CPointNPC cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<float>();
		bool result = false;
		switch (key)
		{
		}
		return result;
	}
	/// <summary>
	/// Long-backed keys are the three ID fields. A miss returns false with the long default.
	/// </summary>
	private static bool TryGetLong(this CPointNPC cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<long>();
		bool result = false;
		switch (key)
		{
		case "playerID":
			val = MixValuePool.TempValue<long>(cls.playerID);
			result = true;
			break;
		case "unionID":
			val = MixValuePool.TempValue<long>(cls.unionID);
			result = true;
			break;
		case "battleID":
			val = MixValuePool.TempValue<long>(cls.battleID);
			result = true;
			break;
		}
		return result;
	}
	private static bool TryGetByte(this CPointNPC cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<byte>();
		bool result = false;
		switch (key)
		{
		}
		return result;
	}
	/// <summary>
	/// String-backed keys. This table includes gameObjectName and gameObjectPrefName, which Copy
	/// does not fill from the struct, so after a Copy they read back as empty until they are set.
	/// </summary>
	private static bool TryGetString(this CPointNPC cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<string>();
		bool result = false;
		switch (key)
		{
		case "point":
			val = MixValuePool.TempValue<string>(cls.point);
			result = true;
			break;
		case "prefab":
			val = MixValuePool.TempValue<string>(cls.prefab);
			result = true;
			break;
		case "TipType":
			val = MixValuePool.TempValue<string>(cls.TipType);
			result = true;
			break;
		case "TipArgs":
			val = MixValuePool.TempValue<string>(cls.TipArgs);
			result = true;
			break;
		case "patrol":
			val = MixValuePool.TempValue<string>(cls.patrol);
			result = true;
			break;
		case "extParams":
			val = MixValuePool.TempValue<string>(cls.extParams);
			result = true;
			break;
		case "objName":
			val = MixValuePool.TempValue<string>(cls.objName);
			result = true;
			break;
		case "playerIcon":
			val = MixValuePool.TempValue<string>(cls.playerIcon);
			result = true;
			break;
		case "pointType":
			val = MixValuePool.TempValue<string>(cls.pointType);
			result = true;
			break;
		case "name":
			val = MixValuePool.TempValue<string>(cls.name);
			result = true;
			break;
		case "unionFlag":
			val = MixValuePool.TempValue<string>(cls.unionFlag);
			result = true;
			break;
		case "gameObjectName":
			val = MixValuePool.TempValue<string>(cls.gameObjectName);
			result = true;
			break;
		case "gameObjectPrefName":
			val = MixValuePool.TempValue<string>(cls.gameObjectPrefName);
			result = true;
			break;
		}
		return result;
	}
	private static bool TryGetBool(this CPointNPC cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool>();
		bool result = false;
		switch (key)
		{
		}
		return result;
	}
	/// <summary>
	/// TipTime is the only double-backed key.
	/// </summary>
	private static bool TryGetDouble(this CPointNPC cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<double>();
		bool result = false;
		switch (key)
		{
		case "TipTime":
			val = MixValuePool.TempValue<double>(cls.TipTime);
			result = true;
			break;
		}
		return result;
	}
	/// <summary>
	/// None of the array categories list any keys. Their getters return false with the default for
	/// the array type.
	/// </summary>
	private static bool TryGetIntArray(this CPointNPC cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<int[]>();
		bool result = false;
		switch (key)
		{
		}
		return result;
	}
	private static bool TryGetFloatArray(this CPointNPC cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<float[]>();
		bool result = false;
		switch (key)
		{
		}
		return result;
	}
	private static bool TryGetLongArray(this CPointNPC cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<long[]>();
		bool result = false;
		switch (key)
		{
		}
		return result;
	}
	private static bool TryGetByteArray(this CPointNPC cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<byte[]>();
		bool result = false;
		switch (key)
		{
		}
		return result;
	}
	private static bool TryGetStringArray(this CPointNPC cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<string[]>();
		bool result = false;
		switch (key)
		{
		}
		return result;
	}
	private static bool TryGetBoolArray(this CPointNPC cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool[]>();
		bool result = false;
		switch (key)
		{
		}
		return result;
	}
	private static bool TryGetDoubleArray(this CPointNPC cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<double[]>();
		bool result = false;
		switch (key)
		{
		}
		return result;
	}
	/// <summary>
	/// Wraps val in a MixedValue and sends it to T's category setter. It returns whether a field
	/// was written. A key asked for under the wrong category writes nothing, so the field keeps its
	/// old value.
	/// </summary>
	public static bool _TrySet<T>(this CPointNPC cls, string key, T val)
	{
		bool ok = false;
		// The value is wrapped once, before dispatch, and each setter unwraps it with the field's
		// own type.
		MixedValue mixedVal = MixValuePool.TempValue<T>(val);
		// If T's type string matches no case, ok stays false and the write is logged as a
		// failure like an unknown key.
		switch (GameUtils.GetTypeStr(typeof(T).Name))
		{
		case "Int":
			ok = TrySetInt(cls, key, mixedVal);
			break;
		case "Long":
			ok = TrySetLong(cls, key, mixedVal);
			break;
		case "Float":
			ok = TrySetFloat(cls, key, mixedVal);
			break;
		case "Bool":
			ok = TrySetBool(cls, key, mixedVal);
			break;
		case "Byte":
			ok = TrySetByte(cls, key, mixedVal);
			break;
		case "String":
			ok = TrySetString(cls, key, mixedVal);
			break;
		case "Double":
			ok = TrySetDouble(cls, key, mixedVal);
			break;
		case "Int[]":
			ok = TrySetIntArray(cls, key, mixedVal);
			break;
		case "Long[]":
			ok = TrySetLongArray(cls, key, mixedVal);
			break;
		case "Float[]":
			ok = TrySetFloatArray(cls, key, mixedVal);
			break;
		case "Bool[]":
			ok = TrySetBoolArray(cls, key, mixedVal);
			break;
		case "Byte[]":
			ok = TrySetByteArray(cls, key, mixedVal);
			break;
		case "String[]":
			ok = TrySetStringArray(cls, key, mixedVal);
			break;
		case "Double[]":
			ok = TrySetDoubleArray(cls, key, mixedVal);
			break;
		}
		// Any miss is logged as an error, whether the key is unknown, the category has no such
		// key, or T has no category. The message includes only the key, not the type.
		if (!ok)
		{
			Debug.LogError($"TrySet failed, key = {key}");
		}
		return ok;
	}
	/// <summary>
	/// Writes one of the five int fields when the key matches. Other keys change nothing and return
	/// false.
	/// </summary>
	private static bool TrySetInt(this CPointNPC cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{
		case "isInMission":
			cls.isInMission = val.GetValue<int>();
			result = true;
			break;
		case "npcEffect":
			cls.npcEffect = val.GetValue<int>();
			result = true;
			break;
		case "tileKey":
			cls.tileKey = val.GetValue<int>();
			result = true;
			break;
		case "pos":
			cls.pos = val.GetValue<int>();
			result = true;
			break;
		case "owner":
			cls.owner = val.GetValue<int>();
			result = true;
			break;
		}
		return result;
	}
	/// <summary>
	/// With no keys listed, this and the other setters that have empty switches always return
	/// false. _TrySet then logs an error.
	/// </summary>
	private static bool TrySetFloat(this CPointNPC cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{
		}
		return result;
	}
	/// <summary>
	/// Writes playerID, unionID or battleID. The value is unwrapped as long.
	/// </summary>
	private static bool TrySetLong(this CPointNPC cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{
		case "playerID":
			cls.playerID = val.GetValue<long>();
			result = true;
			break;
		case "unionID":
			cls.unionID = val.GetValue<long>();
			result = true;
			break;
		case "battleID":
			cls.battleID = val.GetValue<long>();
			result = true;
			break;
		}
		return result;
	}
	private static bool TrySetByte(this CPointNPC cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{
		}
		return result;
	}
	/// <summary>
	/// Writes any of the thirteen string fields. This includes gameObjectName and
	/// gameObjectPrefName, which is the only way shown here to give them a value after Copy clears
	/// them.
	/// </summary>
	private static bool TrySetString(this CPointNPC cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{
		case "point":
			cls.point = val.GetValue<string>();
			result = true;
			break;
		case "prefab":
			cls.prefab = val.GetValue<string>();
			result = true;
			break;
		case "TipType":
			cls.TipType = val.GetValue<string>();
			result = true;
			break;
		case "TipArgs":
			cls.TipArgs = val.GetValue<string>();
			result = true;
			break;
		case "patrol":
			cls.patrol = val.GetValue<string>();
			result = true;
			break;
		case "extParams":
			cls.extParams = val.GetValue<string>();
			result = true;
			break;
		case "objName":
			cls.objName = val.GetValue<string>();
			result = true;
			break;
		case "playerIcon":
			cls.playerIcon = val.GetValue<string>();
			result = true;
			break;
		case "pointType":
			cls.pointType = val.GetValue<string>();
			result = true;
			break;
		case "name":
			cls.name = val.GetValue<string>();
			result = true;
			break;
		case "unionFlag":
			cls.unionFlag = val.GetValue<string>();
			result = true;
			break;
		case "gameObjectName":
			cls.gameObjectName = val.GetValue<string>();
			result = true;
			break;
		case "gameObjectPrefName":
			cls.gameObjectPrefName = val.GetValue<string>();
			result = true;
			break;
		}
		return result;
	}
	private static bool TrySetBool(this CPointNPC cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{
		}
		return result;
	}
	/// <summary>
	/// Only TipTime can be written as a double.
	/// </summary>
	private static bool TrySetDouble(this CPointNPC cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{
		case "TipTime":
			cls.TipTime = val.GetValue<double>();
			result = true;
			break;
		}
		return result;
	}
	private static bool TrySetIntArray(this CPointNPC cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{
		}
		return result;
	}
	private static bool TrySetFloatArray(this CPointNPC cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{
		}
		return result;
	}
	private static bool TrySetLongArray(this CPointNPC cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{
		}
		return result;
	}
	private static bool TrySetByteArray(this CPointNPC cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{
		}
		return result;
	}
	private static bool TrySetStringArray(this CPointNPC cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{
		}
		return result;
	}
	private static bool TrySetBoolArray(this CPointNPC cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{
		}
		return result;
	}
	private static bool TrySetDoubleArray(this CPointNPC cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{
		}
		return result;
	}
}
