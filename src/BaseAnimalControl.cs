/*
 * Exposes one public Animator field for other components to reach, with no logic of its own.
 */
using UnityEngine;

public class BaseAnimalControl : MonoBehaviour {
	public Animator base_control;
}
