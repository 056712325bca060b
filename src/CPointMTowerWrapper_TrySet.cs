public static partial class CPointMTowerWrapper
{
#region TrySet
	/// <summary>
	/// Writes val into the field named key. The value is wrapped once in a pooled MixedValue, the
	/// type string of T picks one typed setter, and that setter unwraps it with the field's own
	/// type. Any miss, including a type string with no branch, leaves the object unchanged, logs an
	/// error through Unity and returns false.
	/// </summary>
	public static bool _TrySet<T>(this CPointMTower cls, string key, T val)
	{
		bool isValid = false;
		MixedValue tmpVal = MixValuePool.TempValue(val);

		// Example: a double sent for occTime reaches TrySetDouble and succeeds. A value whose type
		// string is Int sent for occTime reaches TrySetInt, which has no such key, so nothing is
		// written.
		switch (GameUtils.GetTypeStr(typeof(T).Name))
		{
		case "Int"	: isValid = cls.TrySetInt(key, tmpVal); break;
		case "Long"	: isValid = cls.TrySetLong(key, tmpVal); break;
		case "Float"	: isValid = cls.TrySetFloat(key, tmpVal); break;
		case "Bool"	: isValid = cls.TrySetBool(key, tmpVal); break;
		case "Byte"	: isValid = cls.TrySetByte(key, tmpVal); break;
		case "String"	: isValid = cls.TrySetString(key, tmpVal); break;
		case "Double"	: isValid = cls.TrySetDouble(key, tmpVal); break;
		case "Int[]"	: isValid = cls.TrySetIntArray(key, tmpVal); break;
		case "Long[]"	: isValid = cls.TrySetLongArray(key, tmpVal); break;
		case "Float[]"	: isValid = cls.TrySetFloatArray(key, tmpVal); break;
		case "Bool[]"	: isValid = cls.TrySetBoolArray(key, tmpVal); break;
		case "Byte[]"	: isValid = cls.TrySetByteArray(key, tmpVal); break;
		case "String[]"	: isValid = cls.TrySetStringArray(key, tmpVal); break;
		case "Double[]"	: isValid = cls.TrySetDoubleArray(key, tmpVal); break;
		}

		// The log names only the key, not the type, so a wrong type and an unknown key give the
		// same message.
		if(!isValid){
			UnityEngine.Debug.LogError(string.Format("TrySet failed, key = {0}", key));
		}
		return isValid;
	}
	
	/// <summary>
	/// Each typed setter returns true only when key matches a field of its type. String switches
	/// are ordinal, and a null or unknown key matches nothing and returns false without touching
	/// the object.
	/// </summary>
	static bool TrySetInt(this CPointMTower cls, string key, MixedValue val)
	{
		bool isValid = false;
		switch (key)
		{
		case "checkPoint":		cls.checkPoint = val.GetValue<int>();		isValid = true; break;
		case "holeNpcID":		cls.holeNpcID = val.GetValue<int>();		isValid = true; break;
		case "battleAtkCnt":		cls.battleAtkCnt = val.GetValue<int>();		isValid = true; break;
		case "tileKey":			cls.tileKey = val.GetValue<int>();		isValid = true; break;
		case "pos":			cls.pos = val.GetValue<int>();			isValid = true; break;
		case "owner":			cls.owner = val.GetValue<int>();		isValid = true; break;
		}

		return isValid;
	}
	
	/// <summary>
	/// No float field exists, so every call fails and triggers the error log in _TrySet.
	/// </summary>
	static bool TrySetFloat(this CPointMTower cls, string key, MixedValue val)
	{
		bool isValid = false;
		switch (key)
		{
		}

		return isValid;
	}
	
	static bool TrySetLong(this CPointMTower cls, string key, MixedValue val)
	{
		bool isValid = false;
		switch (key)
		{
		// These three identifiers are writable only through the Long type string.
		case "playerID":		cls.playerID = val.GetValue<long>();		isValid = true; break;
		case "unionID":			cls.unionID = val.GetValue<long>();		isValid = true; break;
		case "battleID":		cls.battleID = val.GetValue<long>();		isValid = true; break;
		}

		return isValid;
	}
	
	/// <summary>
	/// No byte field exists; every key fails.
	/// </summary>
	static bool TrySetByte(this CPointMTower cls, string key, MixedValue val)
	{
		bool isValid = false;
		switch (key)
		{
		}

		return isValid;
	}
	
	/// <summary>
	/// Setting gameObjectName or gameObjectPrefName lasts only until the next Copy, which clears
	/// both; Copy also replaces the other string fields from the struct.
	/// </summary>
	static bool TrySetString(this CPointMTower cls, string key, MixedValue val)
	{
		bool isValid = false;
		switch (key)
		{
		case "point":			cls.point = val.GetValue<string>();		isValid = true; break;
		case "prefab":			cls.prefab = val.GetValue<string>();		isValid = true; break;
		case "unionIcon":		cls.unionIcon = val.GetValue<string>();		isValid = true; break;
		case "objName":			cls.objName = val.GetValue<string>();		isValid = true; break;
		case "towerName":		cls.towerName = val.GetValue<string>();		isValid = true; break;
		case "pointType":		cls.pointType = val.GetValue<string>();		isValid = true; break;
		case "name":			cls.name = val.GetValue<string>();		isValid = true; break;
		case "unionFlag":		cls.unionFlag = val.GetValue<string>();		isValid = true; break;
		case "gameObjectName":		cls.gameObjectName = val.GetValue<string>();	isValid = true; break;
		case "gameObjectPrefName":	cls.gameObjectPrefName = val.GetValue<string>();	isValid = true; break;
		}

		return isValid;
	}
	
	/// <summary>
	/// No bool field exists; every key fails.
	/// </summary>
	static bool TrySetBool(this CPointMTower cls, string key, MixedValue val)
	{
		bool isValid = false;
		switch (key)
		{
		}

		return isValid;
	}
	
	static bool TrySetDouble(this CPointMTower cls, string key, MixedValue val)
	{
		bool isValid = false;
		switch (key)
		{
		// The three time fields accept only a value whose type string is Double.
		case "occTime":			cls.occTime = val.GetValue<double>();		isValid = true; break;
		case "endTime":			cls.endTime = val.GetValue<double>();		isValid = true; break;
		case "recoveryTime":		cls.recoveryTime = val.GetValue<double>();		isValid = true; break;
		}

		return isValid;
	}
	
	/// <summary>
	/// The int, float, long, byte, string and bool array setters have no cases, so each fails for
	/// every key.
	/// </summary>
	static bool TrySetIntArray(this CPointMTower cls, string key, MixedValue val)
	{
		bool isValid = false;
		switch (key)
		{
		}

		return isValid;
	}
	
	static bool TrySetFloatArray(this CPointMTower cls, string key, MixedValue val)
	{
		bool isValid = false;
		switch (key)
		{
		}

		return isValid;
	}
	
	static bool TrySetLongArray(this CPointMTower cls, string key, MixedValue val)
	{
		bool isValid = false;
		switch (key)
		{
		}

		return isValid;
	}
	
	static bool TrySetByteArray(this CPointMTower cls, string key, MixedValue val)
	{
		bool isValid = false;
		switch (key)
		{
		}

		return isValid;
	}
	
	static bool TrySetStringArray(this CPointMTower cls, string key, MixedValue val)
	{
		bool isValid = false;
		switch (key)
		{
		}

		return isValid;
	}
	
	static bool TrySetBoolArray(this CPointMTower cls, string key, MixedValue val)
	{
		bool isValid = false;
		switch (key)
		{
		}

		return isValid;
	}
	
	static bool TrySetDoubleArray(this CPointMTower cls, string key, MixedValue val)
	{
		bool isValid = false;
		switch (key)
		{
		// extraArgs takes the array reference carried by val; it is the only array field that can
		// be set.
		case "extraArgs":		cls.extraArgs = val.GetValue<double[]>();		isValid = true; break;
		}

		return isValid;
	}
	
#endregion // TrySet
}
