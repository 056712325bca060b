// Stand-in for Unity's AudioSource, AudioClip and AudioListener: what is playing, how loud and for how long (no sound output).
namespace UnityEngine
{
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
        // Play state: a copy made by Instantiate starts silent (and plays on awake).
        [System.NonSerialized] bool m_playing;
        [System.NonSerialized] bool m_paused;
        [System.NonSerialized] float m_delay;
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
        public bool playOnAwake { get; set; } = true;

        /// <summary>Position in the clip in seconds.</summary>
        public float time { get; set; }

        /// <summary>Playing the clip (also while waiting out a delay) and not paused.</summary>
        public bool isPlaying
        {
            get { return !m_paused && m_playing; }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        /// <summary>Starts the clip from its beginning after delay seconds.</summary>
        public void PlayDelayed(float delay)
        {
            m_playing = clip != null;
            m_paused = false;
            m_delay = delay;
            time = 0f;
        }

        public void Stop()
        {
            m_playing = false;
            m_paused = false;
            time = 0f;
        }

        public void Pause()
        {
            if (m_playing)
            {
                m_paused = true;
            }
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
            if (m_paused)
            {
                return;
            }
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
    }
}
