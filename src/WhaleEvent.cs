/*
 * Creates a whale's two particle effects at start, stopped and parented under particle_point, and
 * plays them on demand. JumpOutOfWater starts the follow effect, and JumpIntoWater starts the jump
 * effect.
 */
using UnityEngine;

public class WhaleEvent : MonoBehaviour
{
	public float angle_speed;

	private GameObject follow_particle;
	private GameObject jump_particle;

	public GameObject follow_p_prefab;
	public GameObject jump_p_prefab;

	public Transform particle_point;

	public CullEvent cullEvent;

	void Start()
	{
		if (this.follow_p_prefab != null)
		{
			follow_particle = Instantiate(follow_p_prefab) as GameObject;
			follow_particle.particleSystem.Stop();
			follow_particle.transform.parent = particle_point;
			follow_particle.transform.position = particle_point.position;

			ParticleSystem particle = follow_particle.GetComponent<ParticleSystem> ();
			// Replaces cullEvent's particle list with just the follow effect, and only when both
			// exist.
			if (particle && cullEvent)
				cullEvent.particles = new ParticleSystem[]{ particle };
		}


		if (this.jump_p_prefab != null)
		{
			jump_particle = Instantiate(jump_p_prefab) as GameObject;
			jump_particle.particleSystem.Stop();
			jump_particle.transform.parent = particle_point;
			// The jump effect sits ahead along the whale's forward by 0.7 × angle_speed / 0.06,
			// e.g. 0.7 units when angle_speed is 0.06.
			jump_particle.transform.position = particle_point.position + this.transform.forward*0.7F*this.angle_speed/0.06F;
		}
	}


	public void JumpOutOfWater()
	{
		if (follow_particle)
			follow_particle.particleSystem.Play();
	}

	public void JumpIntoWater()
	{
		if (jump_particle)
			jump_particle.particleSystem.Play();
	}
}
