using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A frame animation on a UI Image (the city pops' "Boom"): Play shows the frames once from the first, at
/// framesPerSecond.
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
    public Sprite[] frames;
    public float framesPerSecond = 20f;

    Image m_image;
    float m_time;
    bool m_playing;

    public bool isPlaying
    {
        get { return m_playing; }
    }

    public void Play()
    {
        m_image = GetComponent<Image>();
        m_time = 0f;
        m_playing = true;
        gameObject.SetActive(true);
        ShowFrame(0);
    }

    void Update()
    {
        if (!m_playing)
        {
            return;
        }
        m_time += Time.deltaTime;
        int frame = (int)(m_time * framesPerSecond);
        if (frames == null || frame >= frames.Length)
        {
            m_playing = false;
            return;
        }
        ShowFrame(frame);
    }

    void ShowFrame(int frame)
    {
        if (m_image != null && frames != null && frame < frames.Length)
        {
            m_image.sprite = frames[frame];
        }
    }
}
