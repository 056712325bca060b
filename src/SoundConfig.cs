/*
 * Holds the sound channel layout and the named sound properties that SetConfig stores, and marks
 * SoundManager as loaded once they arrive; getInstance creates the one shared object lazily,
 * without locking.
 */
using UnityEngine;
using System.Collections.Generic;
using XLua;

public class SoundConfig
{
    private const int k_channel3DFlag = 1024;
    private const int k_channelBGMFlag = 2048;
    private const int k_channelMulFlag = 4096;
    private const int k_channelFlagMask = k_channel3DFlag | k_channelBGMFlag | k_channelMulFlag;

    public ChannelInfo[] k_Channels;

    private static SoundConfig _instance;

    public Dictionary<string, SoundProperty> k_Sounds = new Dictionary<string, SoundProperty>();

    public struct ChannelInfo
    {
        public int count;
        public bool is3D;
        public bool isBGM;
        public bool isMul;
    }

    public static SoundConfig getInstance()
    {
        if(_instance == null)
        {
            _instance = new SoundConfig();
        }
        return _instance;
    }

    public void SetConfig(ChannelInfo[] channels, Dictionary<string, SoundProperty> sounds)
    {
        k_Channels = channels;
        // Stores the caller's array and dictionary references as given, replacing the initial
        // empty dictionary; a later call swaps them again.
        k_Sounds = sounds;
        SoundManager.m_isSoundConfigLoaded = true;
    }
}
