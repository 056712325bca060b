using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Carried by every pooled object: the pool it belongs to, and the Spawned/Despawned events its
/// other components hook in Awake. Components may also have parameterless OnSpawn/OnDespawn
/// methods, which are called as Unity's SendMessage would call them.
/// </summary>
public class PoolObject : MonoBehaviour
{
    public string poolName;

    public bool IsSpawned { get; private set; }

    public event EventHandler Spawned;

    public event EventHandler Despawned;

    private const string k_onSpawn = "OnSpawn";
    private const string k_onDespawn = "OnDespawn";

    public void OnSpawned()
    {
        IsSpawned = true;
        if (Spawned != null)
        {
            Spawned(this, EventArgs.Empty);
        }
        SendToBehaviours(k_onSpawn);
    }

    public void OnDespawned()
    {
        IsSpawned = false;
        if (Despawned != null)
        {
            Despawned(this, EventArgs.Empty);
        }
        SendToBehaviours(k_onDespawn);
    }

    void SendToBehaviours(string methodName)
    {
        MonoBehaviour[] behaviours = GetComponents<MonoBehaviour>();
        for (int i = 0; i < behaviours.Length; i++)
        {
            MonoBehaviour mb = behaviours[i];
            if (mb == null || mb == this)
            {
                continue;
            }

            MethodInfo method = mb.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
            {
                method.Invoke(mb, null);
            }
        }
    }
}
