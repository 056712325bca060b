/*
 * Value pairs exposed to Lua: CoverData positions feed SetCoverInfo, and MapCloudGrid pairs a
 * position key with a fog state.
 */
namespace XLuaStruct
{

	[XLua.LuaCallCSharp(XLua.GenFlag.No)]
	[XLua.GCOptimize]
	public struct CoverData
	{
		public int x;
		public int y;

		public CoverData(int x, int y)
		{
			this.x = x;
			this.y = y;
		}
	}

	[XLua.LuaCallCSharp(XLua.GenFlag.No)]
	[XLua.GCOptimize]
	public struct MapCloudGrid
	{
		public int posKey;
		public int state;

		public MapCloudGrid (int posKey, int state) {
			this.posKey = posKey;
			this.state = state;
		}
	}
}
