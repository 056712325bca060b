/*
 * Extension methods that load a CPointAllianceCSWar from the Lua-side PointAllianceCSWar struct
 * and then read or write its fields by string key. Copy fills the common and war-specific fields
 * in one pass. _TryGet and _TrySet turn the generic type T into a type string with
 * GameUtils.GetTypeStr and pick the per-type helper for it. That helper then switches on the key
 * to read or write one field, passing values through MixedValue wrappers from MixValuePool. A key
 * is found only under the helper for its declared type, and helpers with no cases never succeed.
 */
using System;
using UnityEngine;

public static class CPointAllianceCSWarWrapper
{
    /// <summary>
    /// 复制数据
    /// </summary>
    /// <param name="cls">本地缓存数据类</param>
    /// <param name="pointStruct">接收的lua端数据</param>
    public static void Copy( this CPointAllianceCSWar cls, ref LuaWorldMapUtils.PointAllianceCSWar pointStruct )
    {
        // PointCommon
        cls.pointType       = pointStruct.pointCommon.pointType;
        cls.tileKey         = pointStruct.pointCommon.tileKey;
        cls.pos             = pointStruct.pointCommon.pos;
        cls.playerID        = pointStruct.pointCommon.playerID;
        cls.name            = pointStruct.pointCommon.name;
        cls.unionID         = pointStruct.pointCommon.unionID;
        cls.unionFlag       = pointStruct.pointCommon.unionFlag;
        cls.owner           = pointStruct.pointCommon.owner;
        cls.battleID        = pointStruct.pointCommon.battleID;

        // PointAllianceCSWar
        cls.point           = pointStruct.point;
        // The common block above fills shared map-point fields from pointStruct.pointCommon, and
        // this block takes the war-specific fields straight from pointStruct.
        cls.prefab          = pointStruct.prefab;
        cls.unionIcon       = pointStruct.unionIcon;
        cls.unionName       = pointStruct.unionName;
        cls.state           = pointStruct.state;
        cls.npcType         = pointStruct.npcType;
        cls.extraArgs       = pointStruct.extraArgs;

        // The two game-object name fields are not part of the Lua struct, so Copy clears them to
        // empty strings. After a Copy, reading "gameObjectName" through TryGetString gives an
        // empty string, not a stale name, until TrySetString writes it again.
        cls.gameObjectName  = string.Empty;
        cls.gameObjectPrefName = string.Empty;
    }

    /// <summary>
    /// Generic read by key. Every branch assigns mixVal, because each helper's out parameter is set
    /// on both hit and miss. So the final GetValue&lt;T&gt; always has a value to unwrap. For
    /// example, with T as int and key "state", the "Int" branch runs TryGetInt, which wraps
    /// cls.state and returns true. With T as int and key "playerID", TryGetInt has no such case, so
    /// it returns false and val gets its default int value.
    /// </summary>
    public static bool _TryGet<T>( this CPointAllianceCSWar cls, string key, out T val )
    {
        bool bRet = false;

        MixedValue mixVal;
        // The switch below expects names such as "Int", "String" or "Double[]". Any other string,
        // including one for a type with no branch, falls to the default case.
        string type = GameUtils.GetTypeStr( typeof( T ).Name );
        switch ( type )
        {
            case "Int":
                bRet = cls.TryGetInt( key, out mixVal );
                break;
            case "Long":
                bRet = cls.TryGetLong( key, out mixVal );
                break;
            case "Float":
                bRet = cls.TryGetFloat( key, out mixVal );
                break;
            case "Bool":
                bRet = cls.TryGetBool( key, out mixVal ); 
                break;
            case "Byte":
                bRet = cls.TryGetByte( key, out mixVal );
                break;
            case "String":
                bRet = cls.TryGetString( key, out mixVal );
                break;
            case "Double":
                bRet = cls.TryGetDouble( key, out mixVal );
                break;
            case "Int[]":
                bRet = cls.TryGetIntArray( key, out mixVal );
                break;
            case "Long[]":
                bRet = cls.TryGetLongArray( key, out mixVal );
                break;
            case "Float[]":
                bRet = cls.TryGetFloatArray( key, out mixVal );
                break;
            case "Bool[]":
                bRet = cls.TryGetBoolArray( key, out mixVal );
                break; 
            case "Byte[]":
                bRet = cls.TryGetByteArray( key, out mixVal );
                break;
            case "String[]":
                bRet = cls.TryGetStringArray( key, out mixVal );
                break;
            case "Double[]":
                bRet = cls.TryGetDoubleArray( key, out mixVal );
                break;
            // Unsupported types still get a typed default so that val can be assigned below, and
            // bRet stays false.
            default:
                mixVal = MixValuePool.Default<T>();
                break;
        }

        // This runs on failure too, so callers must check the return value. On a miss, val holds a
        // default value, not a field value.
        val = mixVal.GetValue<T>();
        return bRet;
    }

    /// <summary>
    /// Serves the int-typed keys: state, npcType, tileKey, pos and owner. Matching uses C# string
    /// switch semantics: exact and case-sensitive. A null key matches no case and returns false.
    /// </summary>
    static bool TryGetInt( this CPointAllianceCSWar cls, string key, out MixedValue val )
    {
        // The default is assigned before the switch so that the out parameter is set even when no
        // key matches.
        val = MixValuePool.Default<int>();
        bool b = false;
        switch ( key )
        {
            case "state":
                val = MixValuePool.TempValue<int>( cls.state );
                b   = true;
                break;
            case "npcType":
                val = MixValuePool.TempValue<int>( cls.npcType );
                b   = true; 
                break;
            case "tileKey":
                val = MixValuePool.TempValue<int>( cls.tileKey );
                b   = true;
                break;
            case "pos":
                val = MixValuePool.TempValue<int>( cls.pos );
                b   = true;
                break;
            case "owner":
                val = MixValuePool.TempValue<int>( cls.owner );
                b   = true; 
                break;
        }
        return b;
    }
    
    /// <summary>
    /// Has no cases, so any float request returns false with a default float. The byte, bool,
    /// double and array helpers that follow are empty in the same way, except TryGetDoubleArray.
    /// </summary>
    static bool TryGetFloat( this CPointAllianceCSWar cls, string key, out MixedValue val )
    {
        val = MixValuePool.Default<float>();
        bool b = false;
        switch ( key )
        {
        }
        return b;
    }
    
    /// <summary>
    /// Serves the long-typed identifiers playerID, unionID and battleID. Asking for one of these
    /// with T as int goes to TryGetInt instead and misses.
    /// </summary>
    static bool TryGetLong( this CPointAllianceCSWar cls, string key, out MixedValue val )
    {
        val = MixValuePool.Default<long>();
        bool b = false;
        switch ( key )
        {
            case "playerID":
                val = MixValuePool.TempValue<long>( cls.playerID );
                b   = true;
                break;
            case "unionID":
                val = MixValuePool.TempValue<long>( cls.unionID );
                b   = true;
                break;
            case "battleID":
                val = MixValuePool.TempValue<long>( cls.battleID );
                b   = true; 
                break;
        }
        return b;
    }
    
    /// <summary>
    /// Empty; every byte key misses and leaves Default&lt;byte&gt;() in val.
    /// </summary>
    static bool TryGetByte( this CPointAllianceCSWar cls, string key, out MixedValue val )
    {
        val = MixValuePool.Default<byte>();
        bool b = false;
        switch ( key )
        {
        }
        return b;
    }
    
    /// <summary>
    /// Serves the nine string keys. This includes the two game-object names, which are not filled
    /// by Copy but can be set through TrySetString.
    /// </summary>
    static bool TryGetString( this CPointAllianceCSWar cls, string key, out MixedValue val )
    {
        val = MixValuePool.Default<string>();
        bool b = false;
        switch ( key )
        {
            case "point":
                val = MixValuePool.TempValue<string>( cls.point );
                b   = true;
                break;
            case "prefab":
                val = MixValuePool.TempValue<string>( cls.prefab );
                b   = true;
                break;
            case "unionIcon":
                val = MixValuePool.TempValue<string>( cls.unionIcon );
                b   = true;
                break;
            case "unionName":
                val = MixValuePool.TempValue<string>( cls.unionName );
                b   = true;
                break;
            case "pointType":
                val = MixValuePool.TempValue<string>( cls.pointType );
                b   = true;
                break;
            case "name":
                val = MixValuePool.TempValue<string>( cls.name );
                b   = true;
                break;
            case "unionFlag":
                val = MixValuePool.TempValue<string>( cls.unionFlag );
                b   = true;
                break;
            case "gameObjectName":
                val = MixValuePool.TempValue<string>( cls.gameObjectName );
                b   = true;
                break;
            case "gameObjectPrefName":
                val = MixValuePool.TempValue<string>( cls.gameObjectPrefName );
                b   = true;
                break;
        }
        return b;
    }
    
    /// <summary>
    /// Empty; every bool key misses and leaves Default&lt;bool&gt;() in val.
    /// </summary>
    static bool TryGetBool( this CPointAllianceCSWar cls, string key, out MixedValue val )
    {
        val = MixValuePool.Default<bool>();
        bool b = false;
        switch ( key )
        {
        }
        return b;
    }
    
    /// <summary>
    /// Empty; every double key misses and leaves Default&lt;double&gt;() in val.
    /// </summary>
    static bool TryGetDouble( this CPointAllianceCSWar cls, string key, out MixedValue val )
    {
        val = MixValuePool.Default<double>();
        bool b = false;
        switch ( key )
        {
        }
        return b;
    }
    
    /// <summary>
    /// Empty, like the other array helpers except TryGetDoubleArray, so the result is always false.
    /// </summary>
    static bool TryGetIntArray( this CPointAllianceCSWar cls, string key, out MixedValue val )
    {
        val = MixValuePool.Default<int[]>();
        bool b = false;
        switch ( key )
        {
        }
        return b;
    }
    
    static bool TryGetFloatArray( this CPointAllianceCSWar cls, string key, out MixedValue val )
    {
        val = MixValuePool.Default<float[]>();
        bool b = false;
        switch ( key )
        {
        }
        return b;
    }
    
    static bool TryGetLongArray( this CPointAllianceCSWar cls, string key, out MixedValue val )
    {
        val = MixValuePool.Default<long[]>();
        bool b = false;
        switch ( key )
        {
        }
        return b;
    }
    
    static bool TryGetByteArray( this CPointAllianceCSWar cls, string key, out MixedValue val )
    {
        val = MixValuePool.Default<byte[]>();
        bool b = false;
        switch ( key )
        {
        }
        return b;
    }
    
    static bool TryGetStringArray( this CPointAllianceCSWar cls, string key, out MixedValue val )
    {
        val = MixValuePool.Default<string[]>();
        bool b = false;
        switch ( key )
        {
        }
        return b;
    }
    
    static bool TryGetBoolArray( this CPointAllianceCSWar cls, string key, out MixedValue val )
    {
        val = MixValuePool.Default<bool[]>();
        bool b = false;
        switch ( key )
        {
        }
        return b;
    }
    
    /// <summary>
    /// The only array helper with a key: extraArgs, wrapped as a double[] value.
    /// </summary>
    static bool TryGetDoubleArray( this CPointAllianceCSWar cls, string key, out MixedValue val )
    {
        val = MixValuePool.Default<double[]>();
        bool b = false;
        switch ( key )
        {
            case "extraArgs":
                val = MixValuePool.TempValue<double[]>( cls.extraArgs );
                b   = true;
                break;
        }
        return b;
    }

    /// <summary>
    /// Generic write by key, the mirror of _TryGet. The value is wrapped once, and the type string
    /// picks a TrySet helper, which unwraps it as that helper's own type and stores it. No
    /// conversion is attempted. For example, setting "state" with T as long goes to TrySetLong,
    /// finds no case and returns false.
    /// </summary>
    public static bool _TrySet<T>( this CPointAllianceCSWar cls, string key, T val )
    {
        bool bRet = false;

        // The wrapper is created before dispatch, so it is built even when T has no branch and
        // nothing gets stored.
        MixedValue mixVal = MixValuePool.TempValue<T>( val );
        string type = GameUtils.GetTypeStr( typeof( T ).Name );
        switch ( type )
        {
            case "Int":
                bRet = cls.TrySetInt( key, mixVal );
                break;
            case "Long":
                bRet = cls.TrySetLong( key, mixVal );
                break;
            case "Float":
                bRet = cls.TrySetFloat( key, mixVal );
                break;
            case "Bool":
                bRet = cls.TrySetBool( key, mixVal ); 
                break;
            case "Byte":
                bRet = cls.TrySetByte( key, mixVal );
                break;
            case "String":
                bRet = cls.TrySetString( key, mixVal );
                break;
            case "Double":
                bRet = cls.TrySetDouble( key, mixVal );
                break;
            case "Int[]":
                bRet = cls.TrySetIntArray( key, mixVal );
                break;
            case "Long[]":
                bRet = cls.TrySetLongArray( key, mixVal );
                break;
            case "Float[]":
                bRet = cls.TrySetFloatArray( key, mixVal );
                break;
            case "Bool[]":
                bRet = cls.TrySetBoolArray( key, mixVal );
                break; 
            case "Byte[]":
                bRet = cls.TrySetByteArray( key, mixVal );
                break;
            case "String[]":
                bRet = cls.TrySetStringArray( key, mixVal );
                break;
            case "Double[]":
                bRet = cls.TrySetDoubleArray( key, mixVal );
                break;
            // Unsupported types leave bRet false, so they fall through to the error log below.
            default:
                break;
        }

        // Every failure, whether from an unknown key, a wrong type or an unsupported T, is logged
        // with only the key. The log does not name the type, so a type mismatch looks the same as
        // a missing key.
        if (!bRet)
            UnityEngine.Debug.LogError( string.Format( "TrySet failed, key = {0}", key ) );

        return bRet;
    }

    /// <summary>
    /// Accepts the same five keys as TryGetInt. Any int written through _TrySet can be read back
    /// with _TryGet&lt;int&gt; under the same key.
    /// </summary>
    static bool TrySetInt( this CPointAllianceCSWar cls, string key, MixedValue val )
    {
        bool b = false;
        switch ( key )
        {
            case "state":
                cls.state = val.GetValue<int>();
                b   = true;
                break;
            case "npcType":
                cls.npcType = val.GetValue<int>();
                b   = true; 
                break;
            case "tileKey":
                cls.tileKey = val.GetValue<int>();
                b   = true;
                break;
            case "pos":
                cls.pos = val.GetValue<int>();
                b   = true;
                break;
            case "owner":
                cls.owner = val.GetValue<int>();
                b   = true; 
                break;
        }
        return b;
    }
    
    /// <summary>
    /// Has no cases, so any float write fails and _TrySet logs an error.
    /// </summary>
    static bool TrySetFloat( this CPointAllianceCSWar cls, string key, MixedValue val )
    {
        bool b = false;
        switch ( key )
        {
        }
        return b;
    }
    
    /// <summary>
    /// Writes the long-typed identifiers. These keys also have no case in TrySetInt, so they must
    /// be set with a long, not an int.
    /// </summary>
    static bool TrySetLong( this CPointAllianceCSWar cls, string key, MixedValue val )
    {
        bool b = false;
        switch ( key )
        {
            case "playerID":
                cls.playerID = val.GetValue<long>();
                b   = true;
                break;
            case "unionID":
                cls.unionID = val.GetValue<long>();
                b   = true;
                break;
            case "battleID":
                cls.battleID = val.GetValue<long>();
                b   = true; 
                break;
        }
        return b;
    }
    
    /// <summary>
    /// Empty; every byte write returns false.
    /// </summary>
    static bool TrySetByte( this CPointAllianceCSWar cls, string key, MixedValue val )
    {
        bool b = false;
        switch ( key )
        {
        }
        return b;
    }
    
    /// <summary>
    /// Covers the same nine keys as TryGetString. Within these helpers, this is the only way to
    /// give gameObjectName and gameObjectPrefName a non-empty value after Copy has cleared them.
    /// </summary>
    static bool TrySetString( this CPointAllianceCSWar cls, string key, MixedValue val )
    {
        bool b = false;
        switch ( key )
        {
            case "point":
                cls.point = val.GetValue<string>();
                b   = true;
                break;
            case "prefab":
                cls.prefab = val.GetValue<string>();
                b   = true;
                break;
            case "unionIcon":
                cls.unionIcon = val.GetValue<string>();
                b   = true;
                break;
            case "unionName":
                cls.unionName = val.GetValue<string>();
                b   = true;
                break;
            case "pointType":
                cls.pointType = val.GetValue<string>();
                b   = true;
                break;
            case "name":
                cls.name = val.GetValue<string>();
                b   = true;
                break;
            case "unionFlag":
                cls.unionFlag = val.GetValue<string>();
                b   = true;
                break;
            case "gameObjectName":
                cls.gameObjectName = val.GetValue<string>();
                b   = true;
                break;
            case "gameObjectPrefName":
                cls.gameObjectPrefName = val.GetValue<string>();
                b   = true;
                break;
        }
        return b;
    }
    
    /// <summary>
    /// Empty; every bool write returns false.
    /// </summary>
    static bool TrySetBool( this CPointAllianceCSWar cls, string key, MixedValue val )
    {
        bool b = false;
        switch ( key )
        {
        }
        return b;
    }
    
    /// <summary>
    /// Empty; every double write returns false.
    /// </summary>
    static bool TrySetDouble( this CPointAllianceCSWar cls, string key, MixedValue val )
    {
        bool b = false;
        switch ( key )
        {
        }
        return b;
    }
    
    /// <summary>
    /// Empty, like every array setter except TrySetDoubleArray, so these writes always fail and are
    /// logged.
    /// </summary>
    static bool TrySetIntArray( this CPointAllianceCSWar cls, string key, MixedValue val )
    {
        bool b = false;
        switch ( key )
        {
        }
        return b;
    }
    
    static bool TrySetFloatArray( this CPointAllianceCSWar cls, string key, MixedValue val )
    {
        bool b = false;
        switch ( key )
        {
        }
        return b;
    }
    
    static bool TrySetLongArray( this CPointAllianceCSWar cls, string key, MixedValue val )
    {
        bool b = false;
        switch ( key )
        {
        }
        return b;
    }
    
    static bool TrySetByteArray( this CPointAllianceCSWar cls, string key, MixedValue val )
    {
        bool b = false;
        switch ( key )
        {
        }
        return b;
    }
    
    static bool TrySetStringArray( this CPointAllianceCSWar cls, string key, MixedValue val )
    {
        bool b = false;
        switch ( key )
        {
        }
        return b;
    }
    
    static bool TrySetBoolArray( this CPointAllianceCSWar cls, string key, MixedValue val )
    {
        bool b = false;
        switch ( key )
        {
        }
        return b;
    }
    
    /// <summary>
    /// The only array setter with a key. It stores the unwrapped double[] in extraArgs, which keeps
    /// it in line with the TryGetDoubleArray getter.
    /// </summary>
    static bool TrySetDoubleArray( this CPointAllianceCSWar cls, string key, MixedValue val )
    {
        bool b = false;
        switch ( key )
        {
            case "extraArgs":
                cls.extraArgs = val.GetValue<double[]>();
                b   = true;
                break;
        }
        return b;
    }
}
