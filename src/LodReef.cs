/*
 * Switches the reef renderer's shader between high, mid and low variants at lod 195 and 176.
 * Whenever the lod value moves, it also sets the specular power inside the mid band and the
 * distortion time and strength over 190–320. All changes go to sharedMaterial, which in Unity
 * affects every renderer sharing that material.
 */
using UnityEngine;
//暗礁的Lod管理
public class LodReef : LodControlBase
{
    public const float k_midMaxLod = 195.0f;
    public const float k_midMinLod = 176.0f;

    public Shader shaderHight;
    public Shader shaderMid;
    public Shader shaderLow;
    public float distortTimeFactor_min = 0.1f;
    public float distortTimeFactor_max = 0.1f;

    public float distortStength_min = 0.005f;
    public float distortStength_max = 0.01f;

    private MeshRenderer mr;

    private void Awake()
    {
        // The shader fields are replaced by name lookup here, so values assigned in the inspector
        // are overwritten.
        shaderHight = Shader.Find("Custom/ReefHight") as Shader;
        shaderMid = Shader.Find("Custom/ReefMid") as Shader;
        shaderLow = Shader.Find("Custom/ReefLow") as Shader;
    }

    /// <summary>
    /// Finds the first child whose name starts with Reef and caches its MeshRenderer. If none is
    /// found, it returns null and searches again on the next call.
    /// </summary>
    private MeshRenderer GetMeshRender()
    {
        if (mr == null)
        {
            foreach (Transform child in gameObject.transform)
            {
                if (child.name.StartsWith("Reef"))
                {
                    mr = child.gameObject.GetComponent<MeshRenderer>();
                    break;
                }
            }
        }
        
        return mr;
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        if (!enabled)
            return;

        // A crossing of either 195 or 176 triggers the shader switch; there is no forced first
        // update here.
        bool LodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_midMaxLod);

        if (!LodChanged)
            LodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_midMinLod);

        if (LodChanged)
        {
            if (GetMeshRender() == null)
                return;

            // The bands are 195 and up for the high shader, 176 up to but not including 195 for
            // mid, and below 176 for low, which also leaves the lod view.
            if (newLod.flod >= k_midMaxLod)
            {
                m_isInLodView = true;
                GetMeshRender().sharedMaterial.shader = shaderHight;
            }

            if (newLod.flod >= k_midMinLod &&newLod.flod < k_midMaxLod)
            {
                m_isInLodView = true;
                GetMeshRender().sharedMaterial.shader = shaderMid;
            }

            if (newLod.flod < k_midMinLod)
            {
                m_isInLodView = false;
                GetMeshRender().sharedMaterial.shader = shaderLow;
            }
        }

        if (GetMeshRender() == null)
        {
            return;
        }

        if (!Mathf.Approximately(newLod.flod, oldLod.flod))
        {
            //改变光闪 
            if (newLod.flod >= k_midMinLod && newLod.flod < k_midMaxLod)
            {
                float intensity = 1.0f - CameraUtils.Instance.Limit01(newLod.flod, k_midMinLod, k_midMaxLod);
                GetMeshRender().sharedMaterial.SetFloat(PropertyToId.Property_ID_SPE_POWER, intensity);
            }

            //水纹效果
            float lodB = Mathf.Clamp(newLod.flod, 190.0f, 320.0f);
            // lodB is clamped to 190–320 and mapped to a factor of 1 at 190 down to 0 at 320. For
            // example, flod 255 gives 0.5, so with the defaults the strength is 0.0075. The time
            // factor stays at 0.1 because its min and max are equal.
            float factor = 1.0f - (lodB - 190.0f) / 130.0f;

            float t = Mathf.Lerp(distortTimeFactor_min, distortTimeFactor_max, factor);
            float s = Mathf.Lerp(distortStength_min, distortStength_max, factor);
            Material m = GetMeshRender().sharedMaterial;
            m.SetFloat(PropertyToId.Property_ID_DISTORT_TIME_FACTOR, t);
            m.SetFloat(PropertyToId.Property_ID_DISTORT_STRENGTH, s);
        }
    }
}
