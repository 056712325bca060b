/*
 * Shows one ship formation. It turns a logical troop count into a smaller number of ship models
 * placed at slot transforms, rotates them with the island direction, and plays entry animations.
 * The same class serves as a resident formation and as a short-lived group entering one. SetEnter
 * hides the group and records its target and callback. Update counts enterTime down and calls
 * PlayStart. AnimCallBack counts finished animations in m_regCallback and fires the callback at
 * zero. SetCount keeps m_logicCount and m_showCount in step and creates, shows or hides models to
 * match.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A value type, so list entries are copied out, changed and written back in AddToLevelCount and
/// DeleteFromLevelCount.
/// </summary>
public struct soldierCount
{
	public int level;
	public int Count;
	public void SetCount(int c)
	{
		Count = c;
	}

}

// 送兵动画，单人
public class SendTroopGroup : MonoBehaviour {
    public int m_assetID;
    int assetMain { get { return GameUtils.GetAssetMain(m_assetID); } }
	public int m_showCount;
	public int m_logicCount;
	public List<soldierCount> m_levelCount;
	public int m_maxLevel;
	
	/// <summary>
	/// Number of entry animations still expected to report back to AnimCallBack.
	/// </summary>
	int m_regCallback;
	
	public List<GameObject> m_soldier= new List<GameObject>();
	public Transform[] m_slot;
	public Vector3 m_soldierScale;
	/// <summary>
	/// Per-ship start delays in seconds for Set mode; CheckPlay lowers them each frame.
	/// </summary>
	List<float> m_fall = new List<float>();
	
	/// <summary>
	/// Slot local positions captured once, so every rotation starts from the unrotated layout.
	/// </summary>
	SPosRotaScale[] prsSlot;
	
	MapEditor.IslandSlotDir m_dir = MapEditor.IslandSlotDir.D180;
	MapEditor.IslandSlotDir m_baseDir = MapEditor.IslandSlotDir.D180;
	
	EEnterMode enterMode = EEnterMode.Add;
	SendTroopMovingTarget.OnPosCallback animCallback = null;
	SendTroopGroup parentGroup;
	/// <summary>
	/// A value of zero or less means no start is pending; Update counts down only while it is
	/// positive.
	/// </summary>
	public float enterTime = -1;
	void Awake()
	{
		m_levelCount = new List<soldierCount>();
		m_maxLevel = 1;
	}
	
	/// <summary>
	/// Highest level that still has a positive count, never below 1; e.g. entries {level 2: 0,
	/// level 3: 5} give 3.
	/// </summary>
	void GetMaxLevel()
	{
		m_maxLevel = 1;
		
		for (int i = 0; i< m_levelCount.Count; i++)
		{
			if (m_levelCount[i].Count > 0 && m_levelCount[i].level > m_maxLevel)
			{
				m_maxLevel = m_levelCount[i].level;
			}
		}
	}
	
	int GetLCIndexByLevel(int level)
	{
		for (int i = 0; i < m_levelCount.Count; i++)
		{
			if (m_levelCount[i].level == level)
			{
				return i;
			}
		}
		return -1;
	}
	/// <summary>
	/// Adds to an existing level entry or appends a new one, so each level appears at most once in
	/// the list.
	/// </summary>
	void AddToLevelCount(int level, int count)
	{
		int index = GetLCIndexByLevel(level);
		if (index != -1)
		{
			soldierCount entry = m_levelCount[index];
			entry.SetCount(entry.Count + count);
			m_levelCount[index] = entry;
		}
		else
		{
			soldierCount sc;
			sc.level = level;
			sc.Count = count;
			m_levelCount.Add(sc);
		}
	}
	
	
	/// <summary>
	/// The level must already exist; otherwise it only logs an error and changes nothing.
	/// </summary>
	void DeleteFromLevelCount(int level, int count)
	{
		int index = GetLCIndexByLevel(level);
		if (index != -1)
		{
			soldierCount entry = m_levelCount[index];
			entry.SetCount(entry.Count - count);
			m_levelCount[index] = entry;
		}
		else
		{
			Debug.LogError("sendTroopGroup impossible here..level:" + level + " count:" + count);
		}
	}
	
	void PlayStart()
	{
		switch (enterMode)
		{
		case EEnterMode.Add:
			PlayStartAdd();
			break;
		case EEnterMode.Set:
			PlayStartSet();
			break;
		}
	}
	
	void Update()
	{
		if (enterTime > 0)
		{
			enterTime -= Time.deltaTime;
			if (enterTime <= 0)
			{
				PlayStart();
			}
		}
		
		CheckPlay();
	}

    /// <summary>
    /// Shows ceil(sqrt(count / 100)) ships, clamped to the slot count: 100 gives 1, 101 gives 2,
    /// 401 gives 3, 0 gives 0. With 5 slots, 10000 would give 10 but is clamped to 5.
    /// </summary>
    public int CalShowCount(int count)
    {
        int retCount = Mathf.CeilToInt(Mathf.Sqrt((float)count / 100));
        retCount = Mathf.Clamp(retCount, 0 , m_slot.Length);
        return retCount;
    }
	
	public void TryInitPRS()
	{
		if (prsSlot == null)
		{
			prsSlot = new SPosRotaScale[m_slot.Length];
			for (int i = 0; i < m_slot.Length; i++)
			{
				prsSlot[i] = new SPosRotaScale(m_slot[i]);
			}
		}
	}
	/// <summary>
	/// Ship i is placed from slot i's original position, and every slot transform is rotated too,
	/// so GetNextPos returns rotated positions.
	/// </summary>
	public void RotDir(MapEditor.IslandSlotDir dir)
	{		
		if (m_dir == dir)
		{
			return;
		}

		m_dir = dir;
		
		TryInitPRS();
		for(int i=0; i<m_soldier.Count; i++)
		{
			SetCityDir(m_soldier[i].transform, prsSlot[i], m_dir);
		}
		
		for(int i=0; i<m_slot.Length; i++)
		{
			SetCityDir(m_slot[i], prsSlot[i], m_dir);
		}
	}
	
	/// <summary>
	/// Picks the formation slot where the next entering group lands. If m_showCount squared equals
	/// m_logicCount, or in FTE, it is the slot after the last shown one, capped at the last slot.
	/// Otherwise it is the last shown slot. Example: 2 shown and 4 logical give slot 2; 2 shown and
	/// 3 logical give slot 1.
	/// </summary>
	public Vector3 GetNextPos()
	{
		int showIndex = 0;
		if (m_showCount == 0)
		{
			showIndex = 0;
		}
        // 需要额外特殊处理的FTE(指纯新手引导) 因为没有第一次接口传面板总人数信息所以按这个逻辑会出错
		else if (m_showCount * m_showCount == m_logicCount || SendTroopControl.GetIsInFTE())
		{
			showIndex = Mathf.Min(m_showCount, m_slot.Length-1);
		}
		else
		{
			showIndex = m_showCount -1;
		}

		return m_slot[showIndex].localPosition;
	}
	
	/// <summary>
	/// True when nothing is shown, or when the square test from GetNextPos passes and a free slot
	/// remains; e.g. with 5 slots, 5 shown and 25 logical, the index is capped at 4 and the result
	/// is false.
	/// </summary>
	public bool IsBottomEmpty()
	{
		int showIndex = 0;
		if (m_showCount == 0)
		{
			return true;
		}
		else if (m_showCount * m_showCount == m_logicCount)
		{
			showIndex = Mathf.Min(m_showCount, m_slot.Length-1);
			if (showIndex == m_showCount)
			{
				return true;
			}
		}
		return false;
	}
	
	public void SetCityDir(Transform t, SPosRotaScale prs, MapEditor.IslandSlotDir dir)
	{
		Vector3 center = SendTroopControl.GetSoldierAngle(dir);			
		Vector3 v2 = GameUtils.RotatePointAroundPivot(prs.localPosition , Vector3.zero, center);			
		t.localPosition = v2;
		t.localEulerAngles = center;
	}
	
	/// <summary>
	/// Hides the group until PlayStart; the target formation and callback must be set here before
	/// enterTime runs out, because PlayStart and AnimCallBack read them.
	/// </summary>
	public void SetEnter(SendTroopGroup stg, EEnterMode mode, SendTroopMovingTarget.OnPosCallback callback)
	{
		GameUtils.SetVisible(gameObject, false);
		enterMode = mode;
		parentGroup = stg;
		animCallback = callback;
	}
	
	/// <summary>
	/// Offsets the group by the target formation's root position plus the distance from that
	/// formation's first slot to its next slot, so this group's ships line up at that slot. Active
	/// ships are then hidden and given delays of 0, 0.1, 0.2 s and so on, and m_regCallback counts
	/// them.
	/// </summary>
	public void PlayStartSet()
	{
		GameUtils.SetVisible(gameObject, true);
		RotDir(parentGroup.m_dir);
		
		transform.localPosition = parentGroup.GetNextPos() + parentGroup.transform.parent.localPosition 
			- parentGroup.m_slot[0].transform.localPosition;
		
		m_regCallback = 0;
		m_fall.Clear();
        for (int i = 0; i < m_soldier.Count; i++)
		{
			SendTroopAnimation sta = m_soldier[i].GetComponent<SendTroopAnimation>();
			if (sta.isActiveAndEnabled)
			{
				sta.gameObject.SetActive(false);
				//船之间的间隔
				m_fall.Add(i*0.1f);
				m_regCallback ++;
			}
		}

	}
	
	
	/// <summary>
	/// Only the first m_showCount ships that have a delay are checked. A ship fires on the frame
	/// its delay goes from non-negative to zero or below; after that the delay stays negative, so
	/// each ship drops once.
	/// </summary>
	public void CheckPlay()
	{
        for (int i = 0; i < m_soldier.Count; i++)
		{
			
			if (i < m_showCount && i < m_fall.Count)
			{
				if (m_fall[i] >= 0 && m_fall[i] - Time.deltaTime <= 0)
				{
					SendTroopAnimation sta = m_soldier[i].GetComponent<SendTroopAnimation>();
					sta.gameObject.SetActive(true);					
					sta.PlayAnim(ESendTroopAnim.Fall, AnimCallBack);		
				}
				m_fall[i] = m_fall[i] - Time.deltaTime;
			}
		}
	}
	
	/// <summary>
	/// Same start as CheckPlay but driven by a coroutine delay; it stops if the animation component
	/// was destroyed while waiting.
	/// </summary>
	public IEnumerator PlayAnim(SendTroopAnimation sta, float delay = 0)
	{
		yield return new WaitForSeconds(delay);
		if (sta == null || sta.gameObject == null)
		{
			yield break;
		}
		sta.gameObject.SetActive(true);					
		sta.PlayAnim(ESendTroopAnim.Fall, AnimCallBack);		
	}
	
	/// <summary>
	/// All active ships start at once. They use Fall if the target formation's next slot is empty
	/// and Fall2 otherwise.
	/// </summary>
	public void PlayStartAdd()
	{
		GameUtils.SetVisible(gameObject, true);
		RotDir(parentGroup.m_dir);		
		
		transform.localPosition = parentGroup.GetNextPos() + parentGroup.transform.parent.localPosition 
			- parentGroup.m_slot[0].transform.localPosition;
		
		m_regCallback = 0;
		
		for(int i=0; i<m_soldier.Count; i++)
		{			
			SendTroopAnimation sta = m_soldier[i].GetComponent<SendTroopAnimation>();
			if (sta.isActiveAndEnabled)
			{
				if (parentGroup.IsBottomEmpty())
				{
					sta.PlayAnim(ESendTroopAnim.Fall, AnimCallBack);
				}
				else
				{
					sta.PlayAnim(ESendTroopAnim.Fall2, AnimCallBack);
				}
				m_regCallback ++;
			}			
		}
	}
	
	/// <summary>
	/// Every fall plays the water wave effect. In Add mode the end of a fall snaps the ship to
	/// height 0 and starts Shake without counting down, so the group is done only after each Shake
	/// also reports back. In Set mode the fall end counts down directly. At zero the callback runs,
	/// and it destroys this group.
	/// </summary>
	public void AnimCallBack(SendTroopAnimation sender, ESendTroopAnim sta)
	{
        if(sta == ESendTroopAnim.Fall || sta == ESendTroopAnim.Fall2)
		{
			//播放掉落效果
			sender.PlayEffect(ESendTroopEffect.Wave);
		}
		
		if (enterMode == EEnterMode.Add)
		{
			if (sta == ESendTroopAnim.Fall || sta ==ESendTroopAnim.Fall2)
			{
				//如果是掉落结束，先设置高度，再播放摇晃
				Transform trans = sender.gameObject.transform;
				trans.localPosition = new Vector3(trans.localPosition.x, 0, trans.localPosition.z);
				sender.PlayAnim(ESendTroopAnim.Shake, AnimCallBack);	
				return;
			}
		}
		m_regCallback -- ;
		if (m_regCallback == 0)
		{
			animCallback(this);
		}
	}
	
	public void PlayEndEnter()
	{
		
	}
	
	/// <summary>
	/// Tail shakes ship m_showCount - 1, so at least one ship must be shown; both callers call
	/// SetCount first so the new ship is included.
	/// </summary>
	public void  Shake(EShake shake)
	{
		if (shake == EShake.All)
		{
			for(int i=0; i<m_showCount; i++)
			{
				GameObject soldier = m_soldier[i];
				SendTroopAnimation sta = soldier.GetComponent<SendTroopAnimation>();
				sta.PlayAnim(ESendTroopAnim.Shake, null);
				sta.PlayEffect(ESendTroopEffect.Wave);
			}
		}
		else if (shake == EShake.Tail)
		{
			GameObject soldier = m_soldier[m_showCount-1];
			SendTroopAnimation sta = soldier.GetComponent<SendTroopAnimation>();
			sta.PlayAnim(ESendTroopAnim.Shake, null);
			sta.PlayEffect(ESendTroopEffect.Wave);

		}
	}

    /// <summary>
    /// Saves the count first because RemoveShipModel zeroes m_logicCount; the zero also means
    /// SetCount's unchanged-count check does not skip the rebuild with the new asset.
    /// </summary>
    public void UpdateShipModel(int assetID)
    {
        m_assetID = assetID;
        int count = m_logicCount;
        RemoveShipModel();
        SetCount(count);
    }

	/// <summary>
	/// Destroys the models instead of hiding them, so the next SetCount builds new ones.
	/// </summary>
	public void RemoveShipModel()
	{
		m_logicCount = 0;
		m_showCount = 0;
		for(int i=0; i<=m_soldier.Count - 1; i++)
		{
			GameUtils.SetVisible(m_soldier[i], false);
			Destroy(m_soldier[i]);
		}
		m_soldier.Clear();
	}
	// 改变兵的数量 改变的是外观船模型数量
	public void SetCount(int count , bool isPlay = true)
	{
		// Returns early when the count is unchanged. In FTE every unit gets its own model. If the
		// number of shown ships doesn't change, only the logical count is updated. Otherwise
		// missing models are created, the first showCount are shown, and the rest are hidden but
		// kept for reuse.
		if (count == m_logicCount)
		{
			return;
		}
		int oldShowCount = m_showCount;
		int showCount = CalShowCount(count);
        if (SendTroopControl.GetIsInFTE()) { showCount = count; }
        //如果计算结果是要显示的数量和当前显示数量一致，只重设逻辑数量
		if (showCount == m_showCount)
		{
			m_logicCount = count;
			m_showCount = showCount;
			return;
		}
		
		TryInitPRS();//保存相对地点
		
		
		int idx = LayerMask.NameToLayer("SendTroop");
		//如果是增加需要显示的数量
		if (showCount > m_soldier.Count)
		{
			// i keeps the starting model count and j counts new ones; e.g. 2 existing and
			// showCount 4 create two models, placed at slots 2 and 3.
			for (int i = m_soldier.Count, j=0; j<showCount-i; j++)
			{
                UVAnimBoatType type = GameUtils.GetBoatType(m_assetID);
                int level = GameUtils.GetBoatLevel(m_assetID);
                GameObject soldierObj = UVAnimConfig.getBattleBoatObjByBoatType(type, false, level);

				Common.TraverseSetLayer(soldierObj, idx);
				Transform soldierT = soldierObj.transform;
				soldierT.parent = transform;
				soldierT.localPosition = prsSlot[m_soldier.Count].localPosition;
				soldierT.localScale = m_soldierScale;
				SetCityDir(soldierT, prsSlot[j], m_dir);
				m_soldier.Add(soldierObj);
			}
		}
		
		for(int i=0; i<m_soldier.Count; i++)
		{
			GameObject soldier = m_soldier[i];
			if (i < showCount)
			{
				GameUtils.TrySetAcitve(soldier, true);
				soldier.GetComponent<SendTroopAnimation>().EnableAnima(true);
				// Shown ships are placed from their slot again, because they may have moved since
				// they were hidden.
				SetCityDir(soldier.transform, prsSlot[i], m_dir);
                soldier.GetComponent<UVMoveComponent>().UpdateShipMat();
                soldier.GetComponent<P_MapMonsterChangeMat>().m_anim.PlayStop(false);
			}
			else
			{
				GameUtils.TrySetAcitve(soldier, false);
				soldier.GetComponent<SendTroopAnimation>().EnableAnima(false);
			}
		}
		
		m_logicCount = count;
		m_showCount = showCount;
		
		return;
	}
}
