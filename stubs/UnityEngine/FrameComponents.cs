// Part of the engine stand-in's frame: moves on the built-in components that play over time (animators, animations, particle systems, audio sources, navigation agents) and tells renderers when the cameras start or stop seeing them.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A built-in component that advances once a frame while its object is in the scene.</summary>
    internal interface IFrameAdvanced
    {
        /// <summary>activeAndEnabled: the component's object is active in the hierarchy (and the component enabled).</summary>
        void AdvanceFrame(float deltaTime, bool activeAndEnabled);
    }

    /// <summary>A built-in component that learns, once a frame after LateUpdate, whether the cameras see it.</summary>
    internal interface IFrameRendered
    {
        void RenderFrame();
    }

    internal static class FrameComponents
    {
        static readonly List<Component> s_components = new List<Component>();
        static readonly List<Component> s_rendered = new List<Component>();

        /// <summary>Called from the constructors of the components that play over time.</summary>
        internal static void Register(Component component)
        {
            s_components.Add(component);
        }

        /// <summary>Called from the constructors of the renderers.</summary>
        internal static void RegisterRendered(Component component)
        {
            s_rendered.Add(component);
        }

        /// <summary>The frame's "drawing": every live scene renderer checks whether it came into or left the cameras' view.</summary>
        internal static void Render()
        {
            s_rendered.RemoveAll(c => c.m_Destroyed);
            foreach (Component c in s_rendered.ToArray())
            {
                GameObject go = c.m_GameObject;
                if (c.m_Destroyed || go == null || go.m_IsAsset || go.m_Destroyed)
                {
                    continue;
                }
                ((IFrameRendered)c).RenderFrame();
            }
        }

        /// <summary>One frame of deltaTime for every live scene component; destroyed ones are dropped, prefab assets skipped.</summary>
        internal static void Advance(float deltaTime)
        {
            s_components.RemoveAll(c => c.m_Destroyed);
            foreach (Component c in s_components.ToArray())
            {
                GameObject go = c.m_GameObject;
                if (c.m_Destroyed || go == null || go.m_IsAsset || go.m_Destroyed)
                {
                    continue;
                }
                Behaviour behaviour = c as Behaviour;
                bool active = go.activeInHierarchy && (behaviour == null || behaviour.enabled);
                ((IFrameAdvanced)c).AdvanceFrame(deltaTime, active);
            }
        }

        internal static void Reset()
        {
            s_components.Clear();
            s_rendered.Clear();
        }
    }
}
