/*
 * Lets callers read and write CPointBase fields by string key and generic type when the field is
 * only known at run time. _TryGet and _TrySet pass typeof(T).Name through GameUtils.GetTypeStr,
 * pick the private helper for the resulting label, and that helper matches the key against fields
 * of its type. Values move in both directions as MixedValue taken from MixValuePool. A key
 * succeeds only under its field's own type label: int for tileKey, pos and owner, long for
 * playerID, unionID and battleID, string for the five text fields.
 */
using System;
using UnityEngine;
public static partial class CPointBaseWrapper {
    /// <summary>
    /// Returns true only when both the type label and the key match a field. Otherwise val still
    /// gets a default for T and false is returned, with nothing logged. For example, with the label
    /// "Long" and key "unionID", TryGetLong wraps cls.unionID, returns true, and the wrapped value
    /// is unwrapped as T.
    /// </summary>
    public static bool _TryGet<T>(this CPointBase cls, string key, out T val) {
        bool ret = false;
        // Assigned on every branch, the default one included, so the unwrap below always has a
        // value to read.
        MixedValue mixVal;
        switch (GameUtils.GetTypeStr(typeof(T).Name)) {
            case "Int":
                ret = TryGetInt(cls, key, out mixVal);
                break;
            case "Long":
                ret = TryGetLong(cls, key, out mixVal);
                break;
            case "Float":
                ret = TryGetFloat(cls, key, out mixVal);
                break;
            case "Bool":
                ret = TryGetBool(cls, key, out mixVal);
                break;
            case "Byte":
                ret = TryGetByte(cls, key, out mixVal);
                break;
            case "String":
                ret = TryGetString(cls, key, out mixVal);
                break;
            case "Double":
                ret = TryGetDouble(cls, key, out mixVal);
                break;
            case "Int[]":
                ret = TryGetIntArray(cls, key, out mixVal);
                break;
            case "Long[]":
                ret = TryGetLongArray(cls, key, out mixVal);
                break;
            case "Float[]":
                ret = TryGetFloatArray(cls, key, out mixVal);
                break;
            case "Bool[]":
                ret = TryGetBoolArray(cls, key, out mixVal);
                break;
            case "Byte[]":
                ret = TryGetByteArray(cls, key, out mixVal);
                break;
            case "String[]":
                ret = TryGetStringArray(cls, key, out mixVal);
                break;
            case "Double[]":
                ret = TryGetDoubleArray(cls, key, out mixVal);
                break;
            // A label with no helper gets MixValuePool.Default<T>(), and ret stays false.
            default:
                mixVal = MixValuePool.Default<T>();
                break;
        }
        // Runs even on failure, so a caller must check the return value, not val, to tell a
        // missing key from a stored default.
        val = mixVal.GetValue<T>();
        return ret;
    }

    /// <summary>
    /// Each getter first sets val to its own type's default so the out parameter is assigned when
    /// nothing matches. Unknown keys, keys in another case, and a null key fall through the switch
    /// and return false.
    /// </summary>
    private static bool TryGetInt(this CPointBase cls, string key, out MixedValue val) {
        bool ret = false;
        val = MixValuePool.Default<int>();
        switch (key) {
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
    /// No float field is keyed, so every key returns false with the float default. The byte, bool,
    /// double and array getters below behave the same way.
    /// </summary>
    private static bool TryGetFloat(this CPointBase cls, string key, out MixedValue val) {
        bool ret = false;
        val = MixValuePool.Default<float>();
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// Serves the three long identifiers, which are the same keys TrySetLong writes, so reads and
    /// writes accept the same names.
    /// </summary>
    private static bool TryGetLong(this CPointBase cls, string key, out MixedValue val) {
        bool ret = false;
        val = MixValuePool.Default<long>();
        switch (key) {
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

    private static bool TryGetByte(this CPointBase cls, string key, out MixedValue val) {
        bool ret = false;
        val = MixValuePool.Default<byte>();
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// Five string keys. gameObjectName and gameObjectPrefName are the two that Copy empties, so
    /// after a Copy they read back as empty strings until they are set again.
    /// </summary>
    private static bool TryGetString(this CPointBase cls, string key, out MixedValue val) {
        bool ret = false;
        val = MixValuePool.Default<string>();
        switch (key) {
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

    private static bool TryGetBool(this CPointBase cls, string key, out MixedValue val) {
        bool ret = false;
        val = MixValuePool.Default<bool>();
        switch (key) {
        }
        return ret;
    }

    private static bool TryGetDouble(this CPointBase cls, string key, out MixedValue val) {
        bool ret = false;
        val = MixValuePool.Default<double>();
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// Matches no key, so every array read returns false with a null-or-default array value from
    /// the pool.
    /// </summary>
    private static bool TryGetIntArray(this CPointBase cls, string key, out MixedValue val) {
        bool ret = false;
        val = MixValuePool.Default<int[]>();
        switch (key) {
        }
        return ret;
    }

    private static bool TryGetFloatArray(this CPointBase cls, string key, out MixedValue val) {
        bool ret = false;
        val = MixValuePool.Default<float[]>();
        switch (key) {
        }
        return ret;
    }

    private static bool TryGetLongArray(this CPointBase cls, string key, out MixedValue val) {
        bool ret = false;
        val = MixValuePool.Default<long[]>();
        switch (key) {
        }
        return ret;
    }

    private static bool TryGetByteArray(this CPointBase cls, string key, out MixedValue val) {
        bool ret = false;
        val = MixValuePool.Default<byte[]>();
        switch (key) {
        }
        return ret;
    }

    private static bool TryGetStringArray(this CPointBase cls, string key, out MixedValue val) {
        bool ret = false;
        val = MixValuePool.Default<string[]>();
        switch (key) {
        }
        return ret;
    }

    private static bool TryGetBoolArray(this CPointBase cls, string key, out MixedValue val) {
        bool ret = false;
        val = MixValuePool.Default<bool[]>();
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// Last array getter; like the others it matches nothing and always reports false.
    /// </summary>
    private static bool TryGetDoubleArray(this CPointBase cls, string key, out MixedValue val) {
        bool ret = false;
        val = MixValuePool.Default<double[]>();
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// Wraps val once before dispatch and picks the setter by the same type label as _TryGet. It
    /// logs an error naming the key whenever no setter accepted it. For example, the label "Int"
    /// with key "playerID" goes to TrySetInt, which has no such case, so playerID is left
    /// unchanged, false is returned, and "TrySet failed, key = playerID" is logged.
    /// </summary>
    public static bool _TrySet<T>(this CPointBase cls, string key, T val) {
        bool ret = false;
        MixedValue mixVal = MixValuePool.TempValue(val);
        // Unlike _TryGet there is no default case: an unknown label leaves ret false and falls
        // through to the error log.
        switch (GameUtils.GetTypeStr(typeof(T).Name)) {
            case "Int":
                ret = TrySetInt(cls, key, mixVal);
                break;
            case "Long":
                ret = TrySetLong(cls, key, mixVal);
                break;
            case "Float":
                ret = TrySetFloat(cls, key, mixVal);
                break;
            case "Bool":
                ret = TrySetBool(cls, key, mixVal);
                break;
            case "Byte":
                ret = TrySetByte(cls, key, mixVal);
                break;
            case "String":
                ret = TrySetString(cls, key, mixVal);
                break;
            case "Double":
                ret = TrySetDouble(cls, key, mixVal);
                break;
            case "Int[]":
                ret = TrySetIntArray(cls, key, mixVal);
                break;
            case "Long[]":
                ret = TrySetLongArray(cls, key, mixVal);
                break;
            case "Float[]":
                ret = TrySetFloatArray(cls, key, mixVal);
                break;
            case "Bool[]":
                ret = TrySetBoolArray(cls, key, mixVal);
                break;
            case "Byte[]":
                ret = TrySetByteArray(cls, key, mixVal);
                break;
            case "String[]":
                ret = TrySetStringArray(cls, key, mixVal);
                break;
            case "Double[]":
                ret = TrySetDoubleArray(cls, key, mixVal);
                break;
        }
        // Both an unknown type label and an unknown key end here, and the message gives only the
        // key, so the two cases look the same in the log.
        if (!ret)
            Debug.LogError(string.Format("TrySet failed, key = {0}", key));
        return ret;
    }

    /// <summary>
    /// Reached from _TrySet under the "Int" label. A matching key overwrites that field with the
    /// value unwrapped as int; any other key leaves the point untouched and returns false.
    /// </summary>
    private static bool TrySetInt(this CPointBase cls, string key, MixedValue val) {
        bool ret = false;
        switch (key) {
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
    /// No float key exists, so _TrySet with this label always fails and logs. The byte, bool,
    /// double and array setters below behave the same way.
    /// </summary>
    private static bool TrySetFloat(this CPointBase cls, string key, MixedValue val) {
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// Writes the same three long keys that TryGetLong reads, each unwrapped as long.
    /// </summary>
    private static bool TrySetLong(this CPointBase cls, string key, MixedValue val) {
        bool ret = false;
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

    private static bool TrySetByte(this CPointBase cls, string key, MixedValue val) {
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// Accepts the same five keys as TryGetString, so any string field that can be read by key can
    /// also be written by key, including the two names Copy empties.
    /// </summary>
    private static bool TrySetString(this CPointBase cls, string key, MixedValue val) {
        bool ret = false;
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

    private static bool TrySetBool(this CPointBase cls, string key, MixedValue val) {
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    private static bool TrySetDouble(this CPointBase cls, string key, MixedValue val) {
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// Matches no key, so an array write under this label always fails and is logged by _TrySet.
    /// </summary>
    private static bool TrySetIntArray(this CPointBase cls, string key, MixedValue val) {
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    private static bool TrySetFloatArray(this CPointBase cls, string key, MixedValue val) {
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    private static bool TrySetLongArray(this CPointBase cls, string key, MixedValue val) {
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    private static bool TrySetByteArray(this CPointBase cls, string key, MixedValue val) {
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    private static bool TrySetStringArray(this CPointBase cls, string key, MixedValue val) {
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    private static bool TrySetBoolArray(this CPointBase cls, string key, MixedValue val) {
        bool ret = false;
        switch (key) {
        }
        return ret;
    }

    /// <summary>
    /// Last setter; like every array setter it has no case, so the field set is unchanged and false
    /// is returned.
    /// </summary>
    private static bool TrySetDoubleArray(this CPointBase cls, string key, MixedValue val) {
        bool ret = false;
        switch (key) {
        }
        return ret;
    }
}
