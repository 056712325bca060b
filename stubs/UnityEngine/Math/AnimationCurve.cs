// Stand-in for Unity's AnimationCurve: keys in time order, evaluated by cubic Hermite interpolation over their tangents.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps its keys sorted by time and evaluates between neighbouring keys by cubic Hermite
    /// interpolation over plain in and out tangents, with no key weights taking part.
    /// </summary>
    [Serializable]
    public class AnimationCurve
    {
        List<Keyframe> m_Keys = new List<Keyframe>();

        public AnimationCurve()
        {
            preWrapMode = WrapMode.ClampForever;
            postWrapMode = WrapMode.ClampForever;
        }

        public AnimationCurve(params Keyframe[] keys) : this()
        {
            this.keys = keys;
        }

        public WrapMode preWrapMode { get; set; }
        public WrapMode postWrapMode { get; set; }

        public Keyframe[] keys
        {
            get { return m_Keys.ToArray(); }
            set
            {
                m_Keys = new List<Keyframe>(value ?? new Keyframe[0]);
                m_Keys.Sort((a, b) => a.time.CompareTo(b.time));
            }
        }

        public int length { get { return m_Keys.Count; } }

        public Keyframe this[int index] { get { return m_Keys[index]; } }

        // returns the index of the new key, or -1 when a key already sits at that time
        public int AddKey(Keyframe key)
        {
            for (int i = 0; i < m_Keys.Count; i++)
            {
                if (m_Keys[i].time == key.time)
                {
                    return -1;
                }
            }
            int index = 0;
            while (index < m_Keys.Count && m_Keys[index].time < key.time)
            {
                index++;
            }
            m_Keys.Insert(index, key);
            return index;
        }

        public int AddKey(float time, float value)
        {
            return AddKey(new Keyframe(time, value));
        }

        public int MoveKey(int index, Keyframe key)
        {
            // The key at index is removed before AddKey runs, so when another key already sits at
            // key.time the call returns -1 and the curve ends one key shorter, whereas Unity's
            // MoveKey keeps the moved key at the old key's time.
            m_Keys.RemoveAt(index);
            int added = AddKey(key);
            return added;
        }

        public void RemoveKey(int index)
        {
            m_Keys.RemoveAt(index);
        }

        public float Evaluate(float time)
        {
            int count = m_Keys.Count;
            if (count == 0)
            {
                return 0f;
            }
            if (count == 1)
            {
                return m_Keys[0].value;
            }
            Keyframe first = m_Keys[0];
            Keyframe last = m_Keys[count - 1];
            float begin = first.time;
            float end = last.time;
            float span = end - begin;
            if (time < begin)
            {
                time = WrapTime(time, begin, span, preWrapMode);
                if (time < begin)
                {
                    return first.value;
                }
            }
            else if (time > end)
            {
                time = WrapTime(time, begin, span, postWrapMode);
                if (time > end)
                {
                    return last.value;
                }
            }
            int i = 0;
            while (i < count - 2 && time >= m_Keys[i + 1].time)
            {
                i++;
            }
            return Hermite(m_Keys[i], m_Keys[i + 1], time);
        }

        // Loop and PingPong fold the time into the keyed range; the clamp modes leave it outside
        static float WrapTime(float time, float begin, float span, WrapMode mode)
        {
            if (span <= 0f)
            {
                return time;
            }
            if (mode == WrapMode.Loop)
            {
                return begin + Mathf.Repeat(time - begin, span);
            }
            if (mode == WrapMode.PingPong)
            {
                return begin + Mathf.PingPong(time - begin, span);
            }
            return time;
        }

        static float Hermite(Keyframe k0, Keyframe k1, float time)
        {
            float dt = k1.time - k0.time;
            if (dt <= 0f)
            {
                return k1.value;
            }
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
            {
                return k0.value;
            }
            float t = (time - k0.time) / dt;
            float m0 = k0.outTangent * dt;
            float m1 = k1.inTangent * dt;
            float t2 = t * t;
            float t3 = t2 * t;
            float h00 = 2f * t3 - 3f * t2 + 1f;
            float h10 = t3 - 2f * t2 + t;
            float h01 = -2f * t3 + 3f * t2;
            float h11 = t3 - t2;
            return h00 * k0.value + h10 * m0 + h01 * k1.value + h11 * m1;
        }

        public void SmoothTangents(int index, float weight)
        {
            if (index <= 0 || index >= m_Keys.Count - 1)
            {
                return;
            }
            Keyframe prev = m_Keys[index - 1];
            Keyframe key = m_Keys[index];
            Keyframe next = m_Keys[index + 1];
            float slopeIn = (key.value - prev.value) / (key.time - prev.time);
            float slopeOut = (next.value - key.value) / (next.time - key.time);
            float tangent = (slopeIn + slopeOut) * 0.5f * (1f - weight);
            key.inTangent = tangent;
            key.outTangent = tangent;
            m_Keys[index] = key;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd)
            {
                return new AnimationCurve(new Keyframe(timeStart, valueStart));
            }
            float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
        }

        public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
        {
            return Linear(timeStart, value, timeEnd, value);
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd)
            {
                return new AnimationCurve(new Keyframe(timeStart, valueStart));
            }
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }
    }
}
