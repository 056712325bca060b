/*
 * A serializable pair of a particle GameObject and a Vector3 position, so Unity can store it as a
 * field.
 */
using UnityEngine;

[System.Serializable]
public struct ParticlePos
{
    public GameObject particle;
    public Vector3 pos;
}
