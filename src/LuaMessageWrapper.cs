using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gives the Lua functions that C# calls back, by message id. The Lua side defines each as a
/// global function named after its delegate: "Lua" plus the id's name (LuaUpdateWorldMapView for
/// LuaMessageID.UpdateWorldMapView).
/// </summary>
public class LuaMessageWrapper
{
    private const string k_prefix = "Lua";

    private static LuaMessageWrapper m_instance;

    private Dictionary<LuaMessageID, Delegate> m_functions = new Dictionary<LuaMessageID, Delegate>();

    public static LuaMessageWrapper Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LuaMessageWrapper();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// The Lua function for the id as a T, or null when Lua has none (yet): a missing function is
    /// looked up again on the next call.
    /// </summary>
    public T GetLuaFunction<T>(LuaMessageID id) where T : class
    {
        Delegate func;
        if (m_functions.TryGetValue(id, out func))
        {
            T t = func as T;
            if (t != null)
            {
                return t;
            }
        }

        if (swf2D.xLuaEnv == null)
        {
            return null;
        }

        T result = swf2D.xLuaEnv.Global.Get<T>(k_prefix + id.ToString());
        if (result != null)
        {
            m_functions[id] = result as Delegate;
        }
        return result;
    }

    public void Clear()
    {
        m_functions.Clear();
    }
}
