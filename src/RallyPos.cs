/*
 * Spawns boat objects at anchor transforms under this object, scales them from a zoom value, and
 * moves them between three anchor sets over several frames. Awake sizes m_rallyBoats to match
 * m_rallyPos, so every per-boat loop indexes all anchor arrays by the same slot.
 * SetRallyStateChange starts or reverses a transition, and each Update then advances m_t by m_dt.
 * While m_t is between 0 and 1, the boats are slerped between anchors. Once m_t leaves that range,
 * they snap to the end anchors and m_t returns to -1, meaning idle.
 */
using UnityEngine;
using System.Collections.Generic;

public class RallyPos : MonoBehaviour
{
	public Transform[] m_rallyPos;
	public Transform[] m_rallyNormalPos;
	public Transform[] m_rallyFarPos;
	public GameObject[] m_rallyBoats;
	public bool m_hasSetZoom = false;
	public int m_rallyTroopNum;

	public int[] m_lodList;   
	public int m_lodLevel;
	public List<ShipGroupControl> m_scaleControl;   
	public float m_flod;
	public float m_scale;

	public float m_t;
	public float m_dt;
	public RallyState m_state;

	void Awake()
	{
		m_rallyBoats = new GameObject[m_rallyPos.Length];
		// -1 marks no transition in progress, so the per-frame update does nothing.
		m_t = -1;
	}

	void Update()
	{
		UpdateRallyStateChange();
	}

	public void CreateRandomRallyBoat()
	{
		for (int i = 0; i < m_rallyBoats.Length; i++)
		{
			Object.Destroy(m_rallyBoats[i]);
		}
		// Assumes m_rallyTroopNum does not exceed m_rallyPos.Length. The integer Random.Range
		// excludes its maximum, so the type is 0 to 2 and the level is 1 to 4.
		for (int i = 0; i < m_rallyTroopNum; i++)
		{
			int bt = Random.Range(0, 3);
			int level = Random.Range(1, 5);
			GameObject myObject = UVAnimConfig.getBattleBoatObjByBoatType((UVAnimBoatType)bt, false, level);
			ObjectZoom ObjZoom = myObject.GetComponent<ObjectZoom>();
			myObject.transform.position = m_rallyPos[i].position;
			myObject.transform.rotation = m_rallyPos[i].rotation;
			myObject.transform.parent = this.transform;
			m_rallyBoats[i] = myObject;
		}
	}

	public void CreateRallyBoat(int[] rallBoats)
	{   
		int toatlTroop = rallBoats.Length;
		// Extra entries beyond the anchor count are logged and ignored.
		if (toatlTroop > m_rallyPos.Length) {
			Debug.LogError ("mistake server rally maxSTypes" + rallBoats.Length);  
			toatlTroop = m_rallyPos.Length;
		}
		for (int i = 0; i < toatlTroop; i++)
		{
			// A zero entry leaves its slot untouched.
			if (rallBoats[i]==0){
				continue;
			}
			// For example, 2003 gives 2003/1000 = 2, minus 1, so type 1, and level 3%10 = 3.
			int bt = rallBoats[i]/1000%1000-1;
			int level = rallBoats[i]%1000%10;
			GameObject myObject = UVAnimConfig.getBattleBoatObjByBoatType((UVAnimBoatType)bt, false,level);
			ObjectZoom ObjZoom = myObject.GetComponent<ObjectZoom>();
			myObject.transform.position = m_rallyPos[i].position;
			myObject.transform.rotation = m_rallyPos[i].rotation;

			myObject.transform.parent = this.transform;
			m_rallyBoats[i] = myObject;
		}
	}

	public void SetRallyBoatScale(float scale)
	{
		for (int i = 0; i < m_rallyBoats.Length; i++)
		{
			GameObject go = m_rallyBoats[i];
			if (go != null)
			{
				// For example, a scale of 2 gives a local scale of 0.8 on each axis.
				go.transform.localScale = Vector3.one * scale * 0.4f;
			}
		}
	}

	public void SetFlod(float flod)
	{
		// Scale is recomputed only when the zoom value actually changes.
		if (m_flod==flod)return;
		m_flod = flod;		
		UpdateDisPlayByLod(m_flod);
	}

	public void UpdateDisPlayByLod(float flod)
	{
		int lodLevel = GetLevelByLod(flod);
		float sScale, bScale;		
		
		ShipGroupControl sc = m_scaleControl[lodLevel];
		sScale = sc.smallScale;
		bScale = m_scaleControl[lodLevel].bigScale;
		// Linear interpolation within the band. For example, with m_lodList {100,50,20} and flod
		// 75, the level is 0, so the scale is small + (100-75)/(100-50) of the way to big.
		m_scale = sScale+(m_lodList[lodLevel]-flod)*(bScale-sScale)/(m_lodList[lodLevel]-m_lodList[lodLevel+1]);

		SetRallyBoatScale(m_scale);        
		if (m_lodLevel!=lodLevel){
			m_lodLevel=lodLevel;
		}
	}    

	public  int GetLevelByLod(float flod){
		// Assumes m_lodList is descending and has at least two entries. It returns the band whose
		// lower bound flod exceeds, or 0 when none matches.
		for (int i=1;i<m_lodList.Length;i++) {
			if (flod>m_lodList[i]){
				return i-1;
			}
		}
		return 0 ;
	}

	void UpdateRallyStateChange(){

		if (m_t < 0) return;
		m_t +=m_dt;
		if(m_t >= 1){
			for (int i = 0; i < m_rallyBoats.Length; i++){
				GameObject go = m_rallyBoats[i];
				if (go != null){
					if (m_state == RallyState.Near_Normal){
						go.transform.localPosition = m_rallyNormalPos[i].localPosition;
					} else if (m_state == RallyState.Normal_Far){
						go.transform.localPosition = m_rallyFarPos[i].localPosition;
					}
				}
			}
			m_t = -1;
		}else if(m_t <= 0){
			for (int i = 0; i < m_rallyBoats.Length; i++){
				GameObject go = m_rallyBoats[i];
				if (go != null){
					if (m_state == RallyState.Near_Normal){
						go.transform.localPosition = m_rallyPos[i].localPosition;
					} else if (m_state == RallyState.Normal_Far){
						go.transform.localPosition = m_rallyNormalPos[i].localPosition;
					}
				}
			}
			m_t = -1;
		}else {
			for (int i = 0; i < m_rallyBoats.Length; i++){
				GameObject go = m_rallyBoats[i];
				if (go != null){
					if (m_state == RallyState.Near_Normal){
						go.transform.localPosition = Vector3.Slerp(m_rallyPos[i].localPosition, m_rallyNormalPos[i].localPosition, m_t);
					} else if (m_state == RallyState.Normal_Far){
						go.transform.localPosition = Vector3.Slerp(m_rallyNormalPos[i].localPosition, m_rallyFarPos[i].localPosition, m_t);
					}
				}
			}
		}        
	}

	public void SetRallyStateChange(bool isZoomIn, RallyState rs,bool immediate=false){

		if (isZoomIn){
			// From idle, zoom-in starts at 1. Mid-transition, the current m_t is kept, so the
			// motion reverses from where it is. At 0.2 per frame, a full run takes five frames.
			if (m_t == -1){
				m_t = 1;
			}
			m_dt =-0.2f;
		}else{
			if (m_t == -1){
				m_t = 0;
			}
			m_dt = 0.2f;
		}
		m_state = rs;
		if (immediate) { 
			UpdateRallyStateChange();
		}
	}

	public void ClearAllBoats(){
		for (int i=0;i<m_rallyBoats.Length ;i++){
			GameObject go = m_rallyBoats[i];
			if (go != null){
				// Slots are nulled so the scale and move loops skip them.
				PoolManager.Despawn(go);
				m_rallyBoats[i] = null;
			}
		}
	}
}
