/*
 * Gives lazily created shared access to hooks around water reflection and refraction rendering. A
 * private helper walks the objects returned by PoolManager.GetObjects and pushes one LodState and
 * one shadow flag onto each object's LodControl and ShadowControl components.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class WaterEffectEvent
{
    // Singleton
    private static WaterEffectEvent s_instance;
    public WaterEffectEvent()
    {
    }

    public static WaterEffectEvent Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new WaterEffectEvent();
            }

            return s_instance;
        }
        private set
        {
            s_instance = value;
        }
    }

    public void OnWaterReflectWillRender()
    {
    }

    public void OnWaterReflectOverRender()
    {
    }

    public void OnWaterRefractWillRender()
    {
    }

    public void OnWaterRefractOverRender()
    {
    }

    private void CheckSetObjectRenderState(LodState state, bool enableShadow)
    {
        List<GameObject> objects = PoolManager.GetObjects();
        foreach (var item in objects)
        {
            // Destroyed Unity objects test false, so stale pool entries are skipped before
            // GetComponent is called on them.
            if (!item)
            {
                continue;
            }

            LodControl lod = item.GetComponent<LodControl>();
            // Each component is checked on its own, so an object with only one of them still gets
            // that setting.
            if (lod)
            {
                lod.SetLodState(state);
            }

            ShadowControl shadow = item.GetComponent<ShadowControl>();
            if (shadow)
            {
                shadow.SetShadow(enableShadow);
            }
        }
    }
}
