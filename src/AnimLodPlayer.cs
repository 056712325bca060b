/*
 * Plays LOD transition animations on the object's Animator and turns the Animator off one second
 * after the last play. PlayLod chooses a start state from the previous LOD and fires a zoom
 * trigger toward the new one.
 */
using UnityEngine;

public class AnimLodPlayer : MonoBehaviour
{
	const float k_animationPlayTime = 1.0f;
	float m_playTime;
	Animator m_animator;
	float m_lod = -1;

	Animator animator
	{
		get
		{
			if (null == m_animator)
			{
				m_animator = GetComponent<Animator>();
			}
			return m_animator;
		}
	}

	void Awake()
	{
		animator.enabled = false;
	}

	void Start()
	{
		
	}

	void Update()
	{
		if (animator.enabled && Time.timeSinceLevelLoad - m_playTime > k_animationPlayTime)
		{
			animator.enabled = false;
		}
	}

   // Play by LOD
	public void PlayLod(int lod)
	{
		if (m_lod == lod || lod < 0)
			return;

		m_playTime = Time.timeSinceLevelLoad;
		animator.enabled = true;
		// On the first call, while m_lod is still -1, the state jumps straight to "lod_N". Going
		// from 3 to 2 plays "lod_3" and then triggers zoom_in.
		if (m_lod < 0)
		{
			animator.Play("lod_" + lod);
		}
		else if (m_lod > lod)
		{
			animator.Play("lod_" + (lod + 1));
			animator.SetTrigger("zoom_in");
		}
		else if (m_lod < lod)
		{
			animator.Play("lod_" + (lod - 1));
			animator.SetTrigger("zoom_out");
		}
		m_lod = lod;
	}
}
