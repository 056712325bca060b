//-- Copy Function
using System;

/// <summary>
/// Extension methods that fill a CPointRes from a LuaWorldMapUtils.PointRes and read or write its
/// fields by key name. The generic entry points pick a typed helper from the type string that
/// GameUtils.GetTypeStr returns for T. That helper then switches on the exact key.
/// </summary>
public static class CPointResWrapper
{
    // Copy from LuaWorldMapUtils.PointRes
	public static void Copy(this CPointRes cls, ref LuaWorldMapUtils.PointRes pointStruct)
    {
		// PointCommon
		cls.pointType = pointStruct.pointCommon.pointType;
		// The pointCommon fields are flattened onto cls next to the resource fields below. The
		// struct comes in by ref, so it is read in place without being copied, and nothing in it
		// is changed.
		cls.tileKey = pointStruct.pointCommon.tileKey;
		cls.pos = pointStruct.pointCommon.pos;
		cls.playerID = pointStruct.pointCommon.playerID;
		cls.name = pointStruct.pointCommon.name;
		cls.unionID = pointStruct.pointCommon.unionID;
		cls.unionFlag = pointStruct.pointCommon.unionFlag;
		cls.owner = pointStruct.pointCommon.owner;
		cls.battleID = pointStruct.pointCommon.battleID;
			
		// These fields sit directly on the struct. Together with the pointCommon block, they are
		// the same keys that the getter and setter switches below recognise.
		cls.level = pointStruct.level;
		cls.resType = pointStruct.resType;
		cls.strategySide = pointStruct.strategySide;
		cls.playerIcon = pointStruct.playerIcon;
		cls.isGarrison = pointStruct.isGarrison;
		cls.isBooty = pointStruct.isBooty;
		cls.protectEndTime = pointStruct.protectEndTime;
		cls.isInMission = pointStruct.isInMission;
		cls.TipType = pointStruct.TipType;
		cls.TipArgs = pointStruct.TipArgs;
		cls.TipTime = pointStruct.TipTime;
		cls.scoutState = pointStruct.scoutState;
		// These two fields are not taken from the struct. Each Copy resets them to empty, so a
		// name stored earlier through _TrySet is lost when the point is copied again.
		cls.gameObjectName = string.Empty;
		cls.gameObjectPrefName = string.Empty;
    }

	//-- GenTryGet
	public static bool _TryGet<T>(this CPointRes cls, string key, out T val)
	{
		// Returns true only when the type string for T picks a helper and that helper recognises
		// key. On false, val still holds a value: the helper's pooled default, or Default<T>()
		// when no helper matches.
		var result = false;
		MixedValue mixedVal;
		// switch type
		Type type = typeof(T);
		// The switch matches labels such as "Int" or "Long[]", so routing depends on whatever
		// GetTypeStr returns for type.Name. A type with no matching label falls to default.
		string typeStr = GameUtils.GetTypeStr( type.Name );

		switch(typeStr)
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
			default:
				// An unsupported T skips all key lookups. For example, _TryGet<char> returns false
				// with the pooled default for char, whatever the key.
				mixedVal = MixValuePool.Default<T>();
				result = false;
				break;
		}

		// GetValue<T> unwraps whatever the chosen helper produced. For key "level" routed to
		// TryGetInt, val receives cls.level and the method returns true.
		val = mixedVal.GetValue<T>();
		return result;
	}

	/// <summary>
	/// Starts from the pooled int default, so an unknown key leaves that default in val. Keys are
	/// matched by exact, case-sensitive string comparison, and a null key falls through to default.
	/// </summary>
	private static bool TryGetInt(this CPointRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<int>();
		var result = false;
		switch(key)
		{
			case "level":
				val = MixValuePool.TempValue<int>( cls.level );
				result = true;
				break;
			case "resType":
				val = MixValuePool.TempValue<int>( cls.resType );
				result = true;
				break;
			case "strategySide":
				val = MixValuePool.TempValue<int>( cls.strategySide );
				result = true;
				break;
			// isGarrison, isBooty and isInMission are served only here, as ints. A request for
			// them under the "Bool" type string reaches TryGetBool, which has no cases and returns
			// false.
			case "isGarrison":
				val = MixValuePool.TempValue<int>( cls.isGarrison );
				result = true;
				break;
			case "isBooty":
				val = MixValuePool.TempValue<int>( cls.isBooty );
				result = true;
				break;
			case "isInMission":
				val = MixValuePool.TempValue<int>( cls.isInMission );
				result = true;
				break;
			case "scoutState":
				val = MixValuePool.TempValue<int>( cls.scoutState );
				result = true;
				break;
			case "tileKey":
				val = MixValuePool.TempValue<int>( cls.tileKey );
				result = true;
				break;
			case "pos":
				val = MixValuePool.TempValue<int>( cls.pos );
				result = true;
				break;
			case "owner":
				val = MixValuePool.TempValue<int>( cls.owner );
				result = true;
				break;
			default:
				break;
		}
		return result;
	}

	/// <summary>
	/// Has no cases, so every key returns false and val stays the pooled float default.
	/// </summary>
	private static bool TryGetFloat(this CPointRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<float>();
		var result = false;
		switch(key)
		{
			default:
				break;
		}
		return result;
	}

	/// <summary>
	/// Only playerID, unionID and battleID are read as long. Asking for one of them through the
	/// "Int" path matches nothing in TryGetInt and returns false.
	/// </summary>
	private static bool TryGetLong(this CPointRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<long>();
		var result = false;
		switch(key)
		{
			case "playerID":
				val = MixValuePool.TempValue<long>( cls.playerID );
				result = true;
				break;
			case "unionID":
				val = MixValuePool.TempValue<long>( cls.unionID );
				result = true;
				break;
			case "battleID":
				val = MixValuePool.TempValue<long>( cls.battleID );
				result = true;
				break;
			default:
				break;
		}
		return result;
	}

	/// <summary>
	/// Has no cases, so every key returns false with the pooled byte default.
	/// </summary>
	private static bool TryGetByte(this CPointRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<byte>();
		var result = false;
		switch(key)
		{
			default:
				break;
		}
		return result;
	}

	/// <summary>
	/// Covers the string fields, including gameObjectName and gameObjectPrefName, which Copy leaves
	/// empty. A stored null string is returned as is and still counts as success.
	/// </summary>
	private static bool TryGetString(this CPointRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<string>();
		var result = false;
		switch(key)
		{
			case "playerIcon":
				val = MixValuePool.TempValue<string>( cls.playerIcon );
				result = true;
				break;
			// The keys TipType, TipArgs and TipTime start with capitals, unlike the other keys.
			// The match is exact, so "tipType" falls to default.
			case "TipType":
				val = MixValuePool.TempValue<string>( cls.TipType );
				result = true;
				break;
			case "TipArgs":
				val = MixValuePool.TempValue<string>( cls.TipArgs );
				result = true;
				break;
			case "pointType":
				val = MixValuePool.TempValue<string>( cls.pointType );
				result = true;
				break;
			case "name":
				val = MixValuePool.TempValue<string>( cls.name );
				result = true;
				break;
			case "unionFlag":
				val = MixValuePool.TempValue<string>( cls.unionFlag );
				result = true;
				break;
			case "gameObjectName":
				val = MixValuePool.TempValue<string>( cls.gameObjectName );
				result = true;
				break;
			case "gameObjectPrefName":
				val = MixValuePool.TempValue<string>( cls.gameObjectPrefName );
				result = true;
				break;
			default:
				break;
		}
		return result;
	}

	/// <summary>
	/// Has no cases, so every key returns false with the pooled bool default. The int flags are
	/// reachable only through TryGetInt.
	/// </summary>
	private static bool TryGetBool(this CPointRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool>();
		var result = false;
		switch(key)
		{
			default:
				break;
		}
		return result;
	}

	/// <summary>
	/// protectEndTime and TipTime are read only as double. Any other type string for these keys
	/// reaches a helper without them and returns false.
	/// </summary>
	private static bool TryGetDouble(this CPointRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<double>();
		var result = false;
		switch(key)
		{
			case "protectEndTime":
				val = MixValuePool.TempValue<double>( cls.protectEndTime );
				result = true;
				break;
			case "TipTime":
				val = MixValuePool.TempValue<double>( cls.TipTime );
				result = true;
				break;
			default:
				break;
		}
		return result;
	}


	/// <summary>
	/// This and the other array getters below have no cases, so each returns false with the pooled
	/// default for its array type.
	/// </summary>
	private static bool TryGetIntArray(this CPointRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<int[]>();
		var result = false;
		switch(key)
		{
			default:
				break;
		}
		return result;
	}

	/// <summary>
	/// Has no cases, so every key returns false with the pooled float array default.
	/// </summary>
	private static bool TryGetFloatArray(this CPointRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<float[]>();
		var result = false;
		switch(key)
		{
			default:
				break;
		}
		return result;
	}

	private static bool TryGetLongArray(this CPointRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<long[]>();
		var result = false;
		switch(key)
		{
			default:
				break;
		}
		return result;
	}

	private static bool TryGetByteArray(this CPointRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<byte[]>();
		var result = false;
		switch(key)
		{
			default:
				break;
		}
		return result;
	}

	private static bool TryGetStringArray(this CPointRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<string[]>();
		var result = false;
		switch(key)
		{
			default:
				break;
		}
		return result;
	}

	private static bool TryGetBoolArray(this CPointRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool[]>();
		var result = false;
		switch(key)
		{
			default:
				break;
		}
		return result;
	}

	private static bool TryGetDoubleArray(this CPointRes cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<double[]>();
		var result = false;
		switch(key)
		{
			default:
				break;
		}
		return result;
	}


	//-- GenTrySet
	public static bool _TrySet<T>(this CPointRes cls, string key, T val)
	{
		// Mirrors _TryGet, but writes. cls changes only when the type string picks a setter that
		// recognises key, and that setter assigns exactly one field.
		var result = false;
		// val is wrapped once before the switch, even when no setter will match, so every setter
		// reads the same MixedValue.
		MixedValue mixedVal = MixValuePool.TempValue<T>(val);
		// switch type
		Type type = typeof(T);
		string typeStr = GameUtils.GetTypeStr( type.Name );
		switch(typeStr)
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
			default:
				break;
		}

		// Any miss is logged with the key, whether from an unsupported T or from a key missing
		// under that type. For example, setting "level" through the "Long" path matches nothing in
		// TrySetLong and logs "TrySet failed, key = level".
		if(result == false)
			UnityEngine.Debug.LogError(string.Format("TrySet failed, key = {0}", key));

		return result;
	}

	/// <summary>
	/// Holds the same ten int keys as TryGetInt. Adding a field means adding it to both switches,
	/// otherwise a get and a set of the same key disagree.
	/// </summary>
	private static bool TrySetInt(this CPointRes cls, string key, MixedValue val)
	{
		var result = false;
		switch(key)
		{
			case "level":
				cls.level = val.GetValue<int>();
				result = true;
				break;
			case "resType":
				cls.resType = val.GetValue<int>();
				result = true;
				break;
			case "strategySide":
				cls.strategySide = val.GetValue<int>();
				result = true;
				break;
			case "isGarrison":
				cls.isGarrison = val.GetValue<int>();
				result = true;
				break;
			case "isBooty":
				cls.isBooty = val.GetValue<int>();
				result = true;
				break;
			case "isInMission":
				cls.isInMission = val.GetValue<int>();
				result = true;
				break;
			case "scoutState":
				cls.scoutState = val.GetValue<int>();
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
			default:
				break;
		}
		return result;
	}

	private static bool TrySetFloat(this CPointRes cls, string key, MixedValue val)
	{
		var result = false;
		switch(key)
		{
			default:
				break;
		}
		return result;
	}

	/// <summary>
	/// Writes only playerID, unionID and battleID. Other keys fall to default and leave cls
	/// unchanged.
	/// </summary>
	private static bool TrySetLong(this CPointRes cls, string key, MixedValue val)
	{
		var result = false;
		switch(key)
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
			default:
				break;
		}
		return result;
	}

	private static bool TrySetByte(this CPointRes cls, string key, MixedValue val)
	{
		var result = false;
		switch(key)
		{
			default:
				break;
		}
		return result;
	}

	/// <summary>
	/// Accepts the same eight keys as TryGetString. A null string in val is stored as given.
	/// </summary>
	private static bool TrySetString(this CPointRes cls, string key, MixedValue val)
	{
		var result = false;
		switch(key)
		{
			case "playerIcon":
				cls.playerIcon = val.GetValue<string>();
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
			// These names can be set here, but the next Copy overwrites them with empty strings.
			case "gameObjectName":
				cls.gameObjectName = val.GetValue<string>();
				result = true;
				break;
			case "gameObjectPrefName":
				cls.gameObjectPrefName = val.GetValue<string>();
				result = true;
				break;
			default:
				break;
		}
		return result;
	}

	/// <summary>
	/// Has no cases, so a bool write always fails and _TrySet logs it. The int flags must be set
	/// through the "Int" path.
	/// </summary>
	private static bool TrySetBool(this CPointRes cls, string key, MixedValue val)
	{
		var result = false;
		switch(key)
		{
			default:
				break;
		}
		return result;
	}

	/// <summary>
	/// Writes protectEndTime or TipTime and returns true. Any other key leaves cls unchanged.
	/// </summary>
	private static bool TrySetDouble(this CPointRes cls, string key, MixedValue val)
	{
		var result = false;
		switch(key)
		{
			case "protectEndTime":
				cls.protectEndTime = val.GetValue<double>();
				result = true;
				break;
			case "TipTime":
				cls.TipTime = val.GetValue<double>();
				result = true;
				break;
			default:
				break;
		}
		return result;
	}


	/// <summary>
	/// This and the remaining array setters have no cases, so every call returns false and _TrySet
	/// logs the key.
	/// </summary>
	private static bool TrySetIntArray(this CPointRes cls, string key, MixedValue val)
	{
		var result = false;
		switch(key)
		{
			default:
				break;
		}
		return result;
	}

	private static bool TrySetFloatArray(this CPointRes cls, string key, MixedValue val)
	{
		var result = false;
		switch(key)
		{
			default:
				break;
		}
		return result;
	}

	private static bool TrySetLongArray(this CPointRes cls, string key, MixedValue val)
	{
		var result = false;
		switch(key)
		{
			default:
				break;
		}
		return result;
	}

	private static bool TrySetByteArray(this CPointRes cls, string key, MixedValue val)
	{
		var result = false;
		switch(key)
		{
			default:
				break;
		}
		return result;
	}

	private static bool TrySetStringArray(this CPointRes cls, string key, MixedValue val)
	{
		var result = false;
		switch(key)
		{
			default:
				break;
		}
		return result;
	}

	private static bool TrySetBoolArray(this CPointRes cls, string key, MixedValue val)
	{
		var result = false;
		switch(key)
		{
			default:
				break;
		}
		return result;
	}

	/// <summary>
	/// Has no cases, so every key returns false and nothing on cls is written.
	/// </summary>
	private static bool TrySetDoubleArray(this CPointRes cls, string key, MixedValue val)
	{
		var result = false;
		switch(key)
		{
			default:
				break;
		}
		return result;
	}


}
