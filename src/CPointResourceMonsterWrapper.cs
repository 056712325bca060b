/*
 * Extension methods give CPointResourceMonster a bulk copy from a
 * LuaWorldMapUtils.PointResourceMonster struct and a string-keyed get/set interface that
 * dispatches on type. _TryGet and _TrySet turn the name of T into a category string through
 * GameUtils.GetTypeStr and pass the key to one of fourteen per-type helpers on each side. Each
 * helper is a switch over field names, and values travel wrapped in MixedValue objects from
 * MixValuePool. A lookup succeeds only when both the category and the key match a field of that
 * type, so "level" read as Int succeeds but read as Long fails. A failed read returns a pooled
 * default, and a failed write logs an error and assigns nothing.
 */
using UnityEngine;
using System;
public static class CPointResourceMonsterWrapper {
	/// <summary>
	/// Flattens the shared pointCommon block and the monster-specific fields of the struct onto cls
	/// by plain field assignment. The struct is passed by ref and is only read, never written.
	/// </summary>
	public static void Copy(this CPointResourceMonster cls, ref LuaWorldMapUtils.PointResourceMonster pointStruct)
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
		cls.level = pointStruct.level;
		cls.rotateY = pointStruct.rotateY;
		cls.extraArgs = pointStruct.extraArgs;
		// The two game-object name fields are reset to empty rather than taken from the struct, so
		// a Copy also clears any names set earlier through _TrySet.
		cls.gameObjectName = string.Empty;
		cls.gameObjectPrefName = string.Empty;
	}
	/// <summary>
	/// Returns true only when T's category has a helper and that helper knows the key. In every
	/// case val receives something usable, either the field value or a default.
	/// </summary>
	public static bool _TryGet<T>(this CPointResourceMonster cls, string key, out T val) {
		bool result = false;
		MixedValue ret;
		Type type = typeof(T);
		// The case labels expect category strings such as Int or String[]. A T whose name maps to
		// anything else falls to the default branch.
		switch(GameUtils.GetTypeStr(type.Name))
		{
		case "Int":
			result = TryGetInt(cls, key, out ret);
			break;
		case "Long":
			result = TryGetLong(cls, key, out ret);
			break;
		case "Float":
			result = TryGetFloat(cls, key, out ret);
			break;
		case "Bool":
			result = TryGetBool(cls, key, out ret);
			break;
		case "Byte":
			result = TryGetByte(cls, key, out ret);
			break;
		case "String":
			result = TryGetString(cls, key, out ret);
			break;
		case "Double":
			result = TryGetDouble(cls, key, out ret);
			break;
		case "Int[]":
			result = TryGetIntArray(cls, key, out ret);
			break;
		case "Long[]":
			result = TryGetLongArray(cls, key, out ret);
			break;
		case "Float[]":
			result = TryGetFloatArray(cls, key, out ret);
			break;
		case "Bool[]":
			result = TryGetBoolArray(cls, key, out ret);
			break;
		case "Byte[]":
			result = TryGetByteArray(cls, key, out ret);
			break;
		case "String[]":
			result = TryGetStringArray(cls, key, out ret);
			break;
		case "Double[]":
			result = TryGetDoubleArray(cls, key, out ret);
			break;

		default:
			// When T is unsupported, ret is a default for T and result stays false, so the caller
			// still gets a value it can unwrap.
			ret = MixValuePool.Default<T>();
			break;
		}
		// Unwrapping happens whether or not the lookup hit. On a miss the helpers have already set
		// ret to a pooled default of their own type, which is what reaches the caller.
		val = ret.GetValue<T>();
		return result;
	}
	static bool TryGetInt(this CPointResourceMonster cls, string key, out MixedValue val)
	{
		// The default is set first so the out parameter is always assigned, even for an unknown
		// key. That is why every helper starts this way.
		val = MixValuePool.Default<int>();
		bool result = false;
		// These five keys are the int-typed fields. Reading any of them under another type
		// category fails.
		switch(key) 
		{
		case "level":
			val = MixValuePool.TempValue<int> (cls.level);
			result = true;
			break;
		case "rotateY":
			val = MixValuePool.TempValue<int> (cls.rotateY);
			result = true;
			break;
		case "tileKey":
			val = MixValuePool.TempValue<int> (cls.tileKey);
			result = true;
			break;
		case "pos":
			val = MixValuePool.TempValue<int> (cls.pos);
			result = true;
			break;
		case "owner":
			val = MixValuePool.TempValue<int> (cls.owner);
			result = true;
			break;
		}
		return result;
	}
	static bool TryGetFloat(this CPointResourceMonster cls, string key, out MixedValue val)
	{
		// No keys are listed for Float, so this helper always returns false with a zero default.
		// The same holds for the Byte, Bool and Double readers below.
		val = MixValuePool.Default<float>();
		bool result = false;
		switch(key) 
		{
		}
		return result;
	}
	static bool TryGetLong(this CPointResourceMonster cls, string key, out MixedValue val)
	{
		// playerID, unionID and battleID are reachable only as Long. Asking for them as Int falls
		// through TryGetInt and returns its default.
		val = MixValuePool.Default<long>();
		bool result = false;
		switch(key) 
		{
		case "playerID":
			val = MixValuePool.TempValue<long> (cls.playerID);
			result = true;
			break;
		case "unionID":
			val = MixValuePool.TempValue<long> (cls.unionID);
			result = true;
			break;
		case "battleID":
			val = MixValuePool.TempValue<long> (cls.battleID);
			result = true;
			break;
		}
		return result;
	}
	static bool TryGetByte(this CPointResourceMonster cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<byte>();
		bool result = false;
		switch(key) 
		{
		}
		return result;
	}
	static bool TryGetString(this CPointResourceMonster cls, string key, out MixedValue val)
	{
		// Seven string keys are readable here, including the two game-object names that Copy
		// clears.
		val = MixValuePool.Default<string>();
		bool result = false;
		switch(key) 
		{
		case "point":
			val = MixValuePool.TempValue<string> (cls.point);
			result = true;
			break;
		case "prefab":
			val = MixValuePool.TempValue<string> (cls.prefab);
			result = true;
			break;
		case "pointType":
			val = MixValuePool.TempValue<string> (cls.pointType);
			result = true;
			break;
		case "name":
			val = MixValuePool.TempValue<string> (cls.name);
			result = true;
			break;
		case "unionFlag":
			val = MixValuePool.TempValue<string> (cls.unionFlag);
			result = true;
			break;
		case "gameObjectName":
			val = MixValuePool.TempValue<string> (cls.gameObjectName);
			result = true;
			break;
		case "gameObjectPrefName":
			val = MixValuePool.TempValue<string> (cls.gameObjectPrefName);
			result = true;
			break;
		}
		return result;
	}
	static bool TryGetBool(this CPointResourceMonster cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool>();
		bool result = false;
		switch(key) 
		{
		}
		return result;
	}
	static bool TryGetDouble(this CPointResourceMonster cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<double>();
		bool result = false;
		switch(key) 
		{
		}
		return result;
	}
	/// <summary>
	/// None of the Int, Float, Long, Byte, String or Bool array readers lists a key, so each
	/// returns false with a default array value.
	/// </summary>
	static bool TryGetIntArray(this CPointResourceMonster cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<int[]>();
		bool result = false;
		switch(key) 
		{
		}
		return result;
	}
	static bool TryGetFloatArray(this CPointResourceMonster cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<float[]>();
		bool result = false;
		switch(key) 
		{
		}
		return result;
	}
	static bool TryGetLongArray(this CPointResourceMonster cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<long[]>();
		bool result = false;
		switch(key) 
		{
		}
		return result;
	}
	static bool TryGetByteArray(this CPointResourceMonster cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<byte[]>();
		bool result = false;
		switch(key) 
		{
		}
		return result;
	}
	static bool TryGetStringArray(this CPointResourceMonster cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<string[]>();
		bool result = false;
		switch(key) 
		{
		}
		return result;
	}
	static bool TryGetBoolArray(this CPointResourceMonster cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool[]>();
		bool result = false;
		switch(key) 
		{
		}
		return result;
	}
	static bool TryGetDoubleArray(this CPointResourceMonster cls, string key, out MixedValue val)
	{
		// extraArgs is the only array-typed key any reader exposes, and only as double[].
		val = MixValuePool.Default<double[]>();
		bool result = false;
		switch(key) 
		{
		case "extraArgs":
			val = MixValuePool.TempValue<double[]> (cls.extraArgs);
			result = true;
			break;
		}
		return result;
	}
	/// <summary>
	/// Mirrors _TryGet, but val is wrapped once up front so each setter unwraps it with its own
	/// expected type.
	/// </summary>
	public static bool _TrySet<T>(this CPointResourceMonster cls, string key, T val) {
		bool result = false;
		MixedValue mixVal = MixValuePool.TempValue(val);
		Type type = typeof(T);
		// T selects the setter, so setting "level" with a long value goes to TrySetLong, misses
		// there, and fails even though a level field exists.
		switch(GameUtils.GetTypeStr(type.Name))
		{
		case "Int":
			result = TrySetInt(cls, key, mixVal);
			break;
		case "Long":
			result = TrySetLong(cls, key, mixVal);
			break;
		case "Float":
			result = TrySetFloat(cls, key, mixVal);
			break;
		case "Bool":
			result = TrySetBool(cls, key, mixVal);
			break;
		case "Byte":
			result = TrySetByte(cls, key, mixVal);
			break;
		case "String":
			result = TrySetString(cls, key, mixVal);
			break;
		case "Double":
			result = TrySetDouble(cls, key, mixVal);
			break;
		case "Int[]":
			result = TrySetIntArray(cls, key, mixVal);
			break;
		case "Long[]":
			result = TrySetLongArray(cls, key, mixVal);
			break;
		case "Float[]":
			result = TrySetFloatArray(cls, key, mixVal);
			break;
		case "Bool[]":
			result = TrySetBoolArray(cls, key, mixVal);
			break;
		case "Byte[]":
			result = TrySetByteArray(cls, key, mixVal);
			break;
		case "String[]":
			result = TrySetStringArray(cls, key, mixVal);
			break;
		case "Double[]":
			result = TrySetDoubleArray(cls, key, mixVal);
			// There is no default case, so a T with an unsupported category leaves result false
			// and reaches the error log below.
			break;
		}
		if(result == false){
			// The log names only the key, not T, so a type mismatch and an unknown key produce the
			// same message.
			Debug.LogError(string.Format("TrySet failed, key = {0}", key));
		}
		return result;
	}
	/// <summary>
	/// Each matched key assigns the unwrapped int straight onto the field. An unmatched key changes
	/// nothing and returns false.
	/// </summary>
	static bool TrySetInt(this CPointResourceMonster cls, string key, MixedValue val)
	{
		bool result = false;
		switch(key) 
		{
		case "level":
			cls.level = val.GetValue<int>();
			result = true;
			break;
		case "rotateY":
			cls.rotateY = val.GetValue<int>();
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
	/// With no cases, this always returns false. The same applies to the Byte, Bool, Double and all
	/// array setters except the double[] one.
	/// </summary>
	static bool TrySetFloat(this CPointResourceMonster cls, string key, MixedValue val)
	{
		bool result = false;
		switch(key) 
		{
		}
		return result;
	}
	/// <summary>
	/// Writes the three long identifiers that Copy fills from pointCommon.
	/// </summary>
	static bool TrySetLong(this CPointResourceMonster cls, string key, MixedValue val)
	{
		bool result = false;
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
		}
		return result;
	}
	static bool TrySetByte(this CPointResourceMonster cls, string key, MixedValue val)
	{
		bool result = false;
		switch(key) 
		{
		}
		return result;
	}
	/// <summary>
	/// The accepted keys match those of TryGetString, so any string field that can be read can also
	/// be written.
	/// </summary>
	static bool TrySetString(this CPointResourceMonster cls, string key, MixedValue val)
	{
		bool result = false;
		switch(key) 
		{
		case "point":
			cls.point = val.GetValue<string>();
			result = true;
			break;
		case "prefab":
			cls.prefab = val.GetValue<string>();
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
	static bool TrySetBool(this CPointResourceMonster cls, string key, MixedValue val)
	{
		bool result = false;
		switch(key) 
		{
		}
		return result;
	}
	static bool TrySetDouble(this CPointResourceMonster cls, string key, MixedValue val)
	{
		bool result = false;
		switch(key) 
		{
		}
		return result;
	}
	static bool TrySetIntArray(this CPointResourceMonster cls, string key, MixedValue val)
	{
		bool result = false;
		switch(key) 
		{
		}
		return result;
	}
	static bool TrySetFloatArray(this CPointResourceMonster cls, string key, MixedValue val)
	{
		bool result = false;
		switch(key) 
		{
		}
		return result;
	}
	static bool TrySetLongArray(this CPointResourceMonster cls, string key, MixedValue val)
	{
		bool result = false;
		switch(key) 
		{
		}
		return result;
	}
	static bool TrySetByteArray(this CPointResourceMonster cls, string key, MixedValue val)
	{
		bool result = false;
		switch(key) 
		{
		}
		return result;
	}
	static bool TrySetStringArray(this CPointResourceMonster cls, string key, MixedValue val)
	{
		bool result = false;
		switch(key) 
		{
		}
		return result;
	}
	static bool TrySetBoolArray(this CPointResourceMonster cls, string key, MixedValue val)
	{
		bool result = false;
		switch(key) 
		{
		}
		return result;
	}
	static bool TrySetDoubleArray(this CPointResourceMonster cls, string key, MixedValue val)
	{
		bool result = false;
		switch(key) 
		{
		// Assigns whatever double[] the wrapper holds, which is the same array object the caller
		// passed to _TrySet.
		case "extraArgs":
			cls.extraArgs = val.GetValue<double[]>();
			result = true;
			break;
		}
		return result;
	}
}
