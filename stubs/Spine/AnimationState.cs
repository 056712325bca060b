// Stand-in for the Spine runtime (spine-csharp): the animation state, kept as data. Each track
// holds its current TrackEntry and a queue of entries added to follow it. Update(delta) moves the
// play heads on, fires Complete each time an entry passes its end (every loop when looping),
// switches to a queued entry once its delay has passed (End on the old entry, Start on the new)
// and clears a finished non-looping entry (End). Apply(skeleton) poses the skeleton and fires the
// keyed user events (Event) passed since the last Apply. Mixing between entries uses the mix
// durations of AnimationStateData. The entry's end time is its animation's duration.
// Added for this project (its callers are SkeletonDataControl): GetRandomTime, SetTimeNow and
// GetTimeNow act on track 0.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class AnimationStateData
    {
        internal SkeletonData skeletonData;
        private readonly Dictionary<KeyValuePair<Animation, Animation>, float> m_animationToMixTime =
            new Dictionary<KeyValuePair<Animation, Animation>, float>();
        internal float defaultMix;

        public AnimationStateData(SkeletonData skeletonData)
        {
            this.skeletonData = skeletonData;
        }

        public SkeletonData SkeletonData { get { return skeletonData; } }
        public float DefaultMix { get { return defaultMix; } set { defaultMix = value; } }

        public void SetMix(string fromName, string toName, float duration)
        {
            if (fromName == null) throw new ArgumentNullException("fromName");
            if (toName == null) throw new ArgumentNullException("toName");
            // Names go to FindOrAddAnimation here. In spine-csharp an animation name that is not
            // found throws ArgumentException instead.
            SetMix(skeletonData.FindOrAddAnimation(fromName), skeletonData.FindOrAddAnimation(toName), duration);
        }

        public void SetMix(Animation from, Animation to, float duration)
        {
            if (from == null) throw new ArgumentNullException("from");
            if (to == null) throw new ArgumentNullException("to");
            m_animationToMixTime[new KeyValuePair<Animation, Animation>(from, to)] = duration;
        }

        public float GetMix(Animation from, Animation to)
        {
            float duration;
            if (m_animationToMixTime.TryGetValue(new KeyValuePair<Animation, Animation>(from, to), out duration)) return duration;
            return defaultMix;
        }
    }

    public class TrackEntry
    {
        internal TrackEntry next, previous;
        internal Animation animation;
        internal bool loop;
        internal float delay, time, lastTime = -1, endTime, timeScale = 1;
        internal float mixTime, mixDuration, mix = 1;

        public Animation Animation { get { return animation; } }
        public float Delay { get { return delay; } set { delay = value; } }
        public float Time { get { return time; } set { time = value; } }
        public float LastTime { get { return lastTime; } set { lastTime = value; } }
        public float EndTime { get { return endTime; } set { endTime = value; } }
        public float TimeScale { get { return timeScale; } set { timeScale = value; } }
        public float Mix { get { return mix; } set { mix = value; } }
        public bool Loop { get { return loop; } set { loop = value; } }

        public event AnimationState.StartEndDelegate Start;
        public event AnimationState.StartEndDelegate End;
        public event AnimationState.EventDelegate Event;
        public event AnimationState.CompleteDelegate Complete;

        internal void OnStart(AnimationState state, int index)
        {
            if (Start != null) Start(state, index);
        }

        internal void OnEnd(AnimationState state, int index)
        {
            if (End != null) End(state, index);
        }

        internal void OnEvent(AnimationState state, int index, Event e)
        {
            if (Event != null) Event(state, index, e);
        }

        internal void OnComplete(AnimationState state, int index, int loopCount)
        {
            if (Complete != null) Complete(state, index, loopCount);
        }

        public override string ToString()
        {
            return animation == null ? "<none>" : animation.name;
        }
    }

    public class AnimationState
    {
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        private readonly AnimationStateData m_data;
        private readonly List<TrackEntry> m_tracks = new List<TrackEntry>();
        private readonly List<Event> m_events = new List<Event>();
        private float m_timeScale = 1;

        public event StartEndDelegate Start;
        public event StartEndDelegate End;
        public event EventDelegate Event;
        public event CompleteDelegate Complete;

        public AnimationState(AnimationStateData data)
        {
            if (data == null) throw new ArgumentNullException("data");
            m_data = data;
        }

        public AnimationStateData Data { get { return m_data; } }
        public float TimeScale { get { return m_timeScale; } set { m_timeScale = value; } }
        public List<TrackEntry> Tracks { get { return m_tracks; } }

        public void Update(float delta)
        {
            delta *= m_timeScale;
            for (int i = 0; i < m_tracks.Count; i++)
            {
                TrackEntry current = m_tracks[i];
                if (current == null) continue;

                float trackDelta = delta * current.timeScale;
                float before = current.time;
                float time = before + trackDelta;
                float endTime = current.endTime;
                current.time = time;
                if (current.previous != null)
                {
                    current.previous.time += trackDelta;
                    current.mixTime += trackDelta;
                }

                bool completed;
                if (current.loop)
                {
                    completed = endTime > 0 && Math.Floor(time / endTime) > Math.Floor(Math.Max(before, 0) / endTime);
                }
                else
                {
                    completed = before < endTime && time >= endTime;
                }
                if (completed)
                {
                    int count = endTime > 0 ? (int)(time / endTime) : 1;
                    current.OnComplete(this, i, count);
                    if (Complete != null) Complete(this, i, count);
                }

                TrackEntry next = current.next;
                if (next != null)
                {
                    if (time - next.delay >= 0)
                    {
                        next.time = time - next.delay;
                        SetCurrent(i, next);
                    }
                }
                else if (!current.loop && current.lastTime >= endTime)
                {
                    // A finished non-looping entry with nothing queued is cleared once its end was applied.
                    ClearTrack(i);
                }
            }
        }

        public void Apply(Skeleton skeleton)
        {
            for (int i = 0; i < m_tracks.Count; i++)
            {
                TrackEntry current = m_tracks[i];
                if (current == null) continue;

                m_events.Clear();
                float time = current.time;
                bool loop = current.loop;
                if (!loop && time > current.endTime) time = current.endTime;

                TrackEntry previous = current.previous;
                if (previous == null)
                {
                    current.animation.Mix(skeleton, current.lastTime, time, loop, m_events, current.mix);
                }
                else
                {
                    float previousTime = previous.time;
                    if (!previous.loop && previousTime > previous.endTime) previousTime = previous.endTime;
                    previous.animation.Apply(skeleton, previousTime, previousTime, previous.loop, null);

                    float alpha = current.mixDuration > 0 ? current.mixTime / current.mixDuration * current.mix : current.mix;
                    if (alpha >= 1)
                    {
                        alpha = 1;
                        current.previous = null;
                    }
                    current.animation.Mix(skeleton, current.lastTime, time, loop, m_events, alpha);
                }

                for (int ii = 0; ii < m_events.Count; ii++)
                {
                    Event e = m_events[ii];
                    current.OnEvent(this, i, e);
                    if (Event != null) Event(this, i, e);
                }
                current.lastTime = current.time;
            }
        }

        public void ClearTracks()
        {
            for (int i = 0; i < m_tracks.Count; i++)
            {
                ClearTrack(i);
            }
            m_tracks.Clear();
        }

        public void ClearTrack(int trackIndex)
        {
            if (trackIndex >= m_tracks.Count) return;
            TrackEntry current = m_tracks[trackIndex];
            if (current == null) return;

            current.OnEnd(this, trackIndex);
            if (End != null) End(this, trackIndex);
            m_tracks[trackIndex] = null;
        }

        private TrackEntry ExpandToIndex(int index)
        {
            if (index < m_tracks.Count) return m_tracks[index];
            while (index >= m_tracks.Count) m_tracks.Add(null);
            return null;
        }

        private void SetCurrent(int index, TrackEntry entry)
        {
            TrackEntry current = ExpandToIndex(index);
            if (current != null)
            {
                TrackEntry previous = current.previous;
                current.previous = null;

                current.OnEnd(this, index);
                if (End != null) End(this, index);

                entry.mixDuration = m_data.GetMix(current.animation, entry.animation);
                if (entry.mixDuration > 0)
                {
                    entry.mixTime = 0;
                    // Mixing from an entry that was itself still mixing keeps the one further along.
                    if (previous != null && current.mixTime / current.mixDuration < 0.5f)
                    {
                        entry.previous = previous;
                    }
                    else
                    {
                        entry.previous = current;
                    }
                }
            }

            m_tracks[index] = entry;

            entry.OnStart(this, index);
            if (Start != null) Start(this, index);
        }

        /// <summary>Plays the named animation now on the track, dropping what was queued there.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            if (animationName == null) throw new ArgumentNullException("animationName");
            // As with SetMix, the name goes to FindOrAddAnimation. spine-csharp throws
            // ArgumentException for a name it cannot find.
            return SetAnimation(trackIndex, m_data.skeletonData.FindOrAddAnimation(animationName), loop);
        }

        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            if (animation == null) throw new ArgumentNullException("animation");
            TrackEntry current = ExpandToIndex(trackIndex);
            if (current != null) current.next = null;

            TrackEntry entry = NewEntry(animation, loop);
            SetCurrent(trackIndex, entry);
            return entry;
        }

        /// <summary>
        /// Queues the named animation after the track's last entry. A delay above 0 counts from the
        /// start of that entry; 0 or less plays it when that entry ends (less the mix duration).
        /// </summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            if (animationName == null) throw new ArgumentNullException("animationName");
            // The name goes to FindOrAddAnimation, whereas spine-csharp throws ArgumentException
            // when no animation has that name.
            return AddAnimation(trackIndex, m_data.skeletonData.FindOrAddAnimation(animationName), loop, delay);
        }

        public TrackEntry AddAnimation(int trackIndex, Animation animation, bool loop, float delay)
        {
            if (animation == null) throw new ArgumentNullException("animation");
            TrackEntry entry = NewEntry(animation, loop);

            TrackEntry last = ExpandToIndex(trackIndex);
            if (last != null)
            {
                while (last.next != null) last = last.next;
                last.next = entry;
            }
            else
            {
                m_tracks[trackIndex] = entry;
            }

            if (delay <= 0)
            {
                if (last != null)
                {
                    delay += last.endTime - m_data.GetMix(last.animation, animation);
                }
                else
                {
                    delay = 0;
                }
            }
            entry.delay = delay;

            if (last == null)
            {
                entry.OnStart(this, trackIndex);
                if (Start != null) Start(this, trackIndex);
            }
            return entry;
        }

        /// <summary>The track's current entry, or null.</summary>
        public TrackEntry GetCurrent(int trackIndex)
        {
            if (trackIndex >= m_tracks.Count) return null;
            return m_tracks[trackIndex];
        }

        /// <summary>A random play time within track 0's current animation (0 with none).</summary>
        public float GetRandomTime()
        {
            TrackEntry current = GetCurrent(0);
            if (current == null) return 0;
            return UnityEngine.Random.Range(0f, current.endTime);
        }

        /// <summary>Moves track 0's play head to time, firing no events for the jump.</summary>
        public void SetTimeNow(float time)
        {
            TrackEntry current = GetCurrent(0);
            if (current == null) return;
            current.time = time;
            current.lastTime = time;
        }

        /// <summary>Track 0's play time (0 with no entry).</summary>
        public float GetTimeNow()
        {
            TrackEntry current = GetCurrent(0);
            if (current == null) return 0;
            return current.time;
        }

        private static TrackEntry NewEntry(Animation animation, bool loop)
        {
            TrackEntry entry = new TrackEntry();
            entry.animation = animation;
            entry.loop = loop;
            entry.time = 0;
            entry.endTime = animation.duration;
            return entry;
        }

        public override string ToString()
        {
            List<string> names = new List<string>();
            for (int i = 0; i < m_tracks.Count; i++)
            {
                if (m_tracks[i] != null) names.Add(m_tracks[i].ToString());
            }
            return names.Count == 0 ? "<none>" : string.Join(", ", names);
        }
    }
}
