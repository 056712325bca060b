/*
 * Gives string-keyed, type-checked access to a CPointCity's fields, and fills those fields from a
 * LuaWorldMapUtils.PointCity struct. Copy moves every field across in one pass, flattening the
 * struct's nested pointCommon members into the flat object. _TryGet and _TrySet first turn the
 * generic type T into a tag through GameUtils.GetTypeStr, use that tag to choose one per-type
 * helper, and that helper then switches on the key name. Values pass through MixedValue wrappers
 * taken from MixValuePool, so one generic entry point can serve fields of many types. A key only
 * matches inside the helper whose type agrees with the field, so asking for a field under the
 * wrong type fails instead of converting.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Only Copy, _TryGet and _TrySet are public; every per-type helper is private, so callers reach
/// the fields only through these three entry points.
/// </summary>
public static class CPointCityWrapper
{
  /// <summary>
  /// Reads pointStruct by reference and never writes to it, overwriting every listed field of cls.
  /// No field of cls keeps its old value except those the struct does not carry.
  /// </summary>
  public static void Copy(this CPointCity cls, ref LuaWorldMapUtils.PointCity pointStruct) 
  {
    // These nine assignments read from the nested pointCommon, and the assignments after them read
    // the struct's top-level members, so both levels land on the same flat object.
    cls.pointType = pointStruct.pointCommon.pointType;
    cls.tileKey = pointStruct.pointCommon.tileKey;
    cls.pos = pointStruct.pointCommon.pos;
    cls.playerID = pointStruct.pointCommon.playerID;
    cls.name = pointStruct.pointCommon.name;
    cls.unionID = pointStruct.pointCommon.unionID;
    cls.unionFlag = pointStruct.pointCommon.unionFlag;
    cls.owner = pointStruct.pointCommon.owner;
    cls.battleID = pointStruct.pointCommon.battleID;
    cls.unionSubName = pointStruct.unionSubName;
    cls.islandType = pointStruct.islandType;
    cls.slotId = pointStruct.slotId;
    cls.level = pointStruct.level;
    cls.strategySide = pointStruct.strategySide;
    cls.cityStatus = pointStruct.cityStatus;
    cls.defenceLv = pointStruct.defenceLv;
    cls.cityPrefab = pointStruct.cityPrefab;
    cls.unionIcon = pointStruct.unionIcon;
    cls.simpleBuildingInfo = pointStruct.simpleBuildingInfo;
    cls.playerIcon = pointStruct.playerIcon;
    cls.needBurnState = pointStruct.needBurnState;
    cls.scoutState = pointStruct.scoutState;
    cls.cityLev = pointStruct.cityLev;
    cls.hasPet = pointStruct.hasPet;
    cls.allPetUnlock = pointStruct.allPetUnlock;
    cls.habitatFTEClose = pointStruct.habitatFTEClose;
    cls.islandPos = pointStruct.islandPos;
    cls.flagId = pointStruct.flagId;
    cls.titleIcon = pointStruct.titleIcon;
    cls.militaryIcon = pointStruct.militaryIcon;
    cls.mainShipID = pointStruct.mainShipID;
    cls.equipData = pointStruct.equipData;
    cls.isMaxStar = pointStruct.isMaxStar;
    cls.skinIndex = pointStruct.skinIndex;
    cls.unionSide = pointStruct.unionSide;
    cls.portalIndex = pointStruct.portalIndex;
    cls.ZVZRelation = pointStruct.ZVZRelation;
    cls.hallowmasExpression = pointStruct.hallowmasExpression;
    // Neither name comes from the struct: both are reset to empty strings on every Copy, so any
    // earlier value set through _TrySet is discarded.
    cls.gameObjectName = string.Empty;
    cls.gameObjectPrefName = string.Empty;
  }
  #region TryGet
  /// <summary>
  /// Returns true only when the type tag picks a helper and that helper knows the key. On a miss,
  /// val still receives the pooled default for the chosen type, and nothing is logged, unlike
  /// _TrySet. For example, T tagged "Int" with key "level" reaches TryGetInt and returns cls.level
  /// with true. The same key under tag "Long" falls through TryGetLong's switch and returns false.
  /// </summary>
  public static bool _TryGet<T>(this CPointCity cls, string key, out T val)
  {
    bool ok = false;
    MixedValue temp;
    Type typeT = typeof(T);
    // The tag, not typeof(T) itself, drives the switch below, so the case labels must match
    // exactly what GetTypeStr returns for the type name.
    var castKey = GameUtils.GetTypeStr(typeT.Name);
    switch (castKey)
    {
      case "Int":
        ok = cls.TryGetInt(key, out temp);
        break;
      case "Long":
        ok = cls.TryGetLong(key, out temp);
        break;
      case "Float":
        ok = cls.TryGetFloat(key, out temp);
        break;
      case "Bool":
        ok = cls.TryGetBool(key, out temp);
        break;
      case "Byte":
        ok = cls.TryGetByte(key, out temp);
        break;
      case "String":
        ok = cls.TryGetString(key, out temp);
        break;
      case "Double":
        ok = cls.TryGetDouble(key, out temp);
        break;
      case "Int[]":
        ok = cls.TryGetIntArray(key, out temp);
        break;
      case "Long[]":
        ok = cls.TryGetLongArray(key, out temp);
        break;
      case "Float[]":
        ok = cls.TryGetFloatArray(key, out temp);
        break;
      case "Bool[]":
        ok = cls.TryGetBoolArray(key, out temp);
        break;
      case "Byte[]":
        ok = cls.TryGetByteArray(key, out temp);
        break;
      case "String[]":
        ok = cls.TryGetStringArray(key, out temp);
        break;
      case "Double[]":
        ok = cls.TryGetDoubleArray(key, out temp);
        break;
      // Unknown tags still need temp assigned, because it is read below; the default wraps T's
      // pooled default and ok stays false.
      default:
        temp = MixValuePool.Default<T>();
        break;
    }
    // The unwrap always runs, hit or miss, so a failed lookup hands back a default value rather
    // than leaving val unset.
    val = temp.GetValue<T>();
    return ok;
  }

  /// <summary>
  /// Each helper pre-assigns the pooled default before its switch so that the out parameter is set
  /// even when no case matches. A matching case replaces that default with the field wrapped by
  /// TempValue and sets ok.
  /// </summary>
  private static bool TryGetInt(this CPointCity cls, string key, out MixedValue val)
  {
    val = MixValuePool.Default<int>();
    bool ok = false;
    switch (key)
    {
      case "islandType":
        val = MixValuePool.TempValue<int>(cls.islandType);
        ok = true;
        break;
      case "slotId":
        val = MixValuePool.TempValue<int>(cls.slotId);
        ok = true;
        break;
      case "level":
        val = MixValuePool.TempValue<int>(cls.level);
        ok = true;
        break;
      case "strategySide":
        val = MixValuePool.TempValue<int>(cls.strategySide);
        ok = true;
        break;
      case "defenceLv":
        val = MixValuePool.TempValue<int>(cls.defenceLv);
        ok = true;
        break;
      case "cityPrefab":
        val = MixValuePool.TempValue<int>(cls.cityPrefab);
        ok = true;
        break;
      case "unionIcon":
        val = MixValuePool.TempValue<int>(cls.unionIcon);
        ok = true;
        break;
      case "needBurnState":
        val = MixValuePool.TempValue<int>(cls.needBurnState);
        ok = true;
        break;
      case "scoutState":
        val = MixValuePool.TempValue<int>(cls.scoutState);
        ok = true;
        break;
      case "cityLev":
        val = MixValuePool.TempValue<int>(cls.cityLev);
        ok = true;
        break;
      case "hasPet":
        val = MixValuePool.TempValue<int>(cls.hasPet);
        ok = true;
        break;
      case "allPetUnlock":
        val = MixValuePool.TempValue<int>(cls.allPetUnlock);
        ok = true;
        break;
      case "habitatFTEClose":
        val = MixValuePool.TempValue<int>(cls.habitatFTEClose);
        ok = true;
        break;
      case "islandPos":
        val = MixValuePool.TempValue<int>(cls.islandPos);
        ok = true;
        break;
      case "flagId":
        val = MixValuePool.TempValue<int>(cls.flagId);
        ok = true;
        break;
      case "mainShipID":
        val = MixValuePool.TempValue<int>(cls.mainShipID);
        ok = true;
        break;
      case "skinIndex":
        val = MixValuePool.TempValue<int>(cls.skinIndex);
        ok = true;
        break;
      case "unionSide":
        val = MixValuePool.TempValue<int>(cls.unionSide);
        ok = true;
        break;
      case "portalIndex":
        val = MixValuePool.TempValue<int>(cls.portalIndex);
        ok = true;
        break;
      case "ZVZRelation":
        val = MixValuePool.TempValue<int>(cls.ZVZRelation);
        ok = true;
        break;
      // tileKey, pos and owner are the pointCommon-derived fields, and they are read here under
      // the same flat key names that Copy fills.
      case "tileKey":
        val = MixValuePool.TempValue<int>(cls.tileKey);
        ok = true;
        break;
      case "pos":
        val = MixValuePool.TempValue<int>(cls.pos);
        ok = true;
        break;
      case "owner":
        val = MixValuePool.TempValue<int>(cls.owner);
        ok = true;
        break;
    }
    return ok;
  }

  private static bool TryGetFloat(this CPointCity cls, string key, out MixedValue val)
  {
    val = MixValuePool.Default<float>();
    bool ok = false;
    switch (key)
    {
    }
    return ok;
  }

  /// <summary>
  /// playerID, unionID and battleID are the only keys answered for the long tag, so reading one of
  /// them as an int misses in TryGetInt and returns false.
  /// </summary>
  private static bool TryGetLong(this CPointCity cls, string key, out MixedValue val)
  {
    val = MixValuePool.Default<long>();
    bool ok = false;
    switch (key)
    {
      case "playerID":
        val = MixValuePool.TempValue<long>(cls.playerID);
        ok = true;
        break;
      case "unionID":
        val = MixValuePool.TempValue<long>(cls.unionID);
        ok = true;
        break;
      case "battleID":
        val = MixValuePool.TempValue<long>(cls.battleID);
        ok = true;
        break;
    }
    return ok;
  }

  private static bool TryGetByte(this CPointCity cls, string key, out MixedValue val)
  {
    val = MixValuePool.Default<byte>();
    bool ok = false;
    switch (key)
    {
    }
    return ok;
  }

  /// <summary>
  /// The two gameObject keys are served here even though Copy always resets them, so a read
  /// straight after Copy returns empty strings.
  /// </summary>
  private static bool TryGetString(this CPointCity cls, string key, out MixedValue val)
  {
    val = MixValuePool.Default<string>();
    bool ok = false;
    switch (key)
    {
      case "unionSubName":
        val = MixValuePool.TempValue<string>(cls.unionSubName);
        ok = true;
        break;
      case "cityStatus":
        val = MixValuePool.TempValue<string>(cls.cityStatus);
        ok = true;
        break;
      case "simpleBuildingInfo":
        val = MixValuePool.TempValue<string>(cls.simpleBuildingInfo);
        ok = true;
        break;
      case "playerIcon":
        val = MixValuePool.TempValue<string>(cls.playerIcon);
        ok = true;
        break;
      case "titleIcon":
        val = MixValuePool.TempValue<string>(cls.titleIcon);
        ok = true;
        break;
      case "militaryIcon":
        val = MixValuePool.TempValue<string>(cls.militaryIcon);
        ok = true;
        break;
      case "pointType":
        val = MixValuePool.TempValue<string>(cls.pointType);
        ok = true;
        break;
      case "name":
        val = MixValuePool.TempValue<string>(cls.name);
        ok = true;
        break;
      case "unionFlag":
        val = MixValuePool.TempValue<string>(cls.unionFlag);
        ok = true;
        break;
      case "gameObjectName":
        val = MixValuePool.TempValue<string>(cls.gameObjectName);
        ok = true;
        break;
      case "gameObjectPrefName":
        val = MixValuePool.TempValue<string>(cls.gameObjectPrefName);
        ok = true;
        break;
    }
    return ok;
  }

  /// <summary>
  /// isMaxStar is the only bool key, and a miss leaves the pooled bool default in val.
  /// </summary>
  private static bool TryGetBool(this CPointCity cls, string key, out MixedValue val)
  {
    val = MixValuePool.Default<bool>();
    bool ok = false;
    switch (key)
    {
      case "isMaxStar":
        val = MixValuePool.TempValue<bool>(cls.isMaxStar);
        ok = true;
        break;
    }
    return ok;
  }

  private static bool TryGetDouble(this CPointCity cls, string key, out MixedValue val)
  {
    val = MixValuePool.Default<double>();
    bool ok = false;
    switch (key)
    {
    }
    return ok;
  }

  private static bool TryGetIntArray(this CPointCity cls, string key, out MixedValue val)
  {
    val = MixValuePool.Default<int[]>();
    bool ok = false;
    switch (key)
    {
    }
    return ok;
  }

  private static bool TryGetFloatArray(this CPointCity cls, string key, out MixedValue val)
  {
    val = MixValuePool.Default<float[]>();
    bool ok = false;
    switch (key)
    {
    }
    return ok;
  }

  private static bool TryGetLongArray(this CPointCity cls, string key, out MixedValue val)
  {
    val = MixValuePool.Default<long[]>();
    bool ok = false;
    switch (key)
    {
    }
    return ok;
  }

  private static bool TryGetByteArray(this CPointCity cls, string key, out MixedValue val)
  {
    val = MixValuePool.Default<byte[]>();
    bool ok = false;
    switch (key)
    {
    }
    return ok;
  }

  private static bool TryGetStringArray(this CPointCity cls, string key, out MixedValue val)
  {
    val = MixValuePool.Default<string[]>();
    bool ok = false;
    switch (key)
    {
    }
    return ok;
  }

  private static bool TryGetBoolArray(this CPointCity cls, string key, out MixedValue val)
  {
    val = MixValuePool.Default<bool[]>();
    bool ok = false;
    switch (key)
    {
    }
    return ok;
  }

  /// <summary>
  /// hallowmasExpression is the only array key the getters answer, so every other array tag misses
  /// for all keys.
  /// </summary>
  private static bool TryGetDoubleArray(this CPointCity cls, string key, out MixedValue val)
  {
    val = MixValuePool.Default<double[]>();
    bool ok = false;
    switch (key)
    {
      case "hallowmasExpression":
        val = MixValuePool.TempValue<double[]>(cls.hallowmasExpression);
        ok = true;
        break;
    }
    return ok;
  }
  #endregion

  #region TrySet
  /// <summary>
  /// Unlike _TryGet there is no default branch: an unmatched tag leaves ok false and falls through
  /// to the error log. The key's field is written only when both the tag and the key match;
  /// otherwise cls is left untouched.
  /// </summary>
  public static bool _TrySet<T>(this CPointCity cls, string key, T val)
  {
    bool ok = false; 
    // The value is wrapped once before dispatch, so each helper unwraps it with its own concrete
    // type. A helper is chosen only when the tag agrees with that concrete type.
    MixedValue temp = MixValuePool.TempValue<T>(val);
    Type typeT = typeof(T);
    var castKey = GameUtils.GetTypeStr(typeT.Name);
    switch (castKey)
    {
      case "Int":
        ok = cls.TrySetInt(key, temp);
        break;
      case "Long":
        ok = cls.TrySetLong(key, temp);
        break;
      case "Float":
        ok = cls.TrySetFloat(key, temp);
        break;
      case "Bool":
        ok = cls.TrySetBool(key, temp);
        break;
      case "Byte":
        ok = cls.TrySetByte(key, temp);
        break;
      case "String":
        ok = cls.TrySetString(key, temp);
        break;
      case "Double":
        ok = cls.TrySetDouble(key, temp);
        break;
      case "Int[]":
        ok = cls.TrySetIntArray(key, temp);
        break;
      case "Long[]":
        ok = cls.TrySetLongArray(key, temp);
        break;
      case "Float[]":
        ok = cls.TrySetFloatArray(key, temp);
        break;
      case "Bool[]":
        ok = cls.TrySetBoolArray(key, temp);
        break;
      case "Byte[]":
        ok = cls.TrySetByteArray(key, temp);
        break;
      case "String[]":
        ok = cls.TrySetStringArray(key, temp);
        break;
      case "Double[]":
        ok = cls.TrySetDoubleArray(key, temp);
        break;
    }
    // Both failure kinds, an unknown type tag and a key with no field of that type, produce this
    // same message, which names only the key.
    if (!ok)
    {
      Debug.LogError(string.Format("TrySet failed, key = {0}", key));
    }
    return ok;
  }

  /// <summary>
  /// Each case unwraps the MixedValue as int and writes the named field. The key set mirrors
  /// TryGetInt, so any int key that can be read can also be written.
  /// </summary>
  private static bool TrySetInt(this CPointCity cls, string key, MixedValue val)
  {
    bool ok = false;
    switch (key)
    {
      case "islandType":
        cls.islandType = val.GetValue<int>();
        ok = true;
        break;
      case "slotId":
        cls.slotId = val.GetValue<int>();
        ok = true;
        break;
      case "level":
        cls.level = val.GetValue<int>();
        ok = true;
        break;
      case "strategySide":
        cls.strategySide = val.GetValue<int>();
        ok = true;
        break;
      case "defenceLv":
        cls.defenceLv = val.GetValue<int>();
        ok = true;
        break;
      case "cityPrefab":
        cls.cityPrefab = val.GetValue<int>();
        ok = true;
        break;
      case "unionIcon":
        cls.unionIcon = val.GetValue<int>();
        ok = true;
        break;
      case "needBurnState":
        cls.needBurnState = val.GetValue<int>();
        ok = true;
        break;
      case "scoutState":
        cls.scoutState = val.GetValue<int>();
        ok = true;
        break;
      case "cityLev":
        cls.cityLev = val.GetValue<int>();
        ok = true;
        break;
      case "hasPet":
        cls.hasPet = val.GetValue<int>();
        ok = true;
        break;
      case "allPetUnlock":
        cls.allPetUnlock = val.GetValue<int>();
        ok = true;
        break;
      case "habitatFTEClose":
        cls.habitatFTEClose = val.GetValue<int>();
        ok = true;
        break;
      case "islandPos":
        cls.islandPos = val.GetValue<int>();
        ok = true;
        break;
      case "flagId":
        cls.flagId = val.GetValue<int>();
        ok = true;
        break;
      case "mainShipID":
        cls.mainShipID = val.GetValue<int>();
        ok = true;
        break;
      case "skinIndex":
        cls.skinIndex = val.GetValue<int>();
        ok = true;
        break;
      case "unionSide":
        cls.unionSide = val.GetValue<int>();
        ok = true;
        break;
      case "portalIndex":
        cls.portalIndex = val.GetValue<int>();
        ok = true;
        break;
      case "ZVZRelation":
        cls.ZVZRelation = val.GetValue<int>();
        ok = true;
        break;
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
    }
    return ok;
  }

  private static bool TrySetFloat(this CPointCity cls, string key, MixedValue val)
  {
    bool ok = false;
    switch (key)
    {
    }
    return ok;
  }

  /// <summary>
  /// The long keys mirror TryGetLong: playerID, unionID and battleID. A write to one of them under
  /// any other tag fails and is logged.
  /// </summary>
  private static bool TrySetLong(this CPointCity cls, string key, MixedValue val)
  {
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
    }
    return ok;
  }

  private static bool TrySetByte(this CPointCity cls, string key, MixedValue val)
  {
    bool ok = false;
    switch (key)
    {
    }
    return ok;
  }

  /// <summary>
  /// The string keys mirror TryGetString, including the pointCommon-derived pointType, name and
  /// unionFlag.
  /// </summary>
  private static bool TrySetString(this CPointCity cls, string key, MixedValue val)
  {
    bool ok = false;
    switch (key)
    {
      case "unionSubName":
        cls.unionSubName = val.GetValue<string>();
        ok = true;
        break;
      case "cityStatus":
        cls.cityStatus = val.GetValue<string>();
        ok = true;
        break;
      case "simpleBuildingInfo":
        cls.simpleBuildingInfo = val.GetValue<string>();
        ok = true;
        break;
      case "playerIcon":
        cls.playerIcon = val.GetValue<string>();
        ok = true;
        break;
      case "titleIcon":
        cls.titleIcon = val.GetValue<string>();
        ok = true;
        break;
      case "militaryIcon":
        cls.militaryIcon = val.GetValue<string>();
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
      // The gameObject names can be set only through here; a later Copy clears them again.
      case "gameObjectName":
        cls.gameObjectName = val.GetValue<string>();
        ok = true;
        break;
      case "gameObjectPrefName":
        cls.gameObjectPrefName = val.GetValue<string>();
        ok = true;
        break;
    }
    return ok;
  }

  /// <summary>
  /// isMaxStar is the only bool that can be written.
  /// </summary>
  private static bool TrySetBool(this CPointCity cls, string key, MixedValue val)
  {
    bool ok = false;
    switch (key)
    {
      case "isMaxStar":
        cls.isMaxStar = val.GetValue<bool>();
        ok = true;
        break;
    }
    return ok;
  }

  private static bool TrySetDouble(this CPointCity cls, string key, MixedValue val)
  {
    bool ok = false;
    switch (key)
    {
    }
    return ok;
  }

  private static bool TrySetIntArray(this CPointCity cls, string key, MixedValue val)
  {
    bool ok = false;
    switch (key)
    {
    }
    return ok;
  }

  private static bool TrySetFloatArray(this CPointCity cls, string key, MixedValue val)
  {
    bool ok = false;
    switch (key)
    {
    }
    return ok;
  }

  private static bool TrySetLongArray(this CPointCity cls, string key, MixedValue val)
  {
    bool ok = false;
    switch (key)
    {
    }
    return ok;
  }

  private static bool TrySetByteArray(this CPointCity cls, string key, MixedValue val)
  {
    bool ok = false;
    switch (key)
    {
    }
    return ok;
  }

  private static bool TrySetStringArray(this CPointCity cls, string key, MixedValue val)
  {
    bool ok = false;
    switch (key)
    {
    }
    return ok;
  }

  private static bool TrySetBoolArray(this CPointCity cls, string key, MixedValue val)
  {
    bool ok = false;
    switch (key)
    {
    }
    return ok;
  }

  /// <summary>
  /// The array passed in is stored as whatever GetValue returns; no per-element check or conversion
  /// is made here.
  /// </summary>
  private static bool TrySetDoubleArray(this CPointCity cls, string key, MixedValue val)
  {
    bool ok = false;
    switch (key)
    {
      case "hallowmasExpression":
        cls.hallowmasExpression = val.GetValue<double[]>();
        ok = true;
        break;
    }
    return ok;
  }
  #endregion
}
