/*
 * Holds a ship's HP and eases the displayed HP toward each new value over m_refreshTime seconds in
 * randomly spaced steps, exposing each step's change in m_hpLost. setHPAndCnt restarts the ease.
 * UpdateHPForDisplay advances it, called from Update or, when the handle is in passive mode, from
 * SelfUpdate. Reaching zero HP reports death to the handle.
 */
using UnityEngine;

public class FVMotherShipCombatComponent : MonoBehaviour {
	public FVMotherShipHandle m_handle;

	public long		m_hp;
	public long		m_maxHp;
	public long		m_hpLast;			//记录刷新前那一刻的HP值
	public int		m_isCritical;

	public long		m_hpDisplay;		//displaySlider显示的当前值
	public long		m_hpLost;			//血条每次刷新增减的血量
	
	private bool	m_isMonster;	//是否为怪物，怪物时火力值为0
	private bool	m_isAttacker;	//用作怪物的推断方式
	private float 	m_t;

	private float 	m_refreshTime;		//暂时是固定值
	private float	m_interval;		//用于随机设置刷新时间间隔，此间隔内，血条不刷新
	public FVBattleField shipCreatorMap;

    public bool isPassiveUpdate
    {
        get
        {
            if (m_handle == null)
            {
                return true;
            }
            else
            {
                return m_handle.m_isPassiveUpdate;
            }
        }
    }

	private void Update()
	{
        if (isPassiveUpdate)
        {
            return;
        }
		UpdateHPForDisplay();
	}
	
	public void SelfUpdate()
	{
		UpdateHPForDisplay();	
	}

	private void Awake()
	{
		m_refreshTime = 2.5f;
		m_hp = -1;
		m_hpDisplay = -1;
		// m_t starts above m_refreshTime, so no easing runs until setHPAndCnt resets it.
		m_t = 5;
		m_interval = 0;
		m_hpLast = -1;
	}

	public void Init()
	{
		m_refreshTime = 2.5f;
		m_hp = -1;
		m_hpDisplay = -1;
		m_t = 5;
		m_interval = 0;
		m_hpLast = -1;
	}
	
	public void setHPAndCnt(long hp, long maxhp, int isCritical){
		m_hp = hp;
		m_maxHp = maxhp;
		m_isCritical = isCritical;
		//如果之前没有被攻击过，直接赋值
		if(m_hpLast == -1){
			m_hpDisplay = m_hp;
			m_hpLast = m_hp;
		}else{
			// The ease starts from whatever is shown now, so a new value that arrives mid-ease
			// continues smoothly. Critical hits wait 1.2 to 1.4 s before the first step; other
			// hits wait 0.2 to 1 s.
			m_hpLast = m_hpDisplay;
			//重新设置时间及间隔
			m_t = 0f;
			if(m_isCritical == 1){
                m_interval = UnityEngine.Random.Range(1.2f, 1.4f);
            } else {
                m_interval = UnityEngine.Random.Range(0.2f, 1f);
            }
		}

		// Requires m_handle to be set.
		if (m_hp == 0) {
			m_handle.SetDead ();
		}
	}

	public long getMaxHp(){
		return m_maxHp;
	}	

	public long getHp(){
		return m_hp;
	}

	public void setDead(){
	}
    
	public bool isMonster(){
		return m_isMonster;
	}
    
	public void setIsMonster(bool b){
		m_isMonster = b;
	}	

	public void UpdateHPForDisplay(){
		if(m_t > m_refreshTime){
			return;
		}
		if(Camera.main == null){
			return;
		}
		m_t += Time.deltaTime;
		m_interval -= Time.deltaTime;
		long pre = m_hpDisplay;
		Vector3 uiPoint = Camera.main.WorldToScreenPoint(m_handle.transform.position);
		int point2dX = GameUtils.TransTo2DFlashX((int)uiPoint.x);
		int point2dY = GameUtils.TransTo2DFlashY((int)uiPoint.y);
		// Once the window ends, the display snaps to the exact HP and easing stops until the next
		// setHPAndCnt.
		if(m_t > m_refreshTime){
			m_hpDisplay = m_hp;
			m_hpLast = m_hp;
			
			//更新血量的增减值
			m_hpLost = m_hpDisplay - pre;
			return;
		}
		
		// Linear interpolation example: with m_hpLast 1000, m_hp 500 and m_t 1.25 of 2.5 s, the
		// display becomes 750. m_hpLost is 750 minus the previous display, which is negative for
		// damage.
		if(m_interval < 0f){
			m_interval = UnityEngine.Random.Range(0.5f, 1f);
			// 刷新
			m_hpDisplay = (long)System.Math.Round(m_hpLast + m_t / m_refreshTime * (m_hp - m_hpLast));

			//更新血量的增减值
			m_hpLost = m_hpDisplay - pre;
		}
	}
}
