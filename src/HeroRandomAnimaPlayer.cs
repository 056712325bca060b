/*
 * Feeds the Animator's "random" float a fresh Random.value between 0 and 1 at start and every
 * frame.
 */
using UnityEngine;

public class HeroRandomAnimaPlayer : MonoBehaviour 
{
	private float m_random;
	private Animator animator;
	
	void    Start()
	{
		animator = this.gameObject.GetComponent<Animator>();
		animator.SetFloat("random", Random.value);
	}
	
	void    Update()
	{
		animator.SetFloat("random", Random.value);
	}
}
