// Stand-in for Unity's Animator (Mecanim): the state last played per layer, its advancing time, the events its clip passes, and the parameters set by name (no pose evaluation).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    /// <summary>Stand-in for Unity's AnimatorStateInfo: which state a layer is in and how far through it.</summary>
    public struct AnimatorStateInfo
    {
        internal int m_fullPathHash;
        internal int m_shortNameHash;
        internal float m_normalizedTime;
        internal float m_length;

        /// <summary>True for the state's short name or its "Layer.State" path.</summary>
        public bool IsName(string name)
        {
            int hash = Animator.StringToHash(name);
            return hash == m_fullPathHash || hash == m_shortNameHash;
        }

        /// <summary>Unity 4's name for the full path hash.</summary>
        public int nameHash
        {
            get { return m_fullPathHash; }
        }

        public int fullPathHash
        {
            get { return m_fullPathHash; }
        }

        public int shortNameHash
        {
            get { return m_shortNameHash; }
        }

        public float normalizedTime
        {
            get { return m_normalizedTime; }
        }

        public float length
        {
            get { return m_length; }
        }
    }

    /// <summary>Stand-in for Unity 4's AnimationInfo: a clip playing in an Animator layer and its weight.</summary>
    public struct AnimationInfo
    {
        internal AnimationClip m_clip;
        internal float m_weight;

        public AnimationClip clip
        {
            get { return m_clip; }
        }

        public float weight
        {
            get { return m_weight; }
        }
    }

    /// <summary>Stand-in for Unity's RuntimeAnimatorController: the clips an Animator's states play.</summary>
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];

        /// <summary>Transitions from any state: the trigger that fires each, and the state (clip) it enters.</summary>
        public Dictionary<string, string> anyStateTriggers { get; set; } = new Dictionary<string, string>();

        /// <summary>Transitions from any state on an integer parameter: the parameter, and per value it equals the state (clip) entered.</summary>
        public Dictionary<string, Dictionary<int, string>> anyStateIntegers { get; set; } = new Dictionary<string, Dictionary<int, string>>();
    }

    public class Animator : Behaviour, IFrameAdvanced
    {
        class LayerState
        {
            public string stateName;
            public int shortHash;
            public float time;
            public AnimationClip clip;
        }

        static readonly Dictionary<int, string> s_names = new Dictionary<int, string>();
        static readonly uint[] s_crcTable = BuildCrcTable();

        // Parameters and states played: a copy made by Instantiate starts afresh.
        [System.NonSerialized] readonly Dictionary<int, object> m_params = new Dictionary<int, object>();
        [System.NonSerialized] readonly Dictionary<int, LayerState> m_layers = new Dictionary<int, LayerState>();
        [System.NonSerialized] readonly Dictionary<string, AnimationClip> m_stateClips = new Dictionary<string, AnimationClip>();

        public float speed { get; set; } = 1f;

        public Animator()
        {
            FrameComponents.Register(this);
        }

        /// <summary>An Animator turned off (its object or itself) starts again from its default state when turned on.</summary>
        void IFrameAdvanced.AdvanceFrame(float deltaTime, bool activeAndEnabled)
        {
            if (activeAndEnabled)
            {
                Update(deltaTime);
            }
            else
            {
                m_layers.Clear();
            }
        }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        static uint[] BuildCrcTable()
        {
            uint[] table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }
                table[i] = c;
            }
            return table;
        }

        /// <summary>The engine's id of a state or parameter name: the CRC-32 of its UTF-8 bytes.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc = s_crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            int hash = (int)(crc ^ 0xFFFFFFFFu);
            s_names[hash] = name;
            return hash;
        }

        // Parameters are kept by id, whether set by name or by id.
        public void SetBool(string name, bool value) { m_params[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { m_params[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { object v; return m_params.TryGetValue(id, out v) && v is bool && (bool)v; }

        public void SetFloat(string name, float value) { m_params[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { m_params[id] = value; }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public float GetFloat(int id) { object v; return m_params.TryGetValue(id, out v) && v is float ? (float)v : 0f; }

        public void SetInteger(string name, int value) { m_params[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { m_params[id] = value; }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public int GetInteger(int id) { object v; return m_params.TryGetValue(id, out v) && v is int ? (int)v : 0; }

        /// <summary>A trigger stays set until reset or until a transition of the controller's anyStateTriggers takes it.</summary>
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { m_params[id] = true; }
        public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }
        public void ResetTrigger(int id) { m_params[id] = false; }

        public void Play(string stateName)
        {
            Play(stateName, -1, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer)
        {
            Play(stateName, layer, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            Play(StringToHash(ShortName(stateName)), layer, normalizedTime);
        }

        public void Play(int stateNameHash)
        {
            Play(stateNameHash, -1, float.NegativeInfinity);
        }

        public void Play(int stateNameHash, int layer)
        {
            Play(stateNameHash, layer, float.NegativeInfinity);
        }

        /// <summary>
        /// Enters the state on the layer (-1: the base layer) at normalizedTime; without a time a state
        /// already playing goes on where it is and another starts from its beginning.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            if (layer < 0)
            {
                layer = 0;
            }
            string stateName;
            if (!s_names.TryGetValue(stateNameHash, out stateName))
            {
                stateName = stateNameHash.ToString();
            }
            stateName = ShortName(stateName);
            LayerState current;
            m_layers.TryGetValue(layer, out current);
            bool same = current != null && current.shortHash == StringToHash(stateName);
            LayerState next = same ? current : new LayerState { stateName = stateName, shortHash = StringToHash(stateName), clip = ClipFor(stateName) };
            if (!float.IsNegativeInfinity(normalizedTime))
            {
                next.time = normalizedTime * ClipLength(next.clip);
            }
            m_layers[layer] = next;
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            Play(stateName, -1, float.NegativeInfinity);
        }

        public void CrossFade(string stateName, float transitionDuration, int layer)
        {
            Play(stateName, layer, float.NegativeInfinity);
        }

        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime)
        {
            Play(stateName, layer, normalizedTime);
        }

        static string ShortName(string stateName)
        {
            int dot = stateName.LastIndexOf('.');
            return dot >= 0 ? stateName.Substring(dot + 1) : stateName;
        }

        /// <summary>The controller's clip of the state's name, else a clip of that name and one second.</summary>
        AnimationClip ClipFor(string stateName)
        {
            AnimationClip clip;
            if (m_stateClips.TryGetValue(stateName, out clip))
            {
                return clip;
            }
            if (runtimeAnimatorController != null)
            {
                foreach (AnimationClip c in runtimeAnimatorController.animationClips)
                {
                    if (c != null && c.name == stateName)
                    {
                        clip = c;
                    }
                }
            }
            if (clip == null)
            {
                clip = new AnimationClip();
                clip.name = stateName;
                clip.length = 1f;
            }
            m_stateClips[stateName] = clip;
            return clip;
        }

        static float ClipLength(AnimationClip clip)
        {
            return clip != null && clip.length > 0f ? clip.length : 1f;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            EnterDefaultState(layerIndex);
            AnimatorStateInfo info = new AnimatorStateInfo();
            LayerState state;
            if (m_layers.TryGetValue(layerIndex, out state))
            {
                float length = ClipLength(state.clip);
                info.m_shortNameHash = state.shortHash;
                info.m_fullPathHash = StringToHash("Base Layer." + state.stateName);
                info.m_length = length;
                info.m_normalizedTime = state.time / length;
            }
            return info;
        }

        public AnimationInfo[] GetCurrentAnimationClipState(int layerIndex)
        {
            EnterDefaultState(layerIndex);
            LayerState state;
            if (!m_layers.TryGetValue(layerIndex, out state) || state.clip == null)
            {
                return new AnimationInfo[0];
            }
            return new AnimationInfo[] { new AnimationInfo { m_clip = state.clip, m_weight = 1f } };
        }

        /// <summary>Forgets the states played; the parameters set stay.</summary>
        public void Rebind()
        {
            m_layers.Clear();
        }

        /// <summary>
        /// A layer nothing was played on is in the controller's default state: as the stand-in
        /// keeps no state machine, the base layer's default state is the controller's first clip.
        /// </summary>
        void EnterDefaultState(int layerIndex)
        {
            if (layerIndex != 0 || m_layers.ContainsKey(0) || runtimeAnimatorController == null)
            {
                return;
            }
            AnimationClip[] clips = runtimeAnimatorController.animationClips;
            if (clips != null && clips.Length > 0 && clips[0] != null)
            {
                Play(clips[0].name, 0, 0f);
            }
        }

        /// <summary>
        /// A trigger set, or an integer equal to a transition's value (unless its state plays already), enters its
        /// any-state transition's state from its start; then moves every layer's
        /// state on by deltaTime times speed; the events its clip passes (a clip that does not loop passes
        /// its end once) are then called on this object's scripts.
        /// </summary>
        public void Update(float deltaTime)
        {
            EnterDefaultState(0);
            if (runtimeAnimatorController != null)
            {
                foreach (KeyValuePair<string, string> t in runtimeAnimatorController.anyStateTriggers)
                {
                    if (GetBool(t.Key))
                    {
                        ResetTrigger(t.Key);
                        Play(t.Value, 0, 0f);
                    }
                }
                foreach (KeyValuePair<string, Dictionary<int, string>> t in runtimeAnimatorController.anyStateIntegers)
                {
                    string next;
                    if (t.Value.TryGetValue(GetInteger(t.Key), out next) && !GetCurrentAnimatorStateInfo(0).IsName(next))
                    {
                        Play(next, 0, 0f);
                    }
                }
            }
            List<AnimationEvent> passed = new List<AnimationEvent>();
            foreach (LayerState state in m_layers.Values)
            {
                float from = state.time;
                state.time += deltaTime * speed;
                if (state.clip != null && speed >= 0f)
                {
                    bool loop = state.clip.wrapMode == WrapMode.Loop || state.clip.wrapMode == WrapMode.PingPong;
                    passed.AddRange(state.clip.EventsBetween(from, loop ? state.time : Mathf.Min(state.time, ClipLength(state.clip)), loop));
                }
            }
            foreach (AnimationEvent e in passed)
            {
                EngineLoop.SendAnimationEvent(gameObject, e);
            }
        }
    }
}
