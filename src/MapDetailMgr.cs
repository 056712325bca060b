using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Fetches the building details of other players' cities from Lua. A city that comes into view
/// asks once (AddPlayerCityCall); Lua answers through OnPlayerCityDetail with the building list,
/// which goes to every callback waiting for that player.
/// </summary>
public class MapDetailMgr
{
    private static MapDetailMgr s_instance;
    public static MapDetailMgr Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new MapDetailMgr();
            }
            return s_instance;
        }
    }

    private Dictionary<long, List<Action<string>>> m_calls = new Dictionary<long, List<Action<string>>>();

    public void AddPlayerCityCall(long playerID, Vector2 pos, Action<string> callback)
    {
        List<Action<string>> calls;
        if (!m_calls.TryGetValue(playerID, out calls))
        {
            calls = new List<Action<string>>();
            m_calls.Add(playerID, calls);
            // Only the first caller of a player asks Lua; later ones wait for the same answer.
            int key = WorldMapConfig.GetMapKey(pos.x, pos.y);
            LuaMessageMgr.SendMessage("GetPlayerCityDetail", playerID.ToString() + '\x01' + key.ToString());
        }
        calls.Add(callback);
    }

    /// <summary>
    /// A restarted game's Lua side answers none of the last session's requests: they are forgotten, so a
    /// city of the same player asks again.
    /// </summary>
    public void OnRestart()
    {
        m_calls.Clear();
    }

    public void OnPlayerCityDetail(long playerID, string args)
    {
        List<Action<string>> calls;
        if (!m_calls.TryGetValue(playerID, out calls))
        {
            return;
        }
        m_calls.Remove(playerID);
        for (int i = 0; i < calls.Count; i++)
        {
            if (calls[i] != null)
            {
                calls[i](args);
            }
        }
    }
}
