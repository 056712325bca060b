/// <summary>
/// Gives string-keyed, generically typed read and write access to the fields of a CPointEmptyCity,
/// plus a bulk fill from a PointEmptyCity struct. _TryGet and _TrySet map T to a type string via
/// GameUtils.GetTypeStr, pass the call to the helper for that type, and that helper matches the key
/// against field names. Values travel as MixedValue objects from MixValuePool. Only the int, long
/// and string helpers have any keys; every other helper matches nothing and returns false. A failed
/// read returns false with a default value, and a failed write is also logged as an error.
/// </summary>
public static class CPointEmptyCityWrapper
{
	/// <summary>
	/// Fields shared by every point kind are read from pointStruct.pointCommon and the rest from
	/// the struct itself; the struct is passed by ref, so it is read in place rather than copied
	/// for the call.
	/// </summary>
	public static void Copy (this CPointEmptyCity cls, ref LuaWorldMapUtils.PointEmptyCity pointStruct)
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
		cls.state = pointStruct.state;
		cls.point = pointStruct.point;
		cls.prefab = pointStruct.prefab;
		cls.stype = pointStruct.stype;
		cls.si = pointStruct.si;
		cls.holeNpcID = pointStruct.holeNpcID;
		// The struct has no game-object names, so both are set to empty, which clears any names
		// the object held before the copy.
		cls.gameObjectName = string.Empty;
		cls.gameObjectPrefName = string.Empty;
	}

	/// <summary>
	/// Returns true only when both the type of T and the key match a field. The key match is exact
	/// and case-sensitive, and a field is reachable only through its own type, so asking for
	/// "playerID" as int fails because only the long helper knows it.
	/// </summary>
	public static bool _TryGet<T> (this CPointEmptyCity cls, string key, out T val)
	{
		bool ret = false;
		MixedValue mv;
		System.Type t = typeof(T);
		// The case labels expect the string GetTypeStr returns for the CLR type name, such as
		// "Int" or "String[]"; any other result falls to the default branch.
		string tStr = GameUtils.GetTypeStr(t.Name);
		switch(tStr)
		{
		case "Int":
			ret = cls.TryGetInt(key, out mv);
			break;
		case "Long":
			ret = cls.TryGetLong(key, out mv);
			break;
		case "Float":
			ret = cls.TryGetFloat(key, out mv);
			break;
		case "Bool":
			ret = cls.TryGetBool(key, out mv);
			break;
		case "Byte":
			ret = cls.TryGetByte(key, out mv);
			break;
		case "String":
			ret = cls.TryGetString(key, out mv);
			break;
		case "Double":
			ret = cls.TryGetDouble(key, out mv);
			break;
		case "Int[]":
			ret = cls.TryGetIntArray(key, out mv);
			break;
		case "Long[]":
			ret = cls.TryGetLongArray(key, out mv);
			break;
		case "Float[]":
			ret = cls.TryGetFloatArray(key, out mv);
			break;
		case "Bool[]":
			ret = cls.TryGetBoolArray(key, out mv);
			break;
		case "Byte[]":
			ret = cls.TryGetByteArray(key, out mv);
			break;
		case "String[]":
			ret = cls.TryGetStringArray(key, out mv);
			break;
		case "Double[]":
			ret = cls.TryGetDoubleArray(key, out mv);
			break;
		default:
			// An unsupported T still gets a default MixedValue so that val can be assigned below,
			// and ret stays false.
			mv = MixValuePool.Default<T>();
			break;
		}
		// Runs on success and failure alike, so on a miss the caller receives the default the
		// chosen helper stored before its switch.
		val = mv.GetValue<T>();
		return ret; 
	}

	/// <summary>
	/// Covers the seven int fields; a key not listed here keeps the default int set first and
	/// returns false.
	/// </summary>
	static bool TryGetInt (this CPointEmptyCity cls, string key, out MixedValue val)
	{
		// Set before the switch because an out parameter must be assigned on every path, including
		// a key that matches no case.
		val = MixValuePool.Default<int>();
		bool ret = false;
		switch(key)
		{
		case "state":
			val = MixValuePool.TempValue<int>(cls.state);
			ret = true;
		break;
		case "stype":
			val = MixValuePool.TempValue<int>(cls.stype);
			ret = true;
		break;
		case "si":
			val = MixValuePool.TempValue<int>(cls.si);
			ret = true;
		break;
		case "holeNpcID":
			val = MixValuePool.TempValue<int>(cls.holeNpcID);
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
	/// No float field is keyed, so this always returns false with the default float; the byte,
	/// bool, double and array getters below behave the same way for their types.
	/// </summary>
	static bool TryGetFloat (this CPointEmptyCity cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<float>();
		bool ret = false;
		switch(key)
		{
		}	
		return ret;
	}
	/// <summary>
	/// Covers playerID, unionID and battleID, the three long fields.
	/// </summary>
	static bool TryGetLong (this CPointEmptyCity cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<long>();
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
	static bool TryGetByte (this CPointEmptyCity cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<byte>();
		bool ret = false;
		switch(key)
		{
		}	
		return ret;
	}
	/// <summary>
	/// Covers the seven string fields, including the two names that Copy resets to empty.
	/// </summary>
	static bool TryGetString (this CPointEmptyCity cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<string>();
		bool ret = false;
		switch(key)
		{
		case "point":
			val = MixValuePool.TempValue<string>(cls.point);
			ret = true;
		break;
		case "prefab":
			val = MixValuePool.TempValue<string>(cls.prefab);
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
	static bool TryGetBool (this CPointEmptyCity cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool>();
		bool ret = false;
		switch(key)
		{
		}	
		return ret;
	}
	static bool TryGetDouble (this CPointEmptyCity cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<double>();
		bool ret = false;
		switch(key)
		{
		}	
		return ret;
	}
	static bool TryGetIntArray (this CPointEmptyCity cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<int[]>();
		bool ret = false;
		switch(key)
		{
		}	
		return ret;
	}
	static bool TryGetFloatArray (this CPointEmptyCity cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<float[]>();
		bool ret = false;
		switch(key)
		{
		}	
		return ret;
	}
	static bool TryGetLongArray (this CPointEmptyCity cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<long[]>();
		bool ret = false;
		switch(key)
		{
		}	
		return ret;
	}
	static bool TryGetByteArray (this CPointEmptyCity cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<byte[]>();
		bool ret = false;
		switch(key)
		{
		}	
		return ret;
	}
	static bool TryGetStringArray (this CPointEmptyCity cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<string[]>();
		bool ret = false;
		switch(key)
		{
		}	
		return ret;
	}
	static bool TryGetBoolArray (this CPointEmptyCity cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool[]>();
		bool ret = false;
		switch(key)
		{
		}	
		return ret;
	}
	static bool TryGetDoubleArray (this CPointEmptyCity cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<double[]>();
		bool ret = false;
		switch(key)
		{
		}	
		return ret;
	}


	/// <summary>
	/// Mirrors _TryGet: the same type string picks a setter, and the setter matches the key.
	/// Example: _TrySet&lt;int&gt;(cls, "playerID", 5) reaches TrySetInt, which has no playerID
	/// case, so nothing is written, false is returned and an error is logged.
	/// </summary>
	public static bool _TrySet<T> (this CPointEmptyCity cls, string key, T val)
	{
		bool ret = false;
		// The value is wrapped once here so that every typed setter takes the same MixedValue
		// parameter.
		MixedValue mv = MixValuePool.TempValue<T>(val);
		System.Type t = typeof(T);
		string tStr = GameUtils.GetTypeStr(t.Name);
		// With no default case, an unrecognised type string leaves ret false and falls through to
		// the error log.
		switch(tStr)
		{
		case "Int":
			ret = TrySetInt(cls, key, mv);
			break;
		case "Long":
			ret = TrySetLong(cls, key, mv);
			break;
		case "Float":
			ret = TrySetFloat(cls, key, mv);
			break;
		case "Bool":
			ret = TrySetBool(cls, key, mv);
			break;
		case "Byte":
			ret = TrySetByte(cls, key, mv);
			break;
		case "String":
			ret = TrySetString(cls, key, mv);
			break;
		case "Double":
			ret = TrySetDouble(cls, key, mv);
			break;
		case "Int[]":
			ret = TrySetIntArray(cls, key, mv);
			break;
		case "Long[]":
			ret = TrySetLongArray(cls, key, mv);
			break;
		case "Float[]":
			ret = TrySetFloatArray(cls, key, mv);
			break;
		case "Bool[]":
			ret = TrySetBoolArray(cls, key, mv);
			break;
		case "Byte[]":
			ret = TrySetByteArray(cls, key, mv);
			break;
		case "String[]":
			ret = TrySetStringArray(cls, key, mv);
			break;
		case "Double[]":
			ret = TrySetDoubleArray(cls, key, mv);
			break;
		}
		// Logs only the key and not the type, so a failure caused by a wrong T looks the same in
		// the log as an unknown key.
		if (!ret)
		{
			UnityEngine.Debug.LogError(string.Format("TrySet failed, key = {0}", key));
		}
		return ret; 
	}
	
	/// <summary>
	/// Each case writes one int field and reports success; an unlisted key leaves the object
	/// unchanged.
	/// </summary>
	static bool TrySetInt (this CPointEmptyCity cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		case "state":
			cls.state = val.GetValue<int>();
			ret = true;
		break;
		case "stype":
			cls.stype = val.GetValue<int>();
			ret = true;
		break;
		case "si":
			cls.si = val.GetValue<int>();
			ret = true;
		break;
		case "holeNpcID":
			cls.holeNpcID = val.GetValue<int>();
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
	/// No float field is keyed, so any float write fails and _TrySet logs it; the byte, bool,
	/// double and array setters that follow likewise always return false.
	/// </summary>
	static bool TrySetFloat (this CPointEmptyCity cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		}	
		return ret;
	}
	static bool TrySetLong (this CPointEmptyCity cls, string key, MixedValue val)
	{
		bool ret = false;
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
		}	
		return ret;
	}
	static bool TrySetByte (this CPointEmptyCity cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		}	
		return ret;
	}
	/// <summary>
	/// Also writes the two game-object names, which any later Copy call resets to empty.
	/// </summary>
	static bool TrySetString (this CPointEmptyCity cls, string key, MixedValue val)
	{
		bool ret = false;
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
	static bool TrySetBool (this CPointEmptyCity cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		}	
		return ret;
	}
	static bool TrySetDouble (this CPointEmptyCity cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		}	
		return ret;
	}
	static bool TrySetIntArray (this CPointEmptyCity cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		}	
		return ret;
	}
	static bool TrySetFloatArray (this CPointEmptyCity cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		}	
		return ret;
	}
	static bool TrySetLongArray (this CPointEmptyCity cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		}	
		return ret;
	}
	static bool TrySetByteArray (this CPointEmptyCity cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		}	
		return ret;
	}
	static bool TrySetStringArray (this CPointEmptyCity cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		}	
		return ret;
	}
	static bool TrySetBoolArray (this CPointEmptyCity cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		}	
		return ret;
	}
	/// <summary>
	/// Like the other array setters, this has no keys, so writes of double[] values always fail.
	/// </summary>
	static bool TrySetDoubleArray (this CPointEmptyCity cls, string key, MixedValue val)
	{
		bool ret = false;
		switch(key)
		{
		}	
		return ret;
	}

}
