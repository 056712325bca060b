/*
 * Full-screen pass that blits each frame through a material whose fade property is exposed as the
 * fade value. In Awake it registers itself as WeatherMgr.RainFadeControl; if several instances
 * exist, the last to wake is the one kept.
 */
using UnityEngine;

public class ScreenFade : MonoBehaviour {
    [SerializeField]
    private Material m_Material;

    void Awake()
    {
        WeatherMgr.RainFadeControl = this;
    }

    public float fade
    {
        get
        {
            // Reads and writes go straight to the material; with no material assigned, both throw.
            return m_Material.GetFloat(PropertyToId.Property_ID_FADE);
        }
        set 
        {
            m_Material.SetFloat(PropertyToId.Property_ID_FADE, value);
        }
    }
    void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        //使用Shader进行图片处理（管线）
        Graphics.Blit(src, dest, m_Material);
    }

	
}
