/*
 * Static entry point marked for Lua access that passes channel and sound configuration to the
 * shared SoundConfig.
 */
using System.Collections.Generic;
using XLua;

[LuaCallCSharp(XLua.GenFlag.No)]
public class XLuaSoundManager
{
    public static void SetSoundConfig(SoundConfig.ChannelInfo[] channels, Dictionary<string, SoundProperty> sounds)
    {
        SoundConfig.getInstance().SetConfig(channels, sounds);
    }
}
