/*
 * Shows and removes a protective shield effect around a troop group. SetTroopBuffsShow(1) plays a
 * short show effect, marks skill protection with an energy shield and starts a 0.6-second timer.
 * When the timer runs out, Update places a lasting idle cover at the troop centre.
 * SetTroopBuffsShow(0) destroys that cover and plays a break effect, and GetShowProCoverObj
 * instantiates a cover prefab chosen by battle kind and cover stage.
 */
using System;
using UnityEngine;

public class FVTroopGroupBuffHandle : MonoBehaviour
{
	public FVTroopGroupHandle m_handle;

	public GameObject showProCover;

	public float coverShowTime;

	public bool m_isBeProtectBySkill;

	private ShieldType m_shieldTypeBySkill;

	public bool m_isBeProtectByMan;

	private ShieldType m_shieldTypeByMan;

	public FVMothershipWeaponBase[] m_proManWeapon;

	public bool m_isBeProtectByGod;

	private ShieldType m_shieldTypeByGod;

	public FVMothershipWeaponBase[] m_proGodWeapon;

	public bool m_isBeProtectByMachine;

	private ShieldType m_shieldTypeByMachine;

	public FVMothershipWeaponBase[] m_proMachineWeapon;
    /// <summary>
    /// 常规战斗护盾
    /// </summary>
	public GameObject[] proCoverListNormal;

    /// <summary>
    /// 无尽战场护盾
    /// </summary>
	public GameObject[] proCoverListMonster;
    /// <summary>
    /// 关卡星团
    /// </summary>
	public GameObject[] proCoverListChapter;
    /// <summary>
    /// 超级玛琳戴尔
    /// </summary>
	public GameObject[] proCoverListWorldBoss;


	/// <summary>
	/// Indexes the chosen list by the cover type's integer value, so each list needs an entry for
	/// every stage; unlisted troop types fall back to the normal list.
	/// </summary>
	public GameObject GetShowProCoverObj(FVTroopGroupHandle.CoverTroopType troopType, FVTroopGroupHandle.CoverType coverType)
	{
		GameObject prefab = null;
		switch (troopType)
		{
		case FVTroopGroupHandle.CoverTroopType.WorldBoss:
			prefab = proCoverListWorldBoss[(int)coverType];
			break;
		case FVTroopGroupHandle.CoverTroopType.Monster:
			prefab = proCoverListMonster[(int)coverType];
			break;
		case FVTroopGroupHandle.CoverTroopType.Chapter:
			prefab = proCoverListChapter[(int)coverType];
			break;
		default:
			prefab = proCoverListNormal[(int)coverType];
			break;
		}
		return UnityEngine.Object.Instantiate(prefab) as GameObject;
	}

	public void DestroyBuffs()
	{
		if (showProCover != null)
		{
			UnityEngine.Object.Destroy(showProCover);
			showProCover = null;
		}
	}

	public void SetTroopBuffsShow(int coverType = 0)
	{
		// Acts only while no cover exists; UpdateCoverShowTime creates the visible cover later.
		if (coverType == 1 && showProCover == null)
		{
			GameObject showObj = m_handle.GetShowObj(FVTroopGroupHandle.CoverType.Show);
			showObj.transform.position = m_handle.troopCenterPos;
			showObj.transform.localScale = Vector3.one;
			// The short show and break effects destroy themselves after one second.
			UnityEngine.Object.Destroy(showObj, 1f);
			coverShowTime = 0.6f;
			m_isBeProtectBySkill = true;
			m_shieldTypeBySkill = ShieldType.Energy;
		}
		else if (coverType == 0 && showProCover != null)
		{
			// Removal needs an existing cover; a break effect then plays at the troop centre.
			UnityEngine.Object.Destroy(showProCover);
			showProCover = null;
			GameObject showObj2 = m_handle.GetShowObj(FVTroopGroupHandle.CoverType.Boom);
			showObj2.transform.position = m_handle.troopCenterPos;
			showObj2.transform.localScale = Vector3.one;
			UnityEngine.Object.Destroy(showObj2, 1f);
			m_isBeProtectBySkill = false;
		}
	}

	private void UpdateCoverShowTime()
	{
		if (coverShowTime > 0f)
		{
			coverShowTime -= Time.deltaTime;
			// Fires once when the countdown drops below zero; -1 stops further checks.
			if (coverShowTime < 0f)
			{
				showProCover = m_handle.GetShowObj(FVTroopGroupHandle.CoverType.Idle);
				showProCover.transform.position = m_handle.troopCenterPos;
				showProCover.transform.localScale = Vector3.one;
				coverShowTime = -1f;
			}
		}
	}

	private void Update()
	{
		UpdateCoverShowTime();
	}

	/// <summary>
	/// Lets the caller keep the cover on the troop as it moves; does nothing before the cover
	/// exists.
	/// </summary>
	public void SetCoverPos(Vector3 cPos)
	{
		if (showProCover != null)
		{
			showProCover.transform.position = cPos;
		}
	}
}
