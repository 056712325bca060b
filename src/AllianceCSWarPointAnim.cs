/*
 * Drives a war point's visuals: an Animator and an optional skeleton animation switched by an
 * integer state, a material swap, and particle objects created lazily from prefabs and cached by
 * index. OnEnable and OnDisable both stop and release the assigned particle component.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllianceCSWarPointAnim : MonoBehaviour
{
	private Animator animator;
    private AnimatorStateInfo asi;
    public string animName;
    public AllianceCSWarPointParticle particle;
	public List<string> names;
	public List<GameObject> particlePrefabs;
	public List<Material> materials;
	public MeshRenderer meshRe;
	public bool needModifyMaterial = false;
	public Dictionary<int, GameObject> allParticles;
	public Animator m_animator
	{
		get { return animator; }
	}


	private void Awake()
	{
		// The Animator may sit on a child; Animator calls are skipped when none is found.
		animator = GetComponentInChildren<Animator>();
		allParticles = new Dictionary<int, GameObject>();
	}

	AnimationInfo[] ais;

	void OnEnable()
	{
		StopParticle();
		animName = string.Empty;
	}

	void OnDisable()
	{
		StopParticle();
	}

	void StopParticle()
	{
		if(particle)
		{
			int ret = particle.DisableParticles();
			if(ret != -1)
			{
				// DisableParticles returns -1 when every entry exists, otherwise the index of the
				// last missing one, which is logged here.
				Logly.Instance.BuglyLogError("MainShipAnim StopParticle warning: " + this.gameObject.name + " " + particle.name + " " + ret);
			}
			particle = null;	
		}

	}


	public SkeletonAnimation m_skeletonAnimation;
	public int owner;
	public virtual void UpdateAnimState(int state)
	{
		if(animator)
		{
			animator.SetInteger("state", state);
		}

		if(m_skeletonAnimation != null)
		{
			string AnimationName = "opened";
			bool loop = true;
			// Only the state equal to the Lua constant shows "opened"; every other state shows
			// "closed", and both loop.
			if(state != InvokeLua.Instance.GetLuaConst("SA_AllianceCSWarPosState.CS_BUILD_OCCUPY"))
			{
				AnimationName = "closed";
				loop = true;
			}

			m_skeletonAnimation.AnimationName = AnimationName;
			m_skeletonAnimation.loop = loop;
		}
	}


	public void ChangeMaterial(int index)
	{
		if(materials.Count > index && materials[index] != null)
		{
			// The skeleton animation takes precedence; the mesh renderer's shared material is set
			// only when no skeleton animation is assigned.
			if(m_skeletonAnimation != null)
			{
				m_skeletonAnimation.ModifyRenderObject(materials[index]);
			}
			else if(meshRe != null)
			{
				meshRe.sharedMaterial = materials[index];
			}
			
		}
	}

	// Drop中用到了索引，维持旧索引设计
	public void CloseAllParticles()
	{
		foreach(var kv in allParticles)
		{
			if(kv.Value != null)
			{
				GameUtils.TrySetAcitve(kv.Value, false);
			}
		}
	}
	public GameObject GetParticles(int index, bool justGet = false)
	{
		// The first request without justGet instantiates the prefab under this transform, hidden
		// at local origin, and caches it; justGet returns only an already cached object or null.
		if(!allParticles.ContainsKey(index))
		{
			if(!justGet)
			{
				if(index < particlePrefabs.Count)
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

		if(allParticles.ContainsKey(index))
		{
			return allParticles[index];
		}

		return null;
	}
}
