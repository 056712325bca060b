/*
 * Exposes the value type XLuaStruct.MiniMapIconData to Lua scripts through xLua. __Register fills
 * an instance metatable with eighteen named getters and eighteen named setters, and a class table
 * whose constructor pushes a default value. Each getter reads the value from Lua stack slot 1
 * through the translator and pushes one field. Each setter reads slot 1, overwrites one field from
 * slot 2, and writes the result back with translator.Update. Every callback looks up the
 * translator for its Lua state on each call, shares no static state, and turns any C# exception
 * into a Lua error carrying the exception text.
 */
namespace CSObjectWrap
{
    using System;
    using XLua;
    using LuaDLL = XLua.LuaDLL;

    /// <summary>
    /// The class holds no fields. Everything Lua calls is a static callback that receives only the
    /// Lua state pointer L and finds its translator from it.
    /// </summary>
    public class XLuaStructMiniMapIconDataWrap
    {
        /// <summary>
        /// Empty, because no member of this class reads instance state, so creating an instance has
        /// no effect.
        /// </summary>
        public XLuaStructMiniMapIconDataWrap()
        {
        }

        /// <summary>
        /// Runs two registration phases in order: the object phase fills the metatable used by
        /// MiniMapIconData values, and the class phase fills the table Lua uses to construct them.
        /// Each Begin call is closed by its matching End call before the next phase starts, since
        /// the Register calls in between write into the table that Begin set up.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            // Looked up once and passed to the Begin and End calls and to RegisterObject, which
            // use it to tie the C# type to its Lua tables.
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            // The two 18s are the getter and setter counts and equal the eighteen GETTER_IDX and
            // eighteen SETTER_IDX registrations below. The zeros mean no metamethods and no
            // instance methods. Adding a field means adding a get_ and set_ pair and raising both
            // counts together.
            XLua.Utils.BeginObjectRegister(typeof(XLuaStruct.MiniMapIconData), L, translator, 0, 0, 18, 18, -1);
            // Each name here is the key Lua code uses on a value, so reading obj.tileKey calls
            // get_tileKey. A field is both readable and writable only when its name appears in
            // this list and in the setter list with identical spelling.
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "tileKey", get_tileKey);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "pos", get_pos);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "pointType", get_pointType);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "state", get_state);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "name", get_name);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "unionName", get_unionName);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "level", get_level);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "type", get_type);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "owner", get_owner);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "ZVZRelation", get_ZVZRelation);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "icon", get_icon);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "headIcon", get_headIcon);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "gameObjectName", get_gameObjectName);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "unionSide", get_unionSide);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "srcPos", get_srcPos);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "dstPos", get_dstPos);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "startTime", get_startTime);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "endTime", get_endTime);
            // The setters use the same keys as the getters. An assignment such as obj.tileKey = v
            // in Lua reaches set_tileKey with v at stack slot 2.
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "tileKey", set_tileKey);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "pos", set_pos);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "pointType", set_pointType);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "state", set_state);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "name", set_name);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "unionName", set_unionName);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "level", set_level);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "type", set_type);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "owner", set_owner);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "ZVZRelation", set_ZVZRelation);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "icon", set_icon);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "headIcon", set_headIcon);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "gameObjectName", set_gameObjectName);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "unionSide", set_unionSide);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "srcPos", set_srcPos);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "dstPos", set_dstPos);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "startTime", set_startTime);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "endTime", set_endTime);
            // The null arguments add no handlers beyond the named getters and setters registered
            // above.
            XLua.Utils.EndObjectRegister(typeof(XLuaStruct.MiniMapIconData), L, translator, null, null, null, null, null);

            // __CreateInstance becomes the constructor Lua calls through the class table. The 1
            // counts the single class field registered next, and the zeros mean there are no
            // static getters or setters.
            XLua.Utils.BeginClassRegister(typeof(XLuaStruct.MiniMapIconData), L, __CreateInstance, 1, 0, 0);
            
			// Puts the C# Type object on the class table under UnderlyingSystemType; this is the
			// one class field counted above.
			XLua.Utils.RegisterObject(L, translator, XLua.Utils.CLS_IDX, "UnderlyingSystemType", typeof(XLuaStruct.MiniMapIconData));
			XLua.Utils.EndClassRegister(typeof(XLuaStruct.MiniMapIconData), L, translator);
        }

        /// <summary>
        /// Called when Lua invokes the class table. It pushes default(MiniMapIconData), so every
        /// field starts at its type's default, and it reads no arguments from Lua. Returning 1
        /// tells Lua that one value is left on the stack.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            translator.Push(L, default(XLuaStruct.MiniMapIconData));
            return 1;
        }
        
        
		/// <summary>
		/// Every getter follows the same steps: slot 1 holds the value being indexed,
		/// translator.Get reads it into a local, one field is pushed, and 1 is returned as the
		/// result count. Any exception, for example when slot 1 cannot be read as a
		/// MiniMapIconData, becomes a Lua error whose message is "c# exception:" followed by the
		/// exception's ToString text.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_tileKey(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                // The local is filled through the out parameter. Getters never call Update, since
                // they change nothing.
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.tileKey);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		/// <summary>
		/// Uses the same steps as get_tileKey. pos reaches Lua as an integer, as do srcPos and
		/// dstPos further down.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_pos(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.pos);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		/// <summary>
		/// Pushes pointType as a plain integer, exactly as stored.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_pointType(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.pointType);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		/// <summary>
		/// Integer push of state. Reading it leaves the Lua value unchanged, because only setters
		/// call translator.Update.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_state(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.state);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		/// <summary>
		/// Strings go through lua_pushstring rather than the integer push, so name reaches Lua as a
		/// string. unionName, headIcon and gameObjectName are handled the same way.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_name(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.name);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		/// <summary>
		/// String push of unionName. The local copy is discarded after the push.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_unionName(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.unionName);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		/// <summary>
		/// Integer push of level, following the same steps as the other integer getters.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_level(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.level);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		/// <summary>
		/// Reads the field called type, not the C# type of the value. The Type object is exposed
		/// separately as UnderlyingSystemType on the class table.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_type(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.type);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		/// <summary>
		/// Integer push of owner. On success it returns 1; the catch path returns luaL_error's
		/// result instead.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_owner(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.owner);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		/// <summary>
		/// Lua looks this field up by the exact registered key ZVZRelation, because Lua table keys
		/// are case-sensitive.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_ZVZRelation(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.ZVZRelation);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		/// <summary>
		/// icon is pushed as an integer, while headIcon below is pushed as a string, so Lua sees
		/// two different value kinds.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_icon(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.icon);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		/// <summary>
		/// String push of headIcon, as in get_name.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_headIcon(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.headIcon);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		/// <summary>
		/// String push; Lua receives the string held in gameObjectName.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_gameObjectName(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.gameObjectName);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		/// <summary>
		/// Integer push of unionSide.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_unionSide(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.unionSide);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		/// <summary>
		/// Integer push, using the same encoding as pos.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_srcPos(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.srcPos);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		/// <summary>
		/// Integer push, using the same encoding as pos and srcPos.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_dstPos(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.dstPos);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		/// <summary>
		/// Uses lua_pushnumber rather than the integer push, so startTime reaches Lua as a
		/// floating-point number and keeps its fractional part. set_startTime reads it back with
		/// lua_tonumber.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_startTime(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.lua_pushnumber(L, gen_to_be_invoked.startTime);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		/// <summary>
		/// Uses the same float push as startTime, so Lua can compare or subtract the two times
		/// directly.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int get_endTime(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                LuaDLL.Lua.lua_pushnumber(L, gen_to_be_invoked.endTime);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Every setter reads the value at slot 1 into a local, assigns one field from the Lua
		/// value at slot 2, and returns 0 because it leaves no results. The assignment lands in the
		/// local, and translator.Update stores the modified local back into slot 1. Reading first
		/// means all other fields keep their current values. Exceptions become the same "c#
		/// exception:" Lua error as in the getters.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_tileKey(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                // xlua_tointeger converts the Lua value at slot 2 to an integer before it is
                // stored.
                gen_to_be_invoked.tileKey = LuaDLL.Lua.xlua_tointeger(L, 2);
                // Must come after the assignment, because it stores the local as it stands at this
                // point.
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Uses the same read-modify-write as set_tileKey. Only pos changes; the other fields are
		/// written back unchanged.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_pos(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.pos = LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Takes the integer from slot 2 and checks no range, so any integer Lua supplies is
		/// stored.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_pointType(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.pointType = LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Integer read-modify-write of state, followed by Update.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_state(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.state = LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// String setters read slot 2 with lua_tostring instead of xlua_tointeger, store the result
		/// as is and write back with Update.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_name(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.name = LuaDLL.Lua.lua_tostring(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// String read-modify-write of unionName.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_unionName(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.unionName = LuaDLL.Lua.lua_tostring(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Integer read-modify-write of level.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_level(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.level = LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Sets the field called type; the C# type of the value stays MiniMapIconData.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_type(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.type = LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Integer read-modify-write of owner.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_owner(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.owner = LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Reached only through the exact key ZVZRelation, matching the setter registration.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_ZVZRelation(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.ZVZRelation = LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// icon takes an integer here, while set_headIcon takes a string.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_icon(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.icon = LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// String read-modify-write of headIcon.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_headIcon(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.headIcon = LuaDLL.Lua.lua_tostring(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// String read-modify-write of gameObjectName.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_gameObjectName(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.gameObjectName = LuaDLL.Lua.lua_tostring(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Integer read-modify-write of unionSide.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_unionSide(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.unionSide = LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// srcPos and dstPos are set independently, so changing one leaves the other as it was.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_srcPos(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.srcPos = LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Integer read-modify-write of dstPos.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_dstPos(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.dstPos = LuaDLL.Lua.xlua_tointeger(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// lua_tonumber reads slot 2 as a floating-point number, matching the float push in
		/// get_startTime. A value such as 12.5 survives a round trip unchanged.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_startTime(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.startTime = LuaDLL.Lua.lua_tonumber(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Set independently of startTime with no check between them, so an end time earlier than
		/// the start time is stored as given.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int set_endTime(System.IntPtr L)
		{
			XLua.ObjectTranslator translator = XLua.ObjectTranslatorPool.Instance.Find(L);
			try {
                XLuaStruct.MiniMapIconData gen_to_be_invoked;translator.Get(L, 1, out gen_to_be_invoked);
                gen_to_be_invoked.endTime = LuaDLL.Lua.lua_tonumber(L, 2);
                translator.Update(L, 1, gen_to_be_invoked);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        
	}
}
