/*
 * Wreck piece that plays its destroy particle at Start and waits m_startHideWait seconds. It then
 * fades the alpha of every descendant's material from 1 toward 0 over m_destroyTime and finally
 * destroys its GameObject. m_t is shared: it first counts the wait, is reset to 0, then counts the
 * fade.
 */
using UnityEngine;
using System.Collections.Generic;

public class destroyer_broken : MonoBehaviour {
	
	float m_t;
	public List<Material> mt;
	bool startHide = false;

	public float m_startHideWait;

	public float m_destroyTime;
	public GameObject destory_p_prefab;
	public Transform p_point;
	private GameObject destroy_particle;
	bool hasPlayDestroyParticle = false;
	void Awake()
	{
		// The particle is created at p_point and parented here, so it moves with and is destroyed
		// with the wreck.
		destroy_particle = GameObject.Instantiate(destory_p_prefab,p_point.position,p_point.rotation) as GameObject;
		destroy_particle.particleSystem.Stop();
		destroy_particle.transform.parent = transform;
	}
	// Use this for initialization
	void Start ()
	{
		m_t = 0;
		startHide = false;
		// Any materials assigned in the inspector are dropped and replaced by those collected from
		// the hierarchy.
		mt.Clear();
		getAllMaterial(this.transform);
		hasPlayDestroyParticle = false;//set play destroy particle to no...
		CheckShowDestroyParticle();
	}
	
	// Update is called once per frame
	void Update ()
	{
		updateWaitHide();
		if(!startHide)
			return;
		m_t+= Time.deltaTime;
		// With m_destroyTime 2 and m_t 0.5 the alpha is 0.75; on the last frame it can dip just
		// below 0 before the object is destroyed.
		SetBrokenAlpha((m_destroyTime-m_t)/m_destroyTime);
		if (m_t>m_destroyTime)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}
	void updateWaitHide()
	{
		if(startHide)
			return;
		m_t += Time.deltaTime;
		if(m_t>m_startHideWait)
		{
			m_t=0;
			startHide = true;
		}
	}
	void SetBrokenAlpha(float a)
	{
		for(int i=0;i<mt.Count;i++)
		{
			mt[i].SetFloat(PropertyToId.Property_ID_ALPHA,a);
		}
	}
	/// <summary>
	/// Recurses through every descendant but skips the root's own renderer; renderer.material gives
	/// each renderer its own material instance, so the fade does not touch shared assets.
	/// </summary>
	public void getAllMaterial(Transform trans)
	{
		foreach (Transform child in trans)
		{
			if(child.renderer!=null)
			{
				mt.Add(child.renderer.material);
			}
			getAllMaterial(child);
		}
	}

	void CheckShowDestroyParticle()
	{
		if(hasPlayDestroyParticle)
		{
			return;
		}
		destroy_particle.particleSystem.Play();
	}
}
