/*
 * Plays the listed particle systems while this object's renderer is visible and stops them when it
 * becomes invisible or the component is disabled, skipping null entries. If a renderer exists and
 * is not yet visible, Awake stops them at once.
 */
using UnityEngine;

public class CullEvent : MonoBehaviour
{
    public ParticleSystem[] particles;
    public float simulateTime;

    void OnBecameVisible()
    {
        Play(true);
    }

    void OnBecameInvisible()
    {
        Stop(true);
    }

    void Awake()
    {
        Renderer r = renderer;
        if (!r)
        {
            return;
        }
        if (r.isVisible)
        {
            return;
        }
        Stop(true);
    }

    void OnDisable()
    {
        Stop(true);
    }

    public void Play(bool withChildren = false)
    {
        if (null == particles)
        {
            return;
        }
        for (int i = 0, len = particles.Length; i < len; ++i)
        {
            var particle = particles[i];
            if (!particle)
            {
                continue;
            }
            // Each system is advanced by simulateTime seconds before Play, so it comes into view
            // already that far along.
            particle.Simulate(simulateTime);
            particle.Play(withChildren);
        }
    }

    public void Stop(bool withChildren = false)
    {
        if (null == particles)
        {
            return;
        }
        for (int i = 0, len = particles.Length; i < len; ++i)
        {
            var particle = particles[i];
            if (!particle)
            {
                continue;
            }
            particle.Stop(withChildren);
        }
    }
}
