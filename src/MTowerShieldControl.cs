/*
 * Sets the particle system's start size as a multiple of a fixed base size.
 */
using UnityEngine;

public class MTowerShieldControl : MonoBehaviour
{
    public ParticleSystem particle;//粒子系统

    //设置粒子效果大小
    void SetParticleScale(float scale)
    {
        particle.startSize = 3.3f * scale;//原始值为3.3
    }
}
