/*
 * Plays a three-stage laser effect on a timer after StartLaser: a show effect, then the beam, then
 * an explosion. Each is instantiated as a child and destroyed by Unity when its stage ends.
 * showTime, keepTime and hideTime are cumulative times from the start, so each stage lasts the
 * difference to the previous boundary. A negative m_t means idle, and despawning destroys any
 * effects still alive.
 */
using UnityEngine;

public class FVWorldBossLaserControl : MonoBehaviour 
{
	public float showTime;
	public float keepTime;
	public float hideTime;

	float m_t;
	float m_curTime;

	GameObject m_laserShowObj;
	public GameObject m_laserShowObjPrefab;
	GameObject m_laserObj;
	public GameObject m_laserObjPrefab;
	GameObject m_LaserExplodeObj;
	public GameObject m_LaserExplodeObjPrefab;

	GameObject CreateEffect(GameObject prefab,float time)
	{
		GameObject obj = Object.Instantiate(prefab) as GameObject;
		obj.transform.parent = this.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.transform.localEulerAngles = Vector3.zero;
		Destroy(obj,time);
		return obj;
	}

	// Use this for initialization
	void Awake () 
	{
		m_t = -1;
		m_curTime = -1;

		PoolObject pool = GetComponent<PoolObject>();
		pool.Spawned += OnSpawn;
		pool.Despawned += OnDespawn;
	}

	public void OnSpawn(object sender,System.EventArgs e)
	{

	}

	public void OnDespawn(object sender,System.EventArgs e)
	{
		if (m_laserShowObj != null)
		{
			GameObject.Destroy(m_laserShowObj);
		}
		if (m_laserObj != null)
		{
			GameObject.Destroy(m_laserObj);
		}
		if (m_LaserExplodeObj != null)
		{
			GameObject.Destroy(m_LaserExplodeObj);
		}
	}

	public void StartLaser()
	{
		m_t = 0.0f;
		m_curTime = 0.0f;
	}

	/// <summary>
	/// m_curTime records the last stage started, so each branch fires once as m_t passes its
	/// boundary. Example: show 1, keep 3, hide 4 start the show effect at once for 1 second, the
	/// beam after 1 second for 2 seconds and the explosion after 3 seconds for 1 second, and the
	/// timer goes idle after 4 seconds.
	/// </summary>
	public void UpdateLaser()
	{
		if (m_t < 0.0f)
		{
			return;
		}

		m_t += Time.deltaTime;
		if (m_t > 0.0f && m_curTime == 0.0f)
		{
			m_laserShowObj = CreateEffect(m_laserShowObjPrefab,showTime);
			m_curTime = showTime;
		}
		if (m_t > showTime && showTime == m_curTime)
		{
			m_laserObj = CreateEffect(m_laserObjPrefab,keepTime - showTime);
			m_curTime = keepTime;
		}

		if (m_t > keepTime && keepTime == m_curTime)
		{
			m_LaserExplodeObj = CreateEffect(m_LaserExplodeObjPrefab,hideTime - keepTime);
			m_curTime = hideTime;
		}
		
		if (m_t > hideTime)
		{
			m_t = -1.0f;
			m_curTime = -1.0f;
		}
	}

	void Update () 
	{
		UpdateLaser();
	}
}
