/*
 * Plays and stops a list of particle systems, and when isLoop is set replays them every interval
 * seconds while the object stays active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Collections.Generic;

public class AllianceCSWarPointParticle : MonoBehaviour {
	public List<ParticleSystem> particles;
	public bool isLoop;
	public float interval;
	public void EnableParticles()
	{
		for(int i = 0; i < particles.Count; ++i)
		{
			particles[i].Play();
		}
	}

	// 返回粒子错误编号
	public int DisableParticles()
	{
		// Missing entries are skipped; the result is -1 or the index of the last missing entry.
		int ret = -1;
		for(int i = 0; i < particles.Count; ++i)
		{
			if(particles[i])
			{
				particles[i].Stop();
			}
			else
			{
				ret = i;
			}
		}

		return ret;
	}


	// 增加定期播放粒子需求
	void OnEnable()
	{
		if(isLoop)
		{
			// Each enable starts a new loop; Unity stops coroutines when the GameObject is
			// deactivated.
			StartCoroutine(PlayLoopParticle());
		}
	}

	IEnumerator PlayLoopParticle()
	{
		while(true)
		{
			EnableParticles();
			yield return new WaitForSeconds(interval);
		}
	}
}
