/*
 * Extension methods fill a CPointFort from a LuaWorldMapUtils.PointFort struct and give
 * string-keyed, generically typed read and write access to its fields. _TryGet and _TrySet turn
 * the type argument into a type label through GameUtils.GetTypeStr, then hand off to a per-type
 * helper that switches on the key and reads or writes the matching field through a MixedValue from
 * MixValuePool. Each key string equals a field name and is handled by exactly one helper, so a
 * field can only be reached with its own type: "playerID" works with long but fails with int. A
 * key and type pair that no helper handles returns false with a default value, and _TrySet also
 * logs an error. No state is kept here beyond the CPointFort instance passed in.
 */
using System;
using UnityEngine;

public static class CPointFortWrapper {
    #region fix methond
    /// <summary>
    /// Flattens the struct onto cls, so the fort then holds plain fields: the shared point data
    /// comes from the nested pointCommon and the fort-only data from the struct itself. The struct
    /// is passed by ref but is only read.
    /// </summary>
    public static void Copy(this CPointFort cls, ref LuaWorldMapUtils.PointFort pointStruct) {
        cls.pointType = pointStruct.pointCommon.pointType;
        cls.tileKey = pointStruct.pointCommon.tileKey;
        cls.pos = pointStruct.pointCommon.pos;
        cls.playerID = pointStruct.pointCommon.playerID;
        cls.name = pointStruct.pointCommon.name;
        cls.unionID = pointStruct.pointCommon.unionID;
        cls.unionFlag = pointStruct.pointCommon.unionFlag;
        cls.owner = pointStruct.pointCommon.owner;
        cls.battleID = pointStruct.pointCommon.battleID;

        // Fort-specific fields sit directly on the struct, not inside pointCommon.
        cls.strategySide = pointStruct.strategySide;
        cls.fortState = pointStruct.fortState;
        cls.scoutState = pointStruct.scoutState;
        cls.slotType = pointStruct.slotType;
        cls.slotID = pointStruct.slotID;
        cls.needBurnState = pointStruct.needBurnState;
        cls.shieldEndTime = pointStruct.shieldEndTime;

        // The two game object name fields are not in the struct, so they are reset to empty
        // instead of copied. A reused instance loses its old names here and must have them set
        // again afterwards, for example with _TrySet on "gameObjectName" or "gameObjectPrefName".
        cls.gameObjectName = string.Empty;
        cls.gameObjectPrefName = string.Empty;
    }
    #endregion

    #region TryGet
    /// <summary>
    /// Reads the field named by key as T. Trace: _TryGet&lt;long&gt;(fort, "playerID", out v)
    /// reaches the "Long" case, TryGetLong wraps fort.playerID, v receives that value and the
    /// result is true. A miss gives v the default of T and returns false without logging.
    /// </summary>
    public static bool _TryGet<T>(this CPointFort cls, string key, out T val) {
        var ret = false;
        MixedValue mixedValue;
        // The case labels expect labels such as "Int", "Long" and "Int[]". Whatever GetTypeStr
        // returns for typeof(T).Name must match one of them exactly, or the default branch is
        // taken.
        switch (GameUtils.GetTypeStr(typeof(T).Name)) {
            case "Int":
                ret = cls.TryGetInt(key, out mixedValue);
                break;

            case "Long":
                ret = cls.TryGetLong(key, out mixedValue);
                break;

            case "Float":
                ret = cls.TryGetFloat(key, out mixedValue);
                break;

            case "Bool":
                ret = cls.TryGetBool(key, out mixedValue);
                break;

            case "Byte":
                ret = cls.TryGetByte(key, out mixedValue);
                break;

            case "String":
                ret = cls.TryGetString(key, out mixedValue);
                break;

            case "Double":
                ret = cls.TryGetDouble(key, out mixedValue);
                break;

            case "Int[]":
                ret = cls.TryGetIntArray(key, out mixedValue);
                break;

            case "Long[]":
                ret = cls.TryGetLongArray(key, out mixedValue);
                break;

            case "Float[]":
                ret = cls.TryGetFloatArray(key, out mixedValue);
                break;

            case "Bool[]":
                ret = cls.TryGetBoolArray(key, out mixedValue);
                break;

            case "Byte[]":
                ret = cls.TryGetByteArray(key, out mixedValue);
                break;

            case "String[]":
                ret = cls.TryGetStringArray(key, out mixedValue);
                break;

            case "Double[]":
                ret = cls.TryGetDoubleArray(key, out mixedValue);
                break;

            // An unsupported T yields a default MixedValue for T, and ret stays false.
            default:
                mixedValue = MixValuePool.Default<T>();
                break;
        }
        // Each helper presets its out value to a default before switching, so mixedValue is always
        // assigned here, even when the key was not found.
        val = mixedValue.GetValue<T>();
        return ret;
    }

    /// <summary>
    /// Covers the int fields. Any key missing from this switch, such as "playerID", returns false
    /// with the int default.
    /// </summary>
    static bool TryGetInt(this CPointFort cls, string key, out MixedValue val) {
        // Set before the switch so the out parameter is assigned on every path, found or not.
        val = MixValuePool.Default<int>();
        var ret = false;
        switch (key) {
            case "strategySide":
                val = MixValuePool.TempValue<int>(cls.strategySide);
                ret = true;
                break;

            case "fortState":
                val = MixValuePool.TempValue<int>(cls.fortState);
                ret = true;
                break;

            case "scoutState":
                val = MixValuePool.TempValue<int>(cls.scoutState);
                ret = true;
                break;

            case "slotType":
                val = MixValuePool.TempValue<int>(cls.slotType);
                ret = true;
                break;

            case "slotID":
                val = MixValuePool.TempValue<int>(cls.slotID);
                ret = true;
                break;

            case "needBurnState":
                val = MixValuePool.TempValue<int>(cls.needBurnState);
                ret = true;
                break;

            case "tileKey":
                val = MixValuePool.TempValue<int>(cls.tileKey);
                ret = true;
                break;

            // Among the common fields, pos, tileKey and owner are handled as int.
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
    /// The switch has no cases, so this always returns false with the float default. The same holds
    /// for the byte, bool and every array getter below.
    /// </summary>
    static bool TryGetFloat(this CPointFort cls, string key, out MixedValue val) {
        val = MixValuePool.Default<float>();
        var ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// The three id fields, playerID, unionID and battleID, are handled as long, so asking for them
    /// with int misses.
    /// </summary>
    static bool TryGetLong(this CPointFort cls, string key, out MixedValue val) {
        val = MixValuePool.Default<long>();
        var ret = false;
        switch (key) {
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
    /// The switch is empty, so this always returns false with the byte default.
    /// </summary>
    static bool TryGetByte(this CPointFort cls, string key, out MixedValue val) {
        val = MixValuePool.Default<byte>();
        var ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// The string fields include gameObjectName and gameObjectPrefName, which hold empty strings
    /// right after Copy.
    /// </summary>
    static bool TryGetString(this CPointFort cls, string key, out MixedValue val) {
        val = MixValuePool.Default<string>();
        var ret = false;
        switch (key) {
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
    /// The switch is empty, so this always returns false with the bool default.
    /// </summary>
    static bool TryGetBool(this CPointFort cls, string key, out MixedValue val) {
        val = MixValuePool.Default<bool>();
        var ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// shieldEndTime is the only double field and is read unchanged.
    /// </summary>
    static bool TryGetDouble(this CPointFort cls, string key, out MixedValue val) {
        val = MixValuePool.Default<double>();
        var ret = false;
        switch (key) {
            case "shieldEndTime":
                val = MixValuePool.TempValue<double>(cls.shieldEndTime);
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// The switch is empty, so the int array default comes back with false.
    /// </summary>
    static bool TryGetIntArray(this CPointFort cls, string key, out MixedValue val) {
        val = MixValuePool.Default<int[]>();
        var ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// The switch is empty, so this returns false with the float array default.
    /// </summary>
    static bool TryGetFloatArray(this CPointFort cls, string key, out MixedValue val) {
        val = MixValuePool.Default<float[]>();
        var ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// The switch is empty, so this returns false with the long array default.
    /// </summary>
    static bool TryGetLongArray(this CPointFort cls, string key, out MixedValue val) {
        val = MixValuePool.Default<long[]>();
        var ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// The switch is empty, so this returns false with the byte array default.
    /// </summary>
    static bool TryGetByteArray(this CPointFort cls, string key, out MixedValue val) {
        val = MixValuePool.Default<byte[]>();
        var ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// The switch is empty, so this returns false with the string array default.
    /// </summary>
    static bool TryGetStringArray(this CPointFort cls, string key, out MixedValue val) {
        val = MixValuePool.Default<string[]>();
        var ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// The switch is empty, so this returns false with the bool array default.
    /// </summary>
    static bool TryGetBoolArray(this CPointFort cls, string key, out MixedValue val) {
        val = MixValuePool.Default<bool[]>();
        var ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// The switch is empty, so this returns false with the double array default.
    /// </summary>
    static bool TryGetDoubleArray(this CPointFort cls, string key, out MixedValue val) {
        val = MixValuePool.Default<double[]>();
        var ret = false;
        switch (key) {
        }
        return ret;
    }
    #endregion

    #region TrySet
    /// <summary>
    /// Writes val into the field named by key. It follows the same type-label dispatch as _TryGet,
    /// and each helper's key table mirrors the matching getter. Trace: _TrySet(fort, "fortState",
    /// 3) takes the "Int" case, TrySetInt sets fort.fortState to 3 and the call returns true.
    /// </summary>
    public static bool _TrySet<T>(this CPointFort cls, string key, T val) {
        var ret = false;
        // The value is wrapped once and then passed to whichever helper is chosen.
        var mixedValue = MixValuePool.TempValue(val);
        // There is no default branch here, so an unsupported T leaves ret false and falls through
        // to the error log.
        switch (GameUtils.GetTypeStr(typeof(T).Name)) {
            case "Int":
                ret = cls.TrySetInt(key, mixedValue);
                break;

            case "Long":
                ret = cls.TrySetLong(key, mixedValue);
                break;

            case "Float":
                ret = cls.TrySetFloat(key, mixedValue);
                break;

            case "Bool":
                ret = cls.TrySetBool(key, mixedValue);
                break;

            case "Byte":
                ret = cls.TrySetByte(key, mixedValue);
                break;

            case "String":
                ret = cls.TrySetString(key, mixedValue);
                break;

            case "Double":
                ret = cls.TrySetDouble(key, mixedValue);
                break;

            case "Int[]":
                ret = cls.TrySetIntArray(key, mixedValue);
                break;

            case "Long[]":
                ret = cls.TrySetLongArray(key, mixedValue);
                break;

            case "Float[]":
                ret = cls.TrySetFloatArray(key, mixedValue);
                break;

            case "Bool[]":
                ret = cls.TrySetBoolArray(key, mixedValue);
                break;

            case "Byte[]":
                ret = cls.TrySetByteArray(key, mixedValue);
                break;

            case "String[]":
                ret = cls.TrySetStringArray(key, mixedValue);
                break;

            case "Double[]":
                ret = cls.TrySetDoubleArray(key, mixedValue);
                break;
        }
        // Any failure is logged with its key, whether the type is unsupported, the key is unknown
        // or the type does not fit the key. _TryGet fails silently by contrast.
        if (!ret) {
            Debug.LogError(string.Format("TrySet failed, key = {0}", key));
        }
        return ret;
    }

    /// <summary>
    /// The keys match TryGetInt, so the int fields can be read and written in the same way.
    /// </summary>
    static bool TrySetInt(this CPointFort cls, string key, MixedValue val) {
        var ret = false;
        switch (key) {
            case "strategySide":
                cls.strategySide = val.GetValue<int>();
                ret = true;
                break;

            case "fortState":
                cls.fortState = val.GetValue<int>();
                ret = true;
                break;

            case "scoutState":
                cls.scoutState = val.GetValue<int>();
                ret = true;
                break;

            case "slotType":
                cls.slotType = val.GetValue<int>();
                ret = true;
                break;

            case "slotID":
                cls.slotID = val.GetValue<int>();
                ret = true;
                break;

            case "needBurnState":
                cls.needBurnState = val.GetValue<int>();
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
    /// The switch is empty, so this always returns false and _TrySet logs an error. The same holds
    /// for the byte, bool and every array setter below.
    /// </summary>
    static bool TrySetFloat(this CPointFort cls, string key, MixedValue val) {
        var ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// Sets the id fields playerID, unionID and battleID from the wrapped long.
    /// </summary>
    static bool TrySetLong(this CPointFort cls, string key, MixedValue val) {
        var ret = false;
        switch (key) {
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
    /// The switch is empty, so any byte write fails and is logged by _TrySet.
    /// </summary>
    static bool TrySetByte(this CPointFort cls, string key, MixedValue val) {
        var ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// These keys are where the game object names cleared by Copy can be filled in again.
    /// </summary>
    static bool TrySetString(this CPointFort cls, string key, MixedValue val) {
        var ret = false;
        switch (key) {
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
    /// The switch is empty, so a bool write always fails.
    /// </summary>
    static bool TrySetBool(this CPointFort cls, string key, MixedValue val) {
        var ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// shieldEndTime is the only writable double.
    /// </summary>
    static bool TrySetDouble(this CPointFort cls, string key, MixedValue val) {
        var ret = false;
        switch (key) {
            case "shieldEndTime":
                cls.shieldEndTime = val.GetValue<double>();
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// The switch is empty, so int array writes always fail.
    /// </summary>
    static bool TrySetIntArray(this CPointFort cls, string key, MixedValue val) {
        var ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// The switch is empty, so float array writes always fail.
    /// </summary>
    static bool TrySetFloatArray(this CPointFort cls, string key, MixedValue val) {
        var ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// The switch is empty, so long array writes always fail.
    /// </summary>
    static bool TrySetLongArray(this CPointFort cls, string key, MixedValue val) {
        var ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// The switch is empty, so byte array writes always fail.
    /// </summary>
    static bool TrySetByteArray(this CPointFort cls, string key, MixedValue val) {
        var ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// The switch is empty, so string array writes always fail.
    /// </summary>
    static bool TrySetStringArray(this CPointFort cls, string key, MixedValue val) {
        var ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// The switch is empty, so bool array writes always fail.
    /// </summary>
    static bool TrySetBoolArray(this CPointFort cls, string key, MixedValue val) {
        var ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// The switch is empty, so double array writes always fail and are logged by _TrySet.
    /// </summary>
    static bool TrySetDoubleArray(this CPointFort cls, string key, MixedValue val) {
        var ret = false;
        switch (key) {
        }
        return ret;
    }
    #endregion
}
