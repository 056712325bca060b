/*
 * Plays an "Idle" or "ToIdle" clip on the attached Animation and shows the particle objects only
 * while "Idle" is the chosen clip. PlayAnim and StopAnim record the clip name so that OnEnable can
 * replay it and restore the particles after the object is reactivated.
 */
using UnityEngine;

public class AllianceFlagAnimaton : MonoBehaviour
{
    public GameObject flagPoint;
	private Animation anim
	{
		get
		{
			if(m_anim == null)
			{
				m_anim = animation;
			}
			return m_anim;
		}
	}
	
	private Animation m_anim;
	public UnionIcon icon;
	
	public float m_speed = 0.35f;
	
	public string m_animName;
	
	public GameObject[] m_particleControl;
	
	public ParticleSystem m_boardBG;
	
	/// <summary>
	/// Sets every clip's speed to m_speed once. It also clears m_animName, so OnEnable plays
	/// nothing until PlayAnim or StopAnim has been called.
	/// </summary>
	void Awake()
	{
		foreach(AnimationState state in anim)
		{
			state.speed = m_speed;
		}
		m_animName = string.Empty;
	}
	
	public void OnEnable()
	{
		if(m_animName != string.Empty)
		{
			anim.Play(m_animName);
			if(m_animName == "Idle")
			{
				TryToSetParticleEnable(true);
			}
			else
			{
				TryToSetParticleEnable(false);
			}
		}
	}
	
	public void TryToSetParticleEnable(bool b)
	{
		for(int i = 0;i<m_particleControl.Length;i++)
		{
			GameUtils.TrySetAcitve(m_particleControl[i],b);
		}
	}
	
	public void PlayAnim()
	{
		// The null check only guards Play. The name and the particles are still updated, so a
		// later OnEnable can replay the clip.
		if(anim != null)
		{
			anim.Play("Idle");
		}
		m_animName = "Idle";
		TryToSetParticleEnable(true);
	}
	
	public void StopAnim()
	{
		if(anim != null)
		{
			anim.Play("ToIdle");
		}
		m_animName = "ToIdle";
		TryToSetParticleEnable(false);
	}
}
