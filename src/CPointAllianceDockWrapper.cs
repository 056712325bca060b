/*
 * Loads a CPointAllianceDock from the Lua world-map dock struct and gives string-keyed,
 * generically typed access to its fields. Copy flattens the struct's shared pointCommon block and
 * its dock-specific fields onto the object. _TryGet and _TrySet turn T into a type label through
 * GameUtils.GetTypeStr and pass the key to one private helper per label. Each helper matches the
 * key only against the fields of that one type, so a key is found only when it is asked for with
 * its field's type. Values travel in MixedValue objects from MixValuePool in both directions.
 */
using System;

public static class CPointAllianceDockWrapper
{
  /// <summary>
  /// Overwrites every field listed here with no null or range checks. The struct is taken by ref,
  /// so it is not copied on the call, and Copy never writes to it. A new field on the object needs
  /// a line here and cases in the matching TryGet and TrySet helpers, or keyed access will not
  /// reach it.
  /// </summary>
  public static void Copy(this CPointAllianceDock cls, ref LuaWorldMapUtils.PointAllianceDock pointStruct)
  {
  	// These nine values come from the nested pointCommon block, not from the dock struct's top
  	// level.
  	cls.pointType = pointStruct.pointCommon.pointType;
  	cls.tileKey = pointStruct.pointCommon.tileKey;
  	cls.pos = pointStruct.pointCommon.pos;
  	cls.playerID = pointStruct.pointCommon.playerID;
  	cls.name = pointStruct.pointCommon.name;
  	cls.unionID = pointStruct.pointCommon.unionID;
  	cls.unionFlag = pointStruct.pointCommon.unionFlag;
  	cls.owner = pointStruct.pointCommon.owner;
  	cls.battleID = pointStruct.pointCommon.battleID;
  	// Both game object names are cleared on each Copy instead of copied, so any name set earlier
  	// through _TrySet is lost when the object is reloaded.
  	cls.gameObjectName = string.Empty;
  	cls.gameObjectPrefName = string.Empty;
  	cls.point = pointStruct.point;
  	cls.prefab = pointStruct.prefab;
  	cls.level = pointStruct.level;
  	cls.unionIcon = pointStruct.unionIcon;
  	cls.unionName = pointStruct.unionName;
  	cls.endTime = pointStruct.endTime;
  	cls.delTime = pointStruct.delTime;
  	cls.nextTime = pointStruct.nextTime;
  	cls.state = pointStruct.state;
  	cls.percentPro = pointStruct.percentPro;
  	cls.isBurn = pointStruct.isBurn;
  	cls.supportCnt = pointStruct.supportCnt;
  	// Arrays are reference types, so this assigns the struct's array itself. A later change to its
  	// elements shows up through both the struct and the object.
  	cls.extraArgs = pointStruct.extraArgs;
  }

  /// <summary>
  /// Reads one field by name as T. For example, _TryGet&lt;int&gt;(dock, "level", out v) takes the
  /// "Int" label, TryGetInt matches "level" and returns true with the level value.
  /// _TryGet&lt;long&gt;(dock, "level", out v) takes the "Long" label, TryGetLong has no "level"
  /// case, and the call returns false with the pooled long default. A miss is not logged, unlike
  /// _TrySet.
  /// </summary>
  public static bool _TryGet<T>(this CPointAllianceDock cls, string key, out T val)
  {
    var ret = false;
    MixedValue v;

    var typeName = typeof(T).Name;
    var typeStr = GameUtils.GetTypeStr(typeName);
    // The case labels are fixed strings, so GetTypeStr must return exactly these spellings. Any
    // other label, including one for a type with no helper, falls to default.
    switch (typeStr)
    {
      case "Int":
      ret = TryGetInt(cls, key, out v);
      break;
      case "Long":
      ret = TryGetLong(cls, key, out v);
      break;
      case "Float":
      ret = TryGetFloat(cls, key, out v);
      break;
      case "Bool":
      ret = TryGetBool(cls, key, out v);
      break;
      case "Byte":
      ret = TryGetByte(cls, key, out v);
      break;
      case "String":
      ret = TryGetString(cls, key, out v);
      break;
      case "Double":
      ret = TryGetDouble(cls, key, out v);
      break;
      case "Int[]":
      ret = TryGetIntArray(cls, key, out v);
      break;
      case "Long[]":
      ret = TryGetLongArray(cls, key, out v);
      break;
      case "Float[]":
      ret = TryGetFloatArray(cls, key, out v);
      break;
      case "Bool[]":
      ret = TryGetBoolArray(cls, key, out v);
      break;
      case "Byte[]":
      ret = TryGetByteArray(cls, key, out v);
      break;
      case "String[]":
      ret = TryGetStringArray(cls, key, out v);
      break;
      case "Double[]":
      ret = TryGetDoubleArray(cls, key, out v);
      break;
      default:
      // The default case has no helper call, so ret stays false and v gets T's pooled default.
      // That keeps the GetValue call below working even for unsupported types.
      v = MixValuePool.Default<T>();
      break;
    }
    // Every branch has set v by this point, either through a helper's out parameter or through the
    // default case, so val is always assigned even when ret is false.
    val = v.GetValue<T>();
    return ret;
  }

  /// <summary>
  /// Handles the six int fields, including tileKey, pos and owner from the shared block.
  /// </summary>
  private static bool TryGetInt(this CPointAllianceDock cls, string key, out MixedValue val)
  {
  	// The pooled int default is set before the switch so the out parameter holds a value on a
  	// miss, which _TryGet then unwraps.
  	val = MixValuePool.Default<int>();
    var ret = false;

    switch (key)
    {
      case "level":
	    val = MixValuePool.TempValue<int>(cls.level);
		ret = true;
        break;
      case "state":
	    val = MixValuePool.TempValue<int>(cls.state);
		ret = true;
        break;
      case "supportCnt":
	    val = MixValuePool.TempValue<int>(cls.supportCnt);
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
  /// No key has a case here, so a float lookup always returns false with the pooled float default.
  /// The same holds for every other helper whose switch is empty.
  /// </summary>
  private static bool TryGetFloat(this CPointAllianceDock cls, string key, out MixedValue val)
  {
  	val = MixValuePool.Default<float>();
    var ret = false;

    switch (key)
    {
    }

    return ret;
  }

  /// <summary>
  /// The three long fields are the IDs from the shared block. Asking for any of them as int lands
  /// in TryGetInt and misses.
  /// </summary>
  private static bool TryGetLong(this CPointAllianceDock cls, string key, out MixedValue val)
  {
  	val = MixValuePool.Default<long>();
    var ret = false;

    switch (key)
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

  private static bool TryGetByte(this CPointAllianceDock cls, string key, out MixedValue val)
  {
  	val = MixValuePool.Default<byte>();
    var ret = false;

    switch (key)
    {
    }

    return ret;
  }

  /// <summary>
  /// Handles nine string fields. The two game object names are readable here, but right after Copy
  /// they hold the empty string.
  /// </summary>
  private static bool TryGetString(this CPointAllianceDock cls, string key, out MixedValue val)
  {
  	val = MixValuePool.Default<string>();
    var ret = false;

    switch (key)
    {
      case "point":
	    val = MixValuePool.TempValue<string>(cls.point);
		ret = true;
        break;
      case "prefab":
	    val = MixValuePool.TempValue<string>(cls.prefab);
		ret = true;
        break;
      case "unionIcon":
	    val = MixValuePool.TempValue<string>(cls.unionIcon);
		ret = true;
        break;
      case "unionName":
	    val = MixValuePool.TempValue<string>(cls.unionName);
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

  /// <summary>
  /// isBurn is the only bool field, so any other key asked for as bool misses.
  /// </summary>
  private static bool TryGetBool(this CPointAllianceDock cls, string key, out MixedValue val)
  {
  	val = MixValuePool.Default<bool>();
    var ret = false;

    switch (key)
    {
      case "isBurn":
	    val = MixValuePool.TempValue<bool>(cls.isBurn);
		ret = true;
        break;
    }

    return ret;
  }

  /// <summary>
  /// Handles the three time values and percentPro, all stored as double.
  /// </summary>
  private static bool TryGetDouble(this CPointAllianceDock cls, string key, out MixedValue val)
  {
  	val = MixValuePool.Default<double>();
    var ret = false;

    switch (key)
    {
      case "endTime":
	    val = MixValuePool.TempValue<double>(cls.endTime);
		ret = true;
        break;
      case "delTime":
	    val = MixValuePool.TempValue<double>(cls.delTime);
		ret = true;
        break;
      case "nextTime":
	    val = MixValuePool.TempValue<double>(cls.nextTime);
		ret = true;
        break;
      case "percentPro":
	    val = MixValuePool.TempValue<double>(cls.percentPro);
		ret = true;
        break;
    }

    return ret;
  }

  /// <summary>
  /// The six array helpers follow the same pattern, and of these only the double array one matches
  /// a key.
  /// </summary>
  private static bool TryGetIntArray(this CPointAllianceDock cls, string key, out MixedValue val)
  {
  	val = MixValuePool.Default<int[]>();
    var ret = false;

    switch (key)
    {
    }

    return ret;
  }

  private static bool TryGetFloatArray(this CPointAllianceDock cls, string key, out MixedValue val)
  {
  	val = MixValuePool.Default<float[]>();
    var ret = false;

    switch (key)
    {
    }

    return ret;
  }

  private static bool TryGetLongArray(this CPointAllianceDock cls, string key, out MixedValue val)
  {
  	val = MixValuePool.Default<long[]>();
    var ret = false;

    switch (key)
    {
    }

    return ret;
  }

  private static bool TryGetByteArray(this CPointAllianceDock cls, string key, out MixedValue val)
  {
  	val = MixValuePool.Default<byte[]>();
    var ret = false;

    switch (key)
    {
    }

    return ret;
  }

  private static bool TryGetStringArray(this CPointAllianceDock cls, string key, out MixedValue val)
  {
  	val = MixValuePool.Default<string[]>();
    var ret = false;

    switch (key)
    {
    }

    return ret;
  }

  private static bool TryGetBoolArray(this CPointAllianceDock cls, string key, out MixedValue val)
  {
  	val = MixValuePool.Default<bool[]>();
    var ret = false;

    switch (key)
    {
    }

    return ret;
  }

  /// <summary>
  /// The pool value wraps the field's current array, so a caller's GetValue may get the same array
  /// the object holds.
  /// </summary>
  private static bool TryGetDoubleArray(this CPointAllianceDock cls, string key, out MixedValue val)
  {
  	val = MixValuePool.Default<double[]>();
    var ret = false;

    switch (key)
    {
      case "extraArgs":
	    val = MixValuePool.TempValue<double[]>(cls.extraArgs);
		ret = true;
        break;
    }

    return ret;
  }

  /// <summary>
  /// Writes val into the field named by key, choosing the helper from T's type label just as
  /// _TryGet does. The key must be asked for with the field's exact type. For example,
  /// _TrySet&lt;int&gt;(dock, "playerID", 5) goes to TrySetInt, finds no case, and returns false.
  /// An unmatched type label leaves ret false as well.
  /// </summary>
  public static bool _TrySet<T>(this CPointAllianceDock cls, string key, T val)
  {
    var ret = false;
    // Wraps val once before dispatch, so each setter helper takes a MixedValue and unwraps it with
    // the type its field expects.
    var v = MixValuePool.TempValue<T>(val);

    var typeName = typeof(T).Name;
    var typeStr = GameUtils.GetTypeStr(typeName);
    switch (typeStr)
    {
      case "Int":
      ret = TrySetInt(cls, key, v);
      break;
      case "Long":
      ret = TrySetLong(cls, key, v);
      break;
      case "Float":
      ret = TrySetFloat(cls, key, v);
      break;
      case "Bool":
      ret = TrySetBool(cls, key, v);
      break;
      case "Byte":
      ret = TrySetByte(cls, key, v);
      break;
      case "String":
      ret = TrySetString(cls, key, v);
      break;
      case "Double":
      ret = TrySetDouble(cls, key, v);
      break;
      case "Int[]":
      ret = TrySetIntArray(cls, key, v);
      break;
      case "Long[]":
      ret = TrySetLongArray(cls, key, v);
      break;
      case "Float[]":
      ret = TrySetFloatArray(cls, key, v);
      break;
      case "Bool[]":
      ret = TrySetBoolArray(cls, key, v);
      break;
      case "Byte[]":
      ret = TrySetByteArray(cls, key, v);
      break;
      case "String[]":
      ret = TrySetStringArray(cls, key, v);
      break;
      case "Double[]":
      ret = TrySetDoubleArray(cls, key, v);
      break;
    }
    // Any failure, whether from an unknown key, a type mismatch or an unsupported type label, is
    // logged with the key and returns false. The field is left unchanged.
    if (!ret)
    {
    	UnityEngine.Debug.LogError(string.Format("TrySet failed, key = {0}", key));
    }
    return ret;
  }

  /// <summary>
  /// Writes the six int fields. Each write is a plain assignment, with no range check on level,
  /// state or supportCnt.
  /// </summary>
  private static bool TrySetInt(this CPointAllianceDock cls, string key, MixedValue val)
  {
    var ret = false;

    switch (key)
    {
      case "level":
	    cls.level = val.GetValue<int>();
		ret = true;
        break;
      case "state":
	    cls.state = val.GetValue<int>();
		ret = true;
        break;
      case "supportCnt":
	    cls.supportCnt = val.GetValue<int>();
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
  /// No key has a case here, so a float write always returns false, and _TrySet then logs the key.
  /// Each setter with an empty switch behaves the same way.
  /// </summary>
  private static bool TrySetFloat(this CPointAllianceDock cls, string key, MixedValue val)
  {
    var ret = false;

    switch (key)
    {
    }

    return ret;
  }

  /// <summary>
  /// Writes the three long ID fields that Copy takes from the shared block.
  /// </summary>
  private static bool TrySetLong(this CPointAllianceDock cls, string key, MixedValue val)
  {
    var ret = false;

    switch (key)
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

  private static bool TrySetByte(this CPointAllianceDock cls, string key, MixedValue val)
  {
    var ret = false;

    switch (key)
    {
    }

    return ret;
  }

  /// <summary>
  /// Writes the nine string fields. A game object name set here lasts only until the next Copy,
  /// which blanks it again.
  /// </summary>
  private static bool TrySetString(this CPointAllianceDock cls, string key, MixedValue val)
  {
    var ret = false;

    switch (key)
    {
      case "point":
	    cls.point = val.GetValue<string>();
		ret = true;
        break;
      case "prefab":
	    cls.prefab = val.GetValue<string>();
		ret = true;
        break;
      case "unionIcon":
	    cls.unionIcon = val.GetValue<string>();
		ret = true;
        break;
      case "unionName":
	    cls.unionName = val.GetValue<string>();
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

  private static bool TrySetBool(this CPointAllianceDock cls, string key, MixedValue val)
  {
    var ret = false;

    switch (key)
    {
      case "isBurn":
	    cls.isBurn = val.GetValue<bool>();
		ret = true;
        break;
    }

    return ret;
  }

  /// <summary>
  /// Writes the four double fields, among them endTime, delTime and nextTime.
  /// </summary>
  private static bool TrySetDouble(this CPointAllianceDock cls, string key, MixedValue val)
  {
    var ret = false;

    switch (key)
    {
      case "endTime":
	    cls.endTime = val.GetValue<double>();
		ret = true;
        break;
      case "delTime":
	    cls.delTime = val.GetValue<double>();
		ret = true;
        break;
      case "nextTime":
	    cls.nextTime = val.GetValue<double>();
		ret = true;
        break;
      case "percentPro":
	    cls.percentPro = val.GetValue<double>();
		ret = true;
        break;
    }

    return ret;
  }

  private static bool TrySetIntArray(this CPointAllianceDock cls, string key, MixedValue val)
  {
    var ret = false;

    switch (key)
    {
    }

    return ret;
  }

  private static bool TrySetFloatArray(this CPointAllianceDock cls, string key, MixedValue val)
  {
    var ret = false;

    switch (key)
    {
    }

    return ret;
  }

  private static bool TrySetLongArray(this CPointAllianceDock cls, string key, MixedValue val)
  {
    var ret = false;

    switch (key)
    {
    }

    return ret;
  }

  private static bool TrySetByteArray(this CPointAllianceDock cls, string key, MixedValue val)
  {
    var ret = false;

    switch (key)
    {
    }

    return ret;
  }

  private static bool TrySetStringArray(this CPointAllianceDock cls, string key, MixedValue val)
  {
    var ret = false;

    switch (key)
    {
    }

    return ret;
  }

  private static bool TrySetBoolArray(this CPointAllianceDock cls, string key, MixedValue val)
  {
    var ret = false;

    switch (key)
    {
    }

    return ret;
  }

  /// <summary>
  /// extraArgs is the only keyed array field. The array unwrapped from val is assigned directly, so
  /// the object then shares it with whatever the pooled value held.
  /// </summary>
  private static bool TrySetDoubleArray(this CPointAllianceDock cls, string key, MixedValue val)
  {
    var ret = false;

    switch (key)
    {
      case "extraArgs":
	    cls.extraArgs = val.GetValue<double[]>();
		ret = true;
        break;
    }

    return ret;
  }
}
