namespace LuaNetUtils
{
    /// <summary>
    /// Lua's HTTP request: CoroutineMgr fetches the url and tells Lua "HttpRequestEnd" with the
    /// request id, whether it succeeded and how long it took.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public static class NetUtils
    {
        public static void HttpRequest(string url, int id)
        {
            CoroutineMgr.GetInstance().HttpRequest(url, id);
        }
    }
}
