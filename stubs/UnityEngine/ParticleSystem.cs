// Stand-in for Unity 5's ParticleSystem: the play state, timing and start settings, with particles emitted, moved and aged in step (no drawing).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component, IFrameAdvanced
    {
        /// <summary>
        /// Holds only six of the fields of Unity's Particle, so rotation, angular velocity and the
        /// random seed are absent, and a round trip through GetParticles and SetParticles keeps
        /// just these.
        /// </summary>
        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public Color color { get; set; }
            public float size { get; set; }
            public float lifetime { get; set; }
            public float startLifetime { get; set; }
        }

        // Play state and live particles: a copy made by Instantiate starts without them (and plays on awake).
        [System.NonSerialized] readonly List<Particle> m_particles = new List<Particle>();
        [System.NonSerialized] bool m_playing;
        [System.NonSerialized] bool m_paused;
        [System.NonSerialized] bool m_emitting;
        [System.NonSerialized] float m_time;
        [System.NonSerialized] float m_elapsed;
        [System.NonSerialized] float m_emitDebt;
        [System.NonSerialized] bool m_wasActive;

        public ParticleSystem()
        {
            FrameComponents.Register(this);
        }

        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public Color startColor { get; set; } = new Color(1f, 1f, 1f, 1f);
        public float playbackSpeed { get; set; } = 1f;
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;
        public int maxParticles { get; set; } = 1000;

        public bool isPlaying
        {
            get
            {
                CheckActivation();
                return m_playing && !m_paused;
            }
        }

        public bool isPaused
        {
            get { return m_paused; }
        }

        public bool isStopped
        {
            get { return !m_playing && !m_paused && m_particles.Count == 0; }
        }

        public int particleCount
        {
            get { return m_particles.Count; }
        }

        /// <summary>Playback position within one cycle of duration.</summary>
        public float time
        {
            get { return m_time; }
            set
            {
                m_time = value;
                m_elapsed = value;
            }
        }

        /// <summary>
        /// On entering the scene active (or being activated) a system that plays on awake starts; on being deactivated
        /// it stops and drops its particles.
        /// </summary>
        void CheckActivation()
        {
            GameObject go = m_GameObject;
            bool active = go != null && !m_Destroyed && go.activeInHierarchy;
            if (active && !m_wasActive && playOnAwake)
            {
                m_wasActive = true;
                PlaySelf();
            }
            else if (!active && m_wasActive)
            {
                m_playing = false;
                m_paused = false;
                m_emitting = false;
                m_time = 0f;
                m_elapsed = 0f;
                m_particles.Clear();
            }
            m_wasActive = active;
        }

        void IFrameAdvanced.AdvanceFrame(float deltaTime, bool activeAndEnabled)
        {
            CheckActivation();
            if (activeAndEnabled)
            {
                Advance(deltaTime);
            }
        }

        List<ParticleSystem> WithChildren(bool withChildren)
        {
            CheckActivation();
            List<ParticleSystem> all = new List<ParticleSystem> { this };
            if (withChildren)
            {
                foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
                {
                    if (ps != this)
                    {
                        ps.CheckActivation();
                        all.Add(ps);
                    }
                }
            }
            return all;
        }

        public void Play()
        {
            Play(true);
        }

        /// <summary>Starts (or resumes from a pause) this system and, by default, every system below it.</summary>
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in WithChildren(withChildren))
            {
                ps.PlaySelf();
            }
        }

        void PlaySelf()
        {
            if (!m_playing && !m_paused)
            {
                m_time = 0f;
                m_elapsed = 0f;
                m_emitDebt = 0f;
            }
            m_playing = true;
            m_paused = false;
            m_emitting = true;
        }

        public void Stop()
        {
            Stop(true);
        }

        /// <summary>Stops emitting and rewinds; particles already out live their lifetime.</summary>
        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem ps in WithChildren(withChildren))
            {
                ps.m_playing = false;
                ps.m_paused = false;
                ps.m_emitting = false;
                ps.m_time = 0f;
                ps.m_elapsed = 0f;
            }
        }

        public void Pause()
        {
            Pause(true);
        }

        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem ps in WithChildren(withChildren))
            {
                if (ps.m_playing)
                {
                    ps.m_paused = true;
                }
            }
        }

        public void Clear()
        {
            Clear(true);
        }

        public void Clear(bool withChildren)
        {
            foreach (ParticleSystem ps in WithChildren(withChildren))
            {
                ps.m_particles.Clear();
            }
        }

        public void Simulate(float t)
        {
            Simulate(t, true, true);
        }

        public void Simulate(float t, bool withChildren)
        {
            Simulate(t, withChildren, true);
        }

        /// <summary>Fast-forwards by t seconds (from the start when restart) and leaves the system paused there.</summary>
        public void Simulate(float t, bool withChildren, bool restart)
        {
            foreach (ParticleSystem ps in WithChildren(withChildren))
            {
                if (restart)
                {
                    ps.m_particles.Clear();
                    ps.m_time = 0f;
                    ps.m_elapsed = 0f;
                    ps.m_emitDebt = 0f;
                }
                ps.m_playing = true;
                ps.m_paused = false;
                ps.m_emitting = true;
                ps.Advance(t);
                ps.m_paused = ps.m_playing;
            }
        }

        void EmitOne()
        {
            if (m_particles.Count >= maxParticles)
            {
                return;
            }
            Particle p = new Particle();
            Transform t = transform;
            // The position is fixed in world space when the particle is emitted, so particles do
            // not follow the transform when it moves later. This matches Unity's World simulation
            // space, not its default Local one.
            p.position = t.position;
            // Every particle heads along transform.forward at exactly startSpeed from the
            // transform's own position, unlike Unity, whose default cone shape spreads start
            // points and directions.
            p.velocity = t.forward * startSpeed;
            p.color = startColor;
            p.size = startSize;
            p.startLifetime = startLifetime;
            p.lifetime = startLifetime;
            m_particles.Add(p);
        }

        /// <summary>
        /// One step of dt seconds (scaled by playbackSpeed): ages and moves the particles, emits at emissionRate
        /// while in the cycle, wraps the cycle when looping and ends a one-shot system once its last particle is gone.
        /// </summary>
        internal void Advance(float dt)
        {
            if (!m_playing || m_paused)
            {
                AgeParticles(m_playing ? 0f : dt * playbackSpeed);
                return;
            }
            dt *= playbackSpeed;
            AgeParticles(dt);
            float before = m_elapsed;
            m_elapsed += dt;
            float active = Mathf.Max(0f, m_elapsed - startDelay) - Mathf.Max(0f, before - startDelay);
            if (m_emitting && enableEmission && active > 0f)
            {
                float emitTime = active;
                if (!loop)
                {
                    emitTime = Mathf.Max(0f, Mathf.Min(m_elapsed - startDelay, duration) - Mathf.Max(0f, before - startDelay));
                }
                m_emitDebt += emitTime * emissionRate;
                while (m_emitDebt >= 1f)
                {
                    m_emitDebt -= 1f;
                    EmitOne();
                }
            }
            float cycle = Mathf.Max(0f, m_elapsed - startDelay);
            if (loop)
            {
                m_time = duration > 0f ? cycle % duration : 0f;
            }
            else
            {
                m_time = Mathf.Min(cycle, duration);
                if (cycle >= duration)
                {
                    m_emitting = false;
                    if (m_particles.Count == 0)
                    {
                        m_playing = false;
                    }
                }
            }
        }

        void AgeParticles(float dt)
        {
            if (dt <= 0f)
            {
                return;
            }
            for (int i = m_particles.Count - 1; i >= 0; i--)
            {
                Particle p = m_particles[i];
                p.lifetime -= dt;
                if (p.lifetime <= 0f)
                {
                    m_particles.RemoveAt(i);
                    continue;
                }
                p.position += p.velocity * dt;
                m_particles[i] = p;
            }
        }

        /// <summary>Copies the live particles into the array; returns how many were copied.</summary>
        public int GetParticles(Particle[] particles)
        {
            int count = Mathf.Min(particles.Length, m_particles.Count);
            for (int i = 0; i < count; i++)
            {
                particles[i] = m_particles[i];
            }
            return count;
        }

        /// <summary>Replaces the live particles with the first size entries of the array.</summary>
        public void SetParticles(Particle[] particles, int size)
        {
            m_particles.Clear();
            for (int i = 0; i < size && i < particles.Length; i++)
            {
                if (particles[i].lifetime > 0f)
                {
                    m_particles.Add(particles[i]);
                }
            }
        }
    }
}
