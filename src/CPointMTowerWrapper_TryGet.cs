public static partial class CPointMTowerWrapper
{
#region TryGet
	/// <summary>
	/// Looks a field up by name and by the type string of T. The type string picks one typed
	/// lookup, and the key must match a field in that lookup, so each field is reachable through
	/// one type only. On a miss, val holds the pooled default for the chosen type and the method
	/// returns false. A type string with no branch yields Default&lt;T&gt;() instead.
	/// </summary>
	public static bool _TryGet<T>(this CPointMTower cls, string key, out T val)
	{
		bool isValid = false;
		MixedValue tmpVal;
		switch (GameUtils.GetTypeStr(typeof(T).Name))
		{
		case "Int"	: isValid = cls.TryGetInt(key, out tmpVal); break;
		case "Long"	: isValid = cls.TryGetLong(key, out tmpVal); break;
		case "Float"	: isValid = cls.TryGetFloat(key, out tmpVal); break;
		case "Bool"	: isValid = cls.TryGetBool(key, out tmpVal); break;
		case "Byte"	: isValid = cls.TryGetByte(key, out tmpVal); break;
		case "String"	: isValid = cls.TryGetString(key, out tmpVal); break;
		case "Double"	: isValid = cls.TryGetDouble(key, out tmpVal); break;
		case "Int[]"	: isValid = cls.TryGetIntArray(key, out tmpVal); break;
		case "Long[]"	: isValid = cls.TryGetLongArray(key, out tmpVal); break;
		case "Float[]"	: isValid = cls.TryGetFloatArray(key, out tmpVal); break;
		case "Bool[]"	: isValid = cls.TryGetBoolArray(key, out tmpVal); break;
		case "Byte[]"	: isValid = cls.TryGetByteArray(key, out tmpVal); break;
		case "String[]"	: isValid = cls.TryGetStringArray(key, out tmpVal); break;
		case "Double[]"	: isValid = cls.TryGetDoubleArray(key, out tmpVal); break;
		// isValid stays false here, so callers get the default value and false even when key names
		// a real field.
		default		: tmpVal = MixValuePool.Default<T>(); break; // 这里表明没有实现GetTypeStr
		}
		// tmpVal is assigned on every branch, either by the typed lookup's out parameter or by the
		// default case, so this read is always defined.
		val = tmpVal.GetValue<T>();
		return isValid;
	}
	
	/// <summary>
	/// Each typed lookup first stores the pooled default, so the out parameter is set even when no
	/// case matches. String switches compare ordinally and a null key matches no case, so both
	/// return false with that default. Example: key pos returns the int pos field and true, while
	/// key playerID returns false here because it lives in the Long lookup.
	/// </summary>
	static bool TryGetInt(this CPointMTower cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<int>();
		bool isValid = false;
		
		switch (key)
		{
		case "checkPoint":		val = MixValuePool.TempValue(cls.checkPoint);		isValid = true; break;
		case "holeNpcID":		val = MixValuePool.TempValue(cls.holeNpcID);		isValid = true; break;
		case "battleAtkCnt":		val = MixValuePool.TempValue(cls.battleAtkCnt);		isValid = true; break;
		case "tileKey":			val = MixValuePool.TempValue(cls.tileKey);		isValid = true; break;
		case "pos":			val = MixValuePool.TempValue(cls.pos);			isValid = true; break;
		case "owner":			val = MixValuePool.TempValue(cls.owner);		isValid = true; break;
		}
		
		return isValid;
	}
	
	/// <summary>
	/// No float field is exposed, so every key returns false with the float default.
	/// </summary>
	static bool TryGetFloat(this CPointMTower cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<float>();
		bool isValid = false;
		
		switch (key)
		{
		}
		
		return isValid;
	}
	
	static bool TryGetLong(this CPointMTower cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<long>();
		bool isValid = false;
		
		switch (key)
		{
		// playerID, unionID and battleID are the only fields read as long; asking for them through
		// another type string fails.
		case "playerID":		val = MixValuePool.TempValue(cls.playerID);		isValid = true; break;
		case "unionID":			val = MixValuePool.TempValue(cls.unionID);		isValid = true; break;
		case "battleID":		val = MixValuePool.TempValue(cls.battleID);		isValid = true; break;
		}
		
		return isValid;
	}
	
	/// <summary>
	/// Like the float lookup, this has no cases and fails for every key.
	/// </summary>
	static bool TryGetByte(this CPointMTower cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<byte>();
		bool isValid = false;
		
		switch (key)
		{
		}
		
		return isValid;
	}
	
	/// <summary>
	/// Covers the shared string fields and the tower names; gameObjectName and gameObjectPrefName
	/// read back empty right after Copy, which clears them.
	/// </summary>
	static bool TryGetString(this CPointMTower cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<string>();
		bool isValid = false;
		
		switch (key)
		{
		case "point":			val = MixValuePool.TempValue(cls.point);		isValid = true; break;
		case "prefab":			val = MixValuePool.TempValue(cls.prefab);		isValid = true; break;
		case "unionIcon":		val = MixValuePool.TempValue(cls.unionIcon);		isValid = true; break;
		case "objName":			val = MixValuePool.TempValue(cls.objName);		isValid = true; break;
		case "towerName":		val = MixValuePool.TempValue(cls.towerName);		isValid = true; break;
		case "pointType":		val = MixValuePool.TempValue(cls.pointType);		isValid = true; break;
		case "name":			val = MixValuePool.TempValue(cls.name);			isValid = true; break;
		case "unionFlag":		val = MixValuePool.TempValue(cls.unionFlag);		isValid = true; break;
		case "gameObjectName":		val = MixValuePool.TempValue(cls.gameObjectName);	isValid = true; break;
		case "gameObjectPrefName":	val = MixValuePool.TempValue(cls.gameObjectPrefName);	isValid = true; break;
		}
		
		return isValid;
	}
	
	/// <summary>
	/// No bool fields exist here; every key fails.
	/// </summary>
	static bool TryGetBool(this CPointMTower cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool>();
		bool isValid = false;
		
		switch (key)
		{
		}
		
		return isValid;
	}
	
	static bool TryGetDouble(this CPointMTower cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<double>();
		bool isValid = false;
		
		switch (key)
		{
		// occTime, endTime and recoveryTime are read as double, so they need a type string of
		// Double.
		case "occTime":			val = MixValuePool.TempValue(cls.occTime);		isValid = true; break;
		case "endTime":			val = MixValuePool.TempValue(cls.endTime);		isValid = true; break;
		case "recoveryTime":		val = MixValuePool.TempValue(cls.recoveryTime);		isValid = true; break;
		}
		
		return isValid;
	}
	
	/// <summary>
	/// The int, float, long, byte, string and bool array lookups have no cases, so each returns
	/// false with its pooled default for every key.
	/// </summary>
	static bool TryGetIntArray(this CPointMTower cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<int[]>();
		bool isValid = false;
		
		switch (key)
		{
		}
		
		return isValid;
	}
	
	static bool TryGetFloatArray(this CPointMTower cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<float[]>();
		bool isValid = false;
		
		switch (key)
		{
		}
		
		return isValid;
	}
	
	static bool TryGetLongArray(this CPointMTower cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<long[]>();
		bool isValid = false;
		
		switch (key)
		{
		}
		
		return isValid;
	}
	
	static bool TryGetByteArray(this CPointMTower cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<byte[]>();
		bool isValid = false;
		
		switch (key)
		{
		}
		
		return isValid;
	}
	
	static bool TryGetStringArray(this CPointMTower cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<string[]>();
		bool isValid = false;
		
		switch (key)
		{
		}
		
		return isValid;
	}
	
	static bool TryGetBoolArray(this CPointMTower cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool[]>();
		bool isValid = false;
		
		switch (key)
		{
		}
		
		return isValid;
	}
	
	static bool TryGetDoubleArray(this CPointMTower cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<double[]>();
		bool isValid = false;
		
		switch (key)
		{
		// extraArgs is the only array field and is reachable only through the Double[] type
		// string.
		case "extraArgs":		val = MixValuePool.TempValue(cls.extraArgs);		isValid = true; break;
		}
		
		return isValid;
	}
	
#endregion // TryGet
}
