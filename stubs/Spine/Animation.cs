// Stand-in for the Spine runtime (spine-csharp): an animation is a list of timelines (the Timeline
// interface is src/Spine/SpineTypes.cs) and a duration. Bone timelines key rotation, translation or
// scale and interpolate linearly (or hold, for stepped keys) relative to the bone's setup pose;
// the event timeline fires the events keyed in (lastTime, time].
using System;
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        internal string name;
        internal List<Timeline> timelines;
        internal float duration;

        public Animation(string name, List<Timeline> timelines, float duration)
        {
            if (name == null) throw new ArgumentNullException("name");
            if (timelines == null) throw new ArgumentNullException("timelines");
            this.name = name;
            this.timelines = timelines;
            this.duration = duration;
        }

        public string Name { get { return name; } }
        public List<Timeline> Timelines { get { return timelines; } set { timelines = value; } }
        public float Duration { get { return duration; } set { duration = value; } }

        /// <summary>Poses the skeleton at time; looping wraps both times into the duration.</summary>
        public void Apply(Skeleton skeleton, float lastTime, float time, bool loop, List<Event> events)
        {
            Mix(skeleton, lastTime, time, loop, events, 1);
        }

        /// <summary>As Apply, blending the keyed values with the current pose by alpha.</summary>
        public void Mix(Skeleton skeleton, float lastTime, float time, bool loop, List<Event> events, float alpha)
        {
            if (skeleton == null) throw new ArgumentNullException("skeleton");
            if (loop && duration > 0)
            {
                time %= duration;
                if (lastTime > 0) lastTime %= duration;
            }
            for (int i = 0; i < timelines.Count; i++)
            {
                timelines[i].Apply(skeleton, lastTime, time, events, alpha);
            }
        }

        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>Keys of one bone property: angle (rotate), x/y (translate, scale).</summary>
    public class BoneTimeline : Timeline
    {
        public enum Kind
        {
            Rotate,
            Translate,
            Scale,
        }

        /// <summary>
        /// This field lets one class cover the three bone properties that spine-csharp splits into
        /// separate RotateTimeline, TranslateTimeline and ScaleTimeline classes.
        /// </summary>
        internal Kind kind;
        internal int boneIndex;
        private readonly List<float> m_times = new List<float>();
        private readonly List<float> m_values1 = new List<float>();
        private readonly List<float> m_values2 = new List<float>();
        private readonly List<bool> m_stepped = new List<bool>();

        public BoneTimeline(Kind kind, int boneIndex)
        {
            this.kind = kind;
            this.boneIndex = boneIndex;
        }

        public int BoneIndex { get { return boneIndex; } }
        public int FrameCount { get { return m_times.Count; } }

        public void AddKey(float time, float value1, float value2, bool stepped)
        {
            m_times.Add(time);
            m_values1.Add(value1);
            m_values2.Add(value2);
            m_stepped.Add(stepped);
        }

        public void Apply(Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha)
        {
            if (m_times.Count == 0 || time < m_times[0]) return;
            float v1, v2;
            int last = m_times.Count - 1;
            if (time >= m_times[last])
            {
                v1 = m_values1[last];
                v2 = m_values2[last];
            }
            else
            {
                int frame = 0;
                while (m_times[frame + 1] <= time) frame++;
                // A key here is only linear or stepped. spine-csharp's timelines also take Bézier
                // curves (through CurveTimeline), which this stub has no way to hold.
                float percent = m_stepped[frame] ? 0 : (time - m_times[frame]) / (m_times[frame + 1] - m_times[frame]);
                float a1 = m_values1[frame], b1 = m_values1[frame + 1];
                if (kind == Kind.Rotate)
                {
                    float delta = b1 - a1;
                    while (delta > 180) delta -= 360;
                    while (delta < -180) delta += 360;
                    v1 = a1 + delta * percent;
                }
                else
                {
                    v1 = a1 + (b1 - a1) * percent;
                }
                v2 = m_values2[frame] + (m_values2[frame + 1] - m_values2[frame]) * percent;
            }
            Bone bone = skeleton.bones[boneIndex];
            switch (kind)
            {
                case Kind.Rotate:
                    {
                        float amount = bone.data.rotation + v1 - bone.rotation;
                        while (amount > 180) amount -= 360;
                        while (amount < -180) amount += 360;
                        bone.rotation += amount * alpha;
                        break;
                    }
                case Kind.Translate:
                    bone.x += (bone.data.x + v1 - bone.x) * alpha;
                    bone.y += (bone.data.y + v2 - bone.y) * alpha;
                    break;
                case Kind.Scale:
                    bone.scaleX += (bone.data.scaleX * v1 - bone.scaleX) * alpha;
                    bone.scaleY += (bone.data.scaleY * v2 - bone.scaleY) * alpha;
                    break;
            }
        }
    }

    /// <summary>Keyed user events, fired when the play head passes their time.</summary>
    public class EventTimeline : Timeline
    {
        private readonly List<float> m_times = new List<float>();
        private readonly List<Event> m_events = new List<Event>();

        public int FrameCount { get { return m_times.Count; } }

        /// <summary>
        /// Keys are inserted in time order, so they may be added in any order. spine-csharp's
        /// EventTimeline instead uses SetFrame, which writes at a frame index the caller gives.
        /// </summary>
        public void AddKey(float time, Event e)
        {
            int i = m_times.Count;
            while (i > 0 && m_times[i - 1] > time) i--;
            m_times.Insert(i, time);
            m_events.Insert(i, e);
        }

        public void Apply(Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha)
        {
            if (firedEvents == null || m_times.Count == 0) return;
            if (lastTime > time)
            {
                // The play head wrapped around a loop: fire what is left after lastTime, then start over.
                Apply(skeleton, lastTime, float.MaxValue, firedEvents, alpha);
                lastTime = -1f;
            }
            else if (lastTime >= m_times[m_times.Count - 1])
            {
                return;
            }
            for (int i = 0; i < m_times.Count; i++)
            {
                if (m_times[i] > lastTime && m_times[i] <= time) firedEvents.Add(m_events[i]);
            }
        }
    }

    public class Event
    {
        internal EventData data;

        public Event(EventData data)
        {
            if (data == null) throw new ArgumentNullException("data");
            this.data = data;
        }

        public EventData Data { get { return data; } }
        public int Int { get; set; }
        public float Float { get; set; }
        public string String { get; set; }

        public override string ToString()
        {
            return data.Name;
        }
    }
}
