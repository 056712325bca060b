/*
 * Exposes the center-light particle system that MapAllyMask moves, resizes and restarts.
 */
using UnityEngine;

public class MapAllyMaskEffect : MonoBehaviour {
    public ParticleSystem centerLight;
}
