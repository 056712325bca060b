/*
 * Lets C# code call a Lua function through an ordinary delegate. A DelegateBridge holds a registry
 * reference to one Lua function inside a LuaEnv. GetDelegateByType matches a delegate type against
 * a fixed list and wraps one of the bridge's typed methods in a new delegate of that type. Every
 * wrapper follows the same stack routine: push the error handler, push the referenced function and
 * its arguments, run lua_pcall, and throw a C# exception on failure. Otherwise it reads the
 * results and cuts the stack back to its height on entry, because the stack belongs to the whole
 * Lua state and must be left as it was found.
 */
using System;
using XLua.LuaDLL;
using UnityEngine;
using UnityEngine.UI;

namespace XLua
{
    /// <summary>
    /// Holds one Lua function, reached through the reference and environment given to the base
    /// class, and exposes it through typed wrapper methods. Many overloads share a name such as
    /// SystemVoid or SystemString, so the delegate's signature decides which wrapper runs. For
    /// example, an Action&lt;string&gt; binds to SystemVoid(string), while a plain Action binds to
    /// the parameterless SystemVoid.
    /// </summary>
    public class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Passes the registry reference and the owning environment straight to the base class. No
        /// Lua call is made until one of the wrapper methods is invoked.
        /// </summary>
        public DelegateBridge(int reference, LuaEnv luaenv): 
                base(reference, luaenv)
        {
        }

        /// <summary>
        /// Calls the Lua function with no arguments. Because lua_pcall is asked for 0 results,
        /// anything the Lua function returns is thrown away.
        /// </summary>
        public void SystemVoid()
        {
            // The state pointer is read from the environment on every call rather than kept in a
            // field of this bridge.
            IntPtr L = luaEnv.L;
    // errFunc is the stack slot that receives the error handler, so errFunc - 1 is the stack
    // height on entry. If the stack held 3 values, the handler sits at 4 and the function at 5,
    // and settop(L, 3) later restores the original height.
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            // Pushes the referenced Lua function directly above the handler, at errFunc + 1, which
            // is also where the results will start.
            Lua.lua_getref(L, luaReference);
            

            // lua_pcall pops the function and its arguments and runs the Lua code in protected
            // mode. If the code raises an error, the handler at errFunc runs first; any non-zero
            // status means the call failed.
            int __gen_error = Lua.lua_pcall(L, 0, 0, errFunc);
            // On failure the entry height is handed over so the Lua error can be raised as a C#
            // exception. The settop below is then skipped, because the exception leaves the
            // method.
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // Removes the handler and anything the call left behind, returning the stack to the
            // height it had when the method was entered.
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// Calls the Lua function with two numbers and returns its first result as a double.
        /// lua_tonumber yields 0 for nil or for a value it cannot convert, so a Lua function that
        /// returns nothing gives 0.0.
        /// </summary>
        public double SystemDouble(double arg1, double arg2)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            // Arguments are pushed in parameter order, so arg1 becomes the first Lua argument and
            // arg2 the second.
            Lua.lua_pushnumber(L, arg1);
            Lua.lua_pushnumber(L, arg2);
            

            // Asking for exactly one result makes Lua pad with nil or drop extra values. After a
            // successful call, the slot at errFunc + 1 therefore always holds one value.
            int __gen_error = Lua.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The results take the place of the function and its arguments, starting at the
            // function's old slot, errFunc + 1. The result has to be read before settop, which
            // discards it.
            double __gen_ret = Lua.lua_tonumber(L, errFunc + 1);
            Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Passes one string to Lua and ignores any result.
        /// </summary>
        public void SystemVoid(string obj)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.lua_pushstring(L, obj);
            

            int __gen_error = Lua.lua_pcall(L, 1, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// Passes one double as a Lua number. A double holds integers exactly only up to 2^53, so
        /// larger whole numbers arrive rounded.
        /// </summary>
        public void SystemVoid(double obj)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.lua_pushnumber(L, obj);
            

            int __gen_error = Lua.lua_pcall(L, 1, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// Sends an int through the xLua integer push and reads the single result back as an int
        /// with xlua_tointeger.
        /// </summary>
        public int SystemInt32(int pos)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.xlua_pushinteger(L, pos);
            

            int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            int __gen_ret = Lua.xlua_tointeger(L, errFunc + 1);
            Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Runs the Lua function with no arguments and returns its first result as an int. With no
        /// arguments, the function is the only value above the handler when lua_pcall runs.
        /// </summary>
        public int SystemInt32()
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            

            int __gen_error = Lua.lua_pcall(L, 0, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            int __gen_ret = Lua.xlua_tointeger(L, errFunc + 1);
            Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Sends one string and returns the first result as a string. Lua's string conversion also
        /// accepts numbers, so a Lua result of 42 comes back as "42".
        /// </summary>
        public string SystemString(string text)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.lua_pushstring(L, text);
            

            int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The text is taken off the stack before settop, because once the value is popped it
            // is no longer held by the stack.
            string __gen_ret = Lua.lua_tostring(L, errFunc + 1);
            Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Sends seven values of mixed types. The float coordinates are widened to double by
        /// lua_pushnumber, so 0.1f arrives in Lua as 0.100000001490116…, not as 0.1.
        /// </summary>
        public void SystemVoid(string key, string pos, float vx, float vy, int scale, string args, double dbID)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.lua_pushstring(L, key);
            Lua.lua_pushstring(L, pos);
            Lua.lua_pushnumber(L, vx);
            Lua.lua_pushnumber(L, vy);
            // scale goes through the integer push, unlike the float and double values pushed
            // around it.
            Lua.xlua_pushinteger(L, scale);
            Lua.lua_pushstring(L, args);
            Lua.lua_pushnumber(L, dbID);
            

            // The count 7 matches the seven pushes above it. lua_pcall uses this count to find the
            // function below the arguments, so the two must change together.
            int __gen_error = Lua.lua_pcall(L, 7, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// Both ids are sent as doubles, so they stay exact only while their magnitude is at most
        /// 2^53 (9007199254740992).
        /// </summary>
        public void SystemVoid(double buildingDbID, double assetID)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.lua_pushnumber(L, buildingDbID);
            Lua.lua_pushnumber(L, assetID);
            

            int __gen_error = Lua.lua_pcall(L, 2, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// Sends two floats widened to double and one Lua boolean, with no result.
        /// </summary>
        public void SystemVoid(float posX, float posY, bool isInView)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.lua_pushnumber(L, posX);
            Lua.lua_pushnumber(L, posY);
            // The C# bool becomes a real Lua boolean, not 0 or 1. In Lua, 0 counts as true in a
            // test, so this difference matters.
            Lua.lua_pushboolean(L, isInView);
            

            int __gen_error = Lua.lua_pcall(L, 3, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// Same as the three-argument form, with one more float pushed last. The delegate's
        /// parameter count picks between the two overloads.
        /// </summary>
        public void SystemVoid(float posX, float posY, bool isInView, float degree)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.lua_pushnumber(L, posX);
            Lua.lua_pushnumber(L, posY);
            Lua.lua_pushboolean(L, isInView);
            Lua.lua_pushnumber(L, degree);
            

            int __gen_error = Lua.lua_pcall(L, 4, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// Pushes a string key, an integer position, two floats and a string. The five pushes match
        /// the 5 passed to lua_pcall.
        /// </summary>
        public void SystemVoid(string key, int pos, float viewX, float viewY, string args)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.lua_pushstring(L, key);
            Lua.xlua_pushinteger(L, pos);
            Lua.lua_pushnumber(L, viewX);
            Lua.lua_pushnumber(L, viewY);
            Lua.lua_pushstring(L, args);
            

            int __gen_error = Lua.lua_pcall(L, 5, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// Both coordinates are pushed as integers rather than as Lua numbers.
        /// </summary>
        public void SystemVoid(int posX, int posY)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.xlua_pushinteger(L, posX);
            Lua.xlua_pushinteger(L, posY);
            

            int __gen_error = Lua.lua_pcall(L, 2, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// Among the void wrappers, only this one takes a single int and nothing else, so a void
        /// delegate with exactly one int parameter binds here.
        /// </summary>
        public void SystemVoid(int pos)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.xlua_pushinteger(L, pos);
            

            int __gen_error = Lua.lua_pcall(L, 1, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// Sends an integer id followed by a string and ignores any result.
        /// </summary>
        public void SystemVoid(int pathId, string pathList)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.xlua_pushinteger(L, pathId);
            Lua.lua_pushstring(L, pathList);
            

            int __gen_error = Lua.lua_pcall(L, 2, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// Sends a string and a Lua boolean and ignores any result.
        /// </summary>
        public void SystemVoid(string configName, bool value)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.lua_pushstring(L, configName);
            Lua.lua_pushboolean(L, value);
            

            int __gen_error = Lua.lua_pcall(L, 2, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// Returns the first Lua result as a bool using Lua truthiness. Only nil and false give
        /// false, so a Lua 0 or an empty Lua string gives true.
        /// </summary>
        public bool SystemBoolean(string configName)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.lua_pushstring(L, configName);
            

            int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // If the Lua function returns nothing, the padded nil in this slot reads as false.
            bool __gen_ret = Lua.lua_toboolean(L, errFunc + 1);
            Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// The first value goes as a double and the second through the integer push.
        /// </summary>
        public void SystemVoid(double playerID, int petid)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.lua_pushnumber(L, playerID);
            Lua.xlua_pushinteger(L, petid);
            

            int __gen_error = Lua.lua_pcall(L, 2, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// Maps two Lua return values onto out parameters. The first is converted to a string array
        /// by the translator, and the second is read as a string.
        /// </summary>
        public void SystemVoid(int petid, string GroupName, out string[] anims, out string sound)
        {
            IntPtr L = luaEnv.L;
            // The translator is needed because a string array has no direct stack read such as
            // lua_tostring.
            ObjectTranslator translator = luaEnv.translator;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.xlua_pushinteger(L, petid);
            Lua.lua_pushstring(L, GroupName);
            

            // Two results are requested, so they occupy errFunc + 1 and errFunc + 2 in the order
            // Lua returned them.
            int __gen_error = Lua.lua_pcall(L, 2, 2, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // GetObject converts the value in the first result slot toward string[]. The cast
            // throws InvalidCastException if a non-null object of another type comes back.
            anims = (string[])translator.GetObject(L, errFunc + 1, typeof(string[]));
                
            // The second result sits one slot above the first.
            sound = Lua.lua_tostring(L, errFunc + 2);
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// Returns two Lua integers through out parameters: the first result goes to iType and the
        /// second to slotID.
        /// </summary>
        public void SystemVoid(int pos, out int iType, out int slotID)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.xlua_pushinteger(L, pos);
            

            int __gen_error = Lua.lua_pcall(L, 1, 2, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // Both reads happen before settop, while the two results are still on the stack.
            iType = Lua.xlua_tointeger(L, errFunc + 1);
            slotID = Lua.xlua_tointeger(L, errFunc + 2);
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// A single-result call exposed as an out parameter instead of a return value, so it fits a
        /// delegate declared with one out int.
        /// </summary>
        public void SystemVoid(out int language)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            

            int __gen_error = Lua.lua_pcall(L, 0, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            language = Lua.xlua_tointeger(L, errFunc + 1);
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// Works like SystemVoid(int, string, out string[], out string) but takes no arguments.
        /// Result one becomes a string[] through the translator and result two a string.
        /// </summary>
        public void SystemVoid(out string[] levels, out string levelText)
        {
            IntPtr L = luaEnv.L;
            ObjectTranslator translator = luaEnv.translator;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            

            int __gen_error = Lua.lua_pcall(L, 0, 2, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            levels = (string[])translator.GetObject(L, errFunc + 1, typeof(string[]));
                
            levelText = Lua.lua_tostring(L, errFunc + 2);
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// Sends three inputs and delivers one integer result through isOK. The value is passed on
        /// unchanged, so any integer Lua returns reaches the caller, not only 0 or 1.
        /// </summary>
        public void SystemVoid(int pos, int buildType, bool isCenter, out int isOK)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.xlua_pushinteger(L, pos);
            Lua.xlua_pushinteger(L, buildType);
            Lua.lua_pushboolean(L, isCenter);
            

            int __gen_error = Lua.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            isOK = Lua.xlua_tointeger(L, errFunc + 1);
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// Sends four inputs and returns a struct built from the first Lua result.
        /// </summary>
        public XLuaStruct.MapTerritoryData XLuaStructMapTerritoryData(int centerPos, int buildType, bool isSelect, int id)
        {
            IntPtr L = luaEnv.L;
            ObjectTranslator translator = luaEnv.translator;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.xlua_pushinteger(L, centerPos);
            Lua.xlua_pushinteger(L, buildType);
            Lua.lua_pushboolean(L, isSelect);
            Lua.xlua_pushinteger(L, id);
            

            int __gen_error = Lua.lua_pcall(L, 4, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // translator.Get fills the struct from the Lua value at errFunc + 1 through an out
            // parameter. It runs before settop removes that value.
            XLuaStruct.MapTerritoryData __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                
            Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Sends two strings and ignores any result.
        /// </summary>
        public void SystemVoid(string bundleName, string arg)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.lua_pushstring(L, bundleName);
            Lua.lua_pushstring(L, arg);
            

            int __gen_error = Lua.lua_pcall(L, 2, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// Pushes two integer coordinates followed by a float widened to a Lua number.
        /// </summary>
        public void SystemVoid(int posX, int posY, float curFlod)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.xlua_pushinteger(L, posX);
            Lua.xlua_pushinteger(L, posY);
            Lua.lua_pushnumber(L, curFlod);
            

            int __gen_error = Lua.lua_pcall(L, 3, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// Sends one int and returns the first result by Lua truthiness; a missing result reads as
        /// false.
        /// </summary>
        public bool SystemBoolean(int pos)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.xlua_pushinteger(L, pos);
            

            int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            bool __gen_ret = Lua.lua_toboolean(L, errFunc + 1);
            Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Sends an int and a string and returns the first result as a bool, where only nil and
        /// false map to false.
        /// </summary>
        public bool SystemBoolean(int pos, string pointType)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.xlua_pushinteger(L, pos);
            Lua.lua_pushstring(L, pointType);
            

            int __gen_error = Lua.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            bool __gen_ret = Lua.lua_toboolean(L, errFunc + 1);
            Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// lostHp and maxHp go through lua_pushint64, so 64-bit values keep every digit. Double
        /// arguments elsewhere lose exactness beyond 2^53.
        /// </summary>
        public void SystemVoid(bool isAttack, long lostHp, long maxHp)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.lua_pushboolean(L, isAttack);
            Lua.lua_pushint64(L, lostHp);
            Lua.lua_pushint64(L, maxHp);
            

            int __gen_error = Lua.lua_pcall(L, 3, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// Sends one int and returns the first result as a string.
        /// </summary>
        public string SystemString(int mainShipID)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.xlua_pushinteger(L, mainShipID);
            

            int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            string __gen_ret = Lua.lua_tostring(L, errFunc + 1);
            Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Differs from SystemString(int) only in pushing a 64-bit integer. A string-returning
        /// delegate that takes a long binds here instead.
        /// </summary>
        public string SystemString(long skillID)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.lua_pushint64(L, skillID);
            

            int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            string __gen_ret = Lua.lua_tostring(L, errFunc + 1);
            Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Calls with no arguments and returns the first result read as a string.
        /// </summary>
        public string SystemString()
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            

            int __gen_error = Lua.lua_pcall(L, 0, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            string __gen_ret = Lua.lua_tostring(L, errFunc + 1);
            Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Reads the result as a double and narrows it to float. 0.1 comes back as 0.1f, and values
        /// beyond about 3.4e38 become infinity.
        /// </summary>
        public float SystemSingle(int skillID)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.xlua_pushinteger(L, skillID);
            

            int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            float __gen_ret = (float)Lua.lua_tonumber(L, errFunc + 1);
            Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Calls with no arguments and returns the first result by Lua truthiness.
        /// </summary>
        public bool SystemBoolean()
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            

            int __gen_error = Lua.lua_pcall(L, 0, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            bool __gen_ret = Lua.lua_toboolean(L, errFunc + 1);
            Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Pushes a string, an integer and two floats, then reads one string result.
        /// </summary>
        public string SystemString(string type, int index, float viewX, float ViewY)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.lua_pushstring(L, type);
            Lua.xlua_pushinteger(L, index);
            Lua.lua_pushnumber(L, viewX);
            Lua.lua_pushnumber(L, ViewY);
            

            int __gen_error = Lua.lua_pcall(L, 4, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            string __gen_ret = Lua.lua_tostring(L, errFunc + 1);
            Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Five integers are pushed in parameter order, and the 5 in lua_pcall counts them.
        /// </summary>
        public string SystemString(int group, int attr, int quality, int index, int pos)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.xlua_pushinteger(L, group);
            Lua.xlua_pushinteger(L, attr);
            Lua.xlua_pushinteger(L, quality);
            Lua.xlua_pushinteger(L, index);
            Lua.xlua_pushinteger(L, pos);
            

            int __gen_error = Lua.lua_pcall(L, 5, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            string __gen_ret = Lua.lua_tostring(L, errFunc + 1);
            Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Sends a single Lua boolean and ignores any result.
        /// </summary>
        public void SystemVoid(bool switchOn)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.lua_pushboolean(L, switchOn);
            

            int __gen_error = Lua.lua_pcall(L, 1, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// Three integers in, one string result out.
        /// </summary>
        public string SystemString(int group, int attr, int index)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.xlua_pushinteger(L, group);
            Lua.xlua_pushinteger(L, attr);
            Lua.xlua_pushinteger(L, index);
            

            int __gen_error = Lua.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            string __gen_ret = Lua.lua_tostring(L, errFunc + 1);
            Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Sends a double and reads an int result.
        /// </summary>
        public int SystemInt32(double dbID)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.lua_pushnumber(L, dbID);
            

            int __gen_error = Lua.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            int __gen_ret = Lua.xlua_tointeger(L, errFunc + 1);
            Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Together with the next overload, which adds isSpec, this forms a pair that differs only
        /// by one trailing boolean. The delegate's parameter count selects the one that runs.
        /// </summary>
        public string SystemString(int msID, bool isMonster, bool isDefend, bool isMaxStar)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.xlua_pushinteger(L, msID);
            Lua.lua_pushboolean(L, isMonster);
            Lua.lua_pushboolean(L, isDefend);
            Lua.lua_pushboolean(L, isMaxStar);
            

            int __gen_error = Lua.lua_pcall(L, 4, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            string __gen_ret = Lua.lua_tostring(L, errFunc + 1);
            Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// All four flags are pushed as Lua booleans after the integer id, and the 5 in lua_pcall
        /// counts the id plus these flags.
        /// </summary>
        public string SystemString(int msID, bool isMonster, bool isDefend, bool isMaxStar, bool isSpec)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.xlua_pushinteger(L, msID);
            Lua.lua_pushboolean(L, isMonster);
            Lua.lua_pushboolean(L, isDefend);
            Lua.lua_pushboolean(L, isMaxStar);
            Lua.lua_pushboolean(L, isSpec);
            

            int __gen_error = Lua.lua_pcall(L, 5, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            string __gen_ret = Lua.lua_tostring(L, errFunc + 1);
            Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// A LuaTable has no primitive push, so the translator puts it on the stack as the single
        /// argument.
        /// </summary>
        public void SystemVoid(LuaTable serverIDs)
        {
            IntPtr L = luaEnv.L;
            ObjectTranslator translator = luaEnv.translator;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            translator.Push(L, serverIDs);
            

            int __gen_error = Lua.lua_pcall(L, 1, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            Lua.lua_settop(L, errFunc - 1);
            
        }

        /// <summary>
        /// Sends two integers and a Lua boolean and returns the first result as a string.
        /// </summary>
        public string SystemString(int posx, int posy, bool isTouch)
        {
            IntPtr L = luaEnv.L;
    int errFunc = Lua.load_error_func(L, errorFuncRef);

            Lua.lua_getref(L, luaReference);
            Lua.xlua_pushinteger(L, posx);
            Lua.xlua_pushinteger(L, posy);
            Lua.lua_pushboolean(L, isTouch);
            

            int __gen_error = Lua.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            string __gen_ret = Lua.lua_tostring(L, errFunc + 1);
            Lua.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }

        /// <summary>
        /// Static, so every DelegateBridge instance sees the same lock object.
        /// </summary>
        public static object DelegateBridgeLock = new object();
/// <summary>
/// Written only by the static constructor below.
/// </summary>
internal static bool Gen_Flag = false;
        /// <summary>
        /// Because the class declares an explicit static constructor, the runtime runs it before
        /// any static member is first accessed. Code reading Gen_Flag therefore always sees true.
        /// </summary>
        static DelegateBridge()
        {
            Gen_Flag = true;
        }
/// <summary>
/// Returns a new delegate of the requested type, bound to this bridge, chosen by exact type
/// equality, so a merely compatible delegate type does not match. Each method group resolves to the
/// overload whose parameters and return type fit that delegate. Every call allocates a fresh
/// delegate that captures this, so the bridge stays reachable while the delegate lives.
/// </summary>
public override Delegate GetDelegateByType(Type type)
        {
            // System.Action and UnityAction further down both bind to the parameterless
            // SystemVoid, so either one runs the same Lua call.
            if (type == typeof(System.Action)) {
                return new System.Action(SystemVoid);
            }
            
            if (type == typeof(System.Func<double, double, double>)) {
                return new System.Func<double, double, double>(SystemDouble);
            }
            
            if (type == typeof(System.Action<string>)) {
                return new System.Action<string>(SystemVoid);
            }
            
            if (type == typeof(System.Action<double>)) {
                return new System.Action<double>(SystemVoid);
            }
            
            if (type == typeof(UnityEngine.Events.UnityAction)) {
                return new UnityEngine.Events.UnityAction(SystemVoid);
            }
            
            // FunInt_Int and FunInt_Void both bind to a method named SystemInt32. The int-taking
            // or argument-free overload is chosen by each delegate's parameters.
            if (type == typeof(InvokeLua.FunInt_Int)) {
                return new InvokeLua.FunInt_Int(SystemInt32);
            }
            
            if (type == typeof(InvokeLua.FunInt_Void)) {
                return new InvokeLua.FunInt_Void(SystemInt32);
            }
            
            if (type == typeof(InvokeLua.FunVoid_String)) {
                return new InvokeLua.FunVoid_String(SystemVoid);
            }
            
            if (type == typeof(InvokeLua.FunString_String)) {
                return new InvokeLua.FunString_String(SystemString);
            }
            
            if (type == typeof(LuaUpdateTipPosView)) {
                return new LuaUpdateTipPosView(SystemVoid);
            }
            
            if (type == typeof(LuaCollectRes)) {
                return new LuaCollectRes(SystemVoid);
            }
            
            if (type == typeof(LuaTouchBuildingPop)) {
                return new LuaTouchBuildingPop(SystemVoid);
            }
            
            if (type == typeof(LuaUpdateCoordinate)) {
                return new LuaUpdateCoordinate(SystemVoid);
            }
            
            if (type == typeof(LuaUpdateLocatorMain)) {
                return new LuaUpdateLocatorMain(SystemVoid);
            }
            
            if (type == typeof(LuaSetPosView)) {
                return new LuaSetPosView(SystemVoid);
            }
            
            if (type == typeof(LuaUpdateWorldMapView)) {
                return new LuaUpdateWorldMapView(SystemVoid);
            }
            
            if (type == typeof(LuaOnMapPointDelete)) {
                return new LuaOnMapPointDelete(SystemVoid);
            }
            
            if (type == typeof(LuaOnMapPointAddOK)) {
                return new LuaOnMapPointAddOK(SystemVoid);
            }
            
            if (type == typeof(LuaSetMovingTileList)) {
                return new LuaSetMovingTileList(SystemVoid);
            }
            
            if (type == typeof(LuaSetDebugConfig)) {
                return new LuaSetDebugConfig(SystemVoid);
            }
            
            if (type == typeof(LuaGetDebugConfig)) {
                return new LuaGetDebugConfig(SystemBoolean);
            }
            
            if (type == typeof(LuaOnPetClicked)) {
                return new LuaOnPetClicked(SystemVoid);
            }
            
            if (type == typeof(LuaOnPetUnSelected)) {
                return new LuaOnPetUnSelected(SystemVoid);
            }
            
            if (type == typeof(LuaOnPetSelected)) {
                return new LuaOnPetSelected(SystemVoid);
            }
            
            if (type == typeof(LuaOnPetAnimPlayEnd)) {
                return new LuaOnPetAnimPlayEnd(SystemVoid);
            }
            
            if (type == typeof(LuaOnEggQuestSelected)) {
                return new LuaOnEggQuestSelected(SystemVoid);
            }
            
            if (type == typeof(LuaClickOtherPet)) {
                return new LuaClickOtherPet(SystemVoid);
            }
            
            if (type == typeof(LuaGetAnimConfig)) {
                return new LuaGetAnimConfig(SystemVoid);
            }
            
            if (type == typeof(LuaGetSlotInfo)) {
                return new LuaGetSlotInfo(SystemVoid);
            }
            
            if (type == typeof(LuaGetLanguage)) {
                return new LuaGetLanguage(SystemVoid);
            }
            
            if (type == typeof(LuaGetResMapText)) {
                return new LuaGetResMapText(SystemVoid);
            }
            
            if (type == typeof(LuaTouchUnionHelp)) {
                return new LuaTouchUnionHelp(SystemVoid);
            }
            
            if (type == typeof(LuaGetSeleceTileIsEmpty)) {
                return new LuaGetSeleceTileIsEmpty(SystemVoid);
            }
            
            // The only type here that binds to the struct-returning wrapper.
            if (type == typeof(LuaGetCurSelectedTileTerritory)) {
                return new LuaGetCurSelectedTileTerritory(XLuaStructMapTerritoryData);
            }
            
            if (type == typeof(LuaOnCustomBundleLoadEnd)) {
                return new LuaOnCustomBundleLoadEnd(SystemVoid);
            }
            
            if (type == typeof(LuaUpdateMiniMapView)) {
                return new LuaUpdateMiniMapView(SystemVoid);
            }
            
            if (type == typeof(LuaIsNearByCity)) {
                return new LuaIsNearByCity(SystemBoolean);
            }
            
            if (type == typeof(LuaIsNearByPointType)) {
                return new LuaIsNearByPointType(SystemBoolean);
            }
            
            if (type == typeof(LuaOnChapterMainShipMoveEnd)) {
                return new LuaOnChapterMainShipMoveEnd(SystemVoid);
            }
            
            if (type == typeof(LuaOnChapterBattleHpInfoChange)) {
                return new LuaOnChapterBattleHpInfoChange(SystemVoid);
            }
            
            if (type == typeof(LuaGetMainShipBSType)) {
                return new LuaGetMainShipBSType(SystemInt32);
            }
            
            if (type == typeof(LuaGetTroopMainShipIcon)) {
                return new LuaGetTroopMainShipIcon(SystemString);
            }
            
            if (type == typeof(LuaGetSkillNameBySkillID)) {
                return new LuaGetSkillNameBySkillID(SystemString);
            }
            
            if (type == typeof(LuaGetMainShipSoundID)) {
                return new LuaGetMainShipSoundID(SystemInt32);
            }
            
            if (type == typeof(LuaGetSkillIconBySkillID)) {
                return new LuaGetSkillIconBySkillID(SystemInt32);
            }
            
            if (type == typeof(LuaGetFTESkillIDByShipID)) {
                return new LuaGetFTESkillIDByShipID(SystemInt32);
            }
            
            if (type == typeof(LuaSetSkillPause)) {
                return new LuaSetSkillPause(SystemVoid);
            }
            
            if (type == typeof(LuaSetMoveTypeInChapterBattle)) {
                return new LuaSetMoveTypeInChapterBattle(SystemVoid);
            }
            
            if (type == typeof(LuaGetBattleMissContent)) {
                return new LuaGetBattleMissContent(SystemString);
            }
            
            if (type == typeof(LuaGetBattleAddScale)) {
                return new LuaGetBattleAddScale(SystemSingle);
            }
            
            if (type == typeof(LuaIsInGetMainShip)) {
                return new LuaIsInGetMainShip(SystemBoolean);
            }
            
            if (type == typeof(LuaFTEIsInQuest)) {
                return new LuaFTEIsInQuest(SystemBoolean);
            }
            
            if (type == typeof(LuaFTENPTutorialIsDone)) {
                return new LuaFTENPTutorialIsDone(SystemBoolean);
            }
            
            if (type == typeof(LuaGetSelfCityLevel)) {
                return new LuaGetSelfCityLevel(SystemInt32);
            }
            
            // Binding to SystemInt32 means invoking this delegate returns Lua's first result as an
            // int rather than nothing.
            if (type == typeof(LuaGachaAniEnd)) {
                return new LuaGachaAniEnd(SystemInt32);
            }
            
            if (type == typeof(LuaGetRelicNpcWakeContent)) {
                return new LuaGetRelicNpcWakeContent(SystemString);
            }
            
            if (type == typeof(LuaClickMSChapterItem)) {
                return new LuaClickMSChapterItem(SystemString);
            }
            
            if (type == typeof(LuaBattleChapterMainShipMoveEnd)) {
                return new LuaBattleChapterMainShipMoveEnd(SystemVoid);
            }
            
            if (type == typeof(LuaClickChapterPoint)) {
                return new LuaClickChapterPoint(SystemVoid);
            }
            
            if (type == typeof(LuaGetChapterPointTxt)) {
                return new LuaGetChapterPointTxt(SystemString);
            }
            
            if (type == typeof(LuaChapterBoxOpened)) {
                return new LuaChapterBoxOpened(SystemVoid);
            }
            
            if (type == typeof(LuaRefreshCloud)) {
                return new LuaRefreshCloud(SystemVoid);
            }
            
            if (type == typeof(LuaRefreshNebCloud)) {
                return new LuaRefreshNebCloud(SystemVoid);
            }
            
            if (type == typeof(LuaGetEquipNameDir)) {
                return new LuaGetEquipNameDir(SystemString);
            }
            
            if (type == typeof(LuaSwitchMapViewReq)) {
                return new LuaSwitchMapViewReq(SystemVoid);
            }
            
            if (type == typeof(LuaCheckIsAllianceCSWarMap)) {
                return new LuaCheckIsAllianceCSWarMap(SystemBoolean);
            }
            
            if (type == typeof(LuaIsAllianceCSWarMap)) {
                return new LuaIsAllianceCSWarMap(SystemBoolean);
            }
            
            if (type == typeof(LuaGetAllianceCSWarMapID)) {
                return new LuaGetAllianceCSWarMapID(SystemInt32);
            }
            
            // Despite its name, this delegate binds to a SystemInt32 overload, so invoking it
            // returns the first Lua result as an int.
            if (type == typeof(LuaSetLoadingCloud)) {
                return new LuaSetLoadingCloud(SystemInt32);
            }
            
            if (type == typeof(LuaGetTerrainID)) {
                return new LuaGetTerrainID(SystemInt32);
            }
            
            if (type == typeof(LuaGet2DEquipNameDir)) {
                return new LuaGet2DEquipNameDir(SystemString);
            }
            
            if (type == typeof(LuaGetChapterUnlock)) {
                return new LuaGetChapterUnlock(SystemBoolean);
            }
            
            if (type == typeof(LuaGetCityTowerExterior)) {
                return new LuaGetCityTowerExterior(SystemInt32);
            }
            
            if (type == typeof(LuaGetCityDefenseCreatePos)) {
                return new LuaGetCityDefenseCreatePos(SystemInt32);
            }
            
            if (type == typeof(LuaGetCityTowerState)) {
                return new LuaGetCityTowerState(SystemInt32);
            }
            
            if (type == typeof(LuaGetJokerBoxValidRange)) {
                return new LuaGetJokerBoxValidRange(SystemInt32);
            }
            
            if (type == typeof(LuaGetMainShipPrefabName)) {
                return new LuaGetMainShipPrefabName(SystemString);
            }
            
            if (type == typeof(LuaGetMarchMainShipPrefabName)) {
                return new LuaGetMarchMainShipPrefabName(SystemString);
            }
            
            if (type == typeof(LuaSendServerInfoReq)) {
                return new LuaSendServerInfoReq(SystemVoid);
            }
            
            if (type == typeof(LuaShowServerDetail)) {
                return new LuaShowServerDetail(SystemVoid);
            }
            
            if (type == typeof(LuaShowServerList)) {
                return new LuaShowServerList(SystemVoid);
            }
            
            if (type == typeof(LuaOnClickServerBlockCenter)) {
                return new LuaOnClickServerBlockCenter(SystemVoid);
            }
            
            if (type == typeof(LuaGetWorldBossBattlePrefabName)) {
                return new LuaGetWorldBossBattlePrefabName(SystemString);
            }
            
            if (type == typeof(LuaGetWorldBossPrefabName)) {
                return new LuaGetWorldBossPrefabName(SystemString);
            }
            
            if (type == typeof(LuaOctBattleOnHit)) {
                return new LuaOctBattleOnHit(SystemVoid);
            }
            
            if (type == typeof(LuaOctOnMonsterOccured)) {
                return new LuaOctOnMonsterOccured(SystemVoid);
            }
            
            if (type == typeof(LuaOctOnMonsterDisappear)) {
                return new LuaOctOnMonsterDisappear(SystemVoid);
            }
            
            if (type == typeof(LuaGetCurAllianceEliteBossPrefabName)) {
                return new LuaGetCurAllianceEliteBossPrefabName(SystemString);
            }
            
            if (type == typeof(LuaOnHalloweenGachaStaying)) {
                return new LuaOnHalloweenGachaStaying(SystemString);
            }
            
            if (type == typeof(LuaOnHalloweenGachaEnd)) {
                return new LuaOnHalloweenGachaEnd(SystemString);
            }
            
            if (type == typeof(LuaRecordTouchOrRelease)) {
                return new LuaRecordTouchOrRelease(SystemString);
            }
            
            // Reached when no entry matches. The message ends with the type's text form; for
            // Func<int>, for example, it ends with System.Func`1[System.Int32].
            throw new InvalidCastException("This delegate must add to CSharpCallLua: " + type);
        }
    }
}
