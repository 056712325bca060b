/*
 * Reads and writes the fields of a CPointInvader by string key and type, and fills them from a
 * LuaWorldMapUtils.PointInvader. Copy takes the shared fields from pointStruct.pointCommon and the
 * invader-specific ones from pointStruct itself. _TryGet<T> and _TrySet<T> turn T into a type
 * label through GameUtils.GetTypeStr and pass to the one private helper for that label, and that
 * helper matches the key against the fields of that type. Values travel wrapped in a MixedValue
 * from MixValuePool. A lookup succeeds only when both the label and the key match, so asking for a
 * field with the wrong T reports false.
 */
using UnityEngine;

public static class CPointInvaderWrapper
{
	/// <summary>
	/// Overwrites every field listed here on cls from pointStruct, so a reused CPointInvader keeps
	/// none of these values from an earlier point.
	/// </summary>
	public static void Copy(this CPointInvader cls, ref LuaWorldMapUtils.PointInvader pointStruct)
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
        cls.size = pointStruct.size;
        cls.extraArgs = pointStruct.extraArgs;
        // The two game-object name fields have no source in pointStruct, so they are reset to
        // empty; a later _TrySet with key "gameObjectName" or "gameObjectPrefName" is how they get
        // a value.
        cls.gameObjectName = string.Empty;
        cls.gameObjectPrefName = string.Empty;
    }

	//反射机制通过key获取属性//
	public static bool _TryGet<T>(this CPointInvader cls, string key, out T val)
	{
		bool success = false;
		MixedValue outValue;
		System.Type type = typeof(T);
		// The switch below compares against labels such as "Int" or "Double[]", so it relies on
		// GetTypeStr returning exactly those spellings for typeof(T).Name.
		string typeName = GameUtils.GetTypeStr(type.Name);
		switch(typeName)
		{
			case "Int":
				success = TryGetInt(cls, key, out outValue);
				break;
			case "Long":
				success = TryGetLong(cls, key, out outValue);
				break;
			case "Float":
				success = TryGetFloat(cls, key, out outValue);
				break;
			case "Bool":
				success = TryGetBool(cls, key, out outValue);
				break;
			case "Byte":
				success = TryGetByte(cls, key, out outValue);
				break;
			case "String":
				success = TryGetString(cls, key, out outValue);
				break;
			case "Double":
				success = TryGetDouble(cls, key, out outValue);
				break;
			case "Int[]":
				success = TryGetIntArray(cls, key, out outValue);
				break;
			case "Long[]":
				success = TryGetLongArray(cls, key, out outValue);
				break;
			case "Float[]":
				success = TryGetFloatArray(cls, key, out outValue);
				break;
			case "Bool[]":
				success = TryGetBoolArray(cls, key, out outValue);
				break;
			case "Byte[]":
				success = TryGetByteArray(cls, key, out outValue);
				break;
			case "String[]":
				success = TryGetStringArray(cls, key, out outValue);
				break;
			case "Double[]":
				success = TryGetDoubleArray(cls, key, out outValue);
				break;
			default:
				// For a T with no matching label, no helper runs and outValue is just a default of
				// T, so the call returns false without reading the key.
				outValue = MixValuePool.Default<T>();
				break;
		}
		// Every branch above has assigned outValue, so this unwrap always has a value to read; on
		// a miss val is whatever the helper's default MixedValue yields as T.
		val = outValue.GetValue<T>();		
		return success;
	}

	/// <summary>
	/// Serves the int fields size, tileKey, pos and owner; key matching is an exact, case-sensitive
	/// string comparison.
	/// </summary>
	private static bool TryGetInt(this CPointInvader cls, string key, out MixedValue val)
	{
		// Set before the switch so the out parameter holds a typed default when the key matches no
		// case.
		val = MixValuePool.Default<int>();
		bool success = false;
		switch(key)
		{
				case "size":
					val = MixValuePool.TempValue<int>(cls.size);
					success = true;
					break;
				case "tileKey":
					val = MixValuePool.TempValue<int>(cls.tileKey);
					success = true;
					break;
				case "pos":
					val = MixValuePool.TempValue<int>(cls.pos);
					success = true;
					break;
				case "owner":
					val = MixValuePool.TempValue<int>(cls.owner);
					success = true;
					break;
				default:
					break;
		}
		return success;
	}
	/// <summary>
	/// Has no cases, so it returns false with a default float for every key; the same holds for the
	/// other helpers below that have only a default branch.
	/// </summary>
	private static bool TryGetFloat(this CPointInvader cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<float>();
		bool success = false;
		switch(key)
		{
			default:
				break;
		}
		return success;
	}

	/// <summary>
	/// Serves the long fields playerID, unionID and battleID.
	/// </summary>
	private static bool TryGetLong(this CPointInvader cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<long>();
		bool success = false;
		switch(key)
		{
				case "playerID":
					val = MixValuePool.TempValue<long>(cls.playerID);
					success = true;
					break;
				case "unionID":
					val = MixValuePool.TempValue<long>(cls.unionID);
					success = true;
					break;
				case "battleID":
					val = MixValuePool.TempValue<long>(cls.battleID);
					success = true;
					break;
				default:
					break;
		}
		return success;
	}
	private static bool TryGetByte(this CPointInvader cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<byte>();
		bool success = false;
		switch(key)
		{
			default:
				break;
		}
		return success;
	}

	/// <summary>
	/// Serves the seven string fields, including the two game-object names that Copy clears.
	/// </summary>
	private static bool TryGetString(this CPointInvader cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<string>();
		bool success = false;
		switch(key)
		{
				case "point":
					val = MixValuePool.TempValue<string>(cls.point);
					success = true;
					break;
				case "prefab":
					val = MixValuePool.TempValue<string>(cls.prefab);
					success = true;
					break;
				case "pointType":
					val = MixValuePool.TempValue<string>(cls.pointType);
					success = true;
					break;
				case "name":
					val = MixValuePool.TempValue<string>(cls.name);
					success = true;
					break;
				case "unionFlag":
					val = MixValuePool.TempValue<string>(cls.unionFlag);
					success = true;
					break;
				case "gameObjectName":
					val = MixValuePool.TempValue<string>(cls.gameObjectName);
					success = true;
					break;
				case "gameObjectPrefName":
					val = MixValuePool.TempValue<string>(cls.gameObjectPrefName);
					success = true;
					break;
				default:
					break;
		}
		return success;
	}
	private static bool TryGetBool(this CPointInvader cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool>();
		bool success = false;
		switch(key)
		{
			default:
				break;
		}
		return success;
	}
	private static bool TryGetDouble(this CPointInvader cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<double>();
		bool success = false;
		switch(key)
		{
			default:
				break;
		}
		return success;
	}


	private static bool TryGetIntArray(this CPointInvader cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<int[]>();
		bool success = false;
		switch(key)
		{
			default:
				break;
		}
		return success;
	}
	private static bool TryGetFloatArray(this CPointInvader cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<float[]>();
		bool success = false;
		switch(key)
		{
			default:
				break;
		}
		return success;
	}
	private static bool TryGetLongArray(this CPointInvader cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<long[]>();
		bool success = false;
		switch(key)
		{
			default:
				break;
		}
		return success;
	}
	private static bool TryGetByteArray(this CPointInvader cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<byte[]>();
		bool success = false;
		switch(key)
		{
			default:
				break;
		}
		return success;
	}
	private static bool TryGetStringArray(this CPointInvader cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<string[]>();
		bool success = false;
		switch(key)
		{
			default:
				break;
		}
		return success;
	}
	private static bool TryGetBoolArray(this CPointInvader cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool[]>();
		bool success = false;
		switch(key)
		{
			default:
				break;
		}
		return success;
	}
	/// <summary>
	/// The only array helper with a case; extraArgs is the single double[] field reachable by key.
	/// </summary>
	private static bool TryGetDoubleArray(this CPointInvader cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<double[]>();
		bool success = false;
		switch(key)
		{
				case "extraArgs":
					val = MixValuePool.TempValue<double[]>(cls.extraArgs);
					success = true;
					break;
				default:
					break;
		}
		return success;
	}

	//反射机制通过key设置属性//
	public static bool _TrySet<T>(this CPointInvader cls, string key, T val)
	{	
		bool success = false;
		// Wraps the incoming value once so every typed helper receives the same MixedValue and
		// unwraps it with its own GetValue type.
		MixedValue outValue = MixValuePool.TempValue<T>(val);
		System.Type type = typeof(T);
		string typeName = GameUtils.GetTypeStr(type.Name);
		switch(typeName)
		{
			case "Int":
				success = TrySetInt(cls, key, outValue);
				break;
			case "Long":
				success = TrySetLong(cls, key, outValue);
				break;
			case "Float":
				success = TrySetFloat(cls, key, outValue);
				break;
			case "Bool":
				success = TrySetBool(cls, key, outValue);
				break;
			case "Byte":
				success = TrySetByte(cls, key, outValue);
				break;
			case "String":
				success = TrySetString(cls, key, outValue);
				break;
			case "Double":
				success = TrySetDouble(cls, key, outValue);
				break;
			case "Int[]":
				success = TrySetIntArray(cls, key, outValue);
				break;
			case "Long[]":
				success = TrySetLongArray(cls, key, outValue);
				break;
			case "Float[]":
				success = TrySetFloatArray(cls, key, outValue);
				break;
			case "Bool[]":
				success = TrySetBoolArray(cls, key, outValue);
				break;
			case "Byte[]":
				success = TrySetByteArray(cls, key, outValue);
				break;
			case "String[]":
				success = TrySetStringArray(cls, key, outValue);
				break;
			case "Double[]":
				success = TrySetDoubleArray(cls, key, outValue);
				break;
			// A T with no matching label writes nothing and falls through to the failure log
			// below.
			default:
				break;
		}
		// Every failed write, whether from an unmatched type label or an unknown key, logs the key
		// as an error but does not throw, so callers must check the return value.
		if(!success){
			Debug.LogError(string.Format("TrySet failed, key = {0}", key));
		}
		return success;
	}

	/// <summary>
	/// Writes the int fields; the set of keys matches TryGetInt exactly, so any key readable as int
	/// is also writable as int.
	/// </summary>
	private static bool TrySetInt(this CPointInvader cls, string key, MixedValue val)
	{
		bool success = false;
		switch(key)
		{
				case "size":
					cls.size = val.GetValue<int>();
					success = true;
					break;
				case "tileKey":
					cls.tileKey = val.GetValue<int>();
					success = true;
					break;
				case "pos":
					cls.pos = val.GetValue<int>();
					success = true;
					break;
				case "owner":
					cls.owner = val.GetValue<int>();
					success = true;
					break;
				default:
					break;
		}
		return success;
	}
	/// <summary>
	/// Has no cases, so every key fails; the same is true of the other setters below that have only
	/// a default branch.
	/// </summary>
	private static bool TrySetFloat(this CPointInvader cls, string key, MixedValue val)
	{
		bool success = false;
		switch(key)
		{
			default:
				break;
		}
		return success;
	}

	/// <summary>
	/// Writes the long fields, using the same three keys that TryGetLong reads.
	/// </summary>
	private static bool TrySetLong(this CPointInvader cls, string key, MixedValue val)
	{
		bool success = false;
		switch(key)
		{
				case "playerID":
					cls.playerID = val.GetValue<long>();
					success = true;
					break;
				case "unionID":
					cls.unionID = val.GetValue<long>();
					success = true;
					break;
				case "battleID":
					cls.battleID = val.GetValue<long>();
					success = true;
					break;
				default:
					break;
		}
		return success;
	}
	private static bool TrySetByte(this CPointInvader cls, string key, MixedValue val)
	{
		bool success = false;
		switch(key)
		{
			default:
				break;
		}
		return success;
	}

	/// <summary>
	/// Writes the string fields; these are the same seven keys that TryGetString reads.
	/// </summary>
	private static bool TrySetString(this CPointInvader cls, string key, MixedValue val)
	{
		bool success = false;
		switch(key)
		{
				case "point":
					cls.point = val.GetValue<string>();
					success = true;
					break;
				case "prefab":
					cls.prefab = val.GetValue<string>();
					success = true;
					break;
				case "pointType":
					cls.pointType = val.GetValue<string>();
					success = true;
					break;
				case "name":
					cls.name = val.GetValue<string>();
					success = true;
					break;
				case "unionFlag":
					cls.unionFlag = val.GetValue<string>();
					success = true;
					break;
				// After a Copy, this key and "gameObjectPrefName" are the only way to give the
				// game-object names a non-empty value.
				case "gameObjectName":
					cls.gameObjectName = val.GetValue<string>();
					success = true;
					break;
				case "gameObjectPrefName":
					cls.gameObjectPrefName = val.GetValue<string>();
					success = true;
					break;
				default:
					break;
		}
		return success;
	}
	private static bool TrySetBool(this CPointInvader cls, string key, MixedValue val)
	{
		bool success = false;
		switch(key)
		{
			default:
				break;
		}
		return success;
	}
	private static bool TrySetDouble(this CPointInvader cls, string key, MixedValue val)
	{
		bool success = false;
		switch(key)
		{
			default:
				break;
		}
		return success;
	}


	private static bool TrySetIntArray(this CPointInvader cls, string key, MixedValue val)
	{
		bool success = false;
		switch(key)
		{
			default:
				break;
		}
		return success;
	}
	private static bool TrySetFloatArray(this CPointInvader cls, string key, MixedValue val)
	{
		bool success = false;
		switch(key)
		{
			default:
				break;
		}
		return success;
	}
	private static bool TrySetLongArray(this CPointInvader cls, string key, MixedValue val)
	{
		bool success = false;
		switch(key)
		{
			default:
				break;
		}
		return success;
	}
	private static bool TrySetByteArray(this CPointInvader cls, string key, MixedValue val)
	{
		bool success = false;
		switch(key)
		{
			default:
				break;
		}
		return success;
	}
	private static bool TrySetStringArray(this CPointInvader cls, string key, MixedValue val)
	{
		bool success = false;
		switch(key)
		{
			default:
				break;
		}
		return success;
	}
	private static bool TrySetBoolArray(this CPointInvader cls, string key, MixedValue val)
	{
		bool success = false;
		switch(key)
		{
			default:
				break;
		}
		return success;
	}
	/// <summary>
	/// Assigns the unwrapped double[] to cls.extraArgs, which _TryGet&lt;double[]&gt; with key
	/// "extraArgs" then returns.
	/// </summary>
	private static bool TrySetDoubleArray(this CPointInvader cls, string key, MixedValue val)
	{
		bool success = false;
		switch(key)
		{
				case "extraArgs":
					cls.extraArgs = val.GetValue<double[]>();
					success = true;
					break;
				default:
					break;
		}
		return success;
	}

}
