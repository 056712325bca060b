/*
 * Counts how many dark-sea objects are on screen, using static counters that all instances share,
 * and turns the DARKSEA shader keyword on while the count is above zero. Visibility changes are
 * counted only while the static needUpdate is true, and BGFXSea sets it before each cull.
 */
using UnityEngine;
using System;

public class DarkSeaMask : MonoBehaviour
{
    public static bool needUpdate;
    
    public static int instanceCount;
    public static int visibleCount;
    
    public static void InitOnRestart()
    {
    }
    
    public bool isVisible { get; private set; }
    
    public bool isSpawned { get; private set; }

    private void Awake()
    {
        // This expects a PoolObject on this object or a parent; the event subscriptions only
        // follow its spawn state.
        PoolObject po = this.GetComponentInParent<PoolObject>();

        po.Spawned += OnSpawn;
        po.Despawned += OnDespawn;
        
        instanceCount++;
    }
    
    private void OnDestroy()
    {
        // The count drops only if this instance counted itself visible and counting is paused this
        // frame.
        if (isVisible && !needUpdate)
            visibleCount--;
        
        instanceCount--;
    }
    
    public void OnSpawn(object sender, EventArgs e)
    {
        isSpawned = true;
    }

    public void OnDespawn(object sender, EventArgs e)
    {
        isSpawned = false;
    }
    
    void OnBecameVisible()
    {
        // While counting is paused, visibility events are ignored and isVisible keeps its last
        // value.
        if (!needUpdate)
            return;
        
        if (isVisible)
            return;
        
        isVisible = true;
        OnDarkSeaVisbile();
    }
    
    void OnBecameInvisible()
    {
        if (!needUpdate)
            return;
        
        if (!isVisible)
            return;
        
        isVisible = false;
        OnDarkSeaInvisible();
    }
    
    static void OnDarkSeaVisbile()
    {
        visibleCount++;
        
        // This runs on every increment, so the keyword is set again for each extra visible object.
        if (visibleCount > 0)
        {
            CustomResManager.SetShaderKeyword(true, CustomResManager.ShaderKeywordSea.DARKSEA);
        }
    }
    
    static void OnDarkSeaInvisible()
    {
        visibleCount--;
        
        // Only the exact transition to zero turns the keyword off.
        if (visibleCount == 0)
        {
            CustomResManager.SetShaderKeyword(false, CustomResManager.ShaderKeywordSea.DARKSEA);
        }
    }
}
