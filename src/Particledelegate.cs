/*
 * Holds a ParticleSystem reference in a public field and has no logic.
 */
using UnityEngine;

public class Particledelegate : MonoBehaviour {
	
	public ParticleSystem particle;
}
