/*
 * Copies a map point's data from a LuaWorldMapUtils struct into a CPointThanksGivingMonster, and
 * lets callers read and write that object's fields by string key and a type label. _TryGet and
 * _TrySet turn the type argument into a label with GameUtils.GetTypeStr and pick the helper for
 * that label. Each helper then matches the key against a fixed list of field names. Values pass
 * through MixedValue, so the public methods only wrap or unwrap at the edges. A key is found only
 * when paired with the label its field is stored under, and the get and set helpers list the same
 * keys per label, so any readable key is also writable.
 */
using System;

using UnityEngine;

/// <summary>
/// Holds no state of its own; every method is an extension that works directly on the instance
/// passed in.
/// </summary>
public static class CPointThanksGivingMonsterWrapper
{

/// <summary>
/// Fills the target in one pass. The nine shared point fields come from the nested pointCommon and
/// the next four from the struct itself. Copy only reads pointStruct, and any earlier values in cls
/// for these fields are overwritten.
/// </summary>
public static void Copy(this CPointThanksGivingMonster cls, ref LuaWorldMapUtils.PointThanksGivingMonster pointStruct)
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
    // These four come from the struct's own fields rather than pointCommon. allChatContents and
    // extraArgs are the only array-valued keys that the get and set helpers handle.
    cls.allChatContents = pointStruct.allChatContents;
    cls.prefab = pointStruct.prefab;
    cls.point = pointStruct.point;
    cls.extraArgs = pointStruct.extraArgs;
    // The struct carries no game object names, so both are reset to empty rather than kept from
    // whatever cls held before. They can be filled in later through _TrySet under the "String"
    // label.
    cls.gameObjectName = string.Empty;
    cls.gameObjectPrefName = string.Empty;
}


/// <summary>
/// Reads one field by name into val and reports whether the key matched. Only five labels have
/// keys: "Int", "Long", "String", "String[]" and "Double[]". The other nine reach helpers that
/// always return false. On a miss val is still assigned from a default, so callers must check the
/// return value rather than val. Unlike _TrySet, a miss is not logged.
/// </summary>
public static bool _TryGet<T>(this CPointThanksGivingMonster cls, string key, out T val)
{
    bool isHit = false;
    MixedValue ret;
    var type = typeof(T);
    // Matching is on the text GetTypeStr gives for the type's short Name, so T must map exactly to
    // one of the labels below. Labels and keys are compared case-sensitively, as string switches
    // are.
    var type_str = GameUtils.GetTypeStr(type.Name);
    switch(type_str)
    {
        case "Int":
        {
            isHit = TryGetInt(cls, key, out ret);
            break;
        }
        case "Long":
        {
            isHit = TryGetLong(cls, key, out ret);
            break;
        }
        case "Float":
        {
            isHit = TryGetFloat(cls, key, out ret);
            break;
        }
        case "Bool":
        {
            isHit = TryGetBool(cls, key, out ret);
            break;
        }
        case "Byte":
        {
            isHit = TryGetByte(cls, key, out ret);
            break;
        }
        case "String":
        {
            isHit = TryGetString(cls, key, out ret);
            break;
        }
        case "Double":
        {
            isHit = TryGetDouble(cls, key, out ret);
            break;
        }
        case "Int[]":
        {
            isHit = TryGetIntArray(cls, key, out ret);
            break;
        }
        case "Long[]":
        {
            isHit = TryGetLongArray(cls, key, out ret);
            break;
        }
        case "Float[]":
        {
            isHit = TryGetFloatArray(cls, key, out ret);
            break;
        }
        case "Bool[]":
        {
            isHit = TryGetBoolArray(cls, key, out ret);
            break;
        }
        case "Byte[]":
        {
            isHit = TryGetByteArray(cls, key, out ret);
            break;
        }
        case "String[]":
        {
            isHit = TryGetStringArray(cls, key, out ret);
            break;
        }
        case "Double[]":
        {
            isHit = TryGetDoubleArray(cls, key, out ret);
            break;
        }
        // An unrecognised label skips key lookup entirely: ret becomes MixValuePool.Default<T>()
        // and isHit stays false.
        default:
        {
            ret = MixValuePool.Default<T>();
            break;
        }
    }
    // Every branch has assigned ret by now, either inside a helper or in the default case.
    // Example: key "tileKey" under the "Int" label yields cls.tileKey and true. The same key under
    // "Long" falls to TryGetLong's default, so val comes from the pooled long default and the
    // result is false.
    val = ret.GetValue<T>();
    return isHit;
}


/// <summary>
/// Maps the three int keys, tileKey, pos and owner, to their fields. val is preset to the int
/// default, so a miss still leaves a defined value; that includes a null key, which a string switch
/// sends to default.
/// </summary>
static bool TryGetInt(this CPointThanksGivingMonster cls, string key, out MixedValue val)
{
    val = MixValuePool.Default<int>();
    bool isHit = false;
    switch(key)
    {
        case "tileKey":
        {
            val = MixValuePool.TempValue<int>(cls.tileKey);
            isHit = true;
            break;
        }
        case "pos":
        {
            val = MixValuePool.TempValue<int>(cls.pos);
            isHit = true;
            break;
        }
        case "owner":
        {
            val = MixValuePool.TempValue<int>(cls.owner);
            isHit = true;
            break;
        }
        default:
        {
            break;
        }
    }
    return isHit;
}


/// <summary>
/// No float field is keyed. This helper, like the other get helpers without cases below, returns
/// false with its type's default for any key.
/// </summary>
static bool TryGetFloat(this CPointThanksGivingMonster cls, string key, out MixedValue val)
{
    val = MixValuePool.Default<float>();
    bool isHit = false;
    switch(key)
    {
        default:
        {
            break;
        }
    }
    return isHit;
}


/// <summary>
/// Long-valued keys are playerID, unionID and battleID, the same three TrySetLong accepts.
/// </summary>
static bool TryGetLong(this CPointThanksGivingMonster cls, string key, out MixedValue val)
{
    val = MixValuePool.Default<long>();
    bool isHit = false;
    switch(key)
    {
        case "playerID":
        {
            val = MixValuePool.TempValue<long>(cls.playerID);
            isHit = true;
            break;
        }
        case "unionID":
        {
            val = MixValuePool.TempValue<long>(cls.unionID);
            isHit = true;
            break;
        }
        case "battleID":
        {
            val = MixValuePool.TempValue<long>(cls.battleID);
            isHit = true;
            break;
        }
        default:
        {
            break;
        }
    }
    return isHit;
}


/// <summary>
/// No byte field is keyed, so the result is always false.
/// </summary>
static bool TryGetByte(this CPointThanksGivingMonster cls, string key, out MixedValue val)
{
    val = MixValuePool.Default<byte>();
    bool isHit = false;
    switch(key)
    {
        default:
        {
            break;
        }
    }
    return isHit;
}


/// <summary>
/// Seven string keys, including the two game object names. Right after Copy, those two read back
/// from the empty values Copy left, with a true result.
/// </summary>
static bool TryGetString(this CPointThanksGivingMonster cls, string key, out MixedValue val)
{
    val = MixValuePool.Default<string>();
    bool isHit = false;
    switch(key)
    {
        case "prefab":
        {
            val = MixValuePool.TempValue<string>(cls.prefab);
            isHit = true;
            break;
        }
        case "point":
        {
            val = MixValuePool.TempValue<string>(cls.point);
            isHit = true;
            break;
        }
        case "pointType":
        {
            val = MixValuePool.TempValue<string>(cls.pointType);
            isHit = true;
            break;
        }
        case "name":
        {
            val = MixValuePool.TempValue<string>(cls.name);
            isHit = true;
            break;
        }
        case "unionFlag":
        {
            val = MixValuePool.TempValue<string>(cls.unionFlag);
            isHit = true;
            break;
        }
        case "gameObjectName":
        {
            val = MixValuePool.TempValue<string>(cls.gameObjectName);
            isHit = true;
            break;
        }
        case "gameObjectPrefName":
        {
            val = MixValuePool.TempValue<string>(cls.gameObjectPrefName);
            isHit = true;
            break;
        }
        default:
        {
            break;
        }
    }
    return isHit;
}


/// <summary>
/// No bool field is keyed, so the result is always false.
/// </summary>
static bool TryGetBool(this CPointThanksGivingMonster cls, string key, out MixedValue val)
{
    val = MixValuePool.Default<bool>();
    bool isHit = false;
    switch(key)
    {
        default:
        {
            break;
        }
    }
    return isHit;
}


static bool TryGetDouble(this CPointThanksGivingMonster cls, string key, out MixedValue val)
{
    val = MixValuePool.Default<double>();
    bool isHit = false;
    switch(key)
    {
        default:
        {
            break;
        }
    }
    return isHit;
}


static bool TryGetIntArray(this CPointThanksGivingMonster cls, string key, out MixedValue val)
{
    val = MixValuePool.Default<int[]>();
    bool isHit = false;
    switch(key)
    {
        default:
        {
            break;
        }
    }
    return isHit;
}


static bool TryGetFloatArray(this CPointThanksGivingMonster cls, string key, out MixedValue val)
{
    val = MixValuePool.Default<float[]>();
    bool isHit = false;
    switch(key)
    {
        default:
        {
            break;
        }
    }
    return isHit;
}


static bool TryGetLongArray(this CPointThanksGivingMonster cls, string key, out MixedValue val)
{
    val = MixValuePool.Default<long[]>();
    bool isHit = false;
    switch(key)
    {
        default:
        {
            break;
        }
    }
    return isHit;
}


static bool TryGetByteArray(this CPointThanksGivingMonster cls, string key, out MixedValue val)
{
    val = MixValuePool.Default<byte[]>();
    bool isHit = false;
    switch(key)
    {
        default:
        {
            break;
        }
    }
    return isHit;
}


/// <summary>
/// allChatContents is the one string-array key. The field reference is handed to
/// MixValuePool.TempValue without copying elements in this method.
/// </summary>
static bool TryGetStringArray(this CPointThanksGivingMonster cls, string key, out MixedValue val)
{
    val = MixValuePool.Default<string[]>();
    bool isHit = false;
    switch(key)
    {
        case "allChatContents":
        {
            val = MixValuePool.TempValue<string[]>(cls.allChatContents);
            isHit = true;
            break;
        }
        default:
        {
            break;
        }
    }
    return isHit;
}


static bool TryGetBoolArray(this CPointThanksGivingMonster cls, string key, out MixedValue val)
{
    val = MixValuePool.Default<bool[]>();
    bool isHit = false;
    switch(key)
    {
        default:
        {
            break;
        }
    }
    return isHit;
}


/// <summary>
/// extraArgs is the one double-array key, mirrored by TrySetDoubleArray.
/// </summary>
static bool TryGetDoubleArray(this CPointThanksGivingMonster cls, string key, out MixedValue val)
{
    val = MixValuePool.Default<double[]>();
    bool isHit = false;
    switch(key)
    {
        case "extraArgs":
        {
            val = MixValuePool.TempValue<double[]>(cls.extraArgs);
            isHit = true;
            break;
        }
        default:
        {
            break;
        }
    }
    return isHit;
}


/// <summary>
/// Writes val into the field named by key when that key is listed under the label for T. The value
/// is wrapped once, before the label is known, and each setter unwraps it as the concrete type of
/// its field.
/// </summary>
public static bool _TrySet<T>(this CPointThanksGivingMonster cls, string key, T val)
{
    bool isHit = false;
    MixedValue value = MixValuePool.TempValue<T>(val);
    var type = typeof(T);
    var type_str = GameUtils.GetTypeStr(type.Name);
    switch(type_str)
    {
        case "Int":
        {
            isHit = TrySetInt(cls, key, value);
            break;
        }
        case "Long":
        {
            isHit = TrySetLong(cls, key, value);
            break;
        }
        case "Float":
        {
            isHit = TrySetFloat(cls, key, value);
            break;
        }
        case "Bool":
        {
            isHit = TrySetBool(cls, key, value);
            break;
        }
        case "Byte":
        {
            isHit = TrySetByte(cls, key, value);
            break;
        }
        case "String":
        {
            isHit = TrySetString(cls, key, value);
            break;
        }
        case "Double":
        {
            isHit = TrySetDouble(cls, key, value);
            break;
        }
        case "Int[]":
        {
            isHit = TrySetIntArray(cls, key, value);
            break;
        }
        case "Long[]":
        {
            isHit = TrySetLongArray(cls, key, value);
            break;
        }
        case "Float[]":
        {
            isHit = TrySetFloatArray(cls, key, value);
            break;
        }
        case "Bool[]":
        {
            isHit = TrySetBoolArray(cls, key, value);
            break;
        }
        case "Byte[]":
        {
            isHit = TrySetByteArray(cls, key, value);
            break;
        }
        case "String[]":
        {
            isHit = TrySetStringArray(cls, key, value);
            break;
        }
        case "Double[]":
        {
            isHit = TrySetDoubleArray(cls, key, value);
            break;
        }
        default:
        {
            break;
        }
    }
    // A miss changes no field and is logged with the key before returning false; it can come from
    // an unknown label or from a key not listed under the label. A null key formats as an empty
    // string in the message.
    if(!isHit)
    {
        Debug.LogError(string.Format("TrySet failed, key = {0}", key));
    }
    return isHit;
}


/// <summary>
/// Assigns only on a matching key. Each case unwraps as int, so these fields can be set only when
/// _TrySet resolves the "Int" label.
/// </summary>
static bool TrySetInt(this CPointThanksGivingMonster cls, string key, MixedValue val)
{
    bool isHit = false;
    switch(key)
    {
        case "tileKey":
        {
            cls.tileKey = val.GetValue<int>();
            isHit = true;
            break;
        }
        case "pos":
        {
            cls.pos = val.GetValue<int>();
            isHit = true;
            break;
        }
        case "owner":
        {
            cls.owner = val.GetValue<int>();
            isHit = true;
            break;
        }
        default:
        {
            break;
        }
    }
    return isHit;
}


/// <summary>
/// Like the empty get helpers, this setter and the others without cases return false for every key,
/// which makes _TrySet log an error.
/// </summary>
static bool TrySetFloat(this CPointThanksGivingMonster cls, string key, MixedValue val)
{
    bool isHit = false;
    switch(key)
    {
        default:
        {
            break;
        }
    }
    return isHit;
}


/// <summary>
/// playerID, unionID and battleID, each unwrapped as long.
/// </summary>
static bool TrySetLong(this CPointThanksGivingMonster cls, string key, MixedValue val)
{
    bool isHit = false;
    switch(key)
    {
        case "playerID":
        {
            cls.playerID = val.GetValue<long>();
            isHit = true;
            break;
        }
        case "unionID":
        {
            cls.unionID = val.GetValue<long>();
            isHit = true;
            break;
        }
        case "battleID":
        {
            cls.battleID = val.GetValue<long>();
            isHit = true;
            break;
        }
        default:
        {
            break;
        }
    }
    return isHit;
}


static bool TrySetByte(this CPointThanksGivingMonster cls, string key, MixedValue val)
{
    bool isHit = false;
    switch(key)
    {
        default:
        {
            break;
        }
    }
    return isHit;
}


/// <summary>
/// This is the only place in the file that writes a non-empty game object name, since Copy always
/// clears both.
/// </summary>
static bool TrySetString(this CPointThanksGivingMonster cls, string key, MixedValue val)
{
    bool isHit = false;
    switch(key)
    {
        case "prefab":
        {
            cls.prefab = val.GetValue<string>();
            isHit = true;
            break;
        }
        case "point":
        {
            cls.point = val.GetValue<string>();
            isHit = true;
            break;
        }
        case "pointType":
        {
            cls.pointType = val.GetValue<string>();
            isHit = true;
            break;
        }
        case "name":
        {
            cls.name = val.GetValue<string>();
            isHit = true;
            break;
        }
        case "unionFlag":
        {
            cls.unionFlag = val.GetValue<string>();
            isHit = true;
            break;
        }
        case "gameObjectName":
        {
            cls.gameObjectName = val.GetValue<string>();
            isHit = true;
            break;
        }
        case "gameObjectPrefName":
        {
            cls.gameObjectPrefName = val.GetValue<string>();
            isHit = true;
            break;
        }
        default:
        {
            break;
        }
    }
    return isHit;
}


static bool TrySetBool(this CPointThanksGivingMonster cls, string key, MixedValue val)
{
    bool isHit = false;
    switch(key)
    {
        default:
        {
            break;
        }
    }
    return isHit;
}


static bool TrySetDouble(this CPointThanksGivingMonster cls, string key, MixedValue val)
{
    bool isHit = false;
    switch(key)
    {
        default:
        {
            break;
        }
    }
    return isHit;
}


/// <summary>
/// No int-array field is keyed, so every call makes _TrySet log a failure.
/// </summary>
static bool TrySetIntArray(this CPointThanksGivingMonster cls, string key, MixedValue val)
{
    bool isHit = false;
    switch(key)
    {
        default:
        {
            break;
        }
    }
    return isHit;
}


static bool TrySetFloatArray(this CPointThanksGivingMonster cls, string key, MixedValue val)
{
    bool isHit = false;
    switch(key)
    {
        default:
        {
            break;
        }
    }
    return isHit;
}


static bool TrySetLongArray(this CPointThanksGivingMonster cls, string key, MixedValue val)
{
    bool isHit = false;
    switch(key)
    {
        default:
        {
            break;
        }
    }
    return isHit;
}


static bool TrySetByteArray(this CPointThanksGivingMonster cls, string key, MixedValue val)
{
    bool isHit = false;
    switch(key)
    {
        default:
        {
            break;
        }
    }
    return isHit;
}


/// <summary>
/// Stores the unwrapped array as the field; TrySetDoubleArray does the same for extraArgs.
/// </summary>
static bool TrySetStringArray(this CPointThanksGivingMonster cls, string key, MixedValue val)
{
    bool isHit = false;
    switch(key)
    {
        case "allChatContents":
        {
            cls.allChatContents = val.GetValue<string[]>();
            isHit = true;
            break;
        }
        default:
        {
            break;
        }
    }
    return isHit;
}


static bool TrySetBoolArray(this CPointThanksGivingMonster cls, string key, MixedValue val)
{
    bool isHit = false;
    switch(key)
    {
        default:
        {
            break;
        }
    }
    return isHit;
}


/// <summary>
/// extraArgs is read back by TryGetDoubleArray under the same key.
/// </summary>
static bool TrySetDoubleArray(this CPointThanksGivingMonster cls, string key, MixedValue val)
{
    bool isHit = false;
    switch(key)
    {
        case "extraArgs":
        {
            cls.extraArgs = val.GetValue<double[]>();
            isHit = true;
            break;
        }
        default:
        {
            break;
        }
    }
    return isHit;
}


} // end CPointThanksGivingMonsterWrapper
