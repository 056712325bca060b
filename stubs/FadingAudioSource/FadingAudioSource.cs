// Stand-in for FadingAudioSource, a community Unity script (no registry serves it): an AudioSource
// that changes clips by fading the playing one out and the next one in. State only, as the engine
// stand-in's AudioSource keeps it; the volume moves by fadeSpeed per second.
using UnityEngine;

public class FadingAudioSource : MonoBehaviour
{
    /// <summary>Volume change per second while fading.</summary>
    public float fadeSpeed = 1f;

    private AudioSource m_audioSource;
    private AudioClip m_nextClip;
    private float m_nextVolume;
    private bool m_nextLoop;
    private bool m_hasNext;
    private float m_targetVolume;

    public enum FadeState
    {
        None,
        FadingOut,
        FadingIn,
    }

    public FadeState State { get; private set; }

    public AudioSource audioSource
    {
        get
        {
            if (m_audioSource == null)
            {
                m_audioSource = GetComponent<AudioSource>();
                if (m_audioSource == null)
                {
                    m_audioSource = gameObject.AddComponent<AudioSource>();
                }
            }
            return m_audioSource;
        }
    }

    /// <summary>
    /// Plays clip at volume: fades the current clip out first if one is playing, then fades clip in.
    /// </summary>
    public void Fade(AudioClip clip, float volume, bool loop)
    {
        if (clip == null)
        {
            return;
        }
        m_nextClip = clip;
        m_nextVolume = volume;
        m_nextLoop = loop;
        m_hasNext = true;
        State = audioSource.isPlaying ? FadeState.FadingOut : FadeState.FadingIn;
        if (State == FadeState.FadingIn)
        {
            StartNext();
        }
    }

    private void StartNext()
    {
        AudioSource source = audioSource;
        source.clip = m_nextClip;
        source.loop = m_nextLoop;
        source.volume = 0f;
        source.Play();
        m_targetVolume = m_nextVolume;
        m_hasNext = false;
        State = FadeState.FadingIn;
    }

    void Update()
    {
        AudioSource source = audioSource;
        float step = fadeSpeed * Time.deltaTime;
        if (State == FadeState.FadingOut)
        {
            source.volume = Mathf.Max(0f, source.volume - step);
            if (source.volume <= 0f)
            {
                source.Stop();
                if (m_hasNext)
                {
                    StartNext();
                }
                else
                {
                    State = FadeState.None;
                }
            }
        }
        else if (State == FadeState.FadingIn)
        {
            source.volume = Mathf.Min(m_targetVolume, source.volume + step);
            if (source.volume >= m_targetVolume)
            {
                State = FadeState.None;
            }
        }
    }
}
