/*
 * Plays the named legacy Animation clip from a random start time between 0 and 2 seconds, so
 * copies of the object start out of step.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
	public string animName;
	// Use this for initialization
	void Start ()
	{
		StartAnimation();
	}

	private void StartAnimation()
	{
		float randomTime = Random.Range(0f, 2f);
		
		AnimationState state = this.animation[animName];
		state.time = randomTime;
		this.animation.Play(animName);
	}
}
