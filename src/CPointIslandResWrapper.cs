/*
 * Copies a Lua-side island point struct into a CPointIslandRes and exposes that object's fields by
 * string key through the generic _TryGet and _TrySet entry points. Both entry points turn the type
 * argument's name into a type string with GameUtils.GetTypeStr and hand off to a per-type helper,
 * whose switch matches the key to one field. Values travel between the entry point and the helper
 * wrapped in MixedValue objects from MixValuePool. Only the int, long and string helpers have
 * keys; the other helpers have empty switches and return false. _TrySet logs an error when no
 * helper accepts the key, while _TryGet returns false without logging.
 */
using UnityEngine;
public static class CPointIslandResWrapper
{
	/// <summary>
	/// The struct is passed by ref and only read here. Common point fields come from
	/// pointStruct.pointCommon and island fields from pointStruct itself.
	/// </summary>
	public static void Copy(this CPointIslandRes cls, ref LuaWorldMapUtils.PointIslandRes pointStruct)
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
		cls.stype = pointStruct.stype;
		cls.si = pointStruct.si;
		cls.group = pointStruct.group;
		cls.prefab = pointStruct.prefab;
		cls.viewKey = pointStruct.viewKey;
		cls.mapIslandID = pointStruct.mapIslandID;
		cls.assertID = pointStruct.assertID;
		cls.objName = pointStruct.objName;
		// Neither game-object name is read from the struct. Both are cleared to string.Empty, so
		// an object filled before does not keep the names from its earlier point.
		cls.gameObjectName = string.Empty;
		cls.gameObjectPrefName = string.Empty;
	}

	/// <summary>
	/// Picks the helper from T's type string. For example, _TryGet&lt;long&gt;(cls, "playerID", out
	/// v) takes the "Long" case, TryGetLong matches "playerID", and the call returns true with v
	/// equal to cls.playerID. If the key belongs to another type, such as _TryGet&lt;int&gt;(cls,
	/// "playerID", out v), TryGetInt has no such case, so the call returns false and v gets the
	/// pool's default int.
	/// </summary>
	public static bool _TryGet<T>(this CPointIslandRes cls, string key, out T val)
	{
		bool ret = false;
		MixedValue value;
		var frt = typeof(T);
		var frt_str = GameUtils.GetTypeStr (frt.Name);
		switch (frt_str) {
		case "Int":
			ret = TryGetInt (cls, key, out value);
			break;
		case "Long":
			ret = TryGetLong (cls, key, out value);
			break;
		case "Float":
			ret = TryGetFloat (cls, key, out value);
			break;
		case "Bool":
			ret = TryGetBool (cls, key, out value);
			break;
		case "Byte":
			ret = TryGetByte (cls, key, out value);
			break;
		case "String":
			ret = TryGetString (cls, key, out value);
			break;
		case "Double":
			ret = TryGetDouble (cls, key, out value);
			break;
		case "Int[]":
			ret = TryGetIntArray (cls, key, out value);
			break;
		case "Long[]":
			ret = TryGetLongArray (cls, key, out value);
			break;
		case "Float[]":
			ret = TryGetFloatArray (cls, key, out value);
			break;
		case "Bool[]":
			ret = TryGetBoolArray (cls, key, out value);
			break;
		case "Byte[]":
			ret = TryGetByteArray (cls, key, out value);
			break;
		case "String[]":
			ret = TryGetStringArray (cls, key, out value);
			break;
		case "Double[]":
			ret = TryGetDoubleArray (cls, key, out value);
			break;
		default:
			ret = false;
			// If T maps to no listed type string, the result is false and val gets MixValuePool's
			// default for T.
			value = MixValuePool.Default<T>();	// to avoid compile error
			break;
		}
		// This runs on success and on failure alike, so val is always assigned. On failure it
		// unwraps the default that the chosen helper set first.
		val = value.GetValue<T>();
		return ret;
	}

	/// <summary>
	/// Its keys must stay the same as TrySetInt's keys so that every readable int field can also be
	/// written. A field added to CPointIslandRes needs a case in both helpers.
	/// </summary>
	private static bool TryGetInt(this CPointIslandRes cls, string key, out MixedValue val)
	{
		// Any key with no case leaves this default in val, and the method returns false.
		val = MixValuePool.Default<int>();	// to avoid compile error
		bool ret = false;
		switch(key)
		{
		case "stype":
			val = MixValuePool.TempValue<int>(cls.stype);
			ret = true;
			break;
		case "si":
			val = MixValuePool.TempValue<int>(cls.si);
			ret = true;
			break;
		case "mapIslandID":
			val = MixValuePool.TempValue<int>(cls.mapIslandID);
			ret = true;
			break;
		case "assertID":
			val = MixValuePool.TempValue<int>(cls.assertID);
			ret = true;
			break;
		case "tileKey":
			val = MixValuePool.TempValue<int>(cls.tileKey);
			ret = true;
			break;
		case "pos":
			val = MixValuePool.TempValue<int>(cls.pos);
			ret = true;
			break;
		case "owner":
			val = MixValuePool.TempValue<int>(cls.owner);
			ret = true;
			break;
		}
		return ret;
	}

	/// <summary>
	/// The switch has no cases, so every key returns false with the default float. The byte, bool,
	/// double and array getters below work the same way.
	/// </summary>
	private static bool TryGetFloat(this CPointIslandRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<float>();	// to avoid compile error
		bool ret = false;
		switch(key)
		{
		}
		return ret;
	}

	/// <summary>
	/// playerID, unionID and battleID are read only as long. Asking for them with T as int goes to
	/// TryGetInt and fails.
	/// </summary>
	private static bool TryGetLong(this CPointIslandRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<long>();	// to avoid compile error
		bool ret = false;
		switch(key)
		{
		case "playerID":
			val = MixValuePool.TempValue<long>(cls.playerID);
			ret = true;
			break;
		case "unionID":
			val = MixValuePool.TempValue<long>(cls.unionID);
			ret = true;
			break;
		case "battleID":
			val = MixValuePool.TempValue<long>(cls.battleID);
			ret = true;
			break;
		}
		return ret;
	}

	/// <summary>
	/// The empty switch means this getter returns false for every key.
	/// </summary>
	private static bool TryGetByte(this CPointIslandRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<byte>();	// to avoid compile error
		bool ret = false;
		switch(key)
		{
		}
		return ret;
	}

	/// <summary>
	/// gameObjectName and gameObjectPrefName are readable here. After Copy they hold string.Empty
	/// until they are set through _TrySet.
	/// </summary>
	private static bool TryGetString(this CPointIslandRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<string>();	// to avoid compile error
		bool ret = false;
		switch(key)
		{
		case "group":
			val = MixValuePool.TempValue<string>(cls.group);
			ret = true;
			break;
		case "prefab":
			val = MixValuePool.TempValue<string>(cls.prefab);
			ret = true;
			break;
		case "viewKey":
			val = MixValuePool.TempValue<string>(cls.viewKey);
			ret = true;
			break;
		case "objName":
			val = MixValuePool.TempValue<string>(cls.objName);
			ret = true;
			break;
		case "pointType":
			val = MixValuePool.TempValue<string>(cls.pointType);
			ret = true;
			break;
		case "name":
			val = MixValuePool.TempValue<string>(cls.name);
			ret = true;
			break;
		case "unionFlag":
			val = MixValuePool.TempValue<string>(cls.unionFlag);
			ret = true;
			break;
		case "gameObjectName":
			val = MixValuePool.TempValue<string>(cls.gameObjectName);
			ret = true;
			break;
		case "gameObjectPrefName":
			val = MixValuePool.TempValue<string>(cls.gameObjectPrefName);
			ret = true;
			break;
		}
		return ret;
	}

	/// <summary>
	/// The switch has no cases, so this returns false with the default bool.
	/// </summary>
	private static bool TryGetBool(this CPointIslandRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool>();	// to avoid compile error
		bool ret = false;
		switch(key)
		{
		}
		return ret;
	}

	/// <summary>
	/// The switch has no cases, so this returns false with the default double.
	/// </summary>
	private static bool TryGetDouble(this CPointIslandRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<double>();	// to avoid compile error
		bool ret = false;
		switch(key)
		{
		}
		return ret;
	}

	/// <summary>
	/// The array getters, this one and the five below, all have empty switches. Each returns false
	/// with its pool default for any key.
	/// </summary>
	private static bool TryGetIntArray(this CPointIslandRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<int[]>();	// to avoid compile error
		bool ret = false;
		switch(key)
		{
		}
		return ret;
	}

	private static bool TryGetFloatArray(this CPointIslandRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<float[]>();	// to avoid compile error
		bool ret = false;
		switch(key)
		{
		}
		return ret;
	}

	private static bool TryGetLongArray(this CPointIslandRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<long[]>();	// to avoid compile error
		bool ret = false;
		switch(key)
		{
		}
		return ret;
	}

	private static bool TryGetByteArray(this CPointIslandRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<byte[]>();	// to avoid compile error
		bool ret = false;
		switch(key)
		{
		}
		return ret;
	}

	private static bool TryGetStringArray(this CPointIslandRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<string[]>();	// to avoid compile error
		bool ret = false;
		switch(key)
		{
		}
		return ret;
	}

	private static bool TryGetBoolArray(this CPointIslandRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool[]>();	// to avoid compile error
		bool ret = false;
		switch(key)
		{
		}
		return ret;
	}

	private static bool TryGetDoubleArray(this CPointIslandRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<double[]>();	// to avoid compile error
		bool ret = false;
		switch(key)
		{
		}
		return ret;
	}

	/// <summary>
	/// Dispatches the same way as _TryGet. For example, _TrySet&lt;int&gt;(cls, "playerID", 5)
	/// takes the "Int" case, and TrySetInt has no "playerID" case, so it returns false, logs the
	/// key, and leaves cls.playerID unchanged.
	/// </summary>
	public static bool _TrySet<T>(this CPointIslandRes cls, string key, T val)
	{
		bool ret = false;
		// The value is wrapped before dispatch so that each helper takes one non-generic
		// MixedValue. The helper then unwraps it with GetValue for the field's own type.
		MixedValue mixVal = MixValuePool.TempValue<T>(val);
		var frt = typeof(T);
		var frt_str = GameUtils.GetTypeStr (frt.Name);
		switch (frt_str) {
		case "Int":
			ret = TrySetInt (cls, key, mixVal);
			break;
		case "Long":
			ret = TrySetLong (cls, key, mixVal);
			break;
		case "Float":
			ret = TrySetFloat (cls, key, mixVal);
			break;
		case "Bool":
			ret = TrySetBool (cls, key, mixVal);
			break;
		case "Byte":
			ret = TrySetByte (cls, key, mixVal);
			break;
		case "String":
			ret = TrySetString (cls, key, mixVal);
			break;
		case "Double":
			ret = TrySetDouble (cls, key, mixVal);
			break;
		case "Int[]":
			ret = TrySetIntArray (cls, key, mixVal);
			break;
		case "Long[]":
			ret = TrySetLongArray (cls, key, mixVal);
			break;
		case "Float[]":
			ret = TrySetFloatArray (cls, key, mixVal);
			break;
		case "Bool[]":
			ret = TrySetBoolArray (cls, key, mixVal);
			break;
		case "Byte[]":
			ret = TrySetByteArray (cls, key, mixVal);
			break;
		case "String[]":
			ret = TrySetStringArray (cls, key, mixVal);
			break;
		case "Double[]":
			ret = TrySetDoubleArray (cls, key, mixVal);
			break;
		default:
			ret = false;
			break;
		}
		// The message names only the key, so an unknown key and a known key passed with the wrong
		// T produce the same log line.
		if(!ret) {
			Debug.LogError(string.Format("TrySet failed, key = {0}", key));
		}
		return ret;
	}

	/// <summary>
	/// Each matched key unwraps the value as int and writes it straight to the field, with no range
	/// check. Its keys mirror TryGetInt's keys.
	/// </summary>
	private static bool TrySetInt(this CPointIslandRes cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		case "stype":
			cls.stype = val.GetValue<int> ();
			ret = true;
			break;
		case "si":
			cls.si = val.GetValue<int> ();
			ret = true;
			break;
		case "mapIslandID":
			cls.mapIslandID = val.GetValue<int> ();
			ret = true;
			break;
		case "assertID":
			cls.assertID = val.GetValue<int> ();
			ret = true;
			break;
		case "tileKey":
			cls.tileKey = val.GetValue<int> ();
			ret = true;
			break;
		case "pos":
			cls.pos = val.GetValue<int> ();
			ret = true;
			break;
		case "owner":
			cls.owner = val.GetValue<int> ();
			ret = true;
			break;
		}
		return ret;
	}

	/// <summary>
	/// The switch has no cases, so every float set fails, and _TrySet logs it.
	/// </summary>
	private static bool TrySetFloat(this CPointIslandRes cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		}
		return ret;
	}

	/// <summary>
	/// Writes the three long ID fields. Its keys mirror TryGetLong's keys, and any other key
	/// returns false.
	/// </summary>
	private static bool TrySetLong(this CPointIslandRes cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		case "playerID":
			cls.playerID = val.GetValue<long> ();
			ret = true;
			break;
		case "unionID":
			cls.unionID = val.GetValue<long> ();
			ret = true;
			break;
		case "battleID":
			cls.battleID = val.GetValue<long> ();
			ret = true;
			break;
		}
		return ret;
	}

	/// <summary>
	/// The switch has no cases, so every byte set returns false.
	/// </summary>
	private static bool TrySetByte(this CPointIslandRes cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		}
		return ret;
	}

	/// <summary>
	/// The key set matches TryGetString's, including the two game-object name fields that Copy
	/// clears.
	/// </summary>
	private static bool TrySetString(this CPointIslandRes cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		case "group":
			cls.group = val.GetValue<string> ();
			ret = true;
			break;
		case "prefab":
			cls.prefab = val.GetValue<string> ();
			ret = true;
			break;
		case "viewKey":
			cls.viewKey = val.GetValue<string> ();
			ret = true;
			break;
		case "objName":
			cls.objName = val.GetValue<string> ();
			ret = true;
			break;
		case "pointType":
			cls.pointType = val.GetValue<string> ();
			ret = true;
			break;
		case "name":
			cls.name = val.GetValue<string> ();
			ret = true;
			break;
		case "unionFlag":
			cls.unionFlag = val.GetValue<string> ();
			ret = true;
			break;
		case "gameObjectName":
			cls.gameObjectName = val.GetValue<string> ();
			ret = true;
			break;
		case "gameObjectPrefName":
			cls.gameObjectPrefName = val.GetValue<string> ();
			ret = true;
			break;
		}
		return ret;
	}

	/// <summary>
	/// The switch has no cases, so every bool set returns false.
	/// </summary>
	private static bool TrySetBool(this CPointIslandRes cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		}
		return ret;
	}

	/// <summary>
	/// The switch has no cases, so every double set returns false.
	/// </summary>
	private static bool TrySetDouble(this CPointIslandRes cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		}
		return ret;
	}

	/// <summary>
	/// The array setters, this one and the five below, have empty switches. Each returns false, and
	/// _TrySet then logs the key.
	/// </summary>
	private static bool TrySetIntArray(this CPointIslandRes cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		}
		return ret;
	}

	private static bool TrySetFloatArray(this CPointIslandRes cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		}
		return ret;
	}

	private static bool TrySetLongArray(this CPointIslandRes cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		}
		return ret;
	}

	private static bool TrySetByteArray(this CPointIslandRes cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		}
		return ret;
	}

	private static bool TrySetStringArray(this CPointIslandRes cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		}
		return ret;
	}

	private static bool TrySetBoolArray(this CPointIslandRes cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		}
		return ret;
	}

	/// <summary>
	/// This is the last array setter and, like the others, it has no cases.
	/// </summary>
	private static bool TrySetDoubleArray(this CPointIslandRes cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		}
		return ret;
	}
}
