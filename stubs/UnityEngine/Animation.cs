// Stand-in for Unity's legacy Animation: its clips as named states, what plays and queues, and their advancing times; of a pose, the clips' transform position curves are sampled.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
        PlayNow = 2
    }

    /// <summary>Stand-in for Unity's AnimationEvent: a function of the animated object's scripts called when its clip passes time.</summary>
    public sealed class AnimationEvent
    {
        public float time { get; set; }

        public string functionName { get; set; }

        public string stringParameter { get; set; }

        public float floatParameter { get; set; }

        public int intParameter { get; set; }

        public Object objectReferenceParameter { get; set; }
    }

    /// <summary>Stand-in for Unity's AnimationClip: a named clip with its length, wrap mode, events and transform position curves.</summary>
    public sealed class AnimationClip : Object
    {
        readonly List<AnimationEvent> m_events = new List<AnimationEvent>();
        readonly List<(string path, int axis, AnimationCurve curve)> m_positionCurves = new List<(string, int, AnimationCurve)>();

        public AnimationClip()
        {
            name = "";
        }

        /// <summary>The clip's events, by time.</summary>
        public AnimationEvent[] events
        {
            get { return m_events.ToArray(); }
            set
            {
                m_events.Clear();
                foreach (AnimationEvent e in value)
                {
                    AddEvent(e);
                }
            }
        }

        public void AddEvent(AnimationEvent evt)
        {
            int i = m_events.Count;
            while (i > 0 && m_events[i - 1].time > evt.time)
            {
                i--;
            }
            m_events.Insert(i, evt);
        }

        /// <summary>The events a forward play from time from (exclusive, inclusive at 0) to time to (inclusive) passes, a looping clip's repeats counted.</summary>
        internal List<AnimationEvent> EventsBetween(float from, float to, bool loop)
        {
            List<AnimationEvent> passed = new List<AnimationEvent>();
            if (m_events.Count == 0 || to < from)
            {
                return passed;
            }
            int firstCycle = 0;
            int lastCycle = 0;
            if (loop && length > 0f)
            {
                firstCycle = Mathf.FloorToInt(from / length);
                lastCycle = Mathf.FloorToInt(to / length);
            }
            for (int cycle = firstCycle; cycle <= lastCycle; cycle++)
            {
                foreach (AnimationEvent e in m_events)
                {
                    float t = e.time + cycle * length;
                    if ((t > from || (from == 0f && t == 0f)) && t <= to)
                    {
                        passed.Add(e);
                    }
                }
            }
            return passed;
        }

        public float length { get; set; }

        public WrapMode wrapMode { get; set; }

        public bool legacy { get; set; } = true;

        /// <summary>A curve of one axis of a transform's local position ("localPosition.x", .y or .z) at relativePath below the animated object; other properties draw nothing here.</summary>
        public void SetCurve(string relativePath, System.Type type, string propertyName, AnimationCurve curve)
        {
            if (type == typeof(Transform) && propertyName.StartsWith("localPosition."))
            {
                m_positionCurves.Add((relativePath, "xyz".IndexOf(propertyName[propertyName.Length - 1]), curve));
            }
        }

        /// <summary>Sets the positions the curves give at time on the transforms below root.</summary>
        internal void SamplePositions(Transform root, float time)
        {
            foreach ((string path, int axis, AnimationCurve curve) in m_positionCurves)
            {
                Transform t = path.Length == 0 ? root : root.Find(path);
                if (t == null)
                {
                    continue;
                }
                Vector3 p = t.localPosition;
                p[axis] = curve.Evaluate(time);
                t.localPosition = p;
            }
        }
    }

    /// <summary>Stand-in for Unity's AnimationState: one clip's playback inside an Animation.</summary>
    public sealed class AnimationState
    {
        internal Animation m_owner;
        internal bool m_enabled;

        public string name { get; set; }

        public AnimationClip clip { get; internal set; }

        public float time { get; set; }

        public float speed { get; set; } = 1f;

        public float weight { get; set; }

        public int layer { get; set; }

        public WrapMode wrapMode { get; set; }

        public float length
        {
            get { return clip != null ? clip.length : 0f; }
        }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        public bool enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        /// <summary>The wrap mode in force: the state's own, else the Animation's, else the clip's.</summary>
        internal WrapMode EffectiveWrap()
        {
            if (wrapMode != WrapMode.Default)
            {
                return wrapMode;
            }
            if (m_owner != null && m_owner.wrapMode != WrapMode.Default)
            {
                return m_owner.wrapMode;
            }
            return clip != null ? clip.wrapMode : WrapMode.Default;
        }
    }

    public sealed class Animation : Behaviour, IEnumerable, IFrameAdvanced
    {
        readonly List<AnimationState> m_states = new List<AnimationState>();
        readonly List<string> m_queue = new List<string>();
        AnimationClip m_clip;
        [System.NonSerialized] bool m_wasActive;

        public Animation()
        {
            FrameComponents.Register(this);
        }

        /// <summary>Entering the scene (or being activated) plays the default clip when playAutomatically.</summary>
        void IFrameAdvanced.AdvanceFrame(float deltaTime, bool activeAndEnabled)
        {
            if (activeAndEnabled && !m_wasActive && playAutomatically && m_clip != null)
            {
                Play();
            }
            m_wasActive = activeAndEnabled;
            if (activeAndEnabled)
            {
                Advance(deltaTime);
            }
        }

        public AnimationClip clip
        {
            get { return m_clip; }
            set
            {
                m_clip = value;
                if (value != null && this[value.name] == null)
                {
                    AddClip(value, value.name);
                }
            }
        }

        public WrapMode wrapMode { get; set; }

        public bool playAutomatically { get; set; } = true;

        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState state in m_states)
                {
                    if (state.name == name)
                    {
                        return state;
                    }
                }
                return null;
            }
        }

        /// <summary>True while any state plays.</summary>
        public bool isPlaying
        {
            get
            {
                foreach (AnimationState state in m_states)
                {
                    if (state.m_enabled)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new List<AnimationState>(m_states).GetEnumerator();
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState state = this[newName];
            if (state == null)
            {
                state = new AnimationState { name = newName, m_owner = this };
                m_states.Add(state);
            }
            state.clip = clip;
        }

        public void RemoveClip(string clipName)
        {
            m_states.RemoveAll(s => s.name == clipName);
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState state = this[name];
            return state != null ? state.clip : null;
        }

        public bool IsPlaying(string name)
        {
            AnimationState state = this[name];
            return state != null && state.m_enabled;
        }

        public bool Play()
        {
            return m_clip != null && Play(m_clip.name, PlayMode.StopSameLayer);
        }

        public bool Play(string animation)
        {
            return Play(animation, PlayMode.StopSameLayer);
        }

        /// <summary>Starts the named state at full weight and stops the others (of its layer, or all); a state already playing goes on.</summary>
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState target = this[animation];
            if (target == null)
            {
                return false;
            }
            foreach (AnimationState state in m_states)
            {
                if (state != target && (mode == PlayMode.StopAll || state.layer == target.layer))
                {
                    StopState(state);
                }
            }
            target.m_enabled = true;
            target.weight = 1f;
            return true;
        }

        public void CrossFade(string animation)
        {
            Play(animation, PlayMode.StopSameLayer);
        }

        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation, PlayMode.StopSameLayer);
        }

        public AnimationState PlayQueued(string animation)
        {
            return PlayQueued(animation, QueueMode.CompleteOthers);
        }

        public AnimationState PlayQueued(string animation, QueueMode queue)
        {
            return PlayQueued(animation, queue, PlayMode.StopSameLayer);
        }

        /// <summary>PlayNow starts the state at once from its beginning; CompleteOthers starts it when nothing else plays.</summary>
        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                return null;
            }
            if (queue == QueueMode.PlayNow || !isPlaying)
            {
                state.time = 0f;
                Play(animation, mode);
            }
            else
            {
                m_queue.Add(animation);
            }
            return state;
        }

        public AnimationState CrossFadeQueued(string animation)
        {
            return PlayQueued(animation, QueueMode.CompleteOthers);
        }

        public AnimationState CrossFadeQueued(string animation, float fadeLength)
        {
            return PlayQueued(animation, QueueMode.CompleteOthers);
        }

        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
        {
            return PlayQueued(animation, queue);
        }

        static void StopState(AnimationState state)
        {
            state.m_enabled = false;
            state.time = 0f;
            state.weight = 0f;
        }

        /// <summary>Stops every state, rewinds them and drops the queue.</summary>
        public void Stop()
        {
            foreach (AnimationState state in m_states)
            {
                StopState(state);
            }
            m_queue.Clear();
        }

        public void Stop(string name)
        {
            AnimationState state = this[name];
            if (state != null)
            {
                StopState(state);
            }
        }

        /// <summary>Poses are not evaluated without drawing; the states' times are what a sample would use.</summary>
        public void Sample()
        {
        }

        /// <summary>
        /// Moves the playing states on by deltaTime times their speed; a state that wraps Once ends (rewound) at its
        /// end, ClampForever holds there, and when nothing plays any more the next queued state starts.
        /// </summary>
        internal void Advance(float deltaTime)
        {
            List<AnimationEvent> passed = new List<AnimationEvent>();
            foreach (AnimationState state in m_states)
            {
                if (!state.m_enabled)
                {
                    continue;
                }
                float from = state.time;
                state.time += deltaTime * state.speed;
                WrapMode wrap = state.EffectiveWrap();
                bool loop = wrap == WrapMode.Loop || wrap == WrapMode.PingPong;
                if (state.clip != null && state.speed >= 0f)
                {
                    passed.AddRange(state.clip.EventsBetween(from, loop ? state.time : Mathf.Min(state.time, state.length), loop));
                }
                if (state.clip != null)
                {
                    state.clip.SamplePositions(transform, loop && state.length > 0f ? Mathf.Repeat(state.time, state.length) : Mathf.Clamp(state.time, 0f, state.length));
                }
                bool ended = state.speed >= 0f ? state.time >= state.length : state.time <= 0f;
                if (!ended)
                {
                    continue;
                }
                if (wrap == WrapMode.ClampForever)
                {
                    state.time = Mathf.Clamp(state.time, 0f, state.length);
                }
                else if (!loop)
                {
                    StopState(state);
                }
            }
            // The events go out once the states are moved on, so a function may play the next clip.
            foreach (AnimationEvent e in passed)
            {
                EngineLoop.SendAnimationEvent(gameObject, e);
            }
            while (m_queue.Count > 0 && !isPlaying)
            {
                string next = m_queue[0];
                m_queue.RemoveAt(0);
                AnimationState state = this[next];
                if (state != null)
                {
                    state.time = 0f;
                    Play(next);
                }
            }
        }
    }
}
