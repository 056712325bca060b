/*
 * Fades pooled decal and cloud materials by lod and hides them outside the flod range 150 to 205.
 * Spawn and despawn events register and unregister the lod callback. The alpha is written to the
 * renderer's shared material, so every renderer using that material changes with it. Which fade
 * applies depends on whether the object name contains cloud_up or cloud_down.
 */
using UnityEngine;

public class LodDecal : LodControlBase
{
    public float m_hide_flod = 196f;
    public bool m_inverse_display = false;

    string objectName = string.Empty;
    Material sharedMaterial;

    void Awake()
    {
        PoolObject poolObj = GetComponent<PoolObject>();
        poolObj.Spawned += OnSpawn;
        poolObj.Despawned += OnDespawn;

        Renderer renderer = GetComponentInChildren<Renderer>();

        if (renderer)
        {
            sharedMaterial = renderer.sharedMaterial;
        }

        objectName = gameObject.name;
    }

    void OnEnable()
    {
        isNeedUpdateOnce = true;
    }

    public void OnSpawn(System.Object sender, System.EventArgs e)
    {
        AddLodUpdateCallback();
        isNeedUpdateOnce = true;
    }

    public void OnDespawn(System.Object sender, System.EventArgs e)
    {
        RemoveLodUpdateCallback();
    }

    public float GetAlpha(LodInfo newInfo, float minLod, float maxLod)
    {
        return CameraUtils.Instance.Limit01(newInfo.flod, minLod, maxLod);
    }

    public void SetAlpha(float a)
    {
        if (sharedMaterial)
        {
            sharedMaterial.SetFloat(PropertyToId.Property_ID_ALPHA, a);
        }
    }

    public void SetCloudAlpha(LodInfo newInfo)
    {
        // The ranges are half open. For flod in [195, 197), and for names without cloud_down in
        // [197, 205), no branch runs and the alpha is left as it was. Example: at flod 192,
        // cloud_up gets the inverted fade and every other name gets the direct one.
        if (newInfo.flod >= 197f && newInfo.flod < 205f && objectName.Contains("cloud_down"))
        {
            SetAlpha(1f - GetAlpha(newInfo, 197f, 205f));
        }
        else if (newInfo.flod >= 190f && newInfo.flod < 195f)
        {
            if (objectName.Contains("cloud_up"))
            {
                SetAlpha(1f - GetAlpha(newInfo, 190f, 195f));
            }
            else if (objectName.Contains("cloud_down"))
            {
                SetAlpha(GetAlpha(newInfo, 190f, 195f));
            }
            else
            {
                SetAlpha(GetAlpha(newInfo, 190f, 195f));
            }
        }
        else if (newInfo.flod < 190f)
        {
            // Below 190, cloud_down is fully transparent; other decals fade over [150, 165) and
            // are opaque from 165 to 190.
            if (objectName.Contains("cloud_down"))
            {
                SetAlpha(0f);
            }
            else if (newInfo.flod >= 150f && newInfo.flod < 165f)
            {
                SetAlpha(GetAlpha(newInfo, 150f, 165f));
            }
            else
            {
                SetAlpha(1f);
            }
        }
    }

    public override void LodUpdate(LodInfo oldInfo, LodInfo newInfo)
    {
        if (newInfo.flod >= 205f || newInfo.flod < 150f)
        {
            SetAlpha(0f);
            m_isInLodView = false;
            return;
        }

        SetCloudAlpha(newInfo);
        m_isInLodView = true;
    }
}
