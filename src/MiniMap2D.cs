/*
 * Fades a 2D minimap mesh by camera distance and writes the alpha to its material only when the
 * value changes.
 */
using UnityEngine;

public class MiniMap2D : MonoBehaviour
{
    /// <summary>
    /// Below 330 the map is fully opaque and above 500 it is invisible.
    /// </summary>
    private const float k_MiniMapIslandOneAlphaHight = 330;
    private const float k_MiniMapIslandZeraAlphaHight = 500;

    public MeshRenderer renderer_2d;
    public float curHight;
    
    /// <summary>
    /// Starts at -1 so the first SetAlpha call always writes.
    /// </summary>
    private float curAlpha = -1;    //当前透明度

    void Awake()
    {
        if (renderer_2d == null)
        {
            renderer_2d = transform.GetComponent<MeshRenderer>();
        }
    }
    public void SetAlpha(float alpha)
    {
        if (alpha != curAlpha && renderer_2d != null)
        {
            renderer_2d.sharedMaterial.SetFloat(PropertyToId.Property_ID_ALPHA,alpha);
            curAlpha = alpha;
        }
    }

    private void SetMiniMapIslandAlpha()
    {
        curHight = CameraUtils.Instance.CameraCtr.curCameraDis;
        float alpha = 1;
        if (curHight < k_MiniMapIslandZeraAlphaHight && curHight > k_MiniMapIslandOneAlphaHight)
        {
            // Linear across the 170-unit band: distance 415 gives |415 - 500| / 170 = 0.5.
            alpha = Mathf.Abs((curHight - k_MiniMapIslandZeraAlphaHight) / Mathf.Abs(-170));
            Mathf.Clamp01(alpha);
        }
        if (curHight > k_MiniMapIslandZeraAlphaHight)
        {
            alpha = 0;
        }
        if (curHight < k_MiniMapIslandOneAlphaHight)
        {
            alpha = 1;
        }

        SetAlpha(alpha);
    }
}
