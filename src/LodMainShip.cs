/*
 * Scales the main ship with camera zoom while the component is enabled. It registers its 47 base
 * height in the camera scale table on Awake and joins or leaves LOD callbacks on pool spawn and
 * despawn.
 */
using UnityEngine;

public class LodMainShip : LodControlBase {
      public const float k_MiddleLod = 197f;
    public const float k_MinLod = 176f;

    public const float k_ScaleOneHeight = 47f;
    public const float k_ScaleOri = 1f;
    public const float k_ScaleMiddle = 0.5f;
    public const float k_ScaleMin = 1f;
    public const float k_CityBuildingOneHeight = 24f;//施工建筑的基础字体大小

    public const float k_HQfactor_NPC = 5f;

    void Awake()
    {
        init();
        CameraUtils.Instance.AddDisToScaleDic(k_ScaleOneHeight);
    }

    public void OnSpawn(object sender, System.EventArgs e)
    {
        AddLodUpdateCallback();
        isNeedUpdateOnce = true;
        enabled = true;
    }

    public void OnDespawn(object sender, System.EventArgs e)
    {
        RemoveLodUpdateCallback();
        enabled = false;
    }

    private void ScaleUpdate(LodInfo newLod)
    {
        if (newLod.flod > k_MiddleLod)
        {
            float intLod = newLod.flod / k_MiddleLod;
            float maxMinLod = intLod * k_ScaleMiddle / k_ScaleOri;
            // Example: flod 300 gives 300/197*0.5, about 0.76, and a scale near 0.79; Lerp clamps
            // its t, so 394 and above give 0.6.
            float scale = Mathf.Lerp(1.4f, 0.6f, maxMinLod);
            transform.localScale = new Vector3(scale, scale, scale);
        }
        else if (newLod.flod > k_MinLod)
        {
            float intLod = newLod.flod / k_MinLod;
            float maxMinLod = intLod * k_ScaleMiddle / k_ScaleMin;
            // Here t stays between 0.5 and about 0.56, so the scale runs from 1.0 to about 1.02;
            // at 176 or below neither branch runs and the scale keeps its last value.
            float scale = Mathf.Lerp(0.8f, 1.2f, maxMinLod);
            transform.localScale = new Vector3(scale, scale, scale);
        }
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        if (!enabled)
        {
            return;
        }
        ScaleUpdate(newLod);
    }
}
