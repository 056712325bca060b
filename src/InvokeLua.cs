using System.Collections.Generic;
using UnityEngine;
using XLua;

/// <summary>
/// Reads from the Lua side: the named constants ("SA_Table.Name" paths into Lua's global tables),
/// the game texts through Lua's GetGameText, and prints through Lua's UnityPrint.
/// </summary>
public class InvokeLua
{
    [CSharpCallLua]
    public delegate int FunInt_Int(int arg);

    [CSharpCallLua]
    public delegate int FunInt_Void();

    [CSharpCallLua]
    public delegate void FunVoid_String(string arg);

    [CSharpCallLua]
    public delegate string FunString_String(string arg);

    private const string k_getGameText = "GetGameText";
    private const string k_unityPrint = "UnityPrint";

    private static InvokeLua m_instance;

    // Constants never change while the Lua state lives, so each path is read from Lua once.
    private Dictionary<string, int> m_constCache = new Dictionary<string, int>();
    private FunString_String m_getGameText;
    private FunVoid_String m_unityPrint;

    public static InvokeLua Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new InvokeLua();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// The integer at a dotted path of Lua's globals, e.g. "SA_PosType.bTower". A path Lua does
    /// not hold is logged and read as 0.
    /// </summary>
    public int GetLuaConst(string name)
    {
        int value;
        if (m_constCache.TryGetValue(name, out value))
        {
            return value;
        }

        if (swf2D.xLuaEnv == null)
        {
            Debug.LogError("GetLuaConst before the Lua state exists: " + name);
            return 0;
        }

        object obj = swf2D.xLuaEnv.Global.GetInPath<object>(name);
        if (obj == null)
        {
            Debug.LogError("GetLuaConst not found: " + name);
            return 0;
        }

        value = System.Convert.ToInt32(obj);
        m_constCache.Add(name, value);
        return value;
    }

    /// <summary>
    /// The text for a language key, as Lua's GetGameText gives it; the key itself when Lua has
    /// no such function.
    /// </summary>
    public string GetGameText(string key)
    {
        if (m_getGameText == null && swf2D.xLuaEnv != null)
        {
            m_getGameText = swf2D.xLuaEnv.Global.Get<FunString_String>(k_getGameText);
        }

        if (m_getGameText == null)
        {
            return key;
        }
        return m_getGameText(key);
    }

    /// <summary>
    /// Prints through Lua's UnityPrint, so the line lands in the Lua side's log; the engine's log
    /// when Lua has none.
    /// </summary>
    public void UnityPrint(string info)
    {
        if (m_unityPrint == null && swf2D.xLuaEnv != null)
        {
            m_unityPrint = swf2D.xLuaEnv.Global.Get<FunVoid_String>(k_unityPrint);
        }

        if (m_unityPrint == null)
        {
            Debug.Log(info);
            return;
        }
        m_unityPrint(info);
    }

    /// <summary>
    /// Drops what was read from the Lua state, before that state is disposed.
    /// </summary>
    public void Clear()
    {
        m_constCache.Clear();
        m_getGameText = null;
        m_unityPrint = null;
    }
}
