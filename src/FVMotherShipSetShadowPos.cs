/*
 * Keeps a shadow's local offset. The offset resets to zero on every pool spawn and despawn, so a
 * reused instance starts with a centred shadow. Visibility is toggled separately through
 * Common.SetObjectVisible.
 */
using UnityEngine;
using System;

public class FVMotherShipSetShadowPos : MonoBehaviour 
{
    public Transform shadow;
    void Awake()
    {
        GetComponent<PoolObject>().Spawned += new EventHandler( OnSpawn );
        GetComponent<PoolObject>().Despawned += new EventHandler( OnDespawn );
    }

    public void OnSpawn( System.Object sender, EventArgs e )
    {
        SetShadowDefault();
    }
    public void OnDespawn( System.Object sender, EventArgs e )
    {
        SetShadowDefault();
    }

    public void SetShadowPos( Vector3 pos)
    {
        // The position is local, so it is an offset from the shadow's parent.
        shadow.localPosition = pos;
    }

    public void SetShadowDefault()
    {
        SetShadowPos(Vector3.zero);
    }

    public void SetShadowVisible(bool isVisible) {
        Common.SetObjectVisible(shadow, isVisible);
    }
}
