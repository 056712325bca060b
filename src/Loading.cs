/// <summary>
/// Where the client is (world map or home city) and how far the start-up loading has come.
/// </summary>
public static class Loading
{
    //当前是否在大地图
    public static bool IsMap = false;

    //当前是否在主城
    public static bool IsCity = true;

    //是否正在加载（切换场景的过程中）
    public static bool IsLoading = false;

    //预加载数据是否完成
    public static bool isLoadingDataDone = false;

    //是否已经向Lua发送过加载完成的消息
    public static bool hasSendLoadingDoneMsg = false;
}
