/*
 * Spawns copies of particle prefabs under this object at set local offsets, all stopped.
 * StartParticle later plays them together with an optional named child Animator. StartParticle
 * needs Start to have run first, because Start creates the list it iterates.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//粒子特效控制器，现在用在界面中
//所有的粒子特效都用这个脚本控制
//粒子系统的播放开始位置是变化的
public class ParticleController : MonoBehaviour
{
	public List<ParticlePos> particles;
	public String m_animation_name = String.Empty;
	List<GameObject> particlesObj;
	void Awake()
	{
		
	}

	void Start()
	{
		particlesObj = new List<GameObject>();
		//将这个特效的父节点进行播放
		Transform objPoint = FindParent(transform, "Point");
		if (objPoint == null)
		{
			//没找到就直接用父节点
			objPoint = gameObject.transform.parent;
		}

		foreach (ParticlePos tmpPar in particles)
		{
			GameObject tmpParticle = Instantiate(tmpPar.particle) as GameObject;
			tmpParticle.transform.parent = gameObject.transform;
			//调整角度
			tmpParticle.transform.eulerAngles = tmpParticle.transform.eulerAngles + objPoint.eulerAngles;
			//调整距离
			tmpParticle.transform.localPosition = tmpPar.pos;
			tmpParticle.particleSystem.Stop();
			particlesObj.Add(tmpParticle);
		}

		// The named child stays hidden until StartParticle shows it and fires its Run trigger.
		if (m_animation_name != String.Empty)
		{
			//如果有动画资源
			Transform playTrans = GameUtils.TraverseFindChildObj(transform, m_animation_name);
			playTrans.gameObject.SetActive(false);
		}
	}

	public void StartParticle()
	{
		foreach (var tmpObj in particlesObj)
		{
			tmpObj.particleSystem.Play();
		}


		if (m_animation_name != String.Empty)
		{
			//如果有动画资源
			Transform sTrans = GameUtils.TraverseFindChildObj(transform, m_animation_name);
			sTrans.gameObject.SetActive(true);
			Animator animator = sTrans.GetComponent<Animator>();
			animator.SetTrigger("Run");
		}
	}

	//寻找指定名字的父节点
	public Transform FindParent(Transform trans, string name)
	{
		// Moves up one parent per call and returns the first ancestor whose name contains the
		// text. For example, a parent named "HeroPoint" matches "Point". Reaching the root returns
		// null.
		if (trans.parent == null)
		{
			return null;
		}
		else if (trans.parent.name.Contains(name))
		{
			return trans.parent;
		}

		return FindParent(trans.parent, name);
	}

	public void SetAnimatorVisible(bool isVisible)
	{
	}
}
