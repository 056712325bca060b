/*
 * Drives a world boss's Animator and effects. A state integer also selects one lazily created
 * particle object, and a random float is set every frame. It also handles skill index and trigger
 * parameters and an extra overlay material. Shoot and skill requests run at once when the callback
 * already holds skills. Otherwise they are stored on the callback and started by an Animator
 * trigger; PlayShoot and ReleaseSkill(int) then forward to the callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldBossAnimaterController : MonoBehaviour
{
	public WorldBossPointAnimCallBack m_callBack;
	private Animator animator;
	public SkinnedMeshRenderer mesh;
	public Material m_normalMat;
	public Material m_addMat;
	public string animName;
    public List<GameObject> particlePrefabs;
    public Dictionary<int, GameObject> allParticles;
	public Animator m_animator
	{
		get { return animator; }
	}

	private void Awake()
	{
		animator = GetComponentInChildren<Animator>();
        allParticles = new Dictionary<int, GameObject>();
	}

	void OnEnable()
	{
        animName = string.Empty;
    }

	void OnDisable()
	{
	}

    private void Update()
    {
        if (animator)
        {
            // Sets the Animator's "random" parameter to a new value from 0 to 1 every frame.
            animator.SetFloat("random", Random.value);
        }
    }

    public void ShowParticle(int index, bool show)
    {
        GameObject go = GetParticles(index);
        if (go != null)
        {
            go.SetActive(show);
        }
    }

	public virtual void UpdateAnimState(int state)
	{
		if(animator)
		{
			animator.SetInteger("state", state);
		}

		UpdateParticles(state);
	}

	public virtual void SetAnimSkillIndex(int skillIndex)
	{
		if(animator)
		{
			animator.SetInteger("skillIndex", skillIndex);
		}
	}

	public void SetAnimPlayShoot(FVMotherShipShootBase shoot)
	{
		// While the callback holds any skill, the shot starts directly without the shoot
		// animation.
		if (m_callBack.HasSkills())
		{
			shoot.RealStartAttack();
		}
		else
		{
			SetShoot(shoot);
			SetAnimTrigger("playShoot");
		}
	}

    public void SetAnimReleaseSkill(FVMotherShipSkillBase skill, int skillNum)
    {
		// Ignored when the callback already holds this skill number. Otherwise skillNum 2, for
		// example, either casts directly or fires trigger "releaseSkill2".
		if (!m_callBack.HasSkill(skillNum))
		{
			if (m_callBack.HasSkills() && skill.isCanDirectRelease)
			{
				// Uses the default skillNum of -1, so no trigger is reset.
				ReleaseSkill(skill);
			}
			else
			{
				SetSkill(skill, skillNum);
				SetAnimTrigger("releaseSkill" + skillNum);
			}
		}
    }

	void SetAnimTrigger(string trigger)
    {
		if (animator)
		{
			animator.SetTrigger(trigger);
		}
    }

	void ReSetAnimTrigger(string trigger)
    {
		if (animator)
		{
			animator.ResetTrigger(trigger);
		}
    }

    private void UpdateParticles(int state)
    {
        CloseAllParticles();
		// Particle indexes follow state numbers: every state except Disappear shows its own
		// particle after all others are hidden, and the Disappear particle is shown only through
		// ShowDisappearParticle.
		if(state != (int)ECityMonsterAnim.Disappear)
			{
				ShowParticle(state, true);
			}
    }

	public void ShowDisappearParticle(bool show)
	{
		ShowParticle((int)ECityMonsterAnim.Disappear, show);
	}

    private void CloseAllParticles()
    {
        foreach (var kv in allParticles)
        {
            if (kv.Value != null)
            {
                GameUtils.TrySetAcitve(kv.Value, false);
            }
        }
    }

	private GameObject GetParticles(int index, bool justGet = false)
	{
		if (!allParticles.ContainsKey(index))
		{
			if (!justGet)
			{
				// Negative indexes and empty prefab slots return null instead of instantiating.
				if (index < particlePrefabs.Count && index >= 0 && particlePrefabs[index] != null)
				{
					var go = GameObject.Instantiate(particlePrefabs[index]) as GameObject;
					go.transform.parent = this.transform;
					go.transform.localScale = Vector3.one;
					go.transform.localPosition = Vector3.zero;
					go.SetActive(false);
					allParticles.Add(index, go);
				}
				else
				{
					return null;
				}
			}
		}

		if (allParticles.ContainsKey(index))
		{
			return allParticles[index];
		}

		return null;
	}

    private void SetShoot(FVMotherShipShootBase shoot)
    {
		m_callBack.SetShoot(shoot);
    }

    private void SetSkill(FVMotherShipSkillBase skill, int skillNum)
    {
		m_callBack.SetSkill(skill, skillNum);
    }

	public void PlayShoot()
    {
		m_callBack.PlayShoot();
    }

	public void ReleaseSkill(int skillNum)
	{
        m_callBack.ReleaseSkill(skillNum);
        // After the callback releases this skill, DirectReleaseOtherSkill is forwarded to the
        // callback as well.
        DirectReleaseOtherSkill();
    }

	public void DirectReleaseOtherSkill()
	{
		m_callBack.DirectReleaseOtherSkill();
	}

	public void SetAddMat(bool isAdd)
    {
		if(mesh == null)
        {
			return;
        }
		if (isAdd)
        {
			// Assigning a new array replaces the renderer's whole material list: two materials
			// with the overlay, one without.
			mesh.materials = new Material[] { m_normalMat, m_addMat };
        }
        else
        {
			mesh.materials = new Material[] { m_normalMat };
        }
	}

	public void ReleaseSkill(FVMotherShipSkillBase skill, int skillNum = -1)
	{
		if(skill != null)
        {
			skill.RealCastSkill(0);
        }

		if(skillNum != -1)
        {
			// Clears the matching trigger so a still-pending "releaseSkillN" is not consumed later
			// by the Animator.
			ReSetAnimTrigger("releaseSkill" + skillNum);
        }
		
	}
}
