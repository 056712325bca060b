/// <summary>
/// Device class, city flag set from Lua, and the decoding of alliance logo keys.
/// </summary>
public static class GlobalSetting
{
    public enum E_DEVICE_CLASS
    {
        E_HighEnd_Device = 0,
        E_LowEnd_Device = 1,
    }

    public static E_DEVICE_CLASS m_DeviceClass = E_DEVICE_CLASS.E_HighEnd_Device;

    //Lua是否已经进入主城
    public static bool m_isLuaEnterCity = false;

    private const int k_logoKeyBase = 1000;
    private const int k_logoSubKeyBase = 100;

    /// <summary>
    /// A logo key packs three parts of three decimal digits each: 12034056 gives 12, 34 and 56.
    /// </summary>
    public static void DecLogoKey(int logoKey, ref int key1, ref int key2, ref int key3)
    {
        key1 = logoKey / (k_logoKeyBase * k_logoKeyBase);
        key2 = (logoKey / k_logoKeyBase) % k_logoKeyBase;
        key3 = logoKey % k_logoKeyBase;
    }

    /// <summary>
    /// The first two parts of a logo key each pack two values of two decimal digits: 1203 gives 12
    /// and 3.
    /// </summary>
    public static void DecLogoKeyEX(int key1, int key2, ref int key1a, ref int key1b, ref int key2a, ref int key2b)
    {
        key1a = key1 / k_logoSubKeyBase;
        key1b = key1 % k_logoSubKeyBase;
        key2a = key2 / k_logoSubKeyBase;
        key2b = key2 % k_logoSubKeyBase;
    }
}
