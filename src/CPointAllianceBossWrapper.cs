/*
 * Provides string-keyed, typed read and write access to the fields of CPointAllianceBoss, plus a
 * bulk copy from a LuaWorldMapUtils.PointAllianceBoss. Copy flattens the nested pointCommon block
 * and the boss-specific fields onto the object. _TryGet and _TrySet turn the generic type T into a
 * category tag with GameUtils.GetTypeStr and pass the key to the matching per-type helper. Each
 * helper matches the key against the field names of that type. Values travel as MixedValue
 * instances obtained from MixValuePool, so a key is only found when both its name and its type
 * category match.
 */
using System;
using UnityEngine;

public static class CPointAllianceBossWrapper
{
   /// <summary>
   /// Copies the shared fields from pointStruct.pointCommon and the boss fields (point, prefab,
   /// hpPercent, level) field by field onto cls, overwriting whatever the object held before.
   /// </summary>
   public static void Copy(this CPointAllianceBoss cls, ref LuaWorldMapUtils.PointAllianceBoss pointStruct)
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
			cls.hpPercent = pointStruct.hpPercent;
			cls.level = pointStruct.level;

		// The source struct has no game-object names, so both names are blanked to String.Empty.
		// Any names set earlier through _TrySet do not survive a Copy.
		cls.gameObjectName = String.Empty;
		cls.gameObjectPrefName = String.Empty;
   }

   /// <summary>
   /// Returns true only when T's category has a helper and that helper recognises key. For example,
   /// _TryGet&lt;T&gt;(boss, "level", out v) returns true only if T maps to "Int". Asking for
   /// "level" under the "Long" tag reaches TryGetLong, which has no such case, so it returns false.
   /// </summary>
   public static bool _TryGet<T>(this CPointAllianceBoss cls, string key, out T val)
   {
			bool ret = false;
      MixedValue mv_val;
			// Matching is case-sensitive on both the tag and the key. A key spelled "Level" is not
			// found.
			switch(GameUtils.GetTypeStr(typeof(T).Name))
			{
				case "Int":
					ret = TryGetInt(cls, key, out mv_val);
					break;
				case "Long":
					ret = TryGetLong(cls, key, out mv_val);
					break;
				case "Float":
					ret = TryGetFloat(cls, key, out mv_val);
					break;
				case "Bool":
					ret = TryGetBool(cls, key, out mv_val);
					break;
				case "Byte":
					ret = TryGetByte(cls, key, out mv_val);
					break;
				case "String":
					ret = TryGetString(cls, key, out mv_val);
					break;
				case "Double":
					ret = TryGetDouble(cls, key, out mv_val);
					break;
				case "Int[]":
					ret = TryGetIntArray(cls, key, out mv_val);
					break;
				case "Long[]":
					ret = TryGetLongArray(cls, key, out mv_val);
					break;
				case "Float[]":
					ret = TryGetFloatArray(cls, key, out mv_val);
					break;
				case "Bool[]":
					ret = TryGetBoolArray(cls, key, out mv_val);
					break;
				case "Byte[]":
					ret = TryGetByteArray(cls, key, out mv_val);
					break;
				case "String[]":
					ret = TryGetStringArray(cls, key, out mv_val);
					break;
				case "Double[]":
					ret = TryGetDoubleArray(cls, key, out mv_val);
					break;
				// When GetTypeStr returns a tag outside this list, no helper runs and ret stays
				// false. The out value is still filled with the pool default for T.
				default:
					mv_val = MixValuePool.Default<T>();
					break;

			}
			// val is read back as T whatever branch ran. On a miss, each helper has already stored
			// the pool default for its own type, so callers get a default rather than an
			// unassigned value.
			val = mv_val.GetValue<T>();
	      return ret;
   }
	/// <summary>
	/// Serves the five int fields. The default is stored first so the out parameter is set even
	/// when no case matches.
	/// </summary>
	private static bool TryGetInt(this CPointAllianceBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<int>();
		bool ret = false;
		switch (key)
		{
			case "hpPercent":
			{
				val = MixValuePool.TempValue<int>(cls.hpPercent);
				ret = true;
			}
			break;
			case "level":
			{
				val = MixValuePool.TempValue<int>(cls.level);
				ret = true;
			}
			break;
			case "tileKey":
			{
				val = MixValuePool.TempValue<int>(cls.tileKey);
				ret = true;
			}
			break;
			case "pos":
			{
				val = MixValuePool.TempValue<int>(cls.pos);
				ret = true;
			}
			break;
			case "owner":
			{
				val = MixValuePool.TempValue<int>(cls.owner);
				ret = true;
			}
			break;
		}

		return ret;
	}

	/// <summary>
	/// Has no cases, so it always returns false with the pooled float default. CPointAllianceBoss
	/// exposes no float field through this table.
	/// </summary>
	private static bool TryGetFloat(this CPointAllianceBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<float>();
		bool ret = false;
		switch (key)
		{
		}

		return ret;
	}

	/// <summary>
	/// Serves the three long identifiers: playerID, unionID and battleID.
	/// </summary>
	private static bool TryGetLong(this CPointAllianceBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<long>();
		bool ret = false;
		switch (key)
		{
			case "playerID":
			{
				val = MixValuePool.TempValue<long>(cls.playerID);
				ret = true;
			}
			break;
			case "unionID":
			{
				val = MixValuePool.TempValue<long>(cls.unionID);
				ret = true;
			}
			break;
			case "battleID":
			{
				val = MixValuePool.TempValue<long>(cls.battleID);
				ret = true;
			}
			break;
		}

		return ret;
	}

	/// <summary>
	/// Has no cases: byte keys are never found.
	/// </summary>
	private static bool TryGetByte(this CPointAllianceBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<byte>();
		bool ret = false;
		switch (key)
		{
		}

		return ret;
	}

	/// <summary>
	/// Serves seven string fields. This includes the two game-object names, which Copy resets to
	/// empty.
	/// </summary>
	private static bool TryGetString(this CPointAllianceBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<string>();
		bool ret = false;
		switch (key)
		{
			case "point":
			{
				val = MixValuePool.TempValue<string>(cls.point);
				ret = true;
			}
			break;
			case "prefab":
			{
				val = MixValuePool.TempValue<string>(cls.prefab);
				ret = true;
			}
			break;
			case "pointType":
			{
				val = MixValuePool.TempValue<string>(cls.pointType);
				ret = true;
			}
			break;
			case "name":
			{
				val = MixValuePool.TempValue<string>(cls.name);
				ret = true;
			}
			break;
			case "unionFlag":
			{
				val = MixValuePool.TempValue<string>(cls.unionFlag);
				ret = true;
			}
			break;
			case "gameObjectName":
			{
				val = MixValuePool.TempValue<string>(cls.gameObjectName);
				ret = true;
			}
			break;
			case "gameObjectPrefName":
			{
				val = MixValuePool.TempValue<string>(cls.gameObjectPrefName);
				ret = true;
			}
			break;
		}

		return ret;
	}

	/// <summary>
	/// Has no cases: bool keys are never found.
	/// </summary>
	private static bool TryGetBool(this CPointAllianceBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool>();
		bool ret = false;
		switch (key)
		{
		}

		return ret;
	}

	/// <summary>
	/// Has no cases: double keys are never found.
	/// </summary>
	private static bool TryGetDouble(this CPointAllianceBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<double>();
		bool ret = false;
		switch (key)
		{
		}

		return ret;
	}

	/// <summary>
	/// This and the other array getters below have no cases, so every array-typed lookup returns
	/// false with that array type's pool default.
	/// </summary>
	private static bool TryGetIntArray(this CPointAllianceBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<int[]>();
		bool ret = false;
		switch (key)
		{
		}

		return ret;
	}

	private static bool TryGetFloatArray(this CPointAllianceBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<float[]>();
		bool ret = false;
		switch (key)
		{
		}

		return ret;
	}

	private static bool TryGetLongArray(this CPointAllianceBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<long[]>();
		bool ret = false;
		switch (key)
		{
		}

		return ret;
	}

	private static bool TryGetByteArray(this CPointAllianceBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<byte[]>();
		bool ret = false;
		switch (key)
		{
		}

		return ret;
	}

	private static bool TryGetStringArray(this CPointAllianceBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<string[]>();
		bool ret = false;
		switch (key)
		{
		}

		return ret;
	}

	private static bool TryGetBoolArray(this CPointAllianceBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool[]>();
		bool ret = false;
		switch (key)
		{
		}

		return ret;
	}

	private static bool TryGetDoubleArray(this CPointAllianceBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<double[]>();
		bool ret = false;
		switch (key)
		{
		}

		return ret;
	}

	/// <summary>
	/// Wraps val once in a pooled MixedValue and passes it to the setter for T's category. Unlike
	/// _TryGet, there is no default branch here. An unrecognised tag skips every case, leaves ret
	/// false and falls through to the error log.
	/// </summary>
	public static bool _TrySet<T>(this CPointAllianceBoss cls, string key, T val)
	{
		bool ret = false;
		MixedValue mv_val = MixValuePool.TempValue<T>(val);
		switch(GameUtils.GetTypeStr(typeof(T).Name))
		{
			case "Int":
				ret = TrySetInt(cls, key, mv_val);
				break;
			case "Long":
				ret = TrySetLong(cls, key, mv_val);
				break;
			case "Float":
				ret = TrySetFloat(cls, key, mv_val);
				break;
			case "Bool":
				ret = TrySetBool(cls, key, mv_val);
				break;
			case "Byte":
				ret = TrySetByte(cls, key, mv_val);
				break;
			case "String":
				ret = TrySetString(cls, key, mv_val);
				break;
			case "Double":
				ret = TrySetDouble(cls, key, mv_val);
				break;
			case "Int[]":
				ret = TrySetIntArray(cls, key, mv_val);
				break;
			case "Long[]":
				ret = TrySetLongArray(cls, key, mv_val);
				break;
			case "Float[]":
				ret = TrySetFloatArray(cls, key, mv_val);
				break;
			case "Bool[]":
				ret = TrySetBoolArray(cls, key, mv_val);
				break;
			case "Byte[]":
				ret = TrySetByteArray(cls, key, mv_val);
				break;
			case "String[]":
				ret = TrySetStringArray(cls, key, mv_val);
				break;
			case "Double[]":
				ret = TrySetDoubleArray(cls, key, mv_val);
				break;

		}
		// Logs once for any failure: an unknown key, a key under the wrong type category, or an
		// unsupported T. The key is included so the failing name can be found.
		if(ret == false)
			{
				Debug.LogError(string.Format("TrySet failed, key = {0}", key));
			}
	    return ret;
   }
	/// <summary>
	/// Writes one of the five int fields and leaves cls unchanged on a miss. Key names must stay in
	/// step with TryGetInt so that a value written can be read back.
	/// </summary>
	private static bool TrySetInt(this CPointAllianceBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch (key)
		{
			case "hpPercent":
			{
				cls.hpPercent = val.GetValue<int>();
				ret = true;
			}
			break;
			case "level":
			{
				cls.level = val.GetValue<int>();
				ret = true;
			}
			break;
			case "tileKey":
			{
				cls.tileKey = val.GetValue<int>();
				ret = true;
			}
			break;
			case "pos":
			{
				cls.pos = val.GetValue<int>();
				ret = true;
			}
			break;
			case "owner":
			{
				cls.owner = val.GetValue<int>();
				ret = true;
			}
			break;
		}

		return ret;
	}

	/// <summary>
	/// Has no cases: every float write is rejected and logged by _TrySet.
	/// </summary>
	private static bool TrySetFloat(this CPointAllianceBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch (key)
		{
		}

		return ret;
	}

	/// <summary>
	/// Writes playerID, unionID or battleID. The value is read back as long, so the wrapped value
	/// must hold a long.
	/// </summary>
	private static bool TrySetLong(this CPointAllianceBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch (key)
		{
			case "playerID":
			{
				cls.playerID = val.GetValue<long>();
				ret = true;
			}
			break;
			case "unionID":
			{
				cls.unionID = val.GetValue<long>();
				ret = true;
			}
			break;
			case "battleID":
			{
				cls.battleID = val.GetValue<long>();
				ret = true;
			}
			break;
		}

		return ret;
	}

	/// <summary>
	/// Has no cases: byte writes always fail.
	/// </summary>
	private static bool TrySetByte(this CPointAllianceBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch (key)
		{
		}

		return ret;
	}

	/// <summary>
	/// Writes the seven string fields. gameObjectName and gameObjectPrefName can only be given
	/// values here, because Copy always blanks them.
	/// </summary>
	private static bool TrySetString(this CPointAllianceBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch (key)
		{
			case "point":
			{
				cls.point = val.GetValue<string>();
				ret = true;
			}
			break;
			case "prefab":
			{
				cls.prefab = val.GetValue<string>();
				ret = true;
			}
			break;
			case "pointType":
			{
				cls.pointType = val.GetValue<string>();
				ret = true;
			}
			break;
			case "name":
			{
				cls.name = val.GetValue<string>();
				ret = true;
			}
			break;
			case "unionFlag":
			{
				cls.unionFlag = val.GetValue<string>();
				ret = true;
			}
			break;
			case "gameObjectName":
			{
				cls.gameObjectName = val.GetValue<string>();
				ret = true;
			}
			break;
			case "gameObjectPrefName":
			{
				cls.gameObjectPrefName = val.GetValue<string>();
				ret = true;
			}
			break;
		}

		return ret;
	}

	/// <summary>
	/// Has no cases: bool writes always fail.
	/// </summary>
	private static bool TrySetBool(this CPointAllianceBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch (key)
		{
		}

		return ret;
	}

	/// <summary>
	/// Has no cases: double writes always fail.
	/// </summary>
	private static bool TrySetDouble(this CPointAllianceBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch (key)
		{
		}

		return ret;
	}

	/// <summary>
	/// This and the remaining array setters have no cases. Any array-typed _TrySet returns false
	/// and logs an error.
	/// </summary>
	private static bool TrySetIntArray(this CPointAllianceBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch (key)
		{
		}

		return ret;
	}

	private static bool TrySetFloatArray(this CPointAllianceBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch (key)
		{
		}

		return ret;
	}

	private static bool TrySetLongArray(this CPointAllianceBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch (key)
		{
		}

		return ret;
	}

	private static bool TrySetByteArray(this CPointAllianceBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch (key)
		{
		}

		return ret;
	}

	private static bool TrySetStringArray(this CPointAllianceBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch (key)
		{
		}

		return ret;
	}

	private static bool TrySetBoolArray(this CPointAllianceBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch (key)
		{
		}

		return ret;
	}

	/// <summary>
	/// Last of the empty array setters. Adding a case here needs a matching case in
	/// TryGetDoubleArray so reads and writes agree.
	/// </summary>
	private static bool TrySetDoubleArray(this CPointAllianceBoss cls, string key, MixedValue val)
	{
		bool ret = false;
		switch (key)
		{
		}

		return ret;
	}


}
