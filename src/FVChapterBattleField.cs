/*
 * Lays out one defending troop and any number of attacking troops around this object's transform,
 * spawns their squads and flagships from incoming battle data, and routes attack and skill events
 * between the two sides. GetBattlePosInfo lazily spawns two pooled prefabs: one supplies the
 * formation offsets and reference points, the other supplies the battle slots with their positions
 * and rotations. Each attacking troop ID is bound once to a slot index, and the formation and
 * centre positions for each index are cached in dictionaries until CleanAllBoats and
 * ResetBattlePosInfo clear them. A round runs StartBattleRefresh, then the create calls, then
 * EndBattleRefresh. EndBattleRefresh sets m_hasCreateBoats, so later create calls only update HP
 * and buffs, and attack events start to take effect. OnSpawn and OnDespawn bracket each pooled
 * use, and OnDespawn returns every spawned child to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class FVChapterBattleField : MonoBehaviour
{
	/// <summary>
	/// Stays false until the first EndBattleRefresh after a spawn or despawn. While it is false,
	/// create calls build new units and SetMapBattleAttack drops its events. Once it is true,
	/// create calls with isStart false only refresh units that already exist.
	/// </summary>
	public bool m_hasCreateBoats;

	public bool m_hasCreateMSBoats;

	public List<Vector3[]> AttackPos;

	public Vector3[] DefendPos;

	public Vector3[] AtkTroopCenterPos;

	/// <summary>
	/// Parent of the per-troop anchor transforms made by GetAtkTransByTroopID. SetBattlePosInfo
	/// creates it and ResetBattlePosInfo destroys it.
	/// </summary>
	public Transform atkTran;

	/// <summary>
	/// Anchor for the defending units. When an attacking flagship is created, its yaw is set to
	/// that attacker's slot rotation plus 180 degrees, so the defender faces the attacker.
	/// </summary>
	public Transform defTran;

	public Vector3 posReinforce;

	/// <summary>
	/// Formation offsets, one per unit position, read from the position prefab. Its length sizes
	/// every formation array in this class. Index 4 is read as the flagship centre, so it needs at
	/// least five entries.
	/// </summary>
	public Vector3[] posOff;

	/// <summary>
	/// Offset from a slot to its troop centre. GetTroopCenterPosByIndex rotates it by the slot's
	/// yaw; the defender uses it unrotated.
	/// </summary>
	public Vector3 posCenterOff;

	public Vector3 proLPos;

	public Vector3 proRPos;

	/// <summary>
	/// Yaw in degrees for each battle slot index, sized to the slot count in GetBattlePosInfo.
	/// GetCurPosByIndex fills it lazily, so an entry reads 0 until that index's positions have been
	/// built.
	/// </summary>
	public float[] curRotate;

	public FVBatllePosAutoCalc battlePoint;

	/// <summary>
	/// Cache from slot index to world formation positions, filled by GetCurPosByIndex.
	/// </summary>
	public Dictionary<int, Vector3[]> IndexToPos;

	/// <summary>
	/// Cache from slot index to troop centre, filled by GetTroopCenterPosByIndex.
	/// </summary>
	public Dictionary<int, Vector3> IndexToCenterPos;

	/// <summary>
	/// Defender world positions: posOff shifted by this object's position, with no rotation.
	/// SetDefendPos rebuilds it, and it is null between OnSpawn and the next GetBattlePosInfo.
	/// </summary>
	public Vector3[] curDenfendPos;

	public string m_prefabName = string.Empty;

	private bool m_isAtkFake;

	private bool m_isDefFake;

	public GameObject BattlePostion;

	public long battleID;

	public int errSoliderType;

	public double errBattleID;

	public int m_battleDir;

	public int m_towerType;

	private bool m_isSpawned;

	private long m_lastBattleID;

	/// <summary>
	/// Vertical lift added to aim points aimed at the defender and to the defending troop's centre.
	/// </summary>
	private Vector3 m_beAttackOffPos = new Vector3(0f, 0.36f, 0f);

	public bool m_isTower;

	public bool m_isNeedSetDir;

	private Quaternion m_lastDir;

	public int m_tempIndex;

	/// <summary>
	/// Binds each attacking troop to a slot index. While an entry exists, battlePoint has that slot
	/// marked occupied.
	/// </summary>
	public Dictionary<long, int> TroopIDToIndex;

	public Dictionary<long, Transform> TroopIDToAtkTrans;

	/// <summary>
	/// Attacking troops keyed by troop ID. Only GetTroopByTroopId with isCreat true adds to it.
	/// </summary>
	public Dictionary<long, FVTroopGroupHandle> AttackTroopList;

	/// <summary>
	/// The single defending troop, spawned with group ID 0 by CreatDefendTroop.
	/// </summary>
	public FVTroopGroupHandle DefendTroop;

	public ForDemoFakeBase m_myBase;

	/// <summary>
	/// Flagships waiting for UpdateMainShipSkill to cast them one by one. StartBattleRefresh clears
	/// it each round.
	/// </summary>
	public List<FVMotherShipHandle> battleSkillBoats = new List<FVMotherShipHandle>();

	/// <summary>
	/// Hidden while the position prefabs exist and shown again by CleanAllBoats.
	/// </summary>
	public GameObject m_mesh;

	/// <summary>
	/// Seconds elapsed in the current skill window. EndBattleRefresh resets it to zero.
	/// </summary>
	private float m_t;

	/// <summary>
	/// Length of the skill window in seconds, set to 5 in Awake.
	/// </summary>
	private float m_refreshTime;

	/// <summary>
	/// Countdown to the next queued flagship cast, reset to m_refreshTime divided by the queue
	/// length.
	/// </summary>
	private float m_interval;

	public Camera skillCamera;

	/// <summary>
	/// Static and shared by every field. SetTroopPause calls it directly, so it must be assigned
	/// before that method runs.
	/// </summary>
	public static ScreenFadeBattle m_screenFade;

	/// <summary>
	/// Builds every lookup dictionary. The other methods use them without null checks, so this must
	/// run first.
	/// </summary>
	private void Awake()
	{
		m_refreshTime = 5f;
		m_isSpawned = false;
		m_lastBattleID = 0L;
		TroopIDToIndex = new Dictionary<long, int>();
		TroopIDToAtkTrans = new Dictionary<long, Transform>();
		IndexToPos = new Dictionary<int, Vector3[]>();
		IndexToCenterPos = new Dictionary<int, Vector3>();
		AttackTroopList = new Dictionary<long, FVTroopGroupHandle>();
	}

	/// <summary>
	/// Does nothing while the camera is disabled. Otherwise it copies the main camera's settings,
	/// clears only depth so the main image stays underneath, and draws just the SkillBoat layer on
	/// top. skillCamera must already exist, which SetBattleSkillCamera provides.
	/// </summary>
	private void SetSkillCameraAttr()
	{
		if (skillCamera.enabled)
		{
			skillCamera.CopyFrom(MainCameraController.Instance.m_mainCamera);
			skillCamera.clearFlags = CameraClearFlags.Depth;
			skillCamera.nearClipPlane = 3f;
			skillCamera.depth = 10f;
			skillCamera.cullingMask = 1 << LayerMask.NameToLayer("SkillBoat");
		}
	}

	/// <summary>
	/// Creates the skill camera under this object's grandparent, disabled, so SetSkillCameraAttr
	/// skips it until something enables it.
	/// </summary>
	public void SetBattleSkillCamera()
	{
		GameObject skillCamObj = new GameObject("skillCam");
		skillCamObj.transform.parent = base.transform.parent.parent;
		skillCamera = skillCamObj.AddComponent<Camera>();
		skillCamera.enabled = false;
	}

	/// <summary>
	/// Clears the manager's headquater reference when it points at this field, so the manager does
	/// not keep a destroyed object.
	/// </summary>
	public void OnDestroy()
	{
		if (WorldMapMgr.getInstance().headquater == this)
		{
			WorldMapMgr.getInstance().headquater = null;
		}
	}

	/// <summary>
	/// Starts a pooled use with no boats created. curDenfendPos is nulled, so defender positions
	/// must be rebuilt by GetBattlePosInfo before a defending unit is placed.
	/// </summary>
	public void OnSpawn()
	{
		m_hasCreateBoats = false;
		m_isSpawned = true;
		m_lastBattleID = 0L;
		curDenfendPos = null;
	}

	/// <summary>
	/// CleanAllBoats runs first, while the slot and troop maps are still filled. The reset then
	/// restores the main ship visibility that GetBattlePosInfo turned off.
	/// </summary>
	public void OnDespawn()
	{
		CleanAllBoats();
		m_battleDir = 1;
		m_tempIndex = 0;
		m_hasCreateBoats = false;
		m_isNeedSetDir = false;
		m_isTower = false;
		m_towerType = 0;
		m_isSpawned = false;
		Singleton<BattleChapterSceneMgr>.Instance.SetMainShipVisable(true);
	}

	private void LateUpdate()
	{
		if (m_isSpawned)
		{
		}
	}

	/// <summary>
	/// Acts only for a new attacking troop. In the tutorial battle the group simply starts
	/// attacking where it is. Otherwise the map key is decoded to a centre, a rotated formation is
	/// built into a temporary array, the group is placed at entry soldierIndex, and it is sent
	/// toward targetTrans. soldierIndex must be below posOff.Length.
	/// </summary>
	public void JudgeBoatGroupMove(long troopid, FVShipGroupHandle boatGroup, Transform targetTrans, int soldierIndex, bool isattacker, bool ismonster, bool isNewTroop, int inBattlePos, int posIndex)
	{
		if (!isNewTroop)
		{
			return;
		}
		if (isattacker)
		{
			if (TutorialMgr.getInstance().GetInTutorialMapBattleNew())
			{
				boatGroup.m_display.StartAttack();
				return;
			}
			// The key decodes to x and z; y is fixed at 0.
			WorldMapConfig.DecMapKey(inBattlePos, out float posx, out float posz);
			Vector3[] array = new Vector3[posOff.Length];
			Vector3 centerPos = new Vector3(posx, 0f, posz);
			// curRotate[posIndex] is still 0 if GetCurPosByIndex has not yet run for that slot.
			SetPosByCenterPos(array, centerPos, curRotate[posIndex]);
			boatGroup.transform.position = array[soldierIndex];
			boatGroup.m_display.SetMoveToTarget(targetTrans);
			boatGroup.m_display.SetMoveAttackPauseState(false);
			boatGroup.m_display.ForceUpdate();
		}
	}

	/// <summary>
	/// Flagship counterpart of JudgeBoatGroupMove. It uses the same decoded centre and rotation and
	/// the same pos bound, but it does nothing at all during the tutorial battle.
	/// </summary>
	public void JudgeMotherShipMove(long troopid, FVMotherShipHandle mShip, Transform targetTrans, int pos, bool isattacker, bool ismonster, bool isNewTroop, int inBattlePos, int posIndex)
	{
		if (isNewTroop && isattacker && !TutorialMgr.getInstance().GetInTutorialMapBattleNew())
		{
			WorldMapConfig.DecMapKey(inBattlePos, out float posx, out float posz);
			Vector3[] array = new Vector3[posOff.Length];
			Vector3 centerPos = new Vector3(posx, 0f, posz);
			SetPosByCenterPos(array, centerPos, curRotate[posIndex]);
			mShip.transform.position = array[pos];
			mShip.SetMoveToTarget(targetTrans);
		}
	}

	/// <summary>
	/// Returns at once if the position prefabs were never spawned. Slots are freed in battlePoint
	/// before it goes back to the pool, so the pooled instance returns with no occupied marks.
	/// ResetBattlePosInfo runs only after that loop, because it clears TroopIDToIndex, which the
	/// loop reads.
	/// </summary>
	private void CleanAllBoats()
	{
		if (BattlePostion == null)
		{
			return;
		}
		foreach (KeyValuePair<long, int> item in TroopIDToIndex)
		{
			battlePoint.SetPosHasTroop(item.Value, false);
		}
		TroopIDToAtkTrans.Clear();
		PoolManager.Despawn(BattlePostion);
		PoolManager.Despawn(battlePoint.gameObject);
		ResetBattlePosInfo();
		// Every attacking troop object goes back to the pool before the map is cleared, so no
		// handle outlives this call.
		if (AttackTroopList.Count > 0)
		{
			foreach (KeyValuePair<long, FVTroopGroupHandle> attackTroop in AttackTroopList)
			{
				PoolManager.Despawn(attackTroop.Value.gameObject);
			}
			AttackTroopList.Clear();
		}
		if (DefendTroop != null)
		{
			PoolManager.Despawn(DefendTroop.gameObject);
			DefendTroop = null;
		}
		m_isAtkFake = false;
		m_isDefFake = false;
		errSoliderType = 0;
		errBattleID = 0.0;
		m_tempIndex = 0;
		if (m_mesh != null)
		{
			Common.SetObjectVisible(m_mesh.transform, true);
		}
	}

	/// <summary>
	/// Destroying atkTran also destroys each per-troop anchor parented under it, which is why
	/// TroopIDToAtkTrans is cleared here as well. It dereferences atkTran and defTran, so it may
	/// only run after SetBattlePosInfo has created them.
	/// </summary>
	public void ResetBattlePosInfo()
	{
		BattlePostion = null;
		TroopIDToIndex.Clear();
		TroopIDToAtkTrans.Clear();
		IndexToPos.Clear();
		IndexToCenterPos.Clear();
		Object.Destroy(atkTran.gameObject);
		atkTran = null;
		Object.Destroy(defTran.gameObject);
		defTran = null;
	}

	/// <summary>
	/// Builds or refreshes one squad at formation position pos. It resolves the side's troop, then
	/// either creates a squad group, places it and applies its display, HP and buffs, or, after the
	/// first round, updates the existing squad's HP and buffs only.
	/// </summary>
	public void MapBattleCreateBoat(long troopID, int soldiertype, long hp, long maxhp, bool isattacker, bool ismonster, bool isStart, long[] disData, long boatCount, int maxLevel, int[] groupBuffs, long[] buffsValues, int troopBuff, string pName, int icon, int srcPos, int inBattlePos, int owner = 0, int pos = 0, bool isMiss = false, long atkHp = 0L)
	{
		if (BattlePostion == null)
		{
			GetBattlePosInfo();
		}
		// Takes the thousands digit minus one. For example, 12345 / 1000 = 12, 12 % 10 = 2, and 2
		// - 1 gives boat type 1; a thousands digit of 0 gives -1.
		int boatType = soldiertype / 1000 % 10 - 1;
		FVTroopGroupHandle fVTroopGroupHandle = null;
		if (isattacker)
		{
			// An attacking troop is spawned on demand only when hp > 0, so a dead troop's first
			// report creates nothing.
			bool bIsCanReinForce = hp > 0;
			fVTroopGroupHandle = GetTroopByTroopId(AttackTroopList, troopID, bIsCanReinForce);
			if (fVTroopGroupHandle == null)
			{
				return;
			}
		}
		else
		{
			if (DefendTroop == null)
			{
				return;
			}
			fVTroopGroupHandle = DefendTroop;
		}
		FVShipGroupHandle fVShipGroupHandle = null;
		if (isStart || !m_hasCreateBoats)
		{
			// A unit reported with no HP is not built at all.
			if (hp < 1)
			{
				return;
			}
			fVTroopGroupHandle.SetTroopPlayerInfo(pName, icon, isattacker, owner);
			fVTroopGroupHandle.isMonster = ismonster;
			Transform anchorTrans = null;
			if (isattacker)
			{
				fVShipGroupHandle = FVBattleConfig.getBattleBoatGroupByBoatType((UVAnimBoatType)boatType, isattacker).GetComponent<FVShipGroupHandle>();
				FVShipGroupDisplay display = fVShipGroupHandle.m_display;
				display.pos = pos;
				display.m_isMonster = ismonster;
				display.m_isAttacker = isattacker;
				// Any squad already at pos is removed first, so a repeated report replaces the
				// unit rather than adding a second one.
				if (fVTroopGroupHandle.GetShipGroupByPos(pos) != null)
				{
					fVTroopGroupHandle.RemoveShipGroupByPos(pos);
				}
				fVTroopGroupHandle.SetShipGroupByPos(pos, fVShipGroupHandle, hp, atkHp);
				FVShipGroupCombatComponent combat = fVShipGroupHandle.m_combat;
				display.InitDisplayData(disData, boatCount);
				combat.setHPAndCnt(hp, maxhp, 0, boatCount);
				// The slot is chosen once per troop from srcPos and then reused from the cache.
				// GetCurPosByIndex must run before curRotate is read for that index, because it is
				// what fills that entry.
				int indexByTroopID = GetIndexByTroopID(troopID, srcPos);
				Vector3[] curPosByIndex = GetCurPosByIndex(indexByTroopID);
				anchorTrans = GetAtkTransByTroopID(troopID);
				// pos indexes the formation offsets from posOff. It must be below posOff.Length,
				// or the array access throws.
				anchorTrans.position = curPosByIndex[pos];
				anchorTrans.rotation = Quaternion.Euler(0f, curRotate[indexByTroopID], 0f);
				Vector3 troopCenterPosByIndex = GetTroopCenterPosByIndex(indexByTroopID);
				fVTroopGroupHandle.SetTroopCenterPos(troopCenterPosByIndex, battlePoint.GetBattlePosByIndex(indexByTroopID));
				fVTroopGroupHandle.SetTroopProPos(proLPos, proRPos, curRotate[indexByTroopID], battlePoint.GetBattlePosByIndex(indexByTroopID));
				// The squad copies the anchor's pose and is then parented under its troop object.
				fVShipGroupHandle.transform.position = anchorTrans.position;
				fVShipGroupHandle.transform.rotation = anchorTrans.rotation;
				fVShipGroupHandle.transform.parent = fVTroopGroupHandle.transform;
				fVShipGroupHandle.m_lodSG.isNeedUpdateOnce = true;
				CameraUtils.Instance.ForceUpdateLod(fVShipGroupHandle.m_lodSG);
				fVTroopGroupHandle.SetTroopBuffsShow(troopBuff);
				fVShipGroupHandle.SetShipGroupBuffs(groupBuffs);
				fVShipGroupHandle.SetBuffsValues(buffsValues);
				fVShipGroupHandle.SetMissShow(isMiss);
				fVShipGroupHandle.m_handle = fVTroopGroupHandle;
				fVShipGroupHandle.m_pos = pos;
				fVTroopGroupHandle.SetTroopInfoBarMove(posOff, curRotate[indexByTroopID], posCenterOff);
				display.StartAttack();
			}
			else
			{
				fVTroopGroupHandle.SetTroopCenterPos(base.transform.position + m_beAttackOffPos, base.transform.position + m_beAttackOffPos);
				fVTroopGroupHandle.SetTroopProPos(proLPos, proRPos, 0f, base.transform.position);
				fVTroopGroupHandle.SetDefendHpInfo(hp, atkHp, maxhp);
				fVShipGroupHandle = FVBattleConfig.getBattleBoatGroupByBoatType((UVAnimBoatType)boatType, isattacker).GetComponent<FVShipGroupHandle>();
				FVShipGroupDisplay display = fVShipGroupHandle.m_display;
				display.pos = pos;
				display.m_isMonster = ismonster;
				display.m_isAttacker = isattacker;
				if (fVTroopGroupHandle.GetShipGroupByPos(pos) != null)
				{
					fVTroopGroupHandle.RemoveShipGroupByPos(pos);
				}
				fVTroopGroupHandle.SetShipGroupByPos(pos, fVShipGroupHandle, hp, atkHp);
				FVShipGroupCombatComponent combat = fVShipGroupHandle.m_combat;
				display.InitDisplayData(disData, boatCount);
				combat.setHPAndCnt(hp, maxhp, 0, boatCount);
				anchorTrans = defTran;
				// Defending squads use the unrotated curDenfendPos, taking their facing from
				// defTran.
				anchorTrans.position = curDenfendPos[pos];
				Vector3 troopCenterPos = posCenterOff + base.transform.position;
				fVTroopGroupHandle.SetTroopCenterPos(troopCenterPos, base.transform.position);
				fVTroopGroupHandle.SetTroopProPos(proLPos, proRPos, 0f, base.transform.position);
				fVShipGroupHandle.transform.position = anchorTrans.position;
				fVShipGroupHandle.transform.rotation = anchorTrans.rotation;
				fVShipGroupHandle.transform.parent = fVTroopGroupHandle.transform;
				display.StartAttack();
				fVShipGroupHandle.m_lodSG.isNeedUpdateOnce = true;
				CameraUtils.Instance.ForceUpdateLod(fVShipGroupHandle.m_lodSG);
				fVTroopGroupHandle.SetTroopBuffsShow(troopBuff);
				fVShipGroupHandle.SetShipGroupBuffs(groupBuffs);
				fVShipGroupHandle.SetBuffsValues(buffsValues);
				fVShipGroupHandle.SetMissShow(isMiss);
				fVShipGroupHandle.m_handle = fVTroopGroupHandle;
				fVShipGroupHandle.m_pos = pos;
			}
			// Runs for both sides after either branch, together with the passive-update flag.
			CameraUtils.Instance.ForceUpdateLod(fVShipGroupHandle.m_lodSG);
			fVShipGroupHandle.m_isPassiveUpdate = true;
		}
		else
		{
			// In the update path an unknown pos is ignored; no unit is created late.
			fVShipGroupHandle = fVTroopGroupHandle.GetShipGroupByPos(pos);
			if (fVShipGroupHandle == null)
			{
				return;
			}
			fVTroopGroupHandle.SetShipGroupCurHp(hp, atkHp, pos);
			FVShipGroupCombatComponent combat = fVShipGroupHandle.m_combat;
			combat.setHPAndCnt(hp, maxhp, 0, boatCount);
			fVTroopGroupHandle.SetTroopBuffsShow(troopBuff);
			fVShipGroupHandle.SetShipGroupBuffs(groupBuffs);
			fVShipGroupHandle.SetBuffsValues(buffsValues);
			fVShipGroupHandle.SetMissShow(isMiss);
			// Only the defender keeps the combined HP display, so only its side refreshes it here.
			if (!isattacker)
			{
				fVTroopGroupHandle.RefreshDefendHpInfo(hp, atkHp);
			}
		}
	}

	public void SetChapterBoatsHP(long hp, long atkHp)
	{
		if (DefendTroop != null)
		{
			DefendTroop.RefreshDefendHpInfo(hp, atkHp);
		}
	}

	/// <summary>
	/// Flagship version of MapBattleCreateBoat, keyed by msID. The hp check covers only attackers.
	/// The position index comes from the troop's stored msPos rather than straight from pos, and a
	/// defending flagship sits at the field origin.
	/// </summary>
	public void MapBattleCreateMainShip(long troopID, int msID, bool isMaxStar, int pos, long hp, long maxhp, bool isattacker, bool ismonster, bool isStart, int[] groupBuffs, long[] buffsValues, int troopBuff, string pName, int icon, int srcPos, int inBattlePos, MainShipEquData equData, MainShipEquData equDataTemp, int owner = 0, bool isMiss = false, long atkHp = 0L)
	{
		if (BattlePostion == null)
		{
			GetBattlePosInfo();
		}
		FVTroopGroupHandle fVTroopGroupHandle = null;
		if (isattacker)
		{
			bool bIsCanReinForce = hp > 0;
			fVTroopGroupHandle = GetTroopByTroopId(AttackTroopList, troopID, bIsCanReinForce);
			if (fVTroopGroupHandle == null)
			{
				return;
			}
		}
		else
		{
			if (DefendTroop == null)
			{
				return;
			}
			fVTroopGroupHandle = DefendTroop;
		}
		FVMotherShipHandle fVMotherShipHandle = null;
		if (isStart || !m_hasCreateBoats)
		{
			fVTroopGroupHandle.SetTroopPlayerInfo(pName, icon, isattacker, owner);
			fVTroopGroupHandle.isMonster = ismonster;
			int msPos = 0;
			Transform anchorTrans = null;
			if (isattacker)
			{
				if (hp < 1)
				{
					return;
				}
				fVMotherShipHandle = FVBattleConfig.getBattleMainShip(msID, ismonster, false, isMaxStar).GetComponent<FVMotherShipHandle>();
				fVMotherShipHandle.m_isPassiveUpdate = true;
				fVMotherShipHandle.m_troopHandle = fVTroopGroupHandle;
				fVMotherShipHandle.m_msID = msID;
				if (fVTroopGroupHandle.GetMSByMSID(msID) != null)
				{
					fVTroopGroupHandle.RemoveMSByMSID(msID);
				}
				fVTroopGroupHandle.SetMSByMSID(msID, fVMotherShipHandle, hp, atkHp, pos);
				// Read back after SetMSByMSID, which took pos; it then indexes the slot formation.
				msPos = fVTroopGroupHandle.GetMSPosByMSID(msID);
				int indexByTroopID = GetIndexByTroopID(troopID, srcPos);
				Vector3[] curPosByIndex = GetCurPosByIndex(indexByTroopID);
				anchorTrans = GetAtkTransByTroopID(troopID);
				anchorTrans.position = curPosByIndex[msPos];
				anchorTrans.rotation = Quaternion.Euler(0f, curRotate[indexByTroopID], 0f);
				// Turns the defender's anchor to face this attacker: slot yaw plus 180 degrees.
				defTran.rotation = Quaternion.Euler(0f, curRotate[indexByTroopID] + 180f, 0f);
				Vector3 troopCenterPosByIndex = GetTroopCenterPosByIndex(indexByTroopID);
				fVTroopGroupHandle.SetTroopCenterPos(troopCenterPosByIndex, battlePoint.GetBattlePosByIndex(indexByTroopID));
				fVTroopGroupHandle.SetTroopProPos(proLPos, proRPos, curRotate[indexByTroopID], battlePoint.GetBattlePosByIndex(indexByTroopID));
				fVMotherShipHandle.transform.position = anchorTrans.position;
				fVMotherShipHandle.transform.rotation = anchorTrans.rotation;
				fVMotherShipHandle.transform.parent = fVTroopGroupHandle.transform;
				fVMotherShipHandle.m_lod.isNeedUpdateOnce = true;
				CameraUtils.Instance.ForceUpdateLod(fVMotherShipHandle.m_lod);
				if (fVMotherShipHandle.m_combat != null)
				{
					fVMotherShipHandle.m_combat.setHPAndCnt(hp, maxhp, 0);
				}
				fVTroopGroupHandle.SetTroopBuffsShow(troopBuff);
				// Formation entry 4 is recorded as the troop's flagship centre.
				fVTroopGroupHandle.SetMainShipCenterPos(curPosByIndex[4]);
				fVTroopGroupHandle.SetTroopInfoBarMove(posOff, curRotate[indexByTroopID], posCenterOff);
				fVMotherShipHandle.SetMSBuffs(groupBuffs);
				fVMotherShipHandle.SetBuffsValues(buffsValues);
				fVMotherShipHandle.SetMissShow(isMiss);
				fVMotherShipHandle.CreatShipWeapon(equData);
				fVMotherShipHandle.CreatShipTempWeapon(equDataTemp);
			}
			else
			{
				fVTroopGroupHandle.SetDefendHpInfo(hp, atkHp, maxhp);
				fVMotherShipHandle = FVBattleConfig.getBattleMainShip(msID, ismonster, false, isMaxStar).GetComponent<FVMotherShipHandle>();
				fVMotherShipHandle.m_isPassiveUpdate = true;
				fVMotherShipHandle.m_troopHandle = fVTroopGroupHandle;
				fVMotherShipHandle.m_msID = msID;
				if (fVTroopGroupHandle.GetMSByMSID(msID) != null)
				{
					fVTroopGroupHandle.RemoveMSByMSID(msID);
				}
				fVTroopGroupHandle.SetMSByMSID(msID, fVMotherShipHandle, hp, atkHp, pos);
				fVTroopGroupHandle.SetTroopCenterPos(base.transform.position + m_beAttackOffPos, base.transform.position + m_beAttackOffPos);
				fVTroopGroupHandle.SetTroopProPos(proLPos, proRPos, 0f, base.transform.position);
				msPos = fVTroopGroupHandle.GetMSPosByMSID(msID);
				anchorTrans = defTran;
				// The defending flagship is placed at this object's position, not at a formation
				// entry.
				fVMotherShipHandle.transform.position = base.transform.position;
				fVMotherShipHandle.transform.rotation = anchorTrans.rotation;
				fVMotherShipHandle.transform.parent = fVTroopGroupHandle.transform;
				if (fVMotherShipHandle.m_combat != null)
				{
					fVMotherShipHandle.m_combat.setHPAndCnt(hp, maxhp, 0);
				}
				fVTroopGroupHandle.SetTroopBuffsShow(troopBuff);
				// Needs curDenfendPos, so GetBattlePosInfo must have run since OnSpawn.
				fVTroopGroupHandle.SetMainShipCenterPos(curDenfendPos[4]);
				fVMotherShipHandle.SetMSBuffs(groupBuffs);
				fVMotherShipHandle.SetBuffsValues(buffsValues);
				fVMotherShipHandle.SetMissShow(isMiss);
				fVMotherShipHandle.CreatShipWeapon(equData);
				fVMotherShipHandle.CreatShipTempWeapon(equDataTemp);
			}
		}
		else
		{
			// In the update path a flagship not yet created is ignored.
			fVMotherShipHandle = fVTroopGroupHandle.GetMSByMSID(msID);
			if (fVMotherShipHandle == null)
			{
				return;
			}
			fVTroopGroupHandle.SetMotherShipCurHp(hp, atkHp, msID);
			fVTroopGroupHandle.SetTroopBuffsShow(troopBuff);
			fVMotherShipHandle.SetMSBuffs(groupBuffs);
			fVMotherShipHandle.SetBuffsValues(buffsValues);
			fVMotherShipHandle.SetMissShow(isMiss);
			if (fVMotherShipHandle.m_combat != null)
			{
				fVMotherShipHandle.m_combat.setHPAndCnt(hp, maxhp, 0);
			}
			if (!isattacker)
			{
				fVTroopGroupHandle.RefreshDefendHpInfo(hp, atkHp);
			}
		}
	}

	/// <summary>
	/// The order matters. SetBattlePosInfo needs BattlePostion already spawned and supplies the
	/// posOff that SetDefendPos reads. battlePoint must compute its slots before its length sizes
	/// curRotate. The defending troop is created only if it is missing, and the field mesh and main
	/// ship are hidden while the battle layout is shown.
	/// </summary>
	public void GetBattlePosInfo()
	{
		if (m_mesh != null)
		{
			Common.SetObjectVisible(m_mesh.transform, false);
		}
		m_prefabName = "BattlePoint_Chapter";
		BattlePostion = PoolManager.Spawn("Base_FVPosition_Chapter");
		BattlePostion.transform.position = base.transform.position;
		BattlePostion.transform.rotation = base.transform.rotation;
		BattlePostion.transform.parent = base.transform;
		SetBattlePosInfo();
		battlePoint = PoolManager.Spawn(m_prefabName).GetComponent<FVBatllePosAutoCalc>();
		battlePoint.transform.position = base.transform.position;
		battlePoint.transform.rotation = base.transform.rotation;
		battlePoint.transform.parent = base.transform;
		battlePoint.CalcAllBattlePos();
		int battlePosLength = battlePoint.GetBattlePosLength();
		curRotate = new float[battlePosLength];
		if (DefendTroop == null)
		{
			CreatDefendTroop();
		}
		SetDefendPos();
		Singleton<BattleChapterSceneMgr>.Instance.SetMainShipVisable(false);
	}

	/// <summary>
	/// Copies the reference points and offsets from the position prefab and creates fresh atkTran
	/// and defTran objects on every call. It does nothing when BattlePostion is null.
	/// </summary>
	public void SetBattlePosInfo()
	{
		if (!(BattlePostion != null))
		{
			return;
		}
		FVMapBasePointPosition component = BattlePostion.GetComponent<FVMapBasePointPosition>();
		posReinforce = component.GetReinforcePos();
		posCenterOff = component.GetCenterPos();
		proLPos = component.GetProLPos();
		proRPos = component.GetProRPos();
		atkTran = new GameObject().transform;
		atkTran.parent = base.transform;
		atkTran.name = "atkTran";
		defTran = new GameObject().transform;
		defTran.parent = base.transform;
		defTran.name = "defTran";
		posOff = component.GetAllPos();
	}

	/// <summary>
	/// Returns the troop for troopID. When it is missing, it returns null unless isCreat is true,
	/// in which case it spawns a pooled troop, links it to this field and stores it in dic.
	/// </summary>
	public FVTroopGroupHandle GetTroopByTroopId(Dictionary<long, FVTroopGroupHandle> dic, long troopID, bool isCreat = false)
	{
		FVTroopGroupHandle value = null;
		if (dic.TryGetValue(troopID, out value))
		{
			return value;
		}
		if (isCreat)
		{
			value = PoolManager.Spawn("FVTroopGroup").GetComponent<FVTroopGroupHandle>();
			value.transform.parent = base.transform;
			value.transform.position = base.transform.position;
			value.SetTroopGroupID(troopID);
			value.battleFieldChapter = this;
			value.m_isPassiveUpdate = true;
			dic.Add(troopID, value);
		}
		return value;
	}

	public void CreatDefendTroop()
	{
		DefendTroop = PoolManager.Spawn("FVTroopGroup").GetComponent<FVTroopGroupHandle>();
		DefendTroop.SetTroopGroupID(0L);
		DefendTroop.m_isPassiveUpdate = true;
		DefendTroop.transform.parent = base.transform;
		DefendTroop.transform.position = base.transform.position;
		DefendTroop.battleFieldChapter = this;
	}

	/// <summary>
	/// Returns 0 when no base is linked.
	/// </summary>
	public long GetBattleID()
	{
		if (m_myBase != null)
		{
			return m_myBase.battleID;
		}
		return 0L;
	}

	/// <summary>
	/// Ignored until the first EndBattleRefresh. The shooter and target troops are picked by side,
	/// and the aim starts at a random unit of the target troop. A named flagship or squad then
	/// replaces that aim if it is found. The event is dropped while the target or shooting flagship
	/// is turning to a direction, or while the target squad's move state is 3.
	/// </summary>
	public void SetMapBattleAttack(long troopID, bool isAttack, int selfPos, int msID, long targetTroopID, int targetPos, int targetMSID, float atkPer, long delHp)
	{
		if (!m_hasCreateBoats)
		{
			return;
		}
		FVTroopGroupHandle selfTroop = null;
		FVTroopGroupHandle targetTroop = null;
		float time = 0f;
		int lockUnitIndex = -1;
		if (isAttack)
		{
			selfTroop = GetTroopByTroopId(AttackTroopList, troopID);
			targetTroop = DefendTroop;
		}
		else
		{
			selfTroop = DefendTroop;
			targetTroop = GetTroopByTroopId(AttackTroopList, targetTroopID);
		}
		if (selfTroop == null)
		{
			return;
		}
		if (targetTroop == null)
		{
			return;
		}
		// The random point and its lock index are the fallback when the named target is missing.
		Vector3 targetPoint = targetTroop.GetRandomTroopTarget(out lockUnitIndex);
		if (targetMSID > 0)
		{
			FVMotherShipHandle targetMS = targetTroop.GetMSByMSID(targetMSID);
			if (targetMS != null)
			{
				if (targetMS.m_move != null && targetMS.m_move.m_state == FVMotherShipMoveState.FVMS_MOVE_STATE_ROTATE_TO_DIR)
				{
					return;
				}
				lockUnitIndex = targetMSID;
				// This lift is added on top of m_beAttackOffPos when the shooter is an attacker,
				// so an attacker's aim at a flagship rises 0.72 in total.
				targetPoint = targetMS.transform.position + new Vector3(0f, 0.36f, 0f);
				// A flagship target sets a 0.5 s value; squad targets keep 0, which is passed to
				// the squad shot below.
				time = 0.5f;
			}
		}
		else
		{
			FVShipGroupHandle targetGroup = targetTroop.GetShipGroupByPos(targetPos);
			if (targetGroup != null)
			{
				if (targetGroup.m_display.GetShipMoveState() == 3)
				{
					return;
				}
				lockUnitIndex = targetPos;
				targetPoint = targetGroup.m_display.m_centerObj.position;
			}
		}
		if (isAttack)
		{
			targetPoint += m_beAttackOffPos;
		}
		if (msID > 0)
		{
			FVMotherShipHandle selfMS = selfTroop.GetMSByMSID(msID);
			if (selfMS != null)
			{
				if (selfMS.m_move != null && selfMS.m_move.m_state == FVMotherShipMoveState.FVMS_MOVE_STATE_ROTATE_TO_DIR)
				{
					return;
				}
				selfMS.m_shoot.AddShootTarget(targetPoint, delHp, targetTroop, lockUnitIndex);
			}
			// With msID > 0 the squad path is never tried, even when the flagship is missing.
			return;
		}
		FVShipGroupHandle selfGroup = selfTroop.GetShipGroupByPos(selfPos);
		if (selfGroup != null)
		{
			selfGroup.m_display.AddShootTarget(targetPoint, targetTroop, atkPer, time);
		}
	}

	/// <summary>
	/// Runs with no m_hasCreateBoats check and needs the shooter's flagship msID to exist. The aim
	/// point is chosen as described below, and then the target, state and skill ID are stored on
	/// that flagship's skill component, in that order.
	/// </summary>
	public void SetMapBattleSkill(long troopID, long skillID, bool isAttack, int selfPos, int msID, long targetTroopID, int targetPos, int targetMSID, long delHp, int state)
	{
		FVTroopGroupHandle selfTroop = null;
		FVTroopGroupHandle targetTroop = null;
		if (isAttack)
		{
			selfTroop = GetTroopByTroopId(AttackTroopList, troopID);
			targetTroop = DefendTroop;
		}
		else
		{
			selfTroop = DefendTroop;
			targetTroop = GetTroopByTroopId(AttackTroopList, targetTroopID);
		}
		if (selfTroop == null)
		{
			return;
		}
		FVMotherShipHandle selfMS = selfTroop.GetMSByMSID(msID);
		if (selfMS == null)
		{
			return;
		}
		if (skillID == 1000500 || skillID == 1000501)
		{
			if (!selfMS.gameObject.activeSelf)
			{
			}
		}
		else
		{
			if (targetTroop == null)
			{
				return;
			}
			int lockUnitIndex = -1;
			Vector3 position = base.transform.position;
			// The aim for a skill is chosen in this order: the troop centre for area skills, then
			// the squad-formation centre, then the named flagship, then the named squad, then a
			// random unit. If targetTroop is set, one of these is always picked, so the
			// field origin is never used.
			if (GetIsAtkCenterBySkillID(skillID))
			{
				Vector3 troopCenterPos = targetTroop.troopCenterPos;
				position = troopCenterPos;
			}
			else if (GetIsAtkShipCenterBySkillID(skillID))
			{
				Vector3 troopShipCenter = targetTroop.troopShipCenter;
				position = troopShipCenter;
			}
			else if (targetMSID > 0)
			{
				FVMotherShipHandle targetMS = targetTroop.GetMSByMSID(targetMSID);
				if (targetMS != null)
				{
					lockUnitIndex = targetMSID;
					position = targetMS.transform.position;
				}
				else
				{
					Vector3 randomTroopTarget = targetTroop.GetRandomTroopTarget(out lockUnitIndex);
					position = randomTroopTarget;
				}
			}
			else
			{
				FVShipGroupHandle shipGroupByPos = targetTroop.GetShipGroupByPos(targetPos);
				if (shipGroupByPos != null)
				{
					lockUnitIndex = targetPos;
					position = shipGroupByPos.m_display.m_centerObj.position;
				}
				else
				{
					Vector3 randomTroopTarget = targetTroop.GetRandomTroopTarget(out lockUnitIndex);
					position = randomTroopTarget;
				}
			}
			// Centre-type aims pass lock index -1, because no single unit is locked.
			selfMS.m_skill.AddSkillTarget(position, delHp, targetTroop, lockUnitIndex);
			selfMS.m_skill.SetState(state);
			selfMS.m_skill.m_skillID = (int)skillID;
		}
	}

	/// <summary>
	/// Queues an equipment weapon shot from a flagship. A weapon that hits the troop centre aims
	/// there with no lift and lock -1. Otherwise the named flagship or squad is used, falling back
	/// to a random unit, with the lift added only when the shooter is an attacker.
	/// </summary>
	public void SetMapBattleEquSkill(long troopID, int msID, bool isAttack, bool isTemp, long targetTroopID, int targetPos, int targetMSID, long delHp, int[] targetBuffs, int[] selfBuffs)
	{
		FVTroopGroupHandle selfTroop = null;
		FVTroopGroupHandle targetTroop = null;
		int lockUnitIndex = -1;
		if (isAttack)
		{
			selfTroop = GetTroopByTroopId(AttackTroopList, troopID);
			targetTroop = DefendTroop;
		}
		else
		{
			selfTroop = DefendTroop;
			targetTroop = GetTroopByTroopId(AttackTroopList, targetTroopID);
		}
		if (selfTroop == null)
		{
			return;
		}
		FVMotherShipHandle selfMS = selfTroop.GetMSByMSID(msID);
		if (selfMS == null)
		{
			return;
		}
		if (targetTroop == null)
		{
			return;
		}
		if (selfMS.IsWeaponAtkTroopCenter(isTemp))
		{
			lockUnitIndex = -1;
			Vector3 target = targetTroop.troopCenterPos;
			selfMS.AddEquSkillTarget(isTemp, target, delHp, targetTroop, targetBuffs, selfBuffs, lockUnitIndex);
			return;
		}
		// The lift applies only when the target is the defender.
		Vector3 heightOffset = ((!isAttack) ? Vector3.zero : m_beAttackOffPos);
		if (targetMSID > 0)
		{
			FVMotherShipHandle targetMS = targetTroop.GetMSByMSID(targetMSID);
			if (targetMS != null)
			{
				lockUnitIndex = targetMSID;
				selfMS.AddEquSkillTarget(isTemp, targetMS.transform.position + heightOffset, delHp, targetTroop, targetBuffs, selfBuffs, lockUnitIndex);
			}
			else
			{
				Vector3 source = targetTroop.GetRandomTroopTarget(out lockUnitIndex) + heightOffset;
				selfMS.AddEquSkillTarget(isTemp, source, delHp, targetTroop, targetBuffs, selfBuffs, lockUnitIndex);
			}
		}
		else
		{
			FVShipGroupHandle shipGroupByPos = targetTroop.GetShipGroupByPos(targetPos);
			if (shipGroupByPos != null)
			{
				lockUnitIndex = targetPos;
				selfMS.AddEquSkillTarget(isTemp, shipGroupByPos.m_display.m_centerObj.position + heightOffset, delHp, targetTroop, targetBuffs, selfBuffs, lockUnitIndex);
			}
			else
			{
				Vector3 source = targetTroop.GetRandomTroopTarget(out lockUnitIndex) + heightOffset;
				selfMS.AddEquSkillTarget(isTemp, source, delHp, targetTroop, targetBuffs, selfBuffs, lockUnitIndex);
			}
		}
	}

	/// <summary>
	/// Casts only if the flagship exists and is active. The skill animation plays only on the
	/// attacking side, while the cast happens for both sides.
	/// </summary>
	public void SetMSCastSkill(long troopID, long skillID, bool isAttack, int selfPos, int msID)
	{
		FVTroopGroupHandle fVTroopGroupHandle = null;
		if (isAttack)
		{
			fVTroopGroupHandle = GetTroopByTroopId(AttackTroopList, troopID);
		}
		else
		{
			fVTroopGroupHandle = DefendTroop;
		}
		if (fVTroopGroupHandle == null)
		{
			return;
		}
		FVMotherShipHandle mSByMSID = fVTroopGroupHandle.GetMSByMSID(msID);
		if (!(mSByMSID == null) && mSByMSID.gameObject.activeSelf)
		{
			if (isAttack)
			{
				mSByMSID.SetShowSkillAnim(skillID);
			}
			// The skill type is mapped from skillID by FVBattleConfig.
			mSByMSID.m_skill.CastSkill(GetSkillTypeBySkillID(skillID));
		}
	}

	/// <summary>
	/// Ensures the position prefabs exist, then empties the skill queue and clears every troop's
	/// target. The defender also drops its current-HP info. The attacking troops are copied to a
	/// list first and cleared from that snapshot.
	/// </summary>
	public void StartBattleRefresh()
	{
		if (BattlePostion == null)
		{
			GetBattlePosInfo();
		}
		battleSkillBoats.Clear();
		if (AttackTroopList.Count > 0)
		{
			List<FVTroopGroupHandle> list = new List<FVTroopGroupHandle>();
			foreach (KeyValuePair<long, FVTroopGroupHandle> attackTroop in AttackTroopList)
			{
				list.Add(attackTroop.Value);
			}
			for (int i = 0; i < list.Count; i++)
			{
				list[i].ClearTroopTarget();
			}
			list.Clear();
		}
		if (DefendTroop != null)
		{
			DefendTroop.ClearCurHpInfo();
			DefendTroop.ClearTroopTarget();
		}
	}

	/// <summary>
	/// Attack orders go out only when boats already existed before this call, so the first round
	/// after a spawn only builds HP info. Setting m_hasCreateBoats at the end switches the create
	/// calls into update mode from then on.
	/// </summary>
	public void EndBattleRefresh()
	{
		if (AttackTroopList.Count > 0)
		{
			List<FVTroopGroupHandle> list = new List<FVTroopGroupHandle>();
			foreach (KeyValuePair<long, FVTroopGroupHandle> attackTroop in AttackTroopList)
			{
				list.Add(attackTroop.Value);
			}
			for (int i = 0; i < list.Count; i++)
			{
				if (m_hasCreateBoats)
				{
					list[i].SetTroopAttack();
				}
				list[i].GenHpInfo();
			}
			list.Clear();
		}
		if (DefendTroop != null)
		{
			if (m_hasCreateBoats)
			{
				DefendTroop.SetTroopAttack();
			}
			DefendTroop.GenHpInfo();
		}
		// Spreads the queued casts over the window. Four queued flagships give 5 / 4 = 1.25 s. An
		// empty queue divides by zero, giving positive infinity, so no cast is ever triggered.
		m_interval = m_refreshTime / (float)battleSkillBoats.Count;
		m_t = 0f;
		m_hasCreateBoats = true;
	}

	public void UpdateMainShipSkill()
	{
		// Casts at most one queued flagship skill each time the interval runs out, and only while
		// m_t is within m_refreshTime. m_t is reset by EndBattleRefresh, so each round gets its own
		// window.
		if (!(m_t > m_refreshTime))
		{
			m_t += Time.deltaTime;
			m_interval -= Time.deltaTime;
			if (!(m_t > m_refreshTime) && !(m_interval >= 0f))
			{
				// Recomputed with the count taken before removal. For four queued casts, this
				// gives casts at about 1.25 s, 2.5 s and 4.17 s; the fourth would come after 5 s,
				// so it stays queued until StartBattleRefresh clears the list.
				m_interval = m_refreshTime / (float)battleSkillBoats.Count;
				if (battleSkillBoats.Count > 0)
				{
					FVMotherShipHandle fVMotherShipHandle = battleSkillBoats[0];
					fVMotherShipHandle.m_skill.CastSkill(0);
					battleSkillBoats.Remove(fVMotherShipHandle);
				}
			}
		}
	}

	/// <summary>
	/// Returns the troop's cached slot if there is one. Otherwise the map coordinate from srcPos is
	/// turned into an (x, 0, z) point, battlePoint picks a slot for it, and that slot is marked
	/// occupied and cached. Later calls ignore srcPos.
	/// </summary>
	public int GetIndexByTroopID(long troopID, int srcPos)
	{
		int value = 0;
		if (TroopIDToIndex.TryGetValue(troopID, out value))
		{
			return value;
		}
		Vector2 mapPos = WorldMapConfig.CoordinateToPos(srcPos);
		battlePoint.SelectBattlePos(new Vector3(mapPos.x, 0f, mapPos.y));
		value = battlePoint.m_selectPosIndex;
		battlePoint.SetPosHasTroop(value, true);
		TroopIDToIndex.Add(troopID, value);
		return value;
	}

	/// <summary>
	/// Creates one anchor per troop under atkTran, named with the troop ID, and reuses it
	/// afterwards.
	/// </summary>
	public Transform GetAtkTransByTroopID(long troopID)
	{
		Transform value = null;
		if (TroopIDToAtkTrans.TryGetValue(troopID, out value))
		{
			return value;
		}
		value = new GameObject().transform;
		value.parent = atkTran;
		value.name = "atkTran_" + troopID;
		TroopIDToAtkTrans.Add(troopID, value);
		return value;
	}

	/// <summary>
	/// Builds the slot's rotated formation once and caches it. As a side effect it writes the
	/// slot's yaw into curRotate, which other methods read afterwards.
	/// </summary>
	public Vector3[] GetCurPosByIndex(int index)
	{
		int posCount = posOff.Length;
		Vector3[] value = null;
		if (IndexToPos.TryGetValue(index, out value))
		{
			return value;
		}
		value = new Vector3[posCount];
		SetPosByCenterPos(value, battlePoint.GetBattlePosByIndex(index), battlePoint.GetBattleRotateByIndex(index));
		curRotate[index] = battlePoint.GetBattleRotateByIndex(index);
		IndexToPos.Add(index, value);
		return value;
	}

	/// <summary>
	/// Rotates posCenterOff by the slot's yaw and adds the slot position. For example, an offset of
	/// (0, 0, 1) at yaw 90 becomes (1, 0, 0), which is then added to the slot position.
	/// </summary>
	public Vector3 GetTroopCenterPosByIndex(int index)
	{
		Vector3 value = Vector3.zero;
		if (IndexToCenterPos.TryGetValue(index, out value))
		{
			return value;
		}
		float battleRotateByIndex = battlePoint.GetBattleRotateByIndex(index);
		Vector3 battlePosByIndex = battlePoint.GetBattlePosByIndex(index);
		Quaternion rotation = Quaternion.Euler(0f, battleRotateByIndex, 0f);
		value = rotation * posCenterOff + battlePosByIndex;
		IndexToCenterPos.Add(index, value);
		return value;
	}

	/// <summary>
	/// newPos must hold at least posOff.Length entries. Each offset is rotated about y and then
	/// shifted. For example, an offset of (1, 0, 0) at yaw 90 becomes (0, 0, -1) plus centrePos.
	/// </summary>
	public void SetPosByCenterPos(Vector3[] newPos, Vector3 centerPos, float rotate)
	{
		Quaternion rotation = Quaternion.Euler(0f, rotate, 0f);
		int posCount = posOff.Length;
		for (int i = 0; i < posCount; i++)
		{
			newPos[i] = rotation * posOff[i] + centerPos;
		}
	}

	/// <summary>
	/// Returns with no fade when no attacking troop exists. Otherwise it starts a 2 s fade, asks
	/// Lua to pause with 2, and pauses every troop for 2 s. The casting troop also gets its
	/// flagship layer set, and its flagship msID gets -1 in place of 2. That flagship must exist,
	/// because its lookup result is used directly.
	/// </summary>
	public void SetTroopPause(long troopID, int msID)
	{
		if (AttackTroopList.Count <= 0)
		{
			return;
		}
		m_screenFade.SetFadeTime(2f);
		LuaSetSkillPause luaFunction = LuaMessageWrapper.Instance.GetLuaFunction<LuaSetSkillPause>(LuaMessageID.SetSkillPause);
		if (luaFunction != null)
		{
			luaFunction.Invoke(2);
		}
		List<FVTroopGroupHandle> list = new List<FVTroopGroupHandle>();
		FVTroopGroupHandle fVTroopGroupHandle = null;
		foreach (KeyValuePair<long, FVTroopGroupHandle> attackTroop in AttackTroopList)
		{
			if (attackTroop.Key == troopID)
			{
				fVTroopGroupHandle = attackTroop.Value;
			}
			else
			{
				list.Add(attackTroop.Value);
			}
		}
		if (fVTroopGroupHandle != null)
		{
			fVTroopGroupHandle.SetMSLayer();
			fVTroopGroupHandle.SetPassiveUpdatePause(2f);
			fVTroopGroupHandle.GetMSByMSID(msID).SetPassiveUpdatePause(-1f);
			fVTroopGroupHandle.SetSkillMS(2f, msID);
		}
		for (int i = 0; i < list.Count; i++)
		{
			list[i].SetPassiveUpdatePause(2f);
		}
		fVTroopGroupHandle = null;
		list.Clear();
		if (DefendTroop != null)
		{
			DefendTroop.SetPassiveUpdatePause(2f);
		}
	}

	/// <summary>
	/// Applies the same pause time to every attacking troop and to the defender.
	/// </summary>
	public void SetAllTroopPause(float time)
	{
		if (AttackTroopList.Count > 0)
		{
			List<FVTroopGroupHandle> list = new List<FVTroopGroupHandle>();
			foreach (KeyValuePair<long, FVTroopGroupHandle> attackTroop in AttackTroopList)
			{
				list.Add(attackTroop.Value);
			}
			for (int i = 0; i < list.Count; i++)
			{
				list[i].SetPassiveUpdatePause(time);
			}
			list.Clear();
		}
		if (DefendTroop != null)
		{
			DefendTroop.SetPassiveUpdatePause(time);
		}
	}

	public void SetSkillCameraShow(FVMotherShipHandle fixObj)
	{
	}

	/// <summary>
	/// Offsets are added without rotation. For example, a field at (10, 0, 5) with offset (1, 0, 0)
	/// gives (11, 0, 5).
	/// </summary>
	public void SetDefendPos()
	{
		int posCount = posOff.Length;
		curDenfendPos = new Vector3[posCount];
		for (int i = 0; i < posCount; i++)
		{
			curDenfendPos[i] = posOff[i] + base.transform.position;
		}
	}

	/// <summary>
	/// Frees the troop's slot for reuse. Its cached positions stay keyed by index, so the next
	/// troop given that slot reuses them, and its anchor is kept.
	/// </summary>
	public void RemoveTroopFromBattle(long troopID)
	{
		int value = 0;
		if (TroopIDToIndex.TryGetValue(troopID, out value))
		{
			TroopIDToIndex.Remove(troopID);
			battlePoint.SetPosHasTroop(value, false);
		}
	}

	public int GetSkillTypeBySkillID(long skillID)
	{
		return FVBattleConfig.GetSkillTypeBySkillID(skillID);
	}

	/// <summary>
	/// A dead attacker is removed and despawned, but its slot binding stays until
	/// RemoveTroopFromBattle. A dead defender is despawned and set to null, so later defender
	/// events return early.
	/// </summary>
	public void SetTroopDead(long troopID, bool isAttack)
	{
		FVTroopGroupHandle value = null;
		if (isAttack)
		{
			if (AttackTroopList.TryGetValue(troopID, out value))
			{
				AttackTroopList.Remove(troopID);
				PoolManager.Despawn(value.gameObject);
			}
		}
		else if (DefendTroop != null)
		{
			PoolManager.Despawn(DefendTroop.gameObject);
			DefendTroop = null;
		}
	}

	/// <summary>
	/// Skills in this set aim at the target troop's centre in SetMapBattleSkill.
	/// </summary>
	public bool GetIsAtkCenterBySkillID(long skillID)
	{
		if (skillID == 1000200 || skillID == 1000201 || skillID == 1000800 || skillID == 1000801 || skillID == 1000400 || skillID == 1000401 || skillID == 1100800 || skillID == 1102000 || skillID == 1103200 || skillID == 1101200 || skillID == 1102400 || skillID == 1103600)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Skills in this set aim at the target troop's ship centre, and are checked only after the
	/// troop-centre set.
	/// </summary>
	public bool GetIsAtkShipCenterBySkillID(long skillID)
	{
		if (skillID == 1000100 || skillID == 1000101)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Looks the attacker up without creating it, so an unknown troop ID is ignored.
	/// </summary>
	public void SetTroopHpInfo(bool isAtK, long troopID, long maxHp, long curHp = 0L)
	{
		if (isAtK)
		{
			FVTroopGroupHandle troopByTroopId = GetTroopByTroopId(AttackTroopList, troopID);
			if (troopByTroopId != null)
			{
				troopByTroopId.SetTroopMaxHp(maxHp);
			}
		}
		else if (DefendTroop != null)
		{
			DefendTroop.SetTroopMaxHp(maxHp);
		}
	}

	/// <summary>
	/// Copies 32 values: entry 0 maps straight across, then buffs[i] = buffsInfo[i + 1], so
	/// buffsInfo[1] is skipped. For example, buffs[5] receives buffsInfo[6]. buffs needs at least
	/// 32 entries and buffsInfo at least 33.
	/// </summary>
	public static void GenerateBuffData(int[] buffs, int[] buffsInfo)
	{
		buffs[0] = buffsInfo[0];
		buffs[1] = buffsInfo[2];
		buffs[2] = buffsInfo[3];
		buffs[3] = buffsInfo[4];
		buffs[4] = buffsInfo[5];
		buffs[5] = buffsInfo[6];
		buffs[6] = buffsInfo[7];
		buffs[7] = buffsInfo[8];
		buffs[8] = buffsInfo[9];
		buffs[9] = buffsInfo[10];
		buffs[10] = buffsInfo[11];
		buffs[11] = buffsInfo[12];
		buffs[12] = buffsInfo[13];
		buffs[13] = buffsInfo[14];
		buffs[14] = buffsInfo[15];
		buffs[15] = buffsInfo[16];
		buffs[16] = buffsInfo[17];
		buffs[17] = buffsInfo[18];
		buffs[18] = buffsInfo[19];
		buffs[19] = buffsInfo[20];
		buffs[20] = buffsInfo[21];
		buffs[21] = buffsInfo[22];
		buffs[22] = buffsInfo[23];
		buffs[23] = buffsInfo[24];
		buffs[24] = buffsInfo[25];
		buffs[25] = buffsInfo[26];
		buffs[26] = buffsInfo[27];
		buffs[27] = buffsInfo[28];
		buffs[28] = buffsInfo[29];
		buffs[29] = buffsInfo[30];
		buffs[30] = buffsInfo[31];
		buffs[31] = buffsInfo[32];
	}

	/// <summary>
	/// Same mapping as the int overload for long values, with the same length requirements.
	/// </summary>
	public static void GenerateBuffData(long[] buffs, long[] buffsInfo)
	{
		buffs[0] = buffsInfo[0];
		buffs[1] = buffsInfo[2];
		buffs[2] = buffsInfo[3];
		buffs[3] = buffsInfo[4];
		buffs[4] = buffsInfo[5];
		buffs[5] = buffsInfo[6];
		buffs[6] = buffsInfo[7];
		buffs[7] = buffsInfo[8];
		buffs[8] = buffsInfo[9];
		buffs[9] = buffsInfo[10];
		buffs[10] = buffsInfo[11];
		buffs[11] = buffsInfo[12];
		buffs[12] = buffsInfo[13];
		buffs[13] = buffsInfo[14];
		buffs[14] = buffsInfo[15];
		buffs[15] = buffsInfo[16];
		buffs[16] = buffsInfo[17];
		buffs[17] = buffsInfo[18];
		buffs[18] = buffsInfo[19];
		buffs[19] = buffsInfo[20];
		buffs[20] = buffsInfo[21];
		buffs[21] = buffsInfo[22];
		buffs[22] = buffsInfo[23];
		buffs[23] = buffsInfo[24];
		buffs[24] = buffsInfo[25];
		buffs[25] = buffsInfo[26];
		buffs[26] = buffsInfo[27];
		buffs[27] = buffsInfo[28];
		buffs[28] = buffsInfo[29];
		buffs[29] = buffsInfo[30];
		buffs[30] = buffsInfo[31];
		buffs[31] = buffsInfo[32];
	}
}
