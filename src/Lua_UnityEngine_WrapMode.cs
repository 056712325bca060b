/*
 * Registers the UnityEngine.WrapMode names with their numeric values in a Lua enum table, then
 * pops the top of the Lua stack.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;


public class Lua_UnityEngine_WrapMode : LuaObject
{
	static public void reg(IntPtr l)
	{
		getEnumTable(l,"UnityEngine.WrapMode");
		addMember(l,0,"Default");
		addMember(l,1,"Once");
		addMember(l,1,"Once");
		addMember(l,2,"Loop");
		addMember(l,4,"PingPong");
		addMember(l,8,"ClampForever");
		LuaDLL.lua_pop(l, 1);
	}
}
