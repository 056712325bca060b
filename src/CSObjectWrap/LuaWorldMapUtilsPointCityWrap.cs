/*
 * Exposes LuaWorldMapUtils.PointCity to Lua through xLua. __Register fills the object metatable
 * with 30 field getters and 30 field setters, keyed by field name, and fills the class table with
 * a constructor callback and an UnderlyingSystemType entry. Lua builds an instance by calling the
 * class with exactly 38 typed arguments, which __CreateInstance checks slot by slot before it
 * calls the C# constructor and pushes the result. Every accessor takes its PointCity from stack
 * slot 1: getters push one field and return 1, and setters read slot 2, assign the field, store
 * the object back with translator.Update and return 0. Any C# exception becomes a Lua error that
 * carries the exception text.
 */
namespace CSObjectWrap
{
    using XLua;
    using System;
    using LuaDLL = XLua.LuaDLL.Lua;
    using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

    /// <summary>
    /// Holds only static callbacks and keeps no state between calls. Each callback looks up the
    /// translator for the Lua state it was called from.
    /// </summary>
    public class LuaWorldMapUtilsPointCityWrap
    {
        /// <summary>
        /// Must run against a Lua state before any script reads PointCity fields or constructs one.
        /// The object section runs before the class section, and each Begin call is closed by its
        /// matching End call before the next section starts.
        /// </summary>
        public static void __Register(IntPtr L)
        {
            // The translator is the one bound to this Lua state L. It is passed to both
            // registration sections so that pushed and fetched PointCity values use the same type
            // mapping.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The two 30s match the 30 getter and 30 setter registrations that follow. Adding or
            // removing a field means changing both the RegisterFunc lines and these counts.
            Utils.BeginObjectRegister(typeof(LuaWorldMapUtils.PointCity), L, translator, 0, 0, 30, 30, -1);
            // Each name is the exact Lua key. Reading city.level in Lua dispatches to get_level,
            // and keys are case-sensitive, so ZVZRelation must be written with that exact
            // capitalisation.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "pointCommon", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_pointCommon));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "unionSubName", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_unionSubName));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "islandType", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_islandType));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "slotId", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_slotId));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "level", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_level));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "strategySide", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_strategySide));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "cityStatus", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_cityStatus));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "defenceLv", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_defenceLv));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "cityPrefab", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_cityPrefab));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "unionIcon", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_unionIcon));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "simpleBuildingInfo", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_simpleBuildingInfo));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "playerIcon", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_playerIcon));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "needBurnState", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_needBurnState));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "scoutState", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_scoutState));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "cityLev", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_cityLev));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "hasPet", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_hasPet));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "allPetUnlock", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_allPetUnlock));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "habitatFTEClose", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_habitatFTEClose));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "islandPos", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_islandPos));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "flagId", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_flagId));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "titleIcon", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_titleIcon));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "militaryIcon", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_militaryIcon));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "mainShipID", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_mainShipID));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "equipData", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_equipData));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "isMaxStar", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_isMaxStar));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "skinIndex", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_skinIndex));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "unionSide", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_unionSide));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "portalIndex", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_portalIndex));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ZVZRelation", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_ZVZRelation));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "hallowmasExpression", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.get_hallowmasExpression));
            // The setter registrations mirror the getter list name for name, so every field that
            // Lua can read it can also assign.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "pointCommon", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_pointCommon));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "unionSubName", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_unionSubName));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "islandType", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_islandType));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "slotId", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_slotId));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "level", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_level));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "strategySide", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_strategySide));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "cityStatus", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_cityStatus));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "defenceLv", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_defenceLv));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "cityPrefab", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_cityPrefab));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "unionIcon", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_unionIcon));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "simpleBuildingInfo", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_simpleBuildingInfo));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "playerIcon", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_playerIcon));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "needBurnState", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_needBurnState));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "scoutState", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_scoutState));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "cityLev", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_cityLev));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "hasPet", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_hasPet));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "allPetUnlock", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_allPetUnlock));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "habitatFTEClose", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_habitatFTEClose));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "islandPos", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_islandPos));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "flagId", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_flagId));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "titleIcon", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_titleIcon));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "militaryIcon", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_militaryIcon));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "mainShipID", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_mainShipID));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "equipData", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_equipData));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "isMaxStar", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_isMaxStar));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "skinIndex", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_skinIndex));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "unionSide", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_unionSide));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "portalIndex", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_portalIndex));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ZVZRelation", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_ZVZRelation));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "hallowmasExpression", new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.set_hallowmasExpression));
            // No extra handlers are supplied here, so Lua field access on a PointCity resolves
            // through the getter and setter tables filled above.
            Utils.EndObjectRegister(typeof(LuaWorldMapUtils.PointCity), L, translator, null, null, null, null, null);
            // __CreateInstance becomes the constructor that runs when Lua calls the class table.
            // The 1 covers the single class field registered on the next line, and there are 0
            // static getters and 0 static setters.
            Utils.BeginClassRegister(typeof(LuaWorldMapUtils.PointCity), L, new LuaCSFunction(LuaWorldMapUtilsPointCityWrap.__CreateInstance), 1, 0, 0);
            // Lets Lua code read the System.Type of PointCity from the class table.
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(LuaWorldMapUtils.PointCity));
            // Closes the class section that was opened two lines above.
            Utils.EndClassRegister(typeof(LuaWorldMapUtils.PointCity), L, translator);
        }

        /// <summary>
        /// Runs when Lua calls the PointCity class table. Slot 1 holds the called table itself and
        /// is never inspected, and slots 2 to 39 carry the 38 constructor arguments in order. Any
        /// other argument count, or any slot of the wrong Lua type, falls through to the
        /// invalid-arguments error. [MonoPInvokeCallback] marks a static method that native Lua
        /// code calls back under AOT builds; every callback in this class carries it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            // The translator is needed here both for the Assignable checks on slots 33 and 39 and
            // for pushing the new object.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The try block covers the type checks, every conversion and the constructor call
            // itself.
            try
            {
                // The shape check is strict. The count must be exactly 39. String slots accept nil
                // or a string. Int slots accept only LUA_TNUMBER. The long slots 5, 7 and 11 also
                // accept xLua int64 values. Slot 34 must be a real boolean, and slots 33 and 39
                // must be assignable to MainShipEquData and double[]. A number passed where a
                // string is expected fails here, because lua_type reports LUA_TNUMBER for it.
                if ((LuaDLL.lua_gettop(L) == 39)
                    && (LuaDLL.lua_isnil(L, 2) || (LuaDLL.lua_type(L, 2) == LuaTypes.LUA_TSTRING))
                    && (LuaDLL.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) && (LuaDLL.lua_type(L, 4) == LuaTypes.LUA_TNUMBER)
                    && ((LuaDLL.lua_type(L, 5) == LuaTypes.LUA_TNUMBER) || LuaDLL.lua_isint64(L, 5))
                    && (LuaDLL.lua_isnil(L, 6) || (LuaDLL.lua_type(L, 6) == LuaTypes.LUA_TSTRING))
                    && ((LuaDLL.lua_type(L, 7) == LuaTypes.LUA_TNUMBER) || LuaDLL.lua_isint64(L, 7))
                    && (LuaDLL.lua_isnil(L, 8) || (LuaDLL.lua_type(L, 8) == LuaTypes.LUA_TSTRING))
                    && (LuaDLL.lua_isnil(L, 9) || (LuaDLL.lua_type(L, 9) == LuaTypes.LUA_TSTRING))
                    && (LuaDLL.lua_type(L, 10) == LuaTypes.LUA_TNUMBER)
                    && ((LuaDLL.lua_type(L, 11) == LuaTypes.LUA_TNUMBER) || LuaDLL.lua_isint64(L, 11))
                    && (LuaDLL.lua_type(L, 12) == LuaTypes.LUA_TNUMBER) && (LuaDLL.lua_type(L, 13) == LuaTypes.LUA_TNUMBER)
                    && (LuaDLL.lua_type(L, 14) == LuaTypes.LUA_TNUMBER) && (LuaDLL.lua_type(L, 15) == LuaTypes.LUA_TNUMBER)
                    && (LuaDLL.lua_isnil(L, 16) || (LuaDLL.lua_type(L, 16) == LuaTypes.LUA_TSTRING))
                    && (LuaDLL.lua_type(L, 17) == LuaTypes.LUA_TNUMBER) && (LuaDLL.lua_type(L, 18) == LuaTypes.LUA_TNUMBER)
                    && (LuaDLL.lua_type(L, 19) == LuaTypes.LUA_TNUMBER)
                    && (LuaDLL.lua_isnil(L, 20) || (LuaDLL.lua_type(L, 20) == LuaTypes.LUA_TSTRING))
                    && (LuaDLL.lua_isnil(L, 21) || (LuaDLL.lua_type(L, 21) == LuaTypes.LUA_TSTRING))
                    && (LuaDLL.lua_type(L, 22) == LuaTypes.LUA_TNUMBER) && (LuaDLL.lua_type(L, 23) == LuaTypes.LUA_TNUMBER)
                    && (LuaDLL.lua_type(L, 24) == LuaTypes.LUA_TNUMBER) && (LuaDLL.lua_type(L, 25) == LuaTypes.LUA_TNUMBER)
                    && (LuaDLL.lua_type(L, 26) == LuaTypes.LUA_TNUMBER) && (LuaDLL.lua_type(L, 27) == LuaTypes.LUA_TNUMBER)
                    && (LuaDLL.lua_type(L, 28) == LuaTypes.LUA_TNUMBER) && (LuaDLL.lua_type(L, 29) == LuaTypes.LUA_TNUMBER)
                    && (LuaDLL.lua_isnil(L, 30) || (LuaDLL.lua_type(L, 30) == LuaTypes.LUA_TSTRING))
                    && (LuaDLL.lua_isnil(L, 31) || (LuaDLL.lua_type(L, 31) == LuaTypes.LUA_TSTRING))
                    && (LuaDLL.lua_type(L, 32) == LuaTypes.LUA_TNUMBER) && translator.Assignable<MainShipEquData>(L, 33)
                    && (LuaDLL.lua_type(L, 34) == LuaTypes.LUA_TBOOLEAN)
                    && (LuaDLL.lua_type(L, 35) == LuaTypes.LUA_TNUMBER) && (LuaDLL.lua_type(L, 36) == LuaTypes.LUA_TNUMBER)
                    && (LuaDLL.lua_type(L, 37) == LuaTypes.LUA_TNUMBER) && (LuaDLL.lua_type(L, 38) == LuaTypes.LUA_TNUMBER)
                    && translator.Assignable<double[]>(L, 39))
                {
                    // A nil in a string slot becomes a C# null. The type is tested again here
                    // because lua_tostring runs only for slots that hold a string.
                    string paramString = (LuaDLL.lua_type(L, 2) != LuaTypes.LUA_TNIL) ? LuaDLL.lua_tostring(L, 2) : null;
                    // Integer slots are read as 64-bit and narrowed with a plain cast, which wraps
                    // out-of-range values in the default unchecked context. For example,
                    // 4294967301 (2^32 + 5) becomes 5, and 2147483648 becomes -2147483648.
                    int paramInt = (int) LuaDLL.xlua_tointeger(L, 3);
                    int paramInt1 = (int) LuaDLL.xlua_tointeger(L, 4);
                    // Read with lua_toint64, which matches the check above that let slot 5 be
                    // either a number or an int64.
                    long paramLong = LuaDLL.lua_toint64(L, 5);
                    string paramString1 = (LuaDLL.lua_type(L, 6) != LuaTypes.LUA_TNIL) ? LuaDLL.lua_tostring(L, 6) : null;
                    // Slot 7 is also read through lua_toint64, so its full 64-bit range reaches
                    // the constructor without the int narrowing used for the other numeric slots.
                    long paramLong1 = LuaDLL.lua_toint64(L, 7);
                    string paramString2 = (LuaDLL.lua_type(L, 8) != LuaTypes.LUA_TNIL) ? LuaDLL.lua_tostring(L, 8) : null;
                    string paramString3 = (LuaDLL.lua_type(L, 9) != LuaTypes.LUA_TNIL) ? LuaDLL.lua_tostring(L, 9) : null;
                    int paramInt2 = (int) LuaDLL.xlua_tointeger(L, 10);
                    // Slot 11 is the third and last long slot. Every other numeric slot before
                    // slot 33 is narrowed to int.
                    long paramLong2 = LuaDLL.lua_toint64(L, 11);
                    int paramInt3 = (int) LuaDLL.xlua_tointeger(L, 12);
                    int paramInt4 = (int) LuaDLL.xlua_tointeger(L, 13);
                    int paramInt5 = (int) LuaDLL.xlua_tointeger(L, 14);
                    int paramInt6 = (int) LuaDLL.xlua_tointeger(L, 15);
                    // Hex indices are ordinary stack slots: 0x10 is slot 16, and so on up to 0x27,
                    // which is slot 39. They line up one for one with the decimal indices in the
                    // check above.
                    string paramString4 = (LuaDLL.lua_type(L, 0x10) != LuaTypes.LUA_TNIL) ? LuaDLL.lua_tostring(L, 0x10) : null;
                    int paramInt7 = (int) LuaDLL.xlua_tointeger(L, 0x11);
                    int paramInt8 = (int) LuaDLL.xlua_tointeger(L, 0x12);
                    int paramInt9 = (int) LuaDLL.xlua_tointeger(L, 0x13);
                    string paramString5 = (LuaDLL.lua_type(L, 20) != LuaTypes.LUA_TNIL) ? LuaDLL.lua_tostring(L, 20) : null;
                    string paramString6 = (LuaDLL.lua_type(L, 0x15) != LuaTypes.LUA_TNIL) ? LuaDLL.lua_tostring(L, 0x15) : null;
                    // Slots 22 to 29 are eight consecutive ints that each passed the LUA_TNUMBER
                    // check, so each is narrowed the same way as slot 3.
                    int paramInt10 = (int) LuaDLL.xlua_tointeger(L, 0x16);
                    int paramInt11 = (int) LuaDLL.xlua_tointeger(L, 0x17);
                    int paramInt12 = (int) LuaDLL.xlua_tointeger(L, 0x18);
                    int paramInt13 = (int) LuaDLL.xlua_tointeger(L, 0x19);
                    int paramInt14 = (int) LuaDLL.xlua_tointeger(L, 0x1a);
                    int paramInt15 = (int) LuaDLL.xlua_tointeger(L, 0x1b);
                    int paramInt16 = (int) LuaDLL.xlua_tointeger(L, 0x1c);
                    int paramInt17 = (int) LuaDLL.xlua_tointeger(L, 0x1d);
                    string paramString7 = (LuaDLL.lua_type(L, 30) != LuaTypes.LUA_TNIL) ? LuaDLL.lua_tostring(L, 30) : null;
                    string paramString8 = (LuaDLL.lua_type(L, 0x1f) != LuaTypes.LUA_TNIL) ? LuaDLL.lua_tostring(L, 0x1f) : null;
                    int paramInt18 = (int) LuaDLL.xlua_tointeger(L, 0x20);
                    // Declared without a value because translator.Get fills it through its out
                    // parameter.
                    MainShipEquData paramData;
                    // Slot 33 already passed Assignable<MainShipEquData>, so this fetch works on a
                    // value the translator has accepted for that type.
                    translator.Get(L, 0x21, out paramData);
                    // Slot 34 passed the LUA_TBOOLEAN check, so this is simply the Lua true or
                    // false it holds.
                    bool paramBool = LuaDLL.lua_toboolean(L, 0x22);
                    int paramInt19 = (int) LuaDLL.xlua_tointeger(L, 0x23);
                    int paramInt20 = (int) LuaDLL.xlua_tointeger(L, 0x24);
                    int paramInt21 = (int) LuaDLL.xlua_tointeger(L, 0x25);
                    int paramInt22 = (int) LuaDLL.xlua_tointeger(L, 0x26);
                    // GetObject returns object, hence the cast. Slot 39 already passed
                    // Assignable<double[]>.
                    double[] doubleArray = (double[]) translator.GetObject(L, 0x27, typeof(double[]));
                    // Arguments go to the constructor in slot order, slot 2 first. Because the
                    // call sits inside the try, an exception thrown by the constructor becomes a
                    // Lua error instead of escaping into native code.
                    LuaWorldMapUtils.PointCity o = new LuaWorldMapUtils.PointCity(paramString, paramInt, paramInt1, paramLong, paramString1, paramLong1, paramString2, paramString3, paramInt2, paramLong2, paramInt3, paramInt4, paramInt5, paramInt6, paramString4, paramInt7, paramInt8, paramInt9, paramString5, paramString6, paramInt10, paramInt11, paramInt12, paramInt13, paramInt14, paramInt15, paramInt16, paramInt17, paramString7, paramString8, paramInt18, paramData, paramBool, paramInt19, paramInt20, paramInt21, paramInt22, doubleArray);
                    // translator.Push hands the new PointCity to Lua, and returning 1 tells Lua
                    // that one result is on the stack.
                    translator.Push(L, o);
                    return 1;
                }
            }
            catch (Exception exception)
            {
                // Concatenating the exception uses its ToString, so the Lua error text includes
                // the exception type, message and stack trace. luaL_error raises the Lua error;
                // the returned int only satisfies the callback signature.
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            // Reached only when the shape check fails. No constructor runs and nothing is pushed.
            return LuaDLL.luaL_error(L, "invalid arguments to LuaWorldMapUtils.PointCity constructor!");
        }

        /// <summary>
        /// Getter for allPetUnlock, an int field that Lua receives as an integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_allPetUnlock(IntPtr L)
        {
            // The translator is looked up per call instead of being stored, so one wrapper serves
            // every Lua state that the pool knows about.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                // Slot 1 is the PointCity whose field Lua is reading. Any exception thrown while
                // fetching it is caught below and turned into a Lua error.
                translator.Get(L, 1, out city);
                // Pushes exactly one value, which matches the return of 1 below.
                LuaDLL.xlua_pushinteger(L, city.allPetUnlock);
            }
            catch (Exception exception)
            {
                // The same conversion to a Lua error is used by every accessor in this class.
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            // Tells Lua that the single pushed value is the result.
            return 1;
        }

        /// <summary>
        /// Getter for cityLev, pushed as a Lua integer. It follows the same fetch, push and
        /// return-1 steps as the other int getters.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_cityLev(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                // This is the only line that differs between int getters: the field read and the
                // xlua_pushinteger call.
                LuaDLL.xlua_pushinteger(L, city.cityLev);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for cityPrefab. The field is an int pushed with xlua_pushinteger, so Lua receives
        /// a number and not an object.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_cityPrefab(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.xlua_pushinteger(L, city.cityPrefab);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for cityStatus, a string field. lua_pushstring replaces xlua_pushinteger here, so
        /// Lua sees a string value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_cityStatus(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.lua_pushstring(L, city.cityStatus);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for defenceLv, an int pushed as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_defenceLv(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.xlua_pushinteger(L, city.defenceLv);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for equipData. The value goes through translator.Push instead of a primitive push
        /// because it is a MainShipEquData, the same type that the constructor checks at slot 33
        /// and that set_equipData reads from slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_equipData(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                // translator.Push picks the Lua representation for the MainShipEquData, so the Lua
                // side receives whatever form xLua maps that type to.
                translator.Push(L, city.equipData);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for flagId, an int pushed as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_flagId(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.xlua_pushinteger(L, city.flagId);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for hallowmasExpression, a double[]. The array is pushed through the translator,
        /// as is the double[] that the constructor takes at slot 39.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_hallowmasExpression(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                translator.Push(L, city.hallowmasExpression);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for habitatFTEClose, an int pushed as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_habitatFTEClose(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.xlua_pushinteger(L, city.habitatFTEClose);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for hasPet. The field is an int and not a bool, so Lua gets a number. In Lua even
        /// 0 is truthy, so a caller that tests the result directly as a condition always takes the
        /// true branch.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_hasPet(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.xlua_pushinteger(L, city.hasPet);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for isMaxStar, the only bool field. lua_pushboolean gives Lua a real true or
        /// false.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_isMaxStar(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.lua_pushboolean(L, city.isMaxStar);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for islandPos, an int pushed as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_islandPos(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.xlua_pushinteger(L, city.islandPos);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for islandType, an int pushed as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_islandType(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.xlua_pushinteger(L, city.islandType);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for level. Lua reaches it as city.level through the GETTER_IDX table filled in
        /// __Register.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_level(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.xlua_pushinteger(L, city.level);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for mainShipID, an int pushed as a Lua integer. The key is case-sensitive, with
        /// capital ID.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_mainShipID(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.xlua_pushinteger(L, city.mainShipID);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for militaryIcon, a string field pushed with lua_pushstring.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_militaryIcon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.lua_pushstring(L, city.militaryIcon);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for needBurnState, an int pushed as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_needBurnState(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.xlua_pushinteger(L, city.needBurnState);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for playerIcon, a string field. This differs from unionIcon, which is an int.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_playerIcon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.lua_pushstring(L, city.playerIcon);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for portalIndex, an int pushed as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_portalIndex(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.xlua_pushinteger(L, city.portalIndex);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for pointCommon, a LuaWorldMapUtils.PointCommon. It goes through translator.Push
        /// like the other non-primitive fields.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_pointCommon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                translator.Push(L, city.pointCommon);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for scoutState, an int pushed as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_scoutState(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.xlua_pushinteger(L, city.scoutState);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for simpleBuildingInfo. The field is a string, so Lua receives text and not a
        /// table.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_simpleBuildingInfo(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.lua_pushstring(L, city.simpleBuildingInfo);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for skinIndex, an int pushed as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_skinIndex(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.xlua_pushinteger(L, city.skinIndex);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for slotId, an int pushed as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_slotId(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.xlua_pushinteger(L, city.slotId);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for strategySide, an int pushed as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_strategySide(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.xlua_pushinteger(L, city.strategySide);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for titleIcon, a string field pushed with lua_pushstring.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_titleIcon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.lua_pushstring(L, city.titleIcon);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for unionIcon. It is pushed as an integer, unlike the string fields playerIcon,
        /// titleIcon and militaryIcon.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_unionIcon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.xlua_pushinteger(L, city.unionIcon);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for unionSide, an int pushed as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_unionSide(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.xlua_pushinteger(L, city.unionSide);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for unionSubName, a string field pushed with lua_pushstring.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_unionSubName(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.lua_pushstring(L, city.unionSubName);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Getter for ZVZRelation, an int pushed as a Lua integer. Lua code must use the exact key
        /// ZVZRelation.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int get_ZVZRelation(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaDLL.xlua_pushinteger(L, city.ZVZRelation);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        /// <summary>
        /// Setter for allPetUnlock. Slot 1 is the PointCity and slot 2 the new value. Unlike the
        /// constructor, this setter makes no type check on slot 2, so the value goes straight
        /// through xlua_tointeger and the unchecked cast. Storing 2147483648 from Lua reads back as
        /// -2147483648.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_allPetUnlock(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                // The object is fetched into a local first, because the field is assigned on that
                // local and not on the Lua stack slot.
                translator.Get(L, 1, out city);
                // The narrowing cast truncates to the low 32 bits, the same rule the constructor
                // applies to its int slots.
                city.allPetUnlock = (int) LuaDLL.xlua_tointeger(L, 2);
                // Update stores the changed local back into the object at slot 1. It runs after
                // the assignment so that the stored object carries the new value.
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            // Setters push nothing, so they return 0 results.
            return 0;
        }

        /// <summary>
        /// Setter for cityLev. It reads slot 2 as an int, assigns the field on the fetched
        /// PointCity and writes it back with Update.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_cityLev(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.cityLev = (int) LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for cityPrefab. The value is narrowed to int, so a prefab object passed from Lua
        /// is not what this field holds.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_cityPrefab(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.cityPrefab = (int) LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for cityStatus. lua_tostring reads slot 2 with no type check, and the string is
        /// then assigned and written back.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_cityStatus(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.cityStatus = LuaDLL.lua_tostring(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for defenceLv, using the same int narrowing as the other int setters.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_defenceLv(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.defenceLv = (int) LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for equipData. The MainShipEquData is fetched from slot 2 through the translator,
        /// assigned and then written back through slot 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_equipData(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                MainShipEquData equData;
                // Both slots go through translator.Get: slot 1 for the PointCity and slot 2 for
                // the new MainShipEquData.
                translator.Get(L, 2, out equData);
                city.equipData = equData;
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for flagId, an int narrowed from slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_flagId(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.flagId = (int) LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for hallowmasExpression. Slot 2 is converted to double[] by the translator and
        /// assigned as returned, with no length check.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_hallowmasExpression(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                // The cast is needed because GetObject returns object. No Assignable check comes
                // before it here, unlike at slot 39 in the constructor.
                double[] numArray = (double[]) translator.GetObject(L, 2, typeof(double[]));
                city.hallowmasExpression = numArray;
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for habitatFTEClose, an int narrowed from slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_habitatFTEClose(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.habitatFTEClose = (int) LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for hasPet. It writes an int, so Lua callers pass a number even though the
        /// getter's result is tested as a number, not as true or false.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_hasPet(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.hasPet = (int) LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for isMaxStar. lua_toboolean applies Lua truth: nil and false give false, and
        /// anything else, including 0, gives true.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_isMaxStar(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.isMaxStar = LuaDLL.lua_toboolean(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for islandPos, an int narrowed from slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_islandPos(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.islandPos = (int) LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for islandType, an int narrowed from slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_islandType(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.islandType = (int) LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for level. Assigning city.level in Lua lands here through the SETTER_IDX table.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_level(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.level = (int) LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for mainShipID, an int narrowed from slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_mainShipID(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.mainShipID = (int) LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for militaryIcon, a string read from slot 2 with lua_tostring.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_militaryIcon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.militaryIcon = LuaDLL.lua_tostring(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for needBurnState, an int narrowed from slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_needBurnState(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.needBurnState = (int) LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for playerIcon, a string read from slot 2 with lua_tostring.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_playerIcon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.playerIcon = LuaDLL.lua_tostring(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for portalIndex, an int narrowed from slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_portalIndex(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.portalIndex = (int) LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for pointCommon. A LuaWorldMapUtils.PointCommon is fetched from slot 2 through
        /// the translator, assigned and written back.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_pointCommon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                LuaWorldMapUtils.PointCommon pointCommon;
                // The value comes out through an out parameter, like the PointCity itself, before
                // it is assigned to the field.
                translator.Get(L, 2, out pointCommon);
                city.pointCommon = pointCommon;
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for scoutState, an int narrowed from slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_scoutState(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.scoutState = (int) LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for simpleBuildingInfo, a string read from slot 2 with lua_tostring.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_simpleBuildingInfo(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.simpleBuildingInfo = LuaDLL.lua_tostring(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for skinIndex, an int narrowed from slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_skinIndex(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.skinIndex = (int) LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for slotId, an int narrowed from slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_slotId(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.slotId = (int) LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for strategySide, an int narrowed from slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_strategySide(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.strategySide = (int) LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for titleIcon, a string read from slot 2 with lua_tostring.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_titleIcon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.titleIcon = LuaDLL.lua_tostring(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for unionIcon. The value is an int narrowed from slot 2, not a string like the
        /// other icon fields.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_unionIcon(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.unionIcon = (int) LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for unionSide, an int narrowed from slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_unionSide(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.unionSide = (int) LuaDLL.xlua_tointeger(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for unionSubName, a string read from slot 2 with lua_tostring.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_unionSubName(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.unionSubName = LuaDLL.lua_tostring(L, 2);
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        /// <summary>
        /// Setter for ZVZRelation, an int narrowed from slot 2. Together with get_ZVZRelation, it
        /// is reached through the exact key ZVZRelation.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int set_ZVZRelation(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                LuaWorldMapUtils.PointCity city;
                translator.Get(L, 1, out city);
                city.ZVZRelation = (int) LuaDLL.xlua_tointeger(L, 2);
                // As in every setter, the write-back through Update comes last inside the try, so
                // an exception thrown before it leaves the stored object unchanged and raises a
                // Lua error.
                translator.Update(L, 1, city);
            }
            catch (Exception exception)
            {
                return LuaDLL.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }
    }
}
