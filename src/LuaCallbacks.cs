/// <summary>
/// Delegate types marked CSharpCallLua so that xLua can bind Lua functions to them, letting C# push
/// map positions, view flags and tip data into Lua.
/// </summary>
[XLua.CSharpCallLua]
public delegate void LuaUpdateCoordinate(float posX, float posY, bool isInView);

[XLua.CSharpCallLua]
public delegate void LuaUpdateLocatorMain(float posX, float posY, bool isInView, float degree);

[XLua.CSharpCallLua]
public delegate void LuaUpdateMiniMapView(int posX, int posY, float curFlod);

[XLua.CSharpCallLua]
public delegate void LuaUpdateTipPosView(string key, string pos, float vx, float vy, int scale, string args, double dbID);

[XLua.CSharpCallLua]
public delegate void LuaUpdateWorldMapView(int posX, int posY);
