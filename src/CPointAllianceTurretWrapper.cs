/*
 * Extension methods that fill a CPointAllianceTurret from a LuaWorldMapUtils.PointAllianceTurret
 * struct and let callers read or write its fields by string key and generic type. Copy takes the
 * shared identity and ownership fields from the struct's nested pointCommon and the remaining
 * fields from the struct itself. _TryGet and _TrySet turn typeof(T).Name into a type label with
 * GameUtils.GetTypeStr, then pass control to a per-type helper whose switch on the key picks the
 * field, with values carried as MixedValue from MixValuePool. A field is reached only when both
 * its key and its declared type match. Only the int, long, string and double helpers have keys;
 * every other helper returns false.
 */
using UnityEngine;

public static class CPointAllianceTurretWrapper {

    /// <summary>
    /// Passing the struct by ref lets it be read in place without copying it into the call. Fields
    /// from pointCommon are assigned first, then the fields declared on the struct itself.
    /// </summary>
    public static void Copy(this CPointAllianceTurret cls, ref LuaWorldMapUtils.PointAllianceTurret pointStruct) {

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
        cls.unionIcon = pointStruct.unionIcon;
        cls.unionName = pointStruct.unionName;
        cls.state = pointStruct.state;
        cls.endTime = pointStruct.endTime;
        cls.delTime = pointStruct.delTime;
        cls.nextTime = pointStruct.nextTime;
        // The struct has no game-object names, so both are reset to empty. Without this, a reused
        // object would keep the names it had before.
        cls.gameObjectName = string.Empty;
        cls.gameObjectPrefName = string.Empty;
    }

	/// <summary>
	/// Returns true only when T's label has a helper and that helper knows the key. For example,
	/// reading "level" as long gives false, because "level" is only listed in TryGetInt. No error
	/// is logged on failure, unlike _TrySet.
	/// </summary>
	public static bool _TryGet<T>(this CPointAllianceTurret cls, string key, out T val) {
		var ret = false;
		// Every branch below reassigns v, so this initial value is never the one read at the end.
		var v = default(MixedValue);
		switch(GameUtils.GetTypeStr(typeof(T).Name)) {
		case "Int":
			ret = cls.TryGetInt(key, out v);
			break;
		case "Long":
			ret = cls.TryGetLong(key, out v);
			break;
		case "Float":
			ret = cls.TryGetFloat(key, out v);
			break;
		case "Bool":
			ret = cls.TryGetBool(key, out v);
			break;
		case "Byte":
			ret = cls.TryGetByte(key, out v);
			break;
		case "String":
			ret = cls.TryGetString(key, out v);
			break;
		case "Double":
			ret = cls.TryGetDouble(key, out v);
			break;
		case "Int[]":
			ret = cls.TryGetIntArray(key, out v);
			break;
		case "Long[]":
			ret = cls.TryGetLongArray(key, out v);
			break;
		case "Float[]":
			ret = cls.TryGetFloatArray(key, out v);
			break;
		case "Bool[]":
			ret = cls.TryGetBoolArray(key, out v);
			break;
		case "Byte[]":
			ret = cls.TryGetByteArray(key, out v);
			break;
		case "String[]":
			ret = cls.TryGetStringArray(key, out v);
			break;
		case "Double[]":
			ret = cls.TryGetDoubleArray(key, out v);
			break;
		default:
			// An unlisted type label leaves ret false but still supplies a default of type T, so
			// the GetValue<T> call below has something to read.
			v = MixValuePool.Default<T>();
			break;
		}
		// On a missed key, each helper has already set val to the default of its own type, so the
		// caller receives that default.
		val = v.GetValue<T>();
		return ret;
	}

	/// <summary>
	/// Covers the five int fields: level, state, tileKey, pos and owner. val is preset to the int
	/// default so the out parameter is assigned even when no key matches.
	/// </summary>
	static bool TryGetInt(this CPointAllianceTurret cls, string key, out MixedValue val) {
		val = MixValuePool.Default<int>();
		var ret = false;
		switch(key) {
		case "level":
			val = MixValuePool.TempValue(cls.level);
			ret = true;
			break;
		case "state":
			val = MixValuePool.TempValue(cls.state);
			ret = true;
			break;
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
		}
		return ret;
	}

	/// <summary>
	/// Has no keys, so a float read always returns false with the float default.
	/// </summary>
	static bool TryGetFloat(this CPointAllianceTurret cls, string key, out MixedValue val) {
		val = MixValuePool.Default<float>();
		var ret = false;
		switch(key) {
		}
		return ret;
	}

	/// <summary>
	/// Covers the three long identifiers copied from pointCommon: playerID, unionID and battleID.
	/// </summary>
	static bool TryGetLong(this CPointAllianceTurret cls, string key, out MixedValue val) {
		val = MixValuePool.Default<long>();
		var ret = false;
		switch(key) {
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
		}
		return ret;
	}

	/// <summary>
	/// Has no keys, so a byte read always returns false.
	/// </summary>
	static bool TryGetByte(this CPointAllianceTurret cls, string key, out MixedValue val) {
		val = MixValuePool.Default<byte>();
		var ret = false;
		switch(key) {
		}
		return ret;
	}

	/// <summary>
	/// Covers the nine string fields, including gameObjectName and gameObjectPrefName, which Copy
	/// resets to empty.
	/// </summary>
	static bool TryGetString(this CPointAllianceTurret cls, string key, out MixedValue val) {
		val = MixValuePool.Default<string>();
		var ret = false;
		switch(key) {
		case "point":
			val = MixValuePool.TempValue(cls.point);
			ret = true;
			break;
		case "prefab":
			val = MixValuePool.TempValue(cls.prefab);
			ret = true;
			break;
		case "unionName":
			val = MixValuePool.TempValue(cls.unionName);
			ret = true;
			break;
		case "unionIcon":
			val = MixValuePool.TempValue(cls.unionIcon);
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
		}
		return ret;
	}

	/// <summary>
	/// Has no keys, so a bool read always returns false.
	/// </summary>
	static bool TryGetBool(this CPointAllianceTurret cls, string key, out MixedValue val) {
		val = MixValuePool.Default<bool>();
		var ret = false;
		switch(key) {
		}
		return ret;
	}

	/// <summary>
	/// Covers the three double time fields: endTime, delTime and nextTime.
	/// </summary>
	static bool TryGetDouble(this CPointAllianceTurret cls, string key, out MixedValue val) {
		val = MixValuePool.Default<double>();
		var ret = false;
		switch(key) {
		case "endTime":
			val = MixValuePool.TempValue(cls.endTime);
			ret = true;
			break;
		case "delTime":
			val = MixValuePool.TempValue(cls.delTime);
			ret = true;
			break;
		case "nextTime":
			val = MixValuePool.TempValue(cls.nextTime);
			ret = true;
			break;
		}
		return ret;
	}

	/// <summary>
	/// None of the array helpers, from here to the end of the read section, has keys. Any
	/// array-typed _TryGet therefore returns false with that array type's default.
	/// </summary>
	static bool TryGetIntArray(this CPointAllianceTurret cls, string key, out MixedValue val) {
		val = MixValuePool.Default<int[]>();
		var ret = false;
		switch(key) {
		}
		return ret;
	}

	static bool TryGetFloatArray(this CPointAllianceTurret cls, string key, out MixedValue val) {
		val = MixValuePool.Default<float[]>();
		var ret = false;
		switch(key) {
		}
		return ret;
	}

	static bool TryGetLongArray(this CPointAllianceTurret cls, string key, out MixedValue val) {
		val = MixValuePool.Default<long[]>();
		var ret = false;
		switch(key) {
		}
		return ret;
	}

	static bool TryGetByteArray(this CPointAllianceTurret cls, string key, out MixedValue val) {
		val = MixValuePool.Default<byte[]>();
		var ret = false;
		switch(key) {
		}
		return ret;
	}

	static bool TryGetStringArray(this CPointAllianceTurret cls, string key, out MixedValue val) {
		val = MixValuePool.Default<string[]>();
		var ret = false;
		switch(key) {
		}
		return ret;
	}

	static bool TryGetBoolArray(this CPointAllianceTurret cls, string key, out MixedValue val) {
		val = MixValuePool.Default<bool[]>();
		var ret = false;
		switch(key) {
		}
		return ret;
	}

	static bool TryGetDoubleArray(this CPointAllianceTurret cls, string key, out MixedValue val) {
		val = MixValuePool.Default<double[]>();
		var ret = false;
		switch(key) {
		}
		return ret;
	}

	/// <summary>
	/// Wraps val in a MixedValue once, then sends that wrapper to the helper chosen by T's label.
	/// The key set for each type matches the matching TryGet helper, so a key that can be read as
	/// some type can be written as that same type.
	/// </summary>
	public static bool _TrySet<T>(this CPointAllianceTurret cls, string key, T val) {
		var ret        = false;
		var mixedVal = MixValuePool.TempValue(val);
		switch(GameUtils.GetTypeStr(typeof(T).Name)) {
		case "Int":
			ret = cls.TrySetInt(key, mixedVal);
			break;
		case "Long":
			ret = cls.TrySetLong(key, mixedVal);
			break;
		case "Float":
			ret = cls.TrySetFloat(key, mixedVal);
			break;
		case "Bool":
			ret = cls.TrySetBool(key, mixedVal);
			break;
		case "Byte":
			ret = cls.TrySetByte(key, mixedVal);
			break;
		case "String":
			ret = cls.TrySetString(key, mixedVal);
			break;
		case "Double":
			ret = cls.TrySetDouble(key, mixedVal);
			break;
		case "Int[]":
			ret = cls.TrySetIntArray(key, mixedVal);
			break;
		case "Long[]":
			ret = cls.TrySetLongArray(key, mixedVal);
			break;
		case "Float[]":
			ret = cls.TrySetFloatArray(key, mixedVal);
			break;
		case "Bool[]":
			ret = cls.TrySetBoolArray(key, mixedVal);
			break;
		case "Byte[]":
			ret = cls.TrySetByteArray(key, mixedVal);
			break;
		case "String[]":
			ret = cls.TrySetStringArray(key, mixedVal);
			break;
		case "Double[]":
			ret = cls.TrySetDoubleArray(key, mixedVal);
			break;
		}
		// Covers all three failure causes: an unlisted type label (the switch has no default
		// branch), an unknown key, or a key listed under a different type. Each logs the key and
		// returns false, and no field is changed.
		if(!ret) Debug.LogError(string.Format("TrySet failed, key = {0}", key));
		return ret;
	}

	/// <summary>
	/// Each matched key unwraps the value as int and stores it in the same field that TryGetInt
	/// reads for that key.
	/// </summary>
	static bool TrySetInt(this CPointAllianceTurret cls, string key, MixedValue val) {
		var ret    = false;
		switch(key) {
		case "level":
			cls.level = val.GetValue<int>();
			ret = true;
			break;
		case "state":
			cls.state = val.GetValue<int>();
			ret = true;
			break;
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
		}
		return ret;
	}

	/// <summary>
	/// Has no keys, so setting a float always fails and triggers the error log in _TrySet.
	/// </summary>
	static bool TrySetFloat(this CPointAllianceTurret cls, string key, MixedValue val) {
		var ret    = false;
		switch(key) {
		}
		return ret;
	}

	/// <summary>
	/// Writes playerID, unionID or battleID. These are the same fields Copy fills from pointCommon,
	/// so a later Copy overwrites them.
	/// </summary>
	static bool TrySetLong(this CPointAllianceTurret cls, string key, MixedValue val) {
		var ret    = false;
		switch(key) {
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
		}
		return ret;
	}

	/// <summary>
	/// Has no keys, so setting a byte always fails.
	/// </summary>
	static bool TrySetByte(this CPointAllianceTurret cls, string key, MixedValue val) {
		var ret    = false;
		switch(key) {
		}
		return ret;
	}

	/// <summary>
	/// This is the only way shown here to set gameObjectName and gameObjectPrefName after Copy has
	/// reset them to empty.
	/// </summary>
	static bool TrySetString(this CPointAllianceTurret cls, string key, MixedValue val) {
		var ret    = false;
		switch(key) {
		case "point":
			cls.point = val.GetValue<string>();
			ret = true;
			break;
		case "prefab":
			cls.prefab = val.GetValue<string>();
			ret = true;
			break;
		case "unionName":
			cls.unionName = val.GetValue<string>();
			ret = true;
			break;
		case "unionIcon":
			cls.unionIcon = val.GetValue<string>();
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
		}
		return ret;
	}

	/// <summary>
	/// Has no keys, so setting a bool always fails.
	/// </summary>
	static bool TrySetBool(this CPointAllianceTurret cls, string key, MixedValue val) {
		var ret    = false;
		switch(key) {
		}
		return ret;
	}

	/// <summary>
	/// Writes one of the three double time fields.
	/// </summary>
	static bool TrySetDouble(this CPointAllianceTurret cls, string key, MixedValue val) {
		var ret    = false;
		switch(key) {
		case "endTime":
			cls.endTime = val.GetValue<double>();
			ret = true;
			break;
		case "delTime":
			cls.delTime = val.GetValue<double>();
			ret = true;
			break;
		case "nextTime":
			cls.nextTime = val.GetValue<double>();
			ret = true;
			break;
		}
		return ret;
	}

	/// <summary>
	/// None of the array setters, from here to the end of the file, has keys. Any array-typed
	/// _TrySet therefore logs an error and returns false.
	/// </summary>
	static bool TrySetIntArray(this CPointAllianceTurret cls, string key, MixedValue val) {
		var ret    = false;
		switch(key) {
		}
		return ret;
	}

	static bool TrySetFloatArray(this CPointAllianceTurret cls, string key, MixedValue val) {
		var ret    = false;
		switch(key) {
		}
		return ret;
	}

	static bool TrySetLongArray(this CPointAllianceTurret cls, string key, MixedValue val) {
		var ret    = false;
		switch(key) {
		}
		return ret;
	}

	static bool TrySetByteArray(this CPointAllianceTurret cls, string key, MixedValue val) {
		var ret    = false;
		switch(key) {
		}
		return ret;
	}

	static bool TrySetStringArray(this CPointAllianceTurret cls, string key, MixedValue val) {
		var ret    = false;
		switch(key) {
		}
		return ret;
	}

	static bool TrySetBoolArray(this CPointAllianceTurret cls, string key, MixedValue val) {
		var ret    = false;
		switch(key) {
		}
		return ret;
	}

	static bool TrySetDoubleArray(this CPointAllianceTurret cls, string key, MixedValue val) {
		var ret    = false;
		switch(key) {
		}
		return ret;
	}


}
