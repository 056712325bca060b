// Stand-in for Unity's AudioSource, AudioClip and AudioListener: what is playing, how loud and for how long (no sound output).
namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic = 0,
        Linear = 1,
        Custom = 2
    }

    public sealed class AudioClip : Object
    {
        int m_samples;
        int m_channels = 1;
        int m_frequency = 44100;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.m_samples = lengthSamples;
            clip.m_channels = channels;
            clip.m_frequency = frequency;
            return clip;
        }

        public int samples
        {
            get { return m_samples; }
        }

        public int channels
        {
            get { return m_channels; }
        }

        public int frequency
        {
            get { return m_frequency; }
        }

        /// <summary>Seconds: samples over frequency.</summary>
        public float length
        {
            get { return m_frequency > 0 ? (float)m_samples / m_frequency : 0f; }
        }
    }

    public sealed class AudioSource : Behaviour, IFrameAdvanced
    {
        bool m_playing;
        bool m_paused;
        float m_delay;
        float m_oneShotLeft;
        [System.NonSerialized] bool m_wasActive;

        public AudioSource()
        {
            FrameComponents.Register(this);
        }

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public int priority { get; set; } = 128;
        public float spatialBlend { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }
        public float panStereo { get; set; }
        public bool ignoreListenerPause { get; set; }
        public bool ignoreListenerVolume { get; set; }

        /// <summary>Position in the clip in seconds.</summary>
        public float time { get; set; }

        /// <summary>Playing the clip (also while waiting out a delay) or a one-shot, and not paused.</summary>
        public bool isPlaying
        {
            get { return !m_paused && (m_playing || m_oneShotLeft > 0f); }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void Play(ulong delay)
        {
            PlayDelayed(delay / 44100f);
        }

        /// <summary>Starts the clip from its beginning after delay seconds.</summary>
        public void PlayDelayed(float delay)
        {
            m_playing = clip != null;
            m_paused = false;
            m_delay = delay;
            time = 0f;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        /// <summary>Plays the clip once over whatever this source plays; Stop ends it too.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null)
            {
                m_oneShotLeft = Mathf.Max(m_oneShotLeft, clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch)));
            }
        }

        public void Stop()
        {
            m_playing = false;
            m_paused = false;
            m_oneShotLeft = 0f;
            time = 0f;
        }

        public void Pause()
        {
            if (m_playing || m_oneShotLeft > 0f)
            {
                m_paused = true;
            }
        }

        public void UnPause()
        {
            m_paused = false;
        }

        /// <summary>Entering the scene (or being activated) plays the clip when playOnAwake; deactivation stops it.</summary>
        void IFrameAdvanced.AdvanceFrame(float deltaTime, bool activeAndEnabled)
        {
            if (activeAndEnabled && !m_wasActive && playOnAwake && clip != null)
            {
                Play();
            }
            else if (!activeAndEnabled && m_wasActive)
            {
                Stop();
            }
            m_wasActive = activeAndEnabled;
            if (activeAndEnabled)
            {
                Advance(deltaTime);
            }
        }

        /// <summary>Moves playback on by deltaTime (scaled by pitch); a clip that does not loop stops at its end.</summary>
        internal void Advance(float deltaTime)
        {
            if (m_paused || (AudioListener.pause && !ignoreListenerPause))
            {
                return;
            }
            m_oneShotLeft = Mathf.Max(0f, m_oneShotLeft - deltaTime);
            if (!m_playing)
            {
                return;
            }
            if (m_delay > 0f)
            {
                float wait = Mathf.Min(m_delay, deltaTime);
                m_delay -= wait;
                deltaTime -= wait;
            }
            float length = clip != null ? clip.length : 0f;
            time += deltaTime * pitch;
            if (time >= length)
            {
                if (loop && length > 0f)
                {
                    time %= length;
                }
                else
                {
                    m_playing = false;
                    time = 0f;
                }
            }
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;

        public static bool pause { get; set; }
    }
}
