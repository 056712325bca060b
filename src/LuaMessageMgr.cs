using System;
using UnityEngine;
using XLua;

/// <summary>
/// Sends named messages to the Lua side: Lua's global OnMessage(name, arg) receives each one.
/// Arguments with several fields are joined with '\x01' by the senders.
/// </summary>
public static class LuaMessageMgr
{
    private const string k_onMessage = "OnMessage";
    private const string k_enableCamera = "EnableCamera";

    private static LuaFunction m_onMessage;

    public static void SendMessage(string name, string arg)
    {
        if (m_onMessage == null && swf2D.xLuaEnv != null)
        {
            m_onMessage = swf2D.xLuaEnv.Global.Get<LuaFunction>(k_onMessage);
        }

        if (m_onMessage == null)
        {
            Debug.LogWarning("LuaMessageMgr: no Lua receiver for " + name);
            return;
        }

        m_onMessage.Call(name, arg);
    }

    /// <summary>
    /// Switches the world map's camera, and tells Lua which of its cameras to switch: the UI
    /// camera and the stage camera.
    /// </summary>
    public static void EnableCamera(bool enableMain, bool enableUI = true, bool enableStage = false)
    {
        CameraUtils.Instance.SetCameraEnable(enableMain);
        SendMessage(k_enableCamera, (enableMain ? "1" : "0") + "\u0001" + (enableUI ? "1" : "0") + "\u0001" + (enableStage ? "1" : "0"));
    }

    /// <summary>
    /// Drops the receiver taken from the Lua state, before that state is disposed.
    /// </summary>
    public static void Clear()
    {
        if (m_onMessage != null)
        {
            m_onMessage.Dispose();
            m_onMessage = null;
        }
    }
}
