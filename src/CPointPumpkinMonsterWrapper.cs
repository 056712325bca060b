/*
 * Copies a world-map point struct's data into a CPointPumpkinMonster and exposes that object's
 * fields through string keys for generic reads and writes. _TryGet and _TrySet pick a per-type
 * helper from the name string GameUtils.GetTypeStr returns for T, and each helper then picks a
 * field by its key. Values cross this boundary wrapped in MixedValue from MixValuePool. A field is
 * reachable only under its exact key and its own type, so asking for "pos" as a Long fails even
 * though pos holds a number. Failed writes are logged through Unity; failed reads are not.
 */
using System;
public static class CPointPumpkinMonsterWrapper{
/// <summary>
/// Fills every listed field from the struct, which is taken by ref so the struct itself is not
/// copied onto the call. The nine shared fields come from the nested pointCommon part and the rest
/// from the struct's own members.
/// </summary>
public static void Copy(this CPointPumpkinMonster cls,ref LuaWorldMapUtils.PointPumpkinMonster pointStruct){
cls.pointType=pointStruct.pointCommon.pointType;
cls.tileKey=pointStruct.pointCommon.tileKey;
cls.pos=pointStruct.pointCommon.pos;
cls.playerID=pointStruct.pointCommon.playerID;
cls.name=pointStruct.pointCommon.name;
cls.unionID=pointStruct.pointCommon.unionID;
cls.unionFlag=pointStruct.pointCommon.unionFlag;
cls.owner=pointStruct.pointCommon.owner;
cls.battleID=pointStruct.pointCommon.battleID;
// An array is a reference type, so after this assignment the object and the struct refer to the
// same string array, and a change to its elements made through one is seen through the other.
cls.allChatContents=pointStruct.allChatContents;
cls.prefab=pointStruct.prefab;
cls.point=pointStruct.point;
// The struct has no game object names, so both are reset to empty strings rather than left over
// from an earlier fill of this object.
cls.gameObjectName=string.Empty;
cls.gameObjectPrefName=string.Empty;
}
/// <summary>
/// Reads the field named by key as type T. Returns true only when both the type name and the key
/// match a case below; otherwise it hands back the default value for T with false.
/// </summary>
public static bool _TryGet<T>(this CPointPumpkinMonster cls,string key,out T val){
bool ret=false;
MixedValue __val;
// The case labels run from "Int" to "Double[]", fourteen in all; any other type name falls to the
// default branch.
switch (GameUtils.GetTypeStr(typeof(T).Name)){
#region Case 0
case "Int":
ret=TryGetInt(cls,key,out __val);
break;
#endregion
#region Case 1
case "Long":
ret=TryGetLong(cls,key,out __val);
break;
#endregion
#region Case 2
case "Float":
ret=TryGetFloat(cls,key,out __val);
break;
#endregion
#region Case 3
case "Bool":
ret=TryGetBool(cls,key,out __val);
break;
#endregion
#region Case 4
case "Byte":
ret=TryGetByte(cls,key,out __val);
break;
#endregion
#region Case 5
case "String":
ret=TryGetString(cls,key,out __val);
break;
#endregion
#region Case 6
case "Double":
ret=TryGetDouble(cls,key,out __val);
break;
#endregion
#region Case 7
case "Int[]":
ret=TryGetIntArray(cls,key,out __val);
break;
#endregion
#region Case 8
case "Long[]":
ret=TryGetLongArray(cls,key,out __val);
break;
#endregion
#region Case 9
case "Float[]":
ret=TryGetFloatArray(cls,key,out __val);
break;
#endregion
#region Case 10
case "Bool[]":
ret=TryGetBoolArray(cls,key,out __val);
break;
#endregion
#region Case 11
case "Byte[]":
ret=TryGetByteArray(cls,key,out __val);
break;
#endregion
#region Case 12
case "String[]":
ret=TryGetStringArray(cls,key,out __val);
break;
#endregion
#region Case 13
case "Double[]":
ret=TryGetDoubleArray(cls,key,out __val);
break;
#endregion
// An unmatched type still needs a MixedValue for val, so the default of T is used and ret stays
// false; unlike _TrySet, nothing is logged here.
default:__val=MixValuePool.Default<T>();break;}
// Every branch leaves __val assigned, either through a helper's out parameter or by the default
// branch, so this unwrap always runs; on a failed lookup it yields the default the helper stored.
val=__val.GetValue<T>();
return ret;
}
/// <summary>
/// Each type helper first stores the default for its type in val, so a key not in its switch
/// returns false with that default. Here the three Int fields tileKey, pos and owner are readable.
/// </summary>
static bool TryGetInt(this CPointPumpkinMonster cls,string key,out MixedValue val){
val=MixValuePool.Default<Int32>();
bool ret=false;
switch (key){
#region Case 0
case "tileKey":
val=MixValuePool.TempValue<Int32>(cls.tileKey);
ret=true;
break;
#endregion
#region Case 1
case "pos":
val=MixValuePool.TempValue<Int32>(cls.pos);
ret=true;
break;
#endregion
#region Case 2
case "owner":
val=MixValuePool.TempValue<Int32>(cls.owner);
ret=true;
break;
#endregion
}
return ret;
}
/// <summary>
/// This switch has no cases, so every Float read returns false with the float default; the same
/// holds for the Byte, Bool and Double helpers and for every array helper except the String[] one.
/// </summary>
static bool TryGetFloat(this CPointPumpkinMonster cls,string key,out MixedValue val){
val=MixValuePool.Default<float>();
bool ret=false;
switch (key){
}
return ret;
}
/// <summary>
/// The three Long keys are the id fields that Copy takes from pointCommon.
/// </summary>
static bool TryGetLong(this CPointPumpkinMonster cls,string key,out MixedValue val){
val=MixValuePool.Default<Int64>();
bool ret=false;
switch (key){
#region Case 0
case "playerID":
val=MixValuePool.TempValue<Int64>(cls.playerID);
ret=true;
break;
#endregion
#region Case 1
case "unionID":
val=MixValuePool.TempValue<Int64>(cls.unionID);
ret=true;
break;
#endregion
#region Case 2
case "battleID":
val=MixValuePool.TempValue<Int64>(cls.battleID);
ret=true;
break;
#endregion
}
return ret;
}
static bool TryGetByte(this CPointPumpkinMonster cls,string key,out MixedValue val){
val=MixValuePool.Default<byte>();
bool ret=false;
switch (key){
}
return ret;
}
/// <summary>
/// Seven string keys are readable; gameObjectName and gameObjectPrefName return whatever is stored,
/// which is the empty string right after Copy.
/// </summary>
static bool TryGetString(this CPointPumpkinMonster cls,string key,out MixedValue val){
val=MixValuePool.Default<string>();
bool ret=false;
switch (key){
#region Case 0
case "prefab":
val=MixValuePool.TempValue<string>(cls.prefab);
ret=true;
break;
#endregion
#region Case 1
case "point":
val=MixValuePool.TempValue<string>(cls.point);
ret=true;
break;
#endregion
#region Case 2
case "pointType":
val=MixValuePool.TempValue<string>(cls.pointType);
ret=true;
break;
#endregion
#region Case 3
case "name":
val=MixValuePool.TempValue<string>(cls.name);
ret=true;
break;
#endregion
#region Case 4
case "unionFlag":
val=MixValuePool.TempValue<string>(cls.unionFlag);
ret=true;
break;
#endregion
#region Case 5
case "gameObjectName":
val=MixValuePool.TempValue<string>(cls.gameObjectName);
ret=true;
break;
#endregion
#region Case 6
case "gameObjectPrefName":
val=MixValuePool.TempValue<string>(cls.gameObjectPrefName);
ret=true;
break;
#endregion
}
return ret;
}
static bool TryGetBool(this CPointPumpkinMonster cls,string key,out MixedValue val){
val=MixValuePool.Default<bool>();
bool ret=false;
switch (key){
}
return ret;
}
static bool TryGetDouble(this CPointPumpkinMonster cls,string key,out MixedValue val){
val=MixValuePool.Default<double>();
bool ret=false;
switch (key){
}
return ret;
}
static bool TryGetIntArray(this CPointPumpkinMonster cls,string key,out MixedValue val){
val=MixValuePool.Default<Int32[]>();
bool ret=false;
switch (key){
}
return ret;
}
static bool TryGetFloatArray(this CPointPumpkinMonster cls,string key,out MixedValue val){
val=MixValuePool.Default<float[]>();
bool ret=false;
switch (key){
}
return ret;
}
static bool TryGetLongArray(this CPointPumpkinMonster cls,string key,out MixedValue val){
val=MixValuePool.Default<Int64[]>();
bool ret=false;
switch (key){
}
return ret;
}
static bool TryGetByteArray(this CPointPumpkinMonster cls,string key,out MixedValue val){
val=MixValuePool.Default<byte[]>();
bool ret=false;
switch (key){
}
return ret;
}
/// <summary>
/// allChatContents is the only key accepted for String[] reads, and likewise for String[] writes.
/// </summary>
static bool TryGetStringArray(this CPointPumpkinMonster cls,string key,out MixedValue val){
val=MixValuePool.Default<string[]>();
bool ret=false;
switch (key){
#region Case 0
case "allChatContents":
val=MixValuePool.TempValue<string[]>(cls.allChatContents);
ret=true;
break;
#endregion
}
return ret;
}
static bool TryGetBoolArray(this CPointPumpkinMonster cls,string key,out MixedValue val){
val=MixValuePool.Default<bool[]>();
bool ret=false;
switch (key){
}
return ret;
}
static bool TryGetDoubleArray(this CPointPumpkinMonster cls,string key,out MixedValue val){
val=MixValuePool.Default<double[]>();
bool ret=false;
switch (key){
}
return ret;
}
/// <summary>
/// Writes val into the field named by key. The value is wrapped in a MixedValue first, and the
/// setter chosen by T's type name then unwraps it with the field's own type.
/// </summary>
public static bool _TrySet<T>(this CPointPumpkinMonster cls,string key,T val){
bool ret=false;
	// Wrapped once before the switch so whichever setter runs receives the same MixedValue.
	MixedValue __val=MixValuePool.TempValue<T>(val);
// There is no default case: an unmatched type name leaves ret false and leads to the error log
// below.
switch (GameUtils.GetTypeStr(typeof(T).Name)){
#region Case 0
case "Int":
ret=TrySetInt(cls,key,__val);
break;
#endregion
#region Case 1
case "Long":
ret=TrySetLong(cls,key,__val);
break;
#endregion
#region Case 2
case "Float":
ret=TrySetFloat(cls,key,__val);
break;
#endregion
#region Case 3
case "Bool":
ret=TrySetBool(cls,key,__val);
break;
#endregion
#region Case 4
case "Byte":
ret=TrySetByte(cls,key,__val);
break;
#endregion
#region Case 5
case "String":
ret=TrySetString(cls,key,__val);
break;
#endregion
#region Case 6
case "Double":
ret=TrySetDouble(cls,key,__val);
break;
#endregion
#region Case 7
case "Int[]":
ret=TrySetIntArray(cls,key,__val);
break;
#endregion
#region Case 8
case "Long[]":
ret=TrySetLongArray(cls,key,__val);
break;
#endregion
#region Case 9
case "Float[]":
ret=TrySetFloatArray(cls,key,__val);
break;
#endregion
#region Case 10
case "Bool[]":
ret=TrySetBoolArray(cls,key,__val);
break;
#endregion
#region Case 11
case "Byte[]":
ret=TrySetByteArray(cls,key,__val);
break;
#endregion
#region Case 12
case "String[]":
ret=TrySetStringArray(cls,key,__val);
break;
#endregion
#region Case 13
case "Double[]":
ret=TrySetDoubleArray(cls,key,__val);
break;
#endregion
}
// A false result covers both an unknown type and an unknown key for that type, and the message
// shows only the key; for example _TrySet<long>(cls, "pos", 5) logs "TrySet failed, key = pos"
// because pos is settable only as Int.
if(!ret)UnityEngine.Debug.LogError(string.Format("TrySet failed, key = {0}", key));
return ret;
}
/// <summary>
/// Setters mirror the getters key for key: a matched key assigns and returns true, while anything
/// else leaves the object untouched and returns false.
/// </summary>
static bool TrySetInt(this CPointPumpkinMonster cls,string key,MixedValue val){
bool ret=false;
switch (key){
#region Case 0
case "tileKey":
cls.tileKey=val.GetValue<Int32>();
ret=true;
break;
#endregion
#region Case 1
case "pos":
cls.pos=val.GetValue<Int32>();
ret=true;
break;
#endregion
#region Case 2
case "owner":
cls.owner=val.GetValue<Int32>();
ret=true;
break;
#endregion
}
return ret;
}
/// <summary>
/// No float field can be set, so this always returns false, as do the other setters whose switches
/// are empty.
/// </summary>
static bool TrySetFloat(this CPointPumpkinMonster cls,string key,MixedValue val){
bool ret=false;
switch (key){
}
return ret;
}
static bool TrySetLong(this CPointPumpkinMonster cls,string key,MixedValue val){
bool ret=false;
switch (key){
#region Case 0
case "playerID":
cls.playerID=val.GetValue<Int64>();
ret=true;
break;
#endregion
#region Case 1
case "unionID":
cls.unionID=val.GetValue<Int64>();
ret=true;
break;
#endregion
#region Case 2
case "battleID":
cls.battleID=val.GetValue<Int64>();
ret=true;
break;
#endregion
}
return ret;
}
static bool TrySetByte(this CPointPumpkinMonster cls,string key,MixedValue val){
bool ret=false;
switch (key){
}
return ret;
}
/// <summary>
/// Any of the seven string fields can be overwritten here, including the two game object names that
/// Copy clears.
/// </summary>
static bool TrySetString(this CPointPumpkinMonster cls,string key,MixedValue val){
bool ret=false;
switch (key){
#region Case 0
case "prefab":
cls.prefab=val.GetValue<string>();
ret=true;
break;
#endregion
#region Case 1
case "point":
cls.point=val.GetValue<string>();
ret=true;
break;
#endregion
#region Case 2
case "pointType":
cls.pointType=val.GetValue<string>();
ret=true;
break;
#endregion
#region Case 3
case "name":
cls.name=val.GetValue<string>();
ret=true;
break;
#endregion
#region Case 4
case "unionFlag":
cls.unionFlag=val.GetValue<string>();
ret=true;
break;
#endregion
#region Case 5
case "gameObjectName":
cls.gameObjectName=val.GetValue<string>();
ret=true;
break;
#endregion
#region Case 6
case "gameObjectPrefName":
cls.gameObjectPrefName=val.GetValue<string>();
ret=true;
break;
#endregion
}
return ret;
}
static bool TrySetBool(this CPointPumpkinMonster cls,string key,MixedValue val){
bool ret=false;
switch (key){
}
return ret;
}
static bool TrySetDouble(this CPointPumpkinMonster cls,string key,MixedValue val){
bool ret=false;
switch (key){
}
return ret;
}
static bool TrySetIntArray(this CPointPumpkinMonster cls,string key,MixedValue val){
bool ret=false;
switch (key){
}
return ret;
}
static bool TrySetFloatArray(this CPointPumpkinMonster cls,string key,MixedValue val){
bool ret=false;
switch (key){
}
return ret;
}
static bool TrySetLongArray(this CPointPumpkinMonster cls,string key,MixedValue val){
bool ret=false;
switch (key){
}
return ret;
}
static bool TrySetByteArray(this CPointPumpkinMonster cls,string key,MixedValue val){
bool ret=false;
switch (key){
}
return ret;
}
/// <summary>
/// The given array replaces the stored allChatContents reference.
/// </summary>
static bool TrySetStringArray(this CPointPumpkinMonster cls,string key,MixedValue val){
bool ret=false;
switch (key){
#region Case 0
case "allChatContents":
cls.allChatContents=val.GetValue<string[]>();
ret=true;
break;
#endregion
}
return ret;
}
static bool TrySetBoolArray(this CPointPumpkinMonster cls,string key,MixedValue val){
bool ret=false;
switch (key){
}
return ret;
}
static bool TrySetDoubleArray(this CPointPumpkinMonster cls,string key,MixedValue val){
bool ret=false;
switch (key){
}
return ret;
}
}
