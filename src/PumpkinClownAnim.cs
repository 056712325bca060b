/*
 * Passes an animation event to PumpkinClown so it plays its attack particle.
 */
using UnityEngine;

public class PumpkinClownAnim : MonoBehaviour
{

    public PumpkinClown pumpkinClown;

    public void PlayAttackEffect()
    {
        pumpkinClown.PlayAttackParticle();
    }
}
