/*
 * Declares delegate types through which C# code calls Lua functions.
 */
using UnityEngine;
using System.Xml.Serialization;


[XLua.CSharpCallLua]
public delegate void LuaSetCollectResPopPos(float posX, float posY, double buildingDbID);

[XLua.CSharpCallLua]
public delegate void LuaSetCollectResPopScale(int scale);
