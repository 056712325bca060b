/*
 * Lets callers read and write fields of a CPointPetTrade by string key, with the type chosen by a
 * generic parameter, and fills the object from a LuaWorldMapUtils.PointPetTrade struct. _TryGet
 * and _TrySet turn typeof(T).Name into a label through GameUtils.GetTypeStr and pick the per-type
 * helper for that label. Each helper then switches on the key to reach one field. Values pass
 * between the public and private methods as MixedValue objects built by MixValuePool. A key
 * resolves only when both the label and the key match: the int keys are tileKey, pos and owner;
 * the long keys are playerID, unionID and battleID; the string keys are point, prefab, pointType,
 * name, unionFlag, gameObjectName and gameObjectPrefName.
 */
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// 坐标信息
/// </summary>
public static class CPointPetTradeWrapper
{
	/// <summary>
	/// Copies the shared data from pointStruct.pointCommon, plus the point and prefab fields from
	/// pointStruct itself, onto cls field by field; the struct is passed by ref but is only read,
	/// never written.
	/// </summary>
	public static void Copy(this CPointPetTrade cls, ref LuaWorldMapUtils.PointPetTrade pointStruct)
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
		// Both game object name fields are reset to empty rather than carried over, so any names
		// set on cls before the copy are lost.
		cls.gameObjectName = string.Empty; 
		cls.gameObjectPrefName = string.Empty; 
	}
	
	/// <summary>
	/// Reads the field named key as type T and reports whether that key exists for T's label. The
	/// value always comes out through mv.GetValue&lt;T&gt;(), so on a miss val is whatever the
	/// chosen helper's preset default MixedValue yields.
	/// </summary>
	public static bool _TryGet<T> (this CPointPetTrade cls, string key, out T val)
	{
		bool ok = false;
		MixedValue mv;

		System.Type type = typeof(T);
		// Matching is on the label returned for type.Name, not on the type itself; a T whose label
		// is none of the fourteen cases below falls to the default branch.
		switch (GameUtils.GetTypeStr(type.Name))
		{
			case "Int":
				ok = cls.TryGetInt(key, out mv);
				break;
			case "Long":
				ok = cls.TryGetLong(key, out mv);
				break;
			case "Float":
				ok = cls.TryGetFloat(key, out mv);
				break;
			case "Bool":
				ok = cls.TryGetBool(key, out mv);
				break;
			case "Byte":
				ok = cls.TryGetByte(key, out mv);
				break;
			case "String":
				ok = cls.TryGetString(key, out mv);
				break;
			case "Double":
				ok = cls.TryGetDouble(key, out mv);
				break;
			case "Int[]":
				ok = cls.TryGetIntArray(key, out mv);
				break;
			case "Long[]":
				ok = cls.TryGetLongArray(key, out mv);
				break;
			case "Float[]":
				ok = cls.TryGetFloatArray(key, out mv);
				break;
			case "Bool[]":
				ok = cls.TryGetBoolArray(key, out mv);
				break;
			case "Byte[]":
				ok = cls.TryGetByteArray(key, out mv);
				break;
			case "String[]":
				ok = cls.TryGetStringArray(key, out mv);
				break;
			case "Double[]":
				ok = cls.TryGetDoubleArray(key, out mv);
				break;
			default:
				// For unsupported types ok stays false, and mv is set only so that the GetValue<T>
				// call below has a value to read.
				mv = MixValuePool.Default<T>();
				break;
		}
		// For example, _TryGet<int>(cls, "playerID") goes to TryGetInt, which has no playerID
		// case, so ok is false and val comes from MixValuePool.Default<int>(); the same key with T
		// as long succeeds when its label is "Long".
		val = mv.GetValue<T>();
		return ok;
	}

	/// <summary>
	/// Maps the three int keys to their fields; a C# string switch is case-sensitive, so "TileKey"
	/// does not match, and a null key lands in default.
	/// </summary>
	static bool TryGetInt(this CPointPetTrade cls, string key, out MixedValue val)
	{
		// val is preset to the int default before the switch, so the out parameter is assigned on
		// every path, including unknown keys.
		val = MixValuePool.Default<int>();
		bool ok = false;
		switch (key)
		{
			case "tileKey":
				val = MixValuePool.TempValue(cls.tileKey);
				ok = true;
				break;
			case "pos":
				val = MixValuePool.TempValue(cls.pos);
				ok = true;
				break;
			case "owner":
				val = MixValuePool.TempValue(cls.owner);
				ok = true;
				break;
			
			default:
				break;
		}
		return ok;
	}
	/// <summary>
	/// No float key exists, so this always returns false with the float default; the byte, bool,
	/// double and array getters below behave the same way for their types.
	/// </summary>
	static bool TryGetFloat(this CPointPetTrade cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<float>();
		bool ok = false;
		switch (key)
		{
			
			
			default:
				break;
		}
		return ok;
	}
	/// <summary>
	/// The long keys playerID, unionID and battleID are each wrapped through MixValuePool.TempValue
	/// on a match.
	/// </summary>
	static bool TryGetLong(this CPointPetTrade cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<long>();
		bool ok = false;
		switch (key)
		{
			case "playerID":
				val = MixValuePool.TempValue(cls.playerID);
				ok = true;
				break;
			case "unionID":
				val = MixValuePool.TempValue(cls.unionID);
				ok = true;
				break;
			case "battleID":
				val = MixValuePool.TempValue(cls.battleID);
				ok = true;
				break;
			
			default:
				break;
		}
		return ok;
	}
	static bool TryGetByte(this CPointPetTrade cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<byte>();
		bool ok = false;
		switch (key)
		{
			
			
			default:
				break;
		}
		return ok;
	}
	/// <summary>
	/// Serves all seven string fields, including the two game object names that Copy resets, so
	/// right after a Copy those two read back as empty strings with ok true.
	/// </summary>
	static bool TryGetString(this CPointPetTrade cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<string>();
		bool ok = false;
		switch (key)
		{
			case "point":
				val = MixValuePool.TempValue(cls.point);
				ok = true;
				break;
			case "prefab":
				val = MixValuePool.TempValue(cls.prefab);
				ok = true;
				break;
			case "pointType":
				val = MixValuePool.TempValue(cls.pointType);
				ok = true;
				break;
			case "name":
				val = MixValuePool.TempValue(cls.name);
				ok = true;
				break;
			case "unionFlag":
				val = MixValuePool.TempValue(cls.unionFlag);
				ok = true;
				break;
			case "gameObjectName":
				val = MixValuePool.TempValue(cls.gameObjectName);
				ok = true;
				break;
			case "gameObjectPrefName":
				val = MixValuePool.TempValue(cls.gameObjectPrefName);
				ok = true;
				break;
			
			default:
				break;
		}
		return ok;
	}
	static bool TryGetBool(this CPointPetTrade cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool>();
		bool ok = false;
		switch (key)
		{
			
			
			default:
				break;
		}
		return ok;
	}
	static bool TryGetDouble(this CPointPetTrade cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<double>();
		bool ok = false;
		switch (key)
		{
			
			
			default:
				break;
		}
		return ok;
	}
	/// <summary>
	/// Like the other array getters, this has no keys and only supplies a typed default, so any
	/// array read returns false.
	/// </summary>
	static bool TryGetIntArray(this CPointPetTrade cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<int[]>();
		bool ok = false;
		switch (key)
		{
			

			default:
				break;
		}
		return ok;
	}
	static bool TryGetFloatArray(this CPointPetTrade cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<float[]>();
		bool ok = false;
		switch (key)
		{
			

			default:
				break;
		}
		return ok;
	}
	static bool TryGetLongArray(this CPointPetTrade cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<long[]>();
		bool ok = false;
		switch (key)
		{
			

			default:
				break;
		}
		return ok;
	}
	static bool TryGetByteArray(this CPointPetTrade cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<byte[]>();
		bool ok = false;
		switch (key)
		{
			

			default:
				break;
		}
		return ok;
	}
	static bool TryGetStringArray(this CPointPetTrade cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<string[]>();
		bool ok = false;
		switch (key)
		{
			

			default:
				break;
		}
		return ok;
	}
	static bool TryGetBoolArray(this CPointPetTrade cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool[]>();
		bool ok = false;
		switch (key)
		{
			

			default:
				break;
		}
		return ok;
	}
	static bool TryGetDoubleArray(this CPointPetTrade cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<double[]>();
		bool ok = false;
		switch (key)
		{
			

			default:
				break;
		}
		return ok;
	}
	/// <summary>
	/// Writes val to the field named key when T's label and the key both match. Any miss is logged
	/// through Debug.LogError, whether it comes from an unknown label, an unknown key or a type
	/// with no keys. The value is wrapped once here, and each setter unwraps it with GetValue for
	/// its own field type.
	/// </summary>
	public static bool _TrySet<T>(this CPointPetTrade cls, string key, T val) {
		bool ok = false;
		// val is wrapped before its type is checked, so the wrap happens even when the label has
		// no setter.
		MixedValue mv = MixValuePool.TempValue(val);
		System.Type type = typeof(T);
		switch (GameUtils.GetTypeStr(type.Name))
		{
			case "Int":
				ok = cls.TrySetInt(key, mv);
				break;
			case "Long":
				ok = cls.TrySetLong(key, mv);
				break;
			case "Float":
				ok = cls.TrySetFloat(key, mv);
				break;
			case "Bool":
				ok = cls.TrySetBool(key, mv);
				break;
			case "Byte":
				ok = cls.TrySetByte(key, mv);
				break;
			case "String":
				ok = cls.TrySetString(key, mv);
				break;
			case "Double":
				ok = cls.TrySetDouble(key, mv);
				break;
			case "Int[]":
				ok = cls.TrySetIntArray(key, mv);
				break;
			case "Long[]":
				ok = cls.TrySetLongArray(key, mv);
				break;
			case "Float[]":
				ok = cls.TrySetFloatArray(key, mv);
				break;
			case "Bool[]":
				ok = cls.TrySetBoolArray(key, mv);
				break;
			case "Byte[]":
				ok = cls.TrySetByteArray(key, mv);
				break;
			case "String[]":
				ok = cls.TrySetStringArray(key, mv);
				break;
			case "Double[]":
				ok = cls.TrySetDoubleArray(key, mv);
				break;
			default:
				break;
		}
		// The log names only the key, not T, so a correct key with the wrong type shows the same
		// message as a misspelled key.
		if(!ok)
		{
			Debug.LogError(string.Format("TrySet failed, key = {0}", key));
		}
		return ok;
	}

	/// <summary>
	/// For example, _TrySet(cls, "pos", 12) reaches this setter when the int label is "Int", sets
	/// cls.pos to 12 and returns true. "pos" with a long value goes to TrySetLong instead, which
	/// has no pos case, so nothing changes and an error is logged.
	/// </summary>
	static bool TrySetInt(this CPointPetTrade cls, string key, MixedValue val) {
		bool ok = false;
		switch (key)
		{
			case "tileKey":
				cls.tileKey = val.GetValue<int>();
				ok = true;
				break;
			case "pos":
				cls.pos = val.GetValue<int>();
				ok = true;
				break;
			case "owner":
				cls.owner = val.GetValue<int>();
				ok = true;
				break;
			
			default:
				break;
		}
		return ok;
	}
	/// <summary>
	/// With no float keys this always returns false and leaves cls unchanged; the byte, bool,
	/// double and array setters below do the same.
	/// </summary>
	static bool TrySetFloat(this CPointPetTrade cls, string key, MixedValue val) {
		bool ok = false;
		switch (key)
		{
			

			default:
				break;
		}
		return ok;
	}
	/// <summary>
	/// Accepts exactly the keys TryGetLong reads, so any key readable as long is also writable as
	/// long.
	/// </summary>
	static bool TrySetLong(this CPointPetTrade cls, string key, MixedValue val) {
		bool ok = false;
		switch (key)
		{
			case "playerID":
				cls.playerID = val.GetValue<long>();
				ok = true;
				break;
			case "unionID":
				cls.unionID = val.GetValue<long>();
				ok = true;
				break;
			case "battleID":
				cls.battleID = val.GetValue<long>();
				ok = true;
				break;
			
			default:
				break;
		}
		return ok;
	}
	static bool TrySetByte(this CPointPetTrade cls, string key, MixedValue val) {
		bool ok = false;
		switch (key)
		{
			

			default:
				break;
		}
		return ok;
	}
	/// <summary>
	/// Accepts the same seven keys that TryGetString reads, so a gameObjectName written here lasts
	/// until the next Copy resets it.
	/// </summary>
	static bool TrySetString(this CPointPetTrade cls, string key, MixedValue val) {
		bool ok = false;
		switch (key)
		{
			case "point":
				cls.point = val.GetValue<string>();
				ok = true;
				break;
			case "prefab":
				cls.prefab = val.GetValue<string>();
				ok = true;
				break;
			case "pointType":
				cls.pointType = val.GetValue<string>();
				ok = true;
				break;
			case "name":
				cls.name = val.GetValue<string>();
				ok = true;
				break;
			case "unionFlag":
				cls.unionFlag = val.GetValue<string>();
				ok = true;
				break;
			case "gameObjectName":
				cls.gameObjectName = val.GetValue<string>();
				ok = true;
				break;
			case "gameObjectPrefName":
				cls.gameObjectPrefName = val.GetValue<string>();
				ok = true;
				break;
			
			default:
				break;
		}
		return ok;
	}
	static bool TrySetBool(this CPointPetTrade cls, string key, MixedValue val) {
		bool ok = false;
		switch (key)
		{
			

			default:
				break;
		}
		return ok;
	}
	static bool TrySetDouble(this CPointPetTrade cls, string key, MixedValue val) {
		bool ok = false;
		switch (key)
		{
			

			default:
				break;
		}
		return ok;
	}
	/// <summary>
	/// Int array writes never match a key, so _TrySet with an int[] logs an error and returns
	/// false.
	/// </summary>
	static bool TrySetIntArray(this CPointPetTrade cls, string key, MixedValue val) {
		bool ok = false;
		switch (key)
		{
			

			default:
				break;
		}
		return ok;
	}
	static bool TrySetFloatArray(this CPointPetTrade cls, string key, MixedValue val) {
		bool ok = false;
		switch (key)
		{
			

			default:
				break;
		}
		return ok;
	}
	static bool TrySetLongArray(this CPointPetTrade cls, string key, MixedValue val) {
		bool ok = false;
		switch (key)
		{
			

			default:
				break;
		}
		return ok;
	}
	static bool TrySetByteArray(this CPointPetTrade cls, string key, MixedValue val) {
		bool ok = false;
		switch (key)
		{
			

			default:
				break;
		}
		return ok;
	}
	static bool TrySetStringArray(this CPointPetTrade cls, string key, MixedValue val) {
		bool ok = false;
		switch (key)
		{
			

			default:
				break;
		}
		return ok;
	}
	static bool TrySetBoolArray(this CPointPetTrade cls, string key, MixedValue val) {
		bool ok = false;
		switch (key)
		{
			

			default:
				break;
		}
		return ok;
	}
	/// <summary>
	/// Like the other array setters, this returns false for every key and never touches cls.
	/// </summary>
	static bool TrySetDoubleArray(this CPointPetTrade cls, string key, MixedValue val) {
		bool ok = false;
		switch (key)
		{
			

			default:
				break;
		}
		return ok;
	}
}
