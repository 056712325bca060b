/*
 * Extension methods that fetch a component or add it when missing, and walk a GameObject
 * hierarchy.
 */
using System;
using UnityEngine;

public static class MethodExtensionForUnity
{
    /// <summary>
    /// Enables the component only when set_enable is true and the component is a Behaviour;
    /// otherwise a component found disabled stays disabled.
    /// </summary>
    public static T GetOrAddComponent<T>(this Component child, bool set_enable = false) where T : Component
    {
        T result = child.GetComponent<T>();
        if (result == null)
        {
            result = child.gameObject.AddComponent<T>();
        }
        Behaviour behaviour = result as Behaviour;
        if (set_enable && behaviour != null)
        {
            behaviour.enabled = true;
        }
        return result;
    }

    /// <summary>
    /// Unlike the Component overload, this always enables a Behaviour it returns, whether found or
    /// newly added.
    /// </summary>
    public static T GetOrAddComponent<T>(this GameObject go) where T : Component
    {
        T result = go.transform.GetComponent<T>();
        if (result == null)
        {
            result = go.AddComponent<T>();
        }
        Behaviour behaviour = result as Behaviour;
        if (behaviour != null)
        {
            behaviour.enabled = true;
        }
        return result;
    }
    /// <summary>
    /// Visits o before its children, depth first in child order. childCount is read after f(o), so
    /// children that f adds to o are visited. The recursion depth equals the hierarchy depth.
    /// </summary>
    public static void walk(this GameObject o, Action<GameObject> f)
    {
        f(o);
        int childCount = o.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            walk(o.transform.GetChild(i).gameObject, f);
        }
    }
}
