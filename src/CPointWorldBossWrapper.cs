/*
 * Gives access to the fields of a CPointWorldBoss by string key and value type, and fills one from
 * a LuaWorldMapUtils.PointWorldBoss. _TryGet<T> and _TrySet<T> turn the name of T into a type
 * string through GameUtils.GetTypeStr and pick the typed helper for that string. Each helper then
 * switches on the key to reach one field. Values pass between the two layers as MixedValue objects
 * from MixValuePool, which shares one instance per type, so a returned MixedValue holds its value
 * only until the next pool call for the same type. Each key appears under exactly one type string,
 * and any other key/type pair reports false.
 */
using UnityEngine;
using System;


public static class CPointWorldBossWrapper
{
	/// <summary>
	/// Takes the common point fields from pointCommon and the boss fields from the top level of the
	/// struct. Between them, the assignments overwrite all eighteen fields that the accessors below
	/// can reach.
	/// </summary>
	public static void Copy(this CPointWorldBoss cls, ref LuaWorldMapUtils.PointWorldBoss pointStruct)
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
		cls.state = pointStruct.state;		
		cls.bossType = pointStruct.bossType;		
        // The two game-object names are not in the struct and are reset instead of copied, so
        // names written earlier on this instance through _TrySet do not survive a refill.
        cls.gameObjectName = string.Empty;
        cls.gameObjectPrefName = string.Empty;
	}
	
	/// <summary>
	/// ret is true only when the helper chosen for T's type string has a case for key. Otherwise
	/// val still gets a value: the default that helper stored. Example: with T = int and key
	/// "playerID", if the type string is "Int" then TryGetInt has no such case, leaves
	/// Default&lt;int&gt;() in mVal and returns false, so val becomes 0.
	/// </summary>
	public static bool _TryGet<T>(this CPointWorldBoss cls, string key, out T val)
	{
		bool ret = false;
		MixedValue mVal;
		switch (GameUtils.GetTypeStr(typeof(T).Name))
		{	//函数名类型替换
            case "Int": ret = TryGetInt(cls, key, out mVal); break;
            case "Long": ret = TryGetLong(cls, key, out mVal); break;
            case "Float": ret = TryGetFloat(cls, key, out mVal); break;
            case "Bool": ret = TryGetBool(cls, key, out mVal); break;
            case "Byte": ret = TryGetByte(cls, key, out mVal); break;
            case "String": ret = TryGetString(cls, key, out mVal); break;
            case "Double": ret = TryGetDouble(cls, key, out mVal); break;
            case "Int[]": ret = TryGetIntArray(cls, key, out mVal); break;
            case "Long[]": ret = TryGetLongArray(cls, key, out mVal); break;
            case "Float[]": ret = TryGetFloatArray(cls, key, out mVal); break;
            case "Bool[]": ret = TryGetBoolArray(cls, key, out mVal); break;
            case "Byte[]": ret = TryGetByteArray(cls, key, out mVal); break;
            case "String[]": ret = TryGetStringArray(cls, key, out mVal); break;
            case "Double[]": ret = TryGetDoubleArray(cls, key, out mVal); break;
            // A T whose type string matches no case still gets a result: the cached default for T,
            // so val becomes default(T) and the call returns false without logging anything.
            default: mVal = MixValuePool.Default<T>(); break;
        }
		// GetValue<T> compares the stored type exactly with T; on a mismatch it logs an error and
		// yields default(T).
		val = mVal.GetValue<T>();
        return ret;
	}
	
	/// <summary>
	/// Each getter first puts the cached default of its own type in val, so an unknown key still
	/// leaves a readable value and returns false. A matching case replaces that with the shared
	/// temporary for the field's declared type.
	/// </summary>
	private static bool TryGetInt(this CPointWorldBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<int>();
		bool ret = false;
		
		switch (key)
		{
            case "level": val = MixValuePool.TempValue(cls.level); ret = true; break;
            case "rotateY": val = MixValuePool.TempValue(cls.rotateY); ret = true; break;
            case "state": val = MixValuePool.TempValue(cls.state); ret = true; break;
            case "bossType": val = MixValuePool.TempValue(cls.bossType); ret = true; break;
            case "tileKey": val = MixValuePool.TempValue(cls.tileKey); ret = true; break;
            case "pos": val = MixValuePool.TempValue(cls.pos); ret = true; break;
            case "owner": val = MixValuePool.TempValue(cls.owner); ret = true; break;
        }
        return ret;
	}

    /// <summary>
    /// Like every getter whose switch lists no keys, this returns false for any key and leaves the
    /// cached float default in val.
    /// </summary>
    private static bool TryGetFloat(this CPointWorldBoss cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float>();
        bool ret = false;
        
        switch (key)
        {

        }
        return ret;
    }

	/// <summary>
	/// The three ID fields are readable only under the Long type string, so a request for them as
	/// Int lands in TryGetInt and fails.
	/// </summary>
	private static bool TryGetLong(this CPointWorldBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<long>();
		bool ret = false;
		
		switch (key)
		{
            case "playerID": val = MixValuePool.TempValue(cls.playerID); ret = true; break;
            case "unionID": val = MixValuePool.TempValue(cls.unionID); ret = true; break;
            case "battleID": val = MixValuePool.TempValue(cls.battleID); ret = true; break;
        }
        return ret;
	}

    private static bool TryGetByte(this CPointWorldBoss cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte>();
        bool ret = false;
        
        switch (key)
        {

        }
        return ret;
    }

	/// <summary>
	/// This includes the two game-object names that Copy resets, so reading them right after Copy
	/// yields an empty string unless _TrySet has written them since.
	/// </summary>
	private static bool TryGetString(this CPointWorldBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<string>();
		bool ret = false;
		
		switch (key)
		{
            case "point": val = MixValuePool.TempValue(cls.point); ret = true; break;
            case "prefab": val = MixValuePool.TempValue(cls.prefab); ret = true; break;
            case "pointType": val = MixValuePool.TempValue(cls.pointType); ret = true; break;
            case "name": val = MixValuePool.TempValue(cls.name); ret = true; break;
            case "unionFlag": val = MixValuePool.TempValue(cls.unionFlag); ret = true; break;
            case "gameObjectName": val = MixValuePool.TempValue(cls.gameObjectName); ret = true; break;
            case "gameObjectPrefName": val = MixValuePool.TempValue(cls.gameObjectPrefName); ret = true; break;
        }
        return ret;
	}
	
	private static bool TryGetBool(this CPointWorldBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool>();
		bool ret = false;
		
		switch (key)
		{

		}
		return ret;
	}

    private static bool TryGetDouble(this CPointWorldBoss cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double>();
        bool ret = false;
        
        switch (key)
        {
        }
        return ret;
    }
	private static bool TryGetIntArray(this CPointWorldBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<int[]>();
		bool ret = false;
		
		switch (key)
		{

		}
		return ret;
	}

    private static bool TryGetFloatArray(this CPointWorldBoss cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<float[]>();
        bool ret = false;
        
        switch (key)
        {

        }
        return ret;
    }

	private static bool TryGetLongArray(this CPointWorldBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<long[]>();
		bool ret = false;
		
		switch (key)
		{

		}
		return ret;
	}
    private static bool TryGetByteArray(this CPointWorldBoss cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<byte[]>();
        bool ret = false;
        
        switch (key)
        {
        }
        return ret;
    }

	private static bool TryGetStringArray(this CPointWorldBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<string[]>();
		bool ret = false;
		
		switch (key)
		{

		}
		return ret;
	}
	private static bool TryGetBoolArray(this CPointWorldBoss cls, string key, out MixedValue val)
	{
		val = MixValuePool.Default<bool[]>();
		bool ret = false;
		
		switch (key)
		{

		}
		return ret;
	}

    private static bool TryGetDoubleArray(this CPointWorldBoss cls, string key, out MixedValue val)
    {
        val = MixValuePool.Default<double[]>();
        bool ret = false;
        
        switch (key)
        {
            // extraArgs is the only array-typed key, and it is readable only as Double[].
            case "extraArgs": val = MixValuePool.TempValue(cls.extraArgs); ret = true; break;
        }
        return ret;
    }


    /// <summary>
    /// val is first wrapped in the pool's shared temporary for T, and the chosen setter unwraps it
    /// at once, before anything else can reuse that temporary. Unlike _TryGet, a failed write is
    /// logged with the key. A T whose type string matches no case falls through with ret false and
    /// is logged the same way.
    /// </summary>
    public static bool _TrySet<T>(this CPointWorldBoss cls, string key, T val)
	{
		bool ret = false;
		MixedValue mVal = MixValuePool.TempValue(val);
		
		switch (GameUtils.GetTypeStr(typeof(T).Name))
		{	//函数名类型替换
            case "Int": ret = TrySetInt(cls, key, mVal); break;
            case "Long": ret = TrySetLong(cls, key, mVal); break;
            case "Float": ret = TrySetFloat(cls, key, mVal); break;
            case "Bool": ret = TrySetBool(cls, key, mVal); break;
            case "Byte": ret = TrySetByte(cls, key, mVal); break;
            case "String": ret = TrySetString(cls, key, mVal); break;
            case "Double": ret = TrySetDouble(cls, key, mVal); break;
            case "Int[]": ret = TrySetIntArray(cls, key, mVal); break;
            case "Long[]": ret = TrySetLongArray(cls, key, mVal); break;
            case "Float[]": ret = TrySetFloatArray(cls, key, mVal); break;
            case "Bool[]": ret = TrySetBoolArray(cls, key, mVal); break;
            case "Byte[]": ret = TrySetByteArray(cls, key, mVal); break;
            case "String[]": ret = TrySetStringArray(cls, key, mVal); break;
            case "Double[]": ret = TrySetDoubleArray(cls, key, mVal); break;
        }
        if (!ret)
        {
            Debug.LogError(string.Format("TrySet failed, key = {0}", key));
        }
        return ret;
	}
	
    /// <summary>
    /// The default label comes first, but C# takes it only when no other case matches, so it acts
    /// like a trailing default. Returning false there gives the same result the other setters reach
    /// through ret.
    /// </summary>
    private static bool TrySetInt(this CPointWorldBoss cls, string key, MixedValue val)
    {
		bool ret = false;
		switch (key)
		{
            default: return false;
            case "level": cls.level = val.GetValue<int>(); ret = true; break;
            case "rotateY": cls.rotateY = val.GetValue<int>(); ret = true; break;
            case "state": cls.state = val.GetValue<int>(); ret = true; break;
            case "bossType": cls.bossType = val.GetValue<int>(); ret = true; break;
            case "tileKey": cls.tileKey = val.GetValue<int>(); ret = true; break;
            case "pos": cls.pos = val.GetValue<int>(); ret = true; break;
            case "owner": cls.owner = val.GetValue<int>(); ret = true; break;
        }
        return ret;
    }

    /// <summary>
    /// Like the other setters whose switch lists no keys, this fails for every key, and _TrySet
    /// logs the key.
    /// </summary>
    private static bool TrySetFloat(this CPointWorldBoss cls, string key, MixedValue val)
    {
		bool ret = false;
		switch (key)
		{

		}
		return ret;
    }

    private static bool TrySetLong(this CPointWorldBoss cls, string key, MixedValue val)
    {
		bool ret = false;
		switch (key)
		{
            case "playerID": cls.playerID = val.GetValue<long>(); ret = true; break;
            case "unionID": cls.unionID = val.GetValue<long>(); ret = true; break;
            case "battleID": cls.battleID = val.GetValue<long>(); ret = true; break;
        }
        return ret;
    }
    private static bool TrySetByte(this CPointWorldBoss cls, string key, MixedValue val)
    {
		bool ret = false;
		switch (key)
		{

		}
		return ret;
    }

    /// <summary>
    /// A null string is stored as given. TempValue&lt;string&gt; records the type as string
    /// whatever the runtime value is, so GetValue&lt;string&gt; passes its type check and returns
    /// null.
    /// </summary>
    private static bool TrySetString(this CPointWorldBoss cls, string key, MixedValue val)
    {
		bool ret = false;
		switch (key)
		{
            case "point": cls.point = val.GetValue<string>(); ret = true; break;
            case "prefab": cls.prefab = val.GetValue<string>(); ret = true; break;
            case "pointType": cls.pointType = val.GetValue<string>(); ret = true; break;
            case "name": cls.name = val.GetValue<string>(); ret = true; break;
            case "unionFlag": cls.unionFlag = val.GetValue<string>(); ret = true; break;
            case "gameObjectName": cls.gameObjectName = val.GetValue<string>(); ret = true; break;
            case "gameObjectPrefName": cls.gameObjectPrefName = val.GetValue<string>(); ret = true; break;
        }
        return ret;
    }

    private static bool TrySetBool(this CPointWorldBoss cls, string key, MixedValue val)
    {
		bool ret = false;
		switch (key)
		{

		}
		return ret;
    }
    private static bool TrySetDouble(this CPointWorldBoss cls, string key, MixedValue val)
    {
		bool ret = false;
		switch (key)
		{
		}
		return ret;
    }

    private static bool TrySetIntArray(this CPointWorldBoss cls, string key, MixedValue val)
    {
		bool ret = false;
		switch (key)
		{

		}
		return ret;
    }

    private static bool TrySetFloatArray(this CPointWorldBoss cls, string key, MixedValue val)
    {
		bool ret = false;
		switch (key)
		{

		}
		return ret;
    }
    private static bool TrySetLongArray(this CPointWorldBoss cls, string key, MixedValue val)
    {
		bool ret = false;
		switch (key)
		{

		}
		return ret;
    }
    private static bool TrySetByteArray(this CPointWorldBoss cls, string key, MixedValue val)
    {
		bool ret = false;
		switch (key)
		{


        }
		return ret;
    }
    private static bool TrySetStringArray(this CPointWorldBoss cls, string key, MixedValue val)
    {
		bool ret = false;
		switch (key)
		{

		}
		return ret;
    }

    private static bool TrySetBoolArray(this CPointWorldBoss cls, string key, MixedValue val)
    {
		bool ret = false;
		switch (key)
		{

		}
		return ret;
    }
    private static bool TrySetDoubleArray(this CPointWorldBoss cls, string key, MixedValue val)
    {
		bool ret = false;
		switch (key)
		{
            // The array reference itself is stored, so later changes to the caller's array show
            // through extraArgs.
            case "extraArgs": cls.extraArgs = val.GetValue<double[]>(); ret = true; break;
        }
        return ret;
    }
}
