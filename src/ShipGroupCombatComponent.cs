/*
 * Holds a troop's HP and eases the displayed HP toward the latest value in random-length steps,
 * pushing each step to the ShipGroupZoom label and the battle map. setHP restarts the easing
 * window by zeroing m_t, and Update advances it until m_t passes m_refreshTime, a random 3–4
 * seconds.
 */
using UnityEngine;

public class ShipGroupCombatComponent : MonoBehaviour {
	public long m_troopID;
	public long m_hp;
	public long m_maxHp;
	public long m_hpLast;
	public int m_isCritical;
	
	public BattleObjCreatorMap shipCreatorMap;
	
	//ship battle group label
	public ShipGroupZoom shipGroup;
	
	private bool m_isMonster;
	
	bool m_isAttacker = false;
	private float m_t;
	private float m_refreshTime;
	void Awake()
	{
		shipGroup = GetComponent<ShipGroupZoom>();
		m_refreshTime = UnityEngine.Random.Range(3.0f,4.0f);
		m_hp = -1;
		m_hpDisplay = m_hp;
		// m_t starts above the largest possible m_refreshTime, so no easing runs until a later
		// setHP zeroes it. The first setHP only seeds the display.
		m_t = 5.0f;
		m_interval = 0;
		m_hpLast = -1;
	}
	
	void Update () {
		UpdateHPForDisplay();
	}
	
	private float m_interval;
	#region set or get
	public void setHP(long hp,long maxhp,int isCritical){
		m_hp = hp;
		m_maxHp = maxhp;
		m_isCritical = isCritical;
		// The first call only seeds the display. Later calls restart the easing from the shown HP,
		// with longer pauses before critical hits.
		if(m_hpLast == -1)
		{	
			m_hpDisplay = m_hp;
			m_hpLast = m_hp; 
		}else{
			m_hpLast = m_hpDisplay;
			m_t = 0;
			if(m_isCritical==1){
				m_interval = UnityEngine.Random.Range(1.2f,1.4f);
			}else{
				m_interval = UnityEngine.Random.Range(0.2f,1.0f);
			}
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
	public long getTroopID(){
		return m_troopID;
	}
	#endregion set or get
	
	#region update display
	public long m_hpDisplay;
	public long m_hpLost;
	/// <summary>
	/// Each step sets the display to a linear interpolation. With last HP 1000, target 400, window
	/// 3.5 and t = 1.75, the display becomes 1000 + 0.5·(-600) = 700. m_hpLost is the change from
	/// the previous shown value, negative on a loss. When the window ends, the display snaps to
	/// m_hp.
	/// </summary>
	public void UpdateHPForDisplay()
	{
		if(m_t > m_refreshTime)
			return;
		if(Camera.main == null || shipGroup == null || shipGroup.m_centerObj == null)
			return;
		m_t += Time.deltaTime;
		m_interval -= Time.deltaTime;
		long last = m_hpDisplay;
		
		Vector3 pos1 = Camera.main.WorldToScreenPoint(shipGroup.m_centerObj.position);
		int posX = GameUtils.TransTo2DFlashX ((int)pos1.x);
		int posY = GameUtils.TransTo2DFlashY ((int)pos1.y);
		if(m_t > m_refreshTime){
			m_hpDisplay = m_hp;
			m_hpLast = m_hp;
			m_hpLost = m_hpDisplay-last;
			if(shipGroup != null)
			{
	            shipGroup.UpdateBattleDisplayByHP(m_hp, m_maxHp, true);
				shipCreatorMap.RefreshMapBattleHp ();
			}
		}else if(m_interval<0){
			m_interval = UnityEngine.Random.Range(0.5f,1.0f);
			m_hpDisplay = Mathf.RoundToInt( m_hpLast+m_t/m_refreshTime*(m_hp-m_hpLast));
			m_hpLost = m_hpDisplay-last;
			if(shipGroup != null)
			{
				shipGroup.UpdateBattleDisplayByHP(m_hpDisplay, m_maxHp, true);
				shipCreatorMap.RefreshMapBattleHp ();
			}
		}
	}
	#endregion update display
}
