/*
 * Fills a CPointAllianceCSAirDrop from a LuaWorldMapUtils.PointAllianceCSAirDrop struct and gives
 * string-keyed, typed read and write access to its fields. Copy takes the shared fields from the
 * struct's pointCommon part and the rest from the struct itself, and it clears the two game-object
 * name fields. _TryGet and _TrySet turn T into a type string through GetTypeStr and use it to pick
 * a per-type helper. That helper then matches the key against the fields of that type, and values
 * pass through MixedValue. A key is found only when both its name and the requested type agree,
 * and only the int, long, string and double[] helpers have any keys.
 */
using System;
using UnityEngine;

/// <summary>
/// Extension methods on CPointAllianceCSAirDrop. Every helper takes the instance as cls and reads
/// or writes its fields directly, keeping no state of its own.
/// </summary>
public static class CPointAllianceCSAirDropWrapper
{
    /// <summary>
    /// Overwrites all sixteen fields that the getters and setters below know by key. After Copy
    /// every key reads the struct's value, except gameObjectName and gameObjectPrefName, which read
    /// as empty strings. The struct is passed by ref but only read.
    /// </summary>
    public static void Copy(this CPointAllianceCSAirDrop cls,  ref LuaWorldMapUtils.PointAllianceCSAirDrop pointStruct)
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
        cls.playerIcon = pointStruct.playerIcon;
        cls.state = pointStruct.state;
        cls.extraArgs = pointStruct.extraArgs;
        // These are reset rather than copied, so any names set earlier through _TrySet on this
        // instance are cleared when it is refilled.
        cls.gameObjectName = string.Empty;
        cls.gameObjectPrefName = string.Empty;
    }
	/// <summary>
	/// Returns true with the field's value in val when the key exists in the helper chosen for T's
	/// type string. On a miss val is still assigned: each helper first sets a default of its own
	/// type, and an unrecognised type string uses MixValuePool.Default&lt;T&gt;(). Example: asking
	/// for "name" with an "Int" type string reaches TryGetInt, which has no "name" case, so the
	/// call returns false and val gets the int default. Misses are not logged, unlike in _TrySet.
	/// </summary>
	public static bool _TryGet<T>(this CPointAllianceCSAirDrop cls, string key, out T val)
	{
		bool result = false;
		MixedValue mixedVal;
		Type valType = typeof(T);
		string valTypeStr = GameUtils.GetTypeStr(valType.Name);
		switch (valTypeStr)
		{
			case "Int":
				result = TryGetInt(cls, key, out mixedVal);
				break;
			case "Long":
				result = TryGetLong(cls, key, out mixedVal);
				break;
			case "Float":
				result = TryGetFloat(cls, key, out mixedVal);
				break;
			case "Bool":
				result = TryGetBool(cls, key, out mixedVal);
				break;
			case "Byte":
				result = TryGetByte(cls, key, out mixedVal);
				break;
			case "String":
				result = TryGetString(cls, key, out mixedVal);
				break;
			case "Double":
				result = TryGetDouble(cls, key, out mixedVal);
				break;
			case "Int[]":
				result = TryGetIntArray(cls, key, out mixedVal);
				break;
			case "Long[]":
				result = TryGetLongArray(cls, key, out mixedVal);
				break;
			case "Float[]":
				result = TryGetFloatArray(cls, key, out mixedVal);
				break;
			case "Bool[]":
				result = TryGetBoolArray(cls, key, out mixedVal);
				break;
			case "Byte[]":
				result = TryGetByteArray(cls, key, out mixedVal);
				break;
			case "String[]":
				result = TryGetStringArray(cls, key, out mixedVal);
				break;
			case "Double[]":
				result = TryGetDoubleArray(cls, key, out mixedVal);
				break;
			// Types outside the fourteen listed strings get no lookup at all, and result stays
			// false.
			default:
				mixedVal = MixValuePool.Default<T>();
				break;
		}
		// Converts whichever MixedValue was produced, on a hit or a miss, to T. Every branch
		// assigns mixedVal, which the out parameter requires.
		val = mixedVal.GetValue<T>();
		return result;
	}

	/// <summary>
	/// Handles four int keys. The default is set first so val has a defined value for unknown keys.
	/// Matching is an ordinal, case-sensitive string switch, so "State" misses.
	/// </summary>
	private static bool TryGetInt(this CPointAllianceCSAirDrop cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<int>();
		bool result = false;
		switch (key)
		{
			case "state":
				val = MixValuePool.TempValue<int>(cls.state);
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
	/// No float field is exposed, so every key misses and val keeps the float default. The same
	/// holds for each getter below whose switch is empty.
	/// </summary>
	private static bool TryGetFloat(this CPointAllianceCSAirDrop cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<float>();
		bool result = false;
		switch (key)
		{}

		return result;
	}

	/// <summary>
	/// The three id fields are reached only as long. A request for them as int goes to TryGetInt
	/// and misses.
	/// </summary>
	private static bool TryGetLong(this CPointAllianceCSAirDrop cls, string key, out MixedValue val)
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

	private static bool TryGetByte(this CPointAllianceCSAirDrop cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<byte>();
		bool result = false;
		switch (key)
		{}

		return result;
	}

	/// <summary>
	/// Handles eight string keys, including the two game-object names that Copy clears. The result
	/// is true even when the field holds null or an empty string.
	/// </summary>
	private static bool TryGetString(this CPointAllianceCSAirDrop cls, string key, out MixedValue val)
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

	private static bool TryGetBool(this CPointAllianceCSAirDrop cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool>();
		bool result = false;
		switch (key)
		{}

		return result;
	}

	private static bool TryGetDouble(this CPointAllianceCSAirDrop cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<double>();
		bool result = false;
		switch (key)
		{}

		return result;
	}

	private static bool TryGetIntArray(this CPointAllianceCSAirDrop cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<int[]>();
		bool result = false;
		switch (key)
		{}

		return result;
	}

	private static bool TryGetFloatArray(this CPointAllianceCSAirDrop cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<float[]>();
		bool result = false;
		switch (key)
		{}

		return result;
	}

	private static bool TryGetLongArray(this CPointAllianceCSAirDrop cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<long[]>();
		bool result = false;
		switch (key)
		{}

		return result;
	}

	private static bool TryGetByteArray(this CPointAllianceCSAirDrop cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<byte[]>();
		bool result = false;
		switch (key)
		{}

		return result;
	}

	private static bool TryGetStringArray(this CPointAllianceCSAirDrop cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<string[]>();
		bool result = false;
		switch (key)
		{}

		return result;
	}

	private static bool TryGetBoolArray(this CPointAllianceCSAirDrop cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool[]>();
		bool result = false;
		switch (key)
		{}

		return result;
	}

	/// <summary>
	/// extraArgs is the only array key among the getters, and it is reached only when T's type
	/// string is "Double[]".
	/// </summary>
	private static bool TryGetDoubleArray(this CPointAllianceCSAirDrop cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<double[]>();
		bool result = false;
		switch (key)
		{
			case "extraArgs":
				val = MixValuePool.TempValue<double[]>(cls.extraArgs);
				result = true;
				break;
		}
		return result;
	}

	/// <summary>
	/// Wraps val in a MixedValue once, then routes by T's type string like _TryGet, and the chosen
	/// helper assigns the field. Example: setting "pos" to 5 with an "Int" type string stores 5 in
	/// cls.pos and returns true. Setting "playerID" with the same type string reaches TrySetInt,
	/// finds no case, returns false and logs "TrySet failed, key = playerID", because playerID is
	/// writable only as Long.
	/// </summary>
	public static bool _TrySet<T>(this CPointAllianceCSAirDrop cls, string key, T val)
	{
		bool result = false;
		MixedValue mixedVal = MixValuePool.TempValue<T>(val);
		Type valType = typeof(T);
		string valTypeStr = GameUtils.GetTypeStr(valType.Name);
		switch (valTypeStr)
		{
			case "Int":
				result = TrySetInt(cls, key, mixedVal);
				break;
			case "Long":
				result = TrySetLong(cls, key, mixedVal);
				break;
			case "Float":
				result = TrySetFloat(cls, key, mixedVal);
				break;
			case "Bool":
				result = TrySetBool(cls, key, mixedVal);
				break;
			case "Byte":
				result = TrySetByte(cls, key, mixedVal);
				break;
			case "String":
				result = TrySetString(cls, key, mixedVal);
				break;
			case "Double":
				result = TrySetDouble(cls, key, mixedVal);
				break;
			case "Int[]":
				result = TrySetIntArray(cls, key, mixedVal);
				break;
			case "Long[]":
				result = TrySetLongArray(cls, key, mixedVal);
				break;
			case "Float[]":
				result = TrySetFloatArray(cls, key, mixedVal);
				break;
			case "Bool[]":
				result = TrySetBoolArray(cls, key, mixedVal);
				break;
			case "Byte[]":
				result = TrySetByteArray(cls, key, mixedVal);
				break;
			case "String[]":
				result = TrySetStringArray(cls, key, mixedVal);
				break;
			case "Double[]":
				result = TrySetDoubleArray(cls, key, mixedVal);
				break;
		}
		// Either failure is logged: an unknown type string, since this switch has no default, or a
		// key missing from the helper for that type. The field is left unchanged in both cases.
		if (!result)
		{
			Debug.LogError(string.Format("TrySet failed, key = {0}", key));
		}
		return result;
	}

	/// <summary>
	/// Writes one of the four int fields. There is no range check, so any int is stored as given.
	/// </summary>
	private static bool TrySetInt(this CPointAllianceCSAirDrop cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{
			case "state":
				cls.state = val.GetValue<int>();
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
	/// This helper and the other empty setters below reject every key, so _TrySet reports and logs
	/// a failure for any value of these types.
	/// </summary>
	private static bool TrySetFloat(this CPointAllianceCSAirDrop cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{}

		return result;
	}

	private static bool TrySetLong(this CPointAllianceCSAirDrop cls, string key, MixedValue val)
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

	private static bool TrySetByte(this CPointAllianceCSAirDrop cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{}

		return result;
	}

	/// <summary>
	/// A value written here to gameObjectName or gameObjectPrefName lasts until the next Copy,
	/// which resets both to empty.
	/// </summary>
	private static bool TrySetString(this CPointAllianceCSAirDrop cls, string key, MixedValue val)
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

	private static bool TrySetBool(this CPointAllianceCSAirDrop cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{}

		return result;
	}

	private static bool TrySetDouble(this CPointAllianceCSAirDrop cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{}

		return result;
	}

	private static bool TrySetIntArray(this CPointAllianceCSAirDrop cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{}

		return result;
	}

	private static bool TrySetFloatArray(this CPointAllianceCSAirDrop cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{}

		return result;
	}

	private static bool TrySetLongArray(this CPointAllianceCSAirDrop cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{}

		return result;
	}

	private static bool TrySetByteArray(this CPointAllianceCSAirDrop cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{}

		return result;
	}

	private static bool TrySetStringArray(this CPointAllianceCSAirDrop cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{}

		return result;
	}

	private static bool TrySetBoolArray(this CPointAllianceCSAirDrop cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{}

		return result;
	}

	/// <summary>
	/// extraArgs is the only array field writable by key, and it takes whatever
	/// GetValue&lt;double[]&gt;() returns.
	/// </summary>
	private static bool TrySetDoubleArray(this CPointAllianceCSAirDrop cls, string key, MixedValue val)
	{
		bool result = false;
		switch (key)
		{
			case "extraArgs":
				cls.extraArgs = val.GetValue<double[]>();
				result = true;
				break;
		}
		return result;
	}
}
