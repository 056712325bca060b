/// <summary>
/// Gives CPointSwirl a fill-from-struct step and typed field access by string key. Copy fills the
/// object from a LuaWorldMapUtils.PointSwirl and takes the shared fields out of that struct's
/// pointCommon part. _TryGet and _TrySet pass the name of the generic type T through
/// GameUtils.GetTypeStr to get a type label. The label picks a private per-type helper, and that
/// helper switches on the key to read or write one field through a MixedValue. A key only resolves
/// when it is used with its field's declared type: int for type, tileKey, pos and owner; long for
/// playerID, unionID and battleID; string for the other seven keys. The helpers for float, byte,
/// bool, double and every array type have no cases, so they always fail.
/// </summary>
public static class CPointSwirlWrapper
{
    /// <summary>
    /// Overwrites every field that has a key in the accessors below, so nothing is merged with the
    /// object's earlier values. The struct is passed by ref, so it is not copied for the call, and
    /// its fields are only read.
    /// </summary>
    public static void Copy(this CPointSwirl cls, ref LuaWorldMapUtils.PointSwirl pointStruct)
    {
        // The first nine fields are read from the nested pointCommon value, not from the struct
        // itself.
        cls.pointType                  = pointStruct.pointCommon.pointType                ;                 
        cls.tileKey                    = pointStruct.pointCommon.tileKey                  ;                              
        cls.pos                        = pointStruct.pointCommon.pos                      ;                              
        cls.playerID                   = pointStruct.pointCommon.playerID                 ;                 
        cls.name                       = pointStruct.pointCommon.name                     ;                 
        cls.unionID                    = pointStruct.pointCommon.unionID                  ;                 
        cls.unionFlag                  = pointStruct.pointCommon.unionFlag                ;                 
        cls.owner                      = pointStruct.pointCommon.owner                    ;                 
        cls.battleID                   = pointStruct.pointCommon.battleID                 ;                 
        // point, prefab and type sit directly on the swirl struct.
        cls.point                      = pointStruct.point                                ;                                  
        cls.prefab                     = pointStruct.prefab                               ;                                   
        cls.type                       = pointStruct.type                                 ;                                
        // The struct has no source for the two object-name fields, so they are reset to empty and
        // names left from earlier use of this instance are dropped. They can still be written
        // later through _TrySet with a string.
        cls.gameObjectName             = string.Empty                                     ;                             
        cls.gameObjectPrefName         = string.Empty                                     ;                                 
    }
    /// <summary>
    /// Reads the field named key as T and returns true only when both the type label and the key
    /// match. Otherwise val still gets a default of T. Example, if GetTypeStr maps long to "Long":
    /// _TryGet&lt;long&gt;(cls, "playerID", out v) goes through TryGetLong, wraps cls.playerID and
    /// returns true. _TryGet&lt;long&gt;(cls, "pos", out v) returns false with a default, because
    /// pos is listed only under int.
    /// </summary>
    public static bool _TryGet<T>(this CPointSwirl cls, string key, out T val)
    {
        var res = false;
        // Every branch below assigns _val, the default branch included, so it is always set before
        // it is unwrapped.
        MixedValue _val;
        // The label comes from GameUtils.GetTypeStr. A type whose label matches none of these
        // cases falls to default.
        switch (GameUtils.GetTypeStr(typeof(T).Name))
        {
        case "Int":            res = cls.TryGetInt       (key, out _val); break;   
        case "Long":            res = cls.TryGetLong      (key, out _val); break;   
        case "Float":            res = cls.TryGetFloat     (key, out _val); break;   
        case "Bool":            res = cls.TryGetBool      (key, out _val); break;   
        case "Byte":            res = cls.TryGetByte      (key, out _val); break;   
        case "String":            res = cls.TryGetString    (key, out _val); break;   
        case "Double":            res = cls.TryGetDouble    (key, out _val); break;   
        case "Int[]":            res = cls.TryGetIntArray   (key, out _val); break;   
        case "Long[]":            res = cls.TryGetLongArray  (key, out _val); break;   
        case "Float[]":            res = cls.TryGetFloatArray (key, out _val); break;   
        case "Bool[]":            res = cls.TryGetBoolArray  (key, out _val); break;   
        case "Byte[]":            res = cls.TryGetByteArray  (key, out _val); break;   
        case "String[]":            res = cls.TryGetStringArray(key, out _val); break;   
        case "Double[]":            res = cls.TryGetDoubleArray(key, out _val); break;   
        // For an unsupported T no field is read and res stays false, but val still gets a default
        // of T.
        default:            _val = MixValuePool.Default<T>(); break;
        }
        // The value is unwrapped at once, so the MixedValue taken from the pool never leaves this
        // method.
        val = _val.GetValue<T>();
        return res;
    }
    /// <summary>
    /// Each TryGet helper first sets val to the pool's default for its own type. A key that matches
    /// no case therefore returns false with that default, not with an unset value.
    /// </summary>
    static bool TryGetInt       (this CPointSwirl cls, string key, out MixedValue val) { val = MixValuePool.Default<int   >(); var res = false; switch (key) {
    // Each case key is the field's name, and the field's current value is wrapped into a temporary
    // MixedValue.
    case "type":                 val = MixValuePool.TempValue<int   >(cls.type                  ); res = true; break;        
    case "tileKey":                 val = MixValuePool.TempValue<int   >(cls.tileKey                   ); res = true; break;        
    case "pos":                 val = MixValuePool.TempValue<int   >(cls.pos                       ); res = true; break;        
    case "owner":                 val = MixValuePool.TempValue<int   >(cls.owner                     ); res = true; break;        
    } return res; }
    /// <summary>
    /// No float fields are exposed, so this helper always returns false with the float default. The
    /// same holds for the byte, bool, double and array helpers below.
    /// </summary>
    static bool TryGetFloat     (this CPointSwirl cls, string key, out MixedValue val) { val = MixValuePool.Default<float >(); var res = false; switch (key) {
    } return res; }
    /// <summary>
    /// The three id fields are the only long keys. Asking for them with int fails.
    /// </summary>
    static bool TryGetLong      (this CPointSwirl cls, string key, out MixedValue val) { val = MixValuePool.Default<long  >(); var res = false; switch (key) {
    case "playerID":                 val = MixValuePool.TempValue<long  >(cls.playerID                  ); res = true; break;        
    case "unionID":                 val = MixValuePool.TempValue<long  >(cls.unionID                   ); res = true; break;        
    case "battleID":                 val = MixValuePool.TempValue<long  >(cls.battleID                  ); res = true; break;        
    } return res; }
    static bool TryGetByte      (this CPointSwirl cls, string key, out MixedValue val) { val = MixValuePool.Default<byte  >(); var res = false; switch (key) {
    } return res; }
    /// <summary>
    /// The seven string keys include gameObjectName and gameObjectPrefName, which can be read here
    /// even though Copy always sets them to empty.
    /// </summary>
    static bool TryGetString    (this CPointSwirl cls, string key, out MixedValue val) { val = MixValuePool.Default<string>(); var res = false; switch (key) {
    case "point":                 val = MixValuePool.TempValue<string>(cls.point                     ); res = true; break;        
    case "prefab":                 val = MixValuePool.TempValue<string>(cls.prefab                    ); res = true; break;        
    case "pointType":                 val = MixValuePool.TempValue<string>(cls.pointType                 ); res = true; break;        
    case "name":                 val = MixValuePool.TempValue<string>(cls.name                      ); res = true; break;        
    case "unionFlag":                 val = MixValuePool.TempValue<string>(cls.unionFlag                 ); res = true; break;        
    case "gameObjectName":                 val = MixValuePool.TempValue<string>(cls.gameObjectName             ); res = true; break;        
    case "gameObjectPrefName":                 val = MixValuePool.TempValue<string>(cls.gameObjectPrefName         ); res = true; break;        
    } return res; }
    static bool TryGetBool      (this CPointSwirl cls, string key, out MixedValue val) { val = MixValuePool.Default<bool  >(); var res = false; switch (key) {
    } return res; }
    static bool TryGetDouble    (this CPointSwirl cls, string key, out MixedValue val) { val = MixValuePool.Default<double>(); var res = false; switch (key) {
    } return res; }
    /// <summary>
    /// None of the array getters has a case, so every array read returns false with a default.
    /// </summary>
    static bool TryGetIntArray  (this CPointSwirl cls, string key, out MixedValue val) { val = MixValuePool.Default<int[]  >(); var res = false; switch (key) {
    } return res; }
    static bool TryGetFloatArray(this CPointSwirl cls, string key, out MixedValue val) { val = MixValuePool.Default<float[]>(); var res = false; switch (key) {
    } return res; }
    static bool TryGetLongArray (this CPointSwirl cls, string key, out MixedValue val) { val = MixValuePool.Default<long[] >(); var res = false; switch (key) {
    } return res; }
    static bool TryGetByteArray (this CPointSwirl cls, string key, out MixedValue val) { val = MixValuePool.Default<byte[] >(); var res = false; switch (key) {
    } return res; }
    static bool TryGetStringArray(this CPointSwirl cls, string key, out MixedValue val) { val = MixValuePool.Default<string[]>(); var res = false; switch (key) {
    } return res; }
    static bool TryGetBoolArray (this CPointSwirl cls, string key, out MixedValue val) { val = MixValuePool.Default<bool[] >(); var res = false; switch (key) {
    } return res; }
    static bool TryGetDoubleArray(this CPointSwirl cls, string key, out MixedValue val) { val = MixValuePool.Default<double[]>(); var res = false; switch (key) {
    } return res; }
    /// <summary>
    /// Writes val into the field named key. If the type label has no case, or the chosen helper
    /// does not list the key, nothing changes, an error naming the key is logged through Unity, and
    /// false is returned. Example, if GetTypeStr gives "Int" for int: _TrySet&lt;int&gt;(cls,
    /// "pos", 5) sets pos to 5 and returns true. _TrySet&lt;string&gt;(cls, "pos", "5") leaves pos
    /// unchanged and logs the error.
    /// </summary>
    public static bool _TrySet<T>(this CPointSwirl cls, string key, T val)
    {
        var res = false;
        // T is wrapped once, before the label is known. For an unmatched T it is wrapped but never
        // read.
        var _val = MixValuePool.TempValue<T>(val);
        // Unlike _TryGet there is no default case, so an unknown label just leaves res false.
        switch (GameUtils.GetTypeStr(typeof(T).Name))
        {
        case "Int":            res = cls.TrySetInt       (key, _val); break;   
        case "Long":            res = cls.TrySetLong      (key, _val); break;   
        case "Float":            res = cls.TrySetFloat     (key, _val); break;   
        case "Bool":            res = cls.TrySetBool      (key, _val); break;   
        case "Byte":            res = cls.TrySetByte      (key, _val); break;   
        case "String":            res = cls.TrySetString    (key, _val); break;   
        case "Double":            res = cls.TrySetDouble    (key, _val); break;   
        case "Int[]":            res = cls.TrySetIntArray   (key, _val); break;   
        case "Long[]":            res = cls.TrySetLongArray  (key, _val); break;   
        case "Float[]":            res = cls.TrySetFloatArray (key, _val); break;   
        case "Bool[]":            res = cls.TrySetBoolArray  (key, _val); break;   
        case "Byte[]":            res = cls.TrySetByteArray  (key, _val); break;   
        case "String[]":            res = cls.TrySetStringArray(key, _val); break;   
        case "Double[]":            res = cls.TrySetDoubleArray(key, _val); break;   
        }
        // One log covers both ways to fail, and it names only the key, not T.
        if (!res) UnityEngine.Debug.LogError(string.Format("TrySet failed, key = {0}", key));
        return res;
    }
    /// <summary>
    /// Each TrySet helper reads val as its own type and stores it. When the key has no case it
    /// returns false and leaves cls unchanged.
    /// </summary>
    static bool TrySetInt       (this CPointSwirl cls, string key, MixedValue val) { var res = false; 
    switch (key)
    {
    // These field types match the TryGetInt keys, so a value set here reads back under the same
    // key and type.
    case "type":                 /*int   */cls.type                  = val.GetValue<int   >(); res = true; break;
    case "tileKey":                 /*int   */cls.tileKey                   = val.GetValue<int   >(); res = true; break;
    case "pos":                 /*int   */cls.pos                       = val.GetValue<int   >(); res = true; break;
    case "owner":                 /*int   */cls.owner                     = val.GetValue<int   >(); res = true; break;
    } return res; }
    /// <summary>
    /// This setter has no cases, like every float, byte, bool, double and array setter below. Any
    /// call returns false, which makes _TrySet log an error.
    /// </summary>
    static bool TrySetFloat     (this CPointSwirl cls, string key, MixedValue val) { var res = false; 
    switch (key)
    {
    } return res; }
    /// <summary>
    /// The same three id keys as TryGetLong. An int value for them is rejected before this point by
    /// the label switch.
    /// </summary>
    static bool TrySetLong      (this CPointSwirl cls, string key, MixedValue val) { var res = false; 
    switch (key)
    {
    case "playerID":                 /*long  */cls.playerID                  = val.GetValue<long  >(); res = true; break;
    case "unionID":                 /*long  */cls.unionID                   = val.GetValue<long  >(); res = true; break;
    case "battleID":                 /*long  */cls.battleID                  = val.GetValue<long  >(); res = true; break;
    } return res; }
    static bool TrySetByte      (this CPointSwirl cls, string key, MixedValue val) { var res = false; 
    switch (key)
    {
    } return res; }
    /// <summary>
    /// Within this class, writing here is the only way to give gameObjectName or gameObjectPrefName
    /// a non-empty value, since Copy clears them.
    /// </summary>
    static bool TrySetString    (this CPointSwirl cls, string key, MixedValue val) { var res = false; 
    switch (key)
    {
    case "point":                 /*string*/cls.point                     = val.GetValue<string>(); res = true; break;
    case "prefab":                 /*string*/cls.prefab                    = val.GetValue<string>(); res = true; break;
    case "pointType":                 /*string*/cls.pointType                 = val.GetValue<string>(); res = true; break;
    case "name":                 /*string*/cls.name                      = val.GetValue<string>(); res = true; break;
    case "unionFlag":                 /*string*/cls.unionFlag                 = val.GetValue<string>(); res = true; break;
    case "gameObjectName":                 /*string*/cls.gameObjectName             = val.GetValue<string>(); res = true; break;
    case "gameObjectPrefName":                 /*string*/cls.gameObjectPrefName         = val.GetValue<string>(); res = true; break;
    } return res; }
    static bool TrySetBool      (this CPointSwirl cls, string key, MixedValue val) { var res = false; 
    switch (key)
    {
    } return res; }
    static bool TrySetDouble    (this CPointSwirl cls, string key, MixedValue val) { var res = false; 
    switch (key)
    {
    } return res; }
    /// <summary>
    /// None of the array setters has a case.
    /// </summary>
    static bool TrySetIntArray  (this CPointSwirl cls, string key, MixedValue val) { var res = false; 
    switch (key)
    {
    } return res; }
    static bool TrySetFloatArray(this CPointSwirl cls, string key, MixedValue val) { var res = false; 
    switch (key)
    {
    } return res; }
    static bool TrySetLongArray (this CPointSwirl cls, string key, MixedValue val) { var res = false; 
    switch (key)
    {
    } return res; }
    static bool TrySetByteArray (this CPointSwirl cls, string key, MixedValue val) { var res = false; 
    switch (key)
    {
    } return res; }
    static bool TrySetStringArray(this CPointSwirl cls, string key, MixedValue val) { var res = false; 
    switch (key)
    {
    } return res; }
    static bool TrySetBoolArray (this CPointSwirl cls, string key, MixedValue val) { var res = false; 
    switch (key)
    {
    } return res; }
    /// <summary>
    /// The last of the setters with no cases: any call returns false.
    /// </summary>
    static bool TrySetDoubleArray(this CPointSwirl cls, string key, MixedValue val) { var res = false; 
    switch (key)
    {
    } return res; }
}
