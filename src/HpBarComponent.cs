/*
 * Drives a troop's HP bar. setHP stores the new HP and starts an animation that moves the
 * displayed HP toward it in steps spaced 0.2 to 0.6 seconds apart over a random 3 to 4 second
 * window. The attacker or defender bar is scaled by displayed HP over max HP, and a low-HP bar
 * shows below 30%. m_hpLost holds the drop in displayed HP at each step.
 */
using UnityEngine;

public class HpBarComponent : MonoBehaviour {
	public long m_troopID;
	public long m_hp;
	public long m_maxHp;
	public long m_hpLast;
	public bool m_isAttacker;
	public GameObject m_atkHpBar;
	public GameObject m_defHpBar;
	public GameObject m_lowHPBar;
	
	public bool m_isLowHPShow = false;

	private float m_t;
	private float m_refreshTime;

	private float m_interval;

	private long m_hpDisplay;

	public long m_hpLost;
	// Use this for initialization
	void Awake () {
		m_refreshTime = Random.Range(3.0f, 4.0f);
		m_hp = -1;
		m_hpLast = -1;
		m_hpDisplay = -1;
		// Starting above any possible m_refreshTime keeps the animation idle until setHP resets
		// m_t.
		m_t = 5.0f;
		m_interval = 0.0f;
		m_isLowHPShow = false;
	}

	public void SetHpBarEnable(bool isAttacker)
	{
		if(isAttacker)
		{
			m_atkHpBar.SetActive(true);
		}
		else
		{
			m_defHpBar.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	    UpdateHPForDisplay();
	}

	public void SetLowHPBar(bool b)
	{
		// The GameObject is touched only when the state actually changes.
		if(b != m_isLowHPShow)
		{
			m_lowHPBar.SetActive(b);
			m_isLowHPShow = b;
		}
		
	}

	public void CheckShowLowHPBar(float per)
	{

		if(per < 0.3f)
		{
			SetLowHPBar(true);
		}
		else
		{
			SetLowHPBar(false);
		}
		
	}
	public void setHP(long hp, long maxhp, bool isforce = false)
	{
		m_hp = hp;
		m_maxHp = maxhp;
		// The first value, or a forced one, is shown at once; any other value starts the animation
		// from the shown value.
		if(m_hpLast == -1 || isforce)
		{
			m_hpDisplay = m_hp;
			m_hpLast = m_hp;
			
		}
		else
		{
			m_hpLast = m_hpDisplay;
			m_t = 0.0f;
			m_interval = Random.Range(0.2f, 0.6f);
		}

		float displayPer = (float)m_hpDisplay / (float)m_maxHp;
		if(displayPer > 1.0f)
		{
			displayPer = 1.0f;
		}
		CheckShowLowHPBar(displayPer);
		if(m_isAttacker)
		{
			
			m_atkHpBar.transform.localScale = new Vector3(displayPer, 1.0f, 1.0f);
		}
		else
		{
			
			m_defHpBar.transform.localScale = new Vector3(displayPer, 1.0f, 1.0f);
		}
        
	}

	public long getMaxHp()
	{
		return m_maxHp;
	}

	public long getHp()
	{
		return m_hp;
	}

	public void setDead()
	{
	}

	public long getTroopID()
	{
		return m_troopID;
	}

	/// <summary>
	/// Displayed HP is interpolated linearly from m_hpLast to m_hp by t over the refresh time.
	/// Example: last 1000, target 400, refresh 3.5 and a step at t = 1.75 give 1000 + 0.5 × (-600)
	/// = 700. Once t passes the refresh time, the value snaps to m_hp and updates stop.
	/// </summary>
	public void UpdateHPForDisplay()
	{
		if(m_t > m_refreshTime)
		{
			return ;
		}
		m_t += Time.deltaTime;
		m_interval -= Time.deltaTime;
		long lastDisplayHp = m_hpDisplay;
		if(m_t > m_refreshTime)
		{
			m_hpDisplay = m_hp;
			m_hpLast = m_hp;
			m_hpLost = lastDisplayHp - m_hpDisplay;
		}
		else
		{
			if(m_interval < 0)
			{
				m_interval = Random.Range(0.2f, 0.6f);
				m_hpDisplay = Mathf.RoundToInt(m_hpLast + (m_t / m_refreshTime) * (m_hp - m_hpLast));
				m_hpLost = lastDisplayHp - m_hpDisplay;
			}else
			{
				return ;
			}
			
		}
		float displayPer = (float)m_hpDisplay / (float)m_maxHp;
		if(displayPer > 1.0f)
		{
			displayPer = 1.0f;
		}
		CheckShowLowHPBar(displayPer);
		if(m_isAttacker)
		{
			m_atkHpBar.transform.localScale = new Vector3(displayPer, 1.0f, 1.0f);
		}
		else
		{
			m_defHpBar.transform.localScale = new Vector3(displayPer, 1.0f, 1.0f);
		}
	}
}
