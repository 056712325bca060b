/*
 * Full-screen darkening pass that registers itself with FVChapterBattleField in Awake and blits
 * each frame through a material with a fade property. SetFadeTime enables the component and holds
 * fade at 0.15 for the given seconds. Update then restores fade to 1 and disables the component,
 * which stops both Update and the blit.
 */
using UnityEngine;

public class ScreenFadeBattle : MonoBehaviour
{
    [SerializeField]
    private Material m_Material;

    private float m_darkTime;
    
    void Awake()
    {
        FVChapterBattleField.m_screenFade = this;
    }

    public float fade
    {
        get
        {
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

    /// <summary>
	/// 设置屏幕变暗的时间 并且开启脚本
    /// </summary>
    /// <param name="time">Time.</param>
    public void SetFadeTime(float time)
    {
        
		enabled = true;
		m_darkTime = time;
        // The dark value is applied at once, so the first frame is dark before Update runs.
        fade = 0.15f;
	}

    void Update()
    {
        fade = 0.15f;
		// For example, a time of 2 counts down for about 2 seconds; then fade returns to 1 and the
		// component switches itself off.
		m_darkTime -= Time.deltaTime;
		if(m_darkTime < 0)
		{
			fade = 1;
			m_darkTime = -1f;
            enabled = false;
		}
	}
}
