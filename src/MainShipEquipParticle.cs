/*
 * Plays or stops a list of particle systems together, and can replay them on a fixed interval.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainShipEquipParticle : MonoBehaviour
{
    public List<ParticleSystem> particles;
    public bool isLoop;
    public float interval;

    public void EnableParticles()
    {
        for (var i = 0; i < particles.Count; i++)
        {
            particles[i].Play();
        }
    }

    public int DisableParticles()
    {
        // Skips destroyed or null entries and reports the last such index, or -1 when all exist.
        int error = -1;
        for (var i = 0; i < particles.Count; i++)
        {
            if (particles[i])
            {
                particles[i].Stop();
            }
            else
            {
                error = i;
            }
        }
        return error;
    }

    void OnEnable()
    {
        // When looping, a coroutine starts on each enable and replays the particles every interval
        // seconds.
        if (isLoop)
            StartCoroutine(PlayLoopParticle());
    }

    IEnumerator PlayLoopParticle()
    {
        while (true)
        {
            EnableParticles();
            yield return new WaitForSeconds(interval);
        }
    }
}
