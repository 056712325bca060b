/*
 * Drives the sea's material parameters from the main camera's distance on every LOD update, in one
 * of two modes. In the new-sea mode, LodUpdate blends a world light direction and gloss across
 * distance bands, then UpdateParams derives a normalized light direction and camera-height terms
 * on newSeaMat. In the old-sea mode, it sets bump waves, light direction and shininess, either
 * from curves or the same bands, and scrolls an accumulated bump offset. UseOldSea swaps the
 * material on child renderers and toggles the BGFXSea component on the main camera. The SetWaterMR
 * helpers write through sharedMaterial, so every renderer sharing that material changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class LodWater : LodControlBase
{
    /// <summary>
    /// Camera-distance band edges: at most 30, 30 to 80, 80 to 140, 140 to 180, and above 180. Each
    /// middle band blends linearly between the values named for its two edges.
    /// </summary>
    public const float k_minLod = 30;
    public const float k_minLod_1 = 80;
    public const float k_midLod = 140;
    public const float k_maxLod = 180;

    /// <summary>
    /// LodUpdate compares newLod.flod against this to choose the argument for SetInLodView.
    /// </summary>
    public const float k_ShowMiniMapBaseLodMinLevel3 = 160;

    public const string waterMRName = "Sea";
    /// <summary>
    /// Only read in the old-sea path, where true makes the AnimationCurves drive the parameters
    /// instead of the distance bands.
    /// </summary>
    public bool k_useline ;
    /// <summary>
    /// Holds the camera distance from MainCameraController, not a LOD level, refreshed at each
    /// LodUpdate.
    /// </summary>
    public float curLod;
    public MeshRenderer waterMR;
    /// <summary>
    /// Awake adds waterMR under "Sea" only when that key is absent. The SetWaterMR helpers write to
    /// the sharedMaterial of every value here.
    /// </summary>
    public Dictionary<string, MeshRenderer> waterMRDic = new Dictionary<string, MeshRenderer>();

    /// <summary>
    /// Bump scroll speeds in units per second, scaled by Time.deltaTime into m_bump_offset. The min
    /// and min_1 values are equal, so scrolling is constant up to distance 80.
    /// </summary>
    public Vector4 m_min_speed = new Vector4(-0.005f, -0.005f, 0.004f, 0f);
    public Vector4 m_min_1_speed = new Vector4(-0.005f, -0.005f, 0.004f, 0f);
    public Vector4 m_mid_speed = new Vector4(-0.031f, -0.031f, 0.031f, 0f);
    public Vector4 m_max_speed = new Vector4(-0.4f, -0.4f, 0.8f, 0.8f);
    /// <summary>
    /// Accumulated scroll offset, kept across frames and wrapped per component in LodUpdate.
    /// </summary>
    Vector4 m_bump_offset = Vector4.zero;
    public Vector4 m_min_light_direction = new Vector4(-0.59f, 0.0444f, 0.52f, 0);
    public Vector4 m_min_1_light_direction = new Vector4(-0.59f, 0.0444f, 0.52f, 0);
    public Vector4 m_mid_light_direction = new Vector4(-0.597f, 0.41f, 0.51f, 0);
    public Vector4 m_max_light_direction = new Vector4(-0.59f, 0.05f, 0.52f, 0);

    /// <summary>
    /// Used only in the new-sea path as WORLD_LIGHT_DIR endpoints, each with w set to 1.
    /// </summary>
    public Vector4 m_min_light_direction_new = new Vector4(132.4f, 126, -674.9f, 1);
    public Vector4 m_min_1_light_direction_new = new Vector4(132.4f, 126, -674.9f, 1);
    public Vector4 m_mid_light_direction_new = new Vector4(6.6f, 269.8f, -843, 1);
    public Vector4 m_max_light_direction_new = new Vector4(108.7f, 126, -674.9f, 1);

    public float m_min_bump_wave = 2;
    public float m_min_1_bump_wave = 2;
    public float m_mid_bump_wave = 1;
    public float m_max_bump_wave = 1;
    public float m_min_shininess = 20000;
    public float m_min_1_shininess = 20000;
    public float m_mid_shininess = 800;
    public float m_max_shininess = 1;
    public float m_min_gloss = 3500;
    public float m_min_1_gloss = 7000;
    public float m_mid_gloss = 30000;
    public float m_max_gloss = 3500;
    public Color baseColor = new Color(0, 0.267f, 0.514f, 0.784f);
    /// <summary>
    /// Keyed by camera distance and used only when k_useline is set in the old-sea path. A curve
    /// with no keys evaluates to 0.
    /// </summary>
    public AnimationCurve m_bump_wave = new AnimationCurve();
    public AnimationCurve m_shininess = new AnimationCurve();
    public AnimationCurve m_dirx = new AnimationCurve();
    public AnimationCurve m_diry = new AnimationCurve();
    public AnimationCurve m_dirz = new AnimationCurve();
    public AnimationCurve m_dirw = new AnimationCurve();
    public AnimationCurve m_speedx = new AnimationCurve();
    public AnimationCurve m_speedy = new AnimationCurve();
    public AnimationCurve m_speedz = new AnimationCurve();
    public AnimationCurve m_speedw = new AnimationCurve();

    public Material oldSeaMat;
    public Material newSeaMat;
    /// <summary>
    /// Starts false, so the new-sea path runs until UseOldSea(true) is called.
    /// </summary>
    public bool useOldSea { get; set; }

    /// <summary>
    /// Registers waterMR so the dictionary-based setters reach it; the key check keeps a second
    /// Awake from throwing on a duplicate key.
    /// </summary>
    void Awake()
    {
        if (!waterMRDic.ContainsKey(waterMRName))
        {
            waterMRDic.Add(waterMRName, waterMR);
        }
        CustomResManager.RefreshSeaQuality();
    }
    /// <summary>
    /// Does nothing in old-sea mode or without newSeaMat. It reads WORLD_LIGHT_DIR back from
    /// newSeaMat, so it must run after LodUpdate has written that value.
    /// </summary>
    void UpdateParams()
    {
        if (useOldSea || newSeaMat == null)
            return;
        Vector4 dir = newSeaMat.GetVector(PropertyToId.Property_ID_WORLD_LIGHT_DIR);
        // Vector4.normalized scales all four components, w included; w is then forced back to 1.
        Vector4 dirNormalized = dir.normalized;
        dirNormalized.w = 1.0f;
        newSeaMat.SetVector(PropertyToId.Property_ID_LIGHT_DIR, dirNormalized);

        float fFromHigh = newSeaMat.GetFloat(PropertyToId.Property_ID_CAMERA_HEIGHT_DIFF_ADD_FROM);
        float fToHigh = newSeaMat.GetFloat(PropertyToId.Property_ID_CAMERA_HEIGHT_DIFF_ADD_TO);
        Vector3 vCamPos = MainCameraController.Instance.m_mainCameraTrans.position;
        // Fraction of the way the camera has descended from the FROM height to the TO height,
        // clamped to 0..1. For example, from 100 and to 50 with the camera at y 75 gives 25/50 =
        // 0.5.
        float fDifAdd = (Mathf.Clamp01((fFromHigh - vCamPos.y) / (fFromHigh - fToHigh)));
        newSeaMat.SetFloat(PropertyToId.Property_ID_DIFADD, fDifAdd);

        // Rises with camera height and is clamped to 0.2..0.8. For example, y 25 gives 0.5, y 0
        // gives -2 clamped to 0.2, and y 30 gives 1 clamped to 0.8.
        float fSpecularLerp = Mathf.Clamp((20 - vCamPos.y) / -10.0f, 0.2f, 0.8f);
        newSeaMat.SetFloat(PropertyToId.Property_ID_SPECULAR_LERP, fSpecularLerp);
    }

    #region Depth FX

    BGFXSea m_seaFX;
    /// <summary>
    /// Looked up lazily on Camera.main and cached once found. While no component is found, each
    /// access searches again.
    /// </summary>
    public BGFXSea seaFX
    {
        get
        {
            if (m_seaFX == null)
            {
                m_seaFX = Camera.main.GetComponent<BGFXSea>();
            }
            return m_seaFX;
        }
    }

    public void UpdateSeaDepth()
    {
        BGFXSea seaFX_ = seaFX;
        // Unity's bool conversion is false for a null or destroyed component, so this skips when
        // the effect is absent.
        if (seaFX_ && seaFX_.enabled)
        {
            seaFX_.needUpdate = true;
        }
    }

    public void EnableSeaDepth(bool enable)
    {
        BGFXSea seaFX_ = seaFX;
        if (seaFX_)
        {
            seaFX_.enableDepth = enable;
        }
    }

    public void RecreateSeaDepthRTT()
    {
        BGFXSea seaFX_ = seaFX;
        if (seaFX_)
        {
            seaFX_.CreateDepthRtt(true);
        }
    }

    #endregion

    /// <summary>
    /// Returns early when the mode is unchanged unless forceSet is true. Switching mode also
    /// enables BGFXSea only for the new sea.
    /// </summary>
    public void UseOldSea(bool bUse, bool enableDepth = true, bool forceSet = false)
    {
        if (useOldSea == bUse && !forceSet)
            return;

        useOldSea = bUse;
        BGFXSea seaFX_ = this.seaFX;
        seaFX_.enabled = !useOldSea;
        seaFX_.enableDepth = enableDepth;

        Material setMat = !useOldSea ? newSeaMat : oldSeaMat;
        // Passing true includes inactive children, so hidden renderers also get the material.
        MeshRenderer[] rds = GetComponentsInChildren<MeshRenderer>(true);
        for (int i = 0; i < rds.Length; ++i)
        {
            rds[i].sharedMaterial = setMat;
        }
    }

    /// <summary>
    /// Skips everything while this component is disabled.
    /// </summary>
    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        if (!enabled)
            return;

        // The view flag changes only when IsLodChanged reports a change relative to threshold 160.
        // It is then true for flod of 160 or more.
        bool lodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_ShowMiniMapBaseLodMinLevel3);
        if (lodChanged)
        {
            if (newLod.flod < k_ShowMiniMapBaseLodMinLevel3)
            {
                SetInLodView(false);
            }
            else
            {
                SetInLodView(true);
            }
        }

        curLod = MainCameraController.Instance.curCameraDis;
        // Default scroll speed. It stays in use in the curve-free band at distances up to 30,
        // which sets no speed.
        Vector4 curSpeed = m_min_speed;
        if( !useOldSea)
        {
            // The new-sea path writes only to waterMR's material, not to the other entries in
            // waterMRDic.
            if (curLod <= k_minLod)
            {
                waterMR.sharedMaterial.SetVector(PropertyToId.Property_ID_WORLD_LIGHT_DIR, m_min_light_direction_new);
                waterMR.sharedMaterial.SetFloat(PropertyToId.Property_ID_GLOSS, m_min_gloss);
            }
            else if (curLod > k_minLod && curLod <= k_minLod_1)
            {
                // For example, curLod 55 gives t = 25/50 = 0.5 and gloss halfway from 3500 to
                // 7000, that is 5250.
                float t = (curLod - k_minLod) / (k_minLod_1 - k_minLod);
                Vector4 tempVec = Vector4.Lerp(m_min_light_direction_new, m_min_1_light_direction_new, t);
                waterMR.sharedMaterial.SetVector(PropertyToId.Property_ID_WORLD_LIGHT_DIR, tempVec);
                float tempGloss = Mathf.Lerp(m_min_gloss, m_min_1_gloss, t);
                waterMR.sharedMaterial.SetFloat(PropertyToId.Property_ID_GLOSS, tempGloss);
            }
            else if (curLod > k_minLod_1 && curLod <= k_midLod)
            {
                // For example, curLod 110 gives t = 30/60 = 0.5 and gloss halfway from 7000 to
                // 30000, that is 18500.
                float t = (curLod - k_minLod_1) / (k_midLod - k_minLod_1);
                Vector4 tempVec = Vector4.Lerp(m_min_1_light_direction_new, m_mid_light_direction_new, t);
                waterMR.sharedMaterial.SetVector(PropertyToId.Property_ID_WORLD_LIGHT_DIR, tempVec);
                float tempGloss = Mathf.Lerp(m_min_1_gloss, m_mid_gloss, t);
                waterMR.sharedMaterial.SetFloat(PropertyToId.Property_ID_GLOSS, tempGloss);
            }
            else if (curLod > k_midLod && curLod <= k_maxLod)
            {
                // For example, curLod 160 gives t = 20/40 = 0.5 and gloss halfway from 30000 to
                // 3500, that is 16750.
                float t = (curLod - k_midLod) / (k_maxLod - k_midLod);
                Vector4 tempVec = Vector4.Lerp(m_mid_light_direction_new, m_max_light_direction_new, t);
                waterMR.sharedMaterial.SetVector(PropertyToId.Property_ID_WORLD_LIGHT_DIR, tempVec);
                float tempGloss = Mathf.Lerp(m_mid_gloss, m_max_gloss, t);
                waterMR.sharedMaterial.SetFloat(PropertyToId.Property_ID_GLOSS, tempGloss);
            }
            else
            {
                waterMR.sharedMaterial.SetVector(PropertyToId.Property_ID_WORLD_LIGHT_DIR, m_max_light_direction_new);
                waterMR.sharedMaterial.SetFloat(PropertyToId.Property_ID_GLOSS, m_max_gloss);
            }
            // Runs after the band writes so that the normalized light direction is derived from
            // this frame's values.
            UpdateParams();
        }
        else
        {
            // Curve mode overrides all band logic and also supplies the scroll speed.
            if (k_useline)
            {
                SetWaterMRSetFloat(PropertyToId.Property_ID_BUMP_WAVES, m_bump_wave.Evaluate(curLod));
                SetWaterMRSetVector(PropertyToId.Property_ID_WORLD_LIGHT_DIR, new Vector4(
                    m_dirx.Evaluate(curLod),
                    m_diry.Evaluate(curLod), 
                    m_dirz.Evaluate(curLod), 
                    m_dirw.Evaluate(curLod)));
                SetWaterMRSetFloat(PropertyToId.Property_ID_SHININESS, m_shininess.Evaluate(curLod));
                curSpeed.Set(
                    m_speedx.Evaluate(curLod),
                    m_speedy.Evaluate(curLod),
                    m_speedz.Evaluate(curLod),
                    m_speedw.Evaluate(curLod)
                    );
            }
            else if (curLod <= k_minLod)
            {
                SetWaterMRSetFloat(PropertyToId.Property_ID_BUMP_WAVES, m_min_bump_wave);
                SetWaterMRSetVector(PropertyToId.Property_ID_WORLD_LIGHT_DIR, m_min_light_direction);
                SetWaterMRSetFloat(PropertyToId.Property_ID_SHININESS, m_min_shininess);

            }
            else if (curLod > k_minLod && curLod <= k_minLod_1)
            {

                float t = (curLod - k_minLod) / (k_minLod_1 - k_minLod);
                SetWaterMRSetFloat(PropertyToId.Property_ID_BUMP_WAVES, Mathf.Lerp(m_min_bump_wave, m_min_1_bump_wave, t));
                curSpeed = Vector4.Lerp(m_min_speed, m_min_1_speed, t);
                Vector4 tempVec = Vector4.Lerp(m_min_light_direction, m_min_1_light_direction, t);
                SetWaterMRSetVector(PropertyToId.Property_ID_WORLD_LIGHT_DIR, tempVec);
                float tempShininess = Mathf.Lerp(m_min_shininess, m_min_1_shininess, t);
                SetWaterMRSetFloat(PropertyToId.Property_ID_SHININESS, tempShininess);
            }
            else if (curLod > k_minLod_1 && curLod <= k_midLod)
            {
                float t = (curLod - k_minLod_1) / (k_midLod - k_minLod_1);
                SetWaterMRSetFloat(PropertyToId.Property_ID_BUMP_WAVES, Mathf.Lerp(m_min_1_bump_wave, m_mid_bump_wave, t));
                curSpeed = Vector4.Lerp(m_min_1_speed, m_mid_speed, t);
                Vector4 tempVec = Vector4.Lerp(m_min_1_light_direction, m_mid_light_direction, t);
                SetWaterMRSetVector(PropertyToId.Property_ID_WORLD_LIGHT_DIR, tempVec);
                float tempShininess = Mathf.Lerp(m_min_1_shininess, m_mid_shininess, t);
                SetWaterMRSetFloat(PropertyToId.Property_ID_SHININESS, tempShininess);
            }
            else if (curLod > k_midLod && curLod <= k_maxLod)
            {
                // In this band bump waves stay at the max value, while speed, direction and
                // shininess are blended.
                SetWaterMRSetFloat(PropertyToId.Property_ID_BUMP_WAVES, m_max_bump_wave);
                float t = (curLod - k_midLod) / (k_maxLod - k_midLod);
                curSpeed = Vector4.Lerp(m_mid_speed, m_max_speed, t);
                Vector4 tempVec = Vector4.Lerp(m_mid_light_direction, m_max_light_direction, t);
                SetWaterMRSetVector(PropertyToId.Property_ID_WORLD_LIGHT_DIR, tempVec);
                float tempShininess = Mathf.Lerp(m_mid_shininess, m_max_shininess, t);
                SetWaterMRSetFloat(PropertyToId.Property_ID_SHININESS, tempShininess);
            }
            else
            {
                SetWaterMRSetFloat(PropertyToId.Property_ID_BUMP_WAVES, m_max_bump_wave);
                SetWaterMRSetVector(PropertyToId.Property_ID_WORLD_LIGHT_DIR, m_max_light_direction);
                SetWaterMRSetFloat(PropertyToId.Property_ID_SHININESS, m_max_shininess);
                curSpeed = m_max_speed;
            }
            //speed
            m_bump_offset += Time.deltaTime * curSpeed;
            // Wrapping keeps the offset bounded over long play. C# % keeps the dividend's sign, so
            // the negative x and y speeds give values in (-3.333, 0].
            m_bump_offset.x = m_bump_offset.x % 3.3333333f;
            m_bump_offset.y = m_bump_offset.y % 3.3333333f;
            m_bump_offset.z = m_bump_offset.z % 0.33333334f;
            m_bump_offset.w = m_bump_offset.w % 0.33333334f;

            // The offset goes only to waterMR's material, while the other parameters go through
            // the dictionary.
            waterMR.sharedMaterial.SetVector(PropertyToId.Property_ID_BUMP_OFFSET, m_bump_offset);

            //to blue
            SetWaterMRSetColor(PropertyToId.Property_ID_BASE_COLOR, baseColor);
        }
    }
    /// <summary>
    /// Each setter pair, keyed by name or by property ID, pushes one value to the shared material
    /// of every registered renderer.
    /// </summary>
    void SetWaterMRSetFloat(string st, float f)
    {
        var enumerator = waterMRDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            enumerator.Current.Value.sharedMaterial.SetFloat(st, f);
        }
    }
    void SetWaterMRSetFloat(int propertyId, float f)
    {
        var enumerator = waterMRDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            enumerator.Current.Value.sharedMaterial.SetFloat(propertyId, f);
        }
    }
    void SetWaterMRSetVector(string st, Vector4 v)
    {
        var enumerator = waterMRDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            enumerator.Current.Value.sharedMaterial.SetVector(st, v);
        }
    }
    void SetWaterMRSetVector(int propertyId, Vector4 v)
    {
        var enumerator = waterMRDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            enumerator.Current.Value.sharedMaterial.SetVector(propertyId, v);
        }
    }
    void SetWaterMRSetColor(string st, Color c)
    {
        var enumerator = waterMRDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            enumerator.Current.Value.sharedMaterial.SetColor(st, c);
        }
    }
    void SetWaterMRSetColor(int propertyId, Color c)
    {
        var enumerator = waterMRDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            enumerator.Current.Value.sharedMaterial.SetColor(propertyId, c);
        }
    }


}
