/*
 * Builds and runs the layout of one battle scene around its parent map object. GetBattlePosInfo
 * spawns a pooled position prefab, chosen by which component the parent carries. It copies the
 * prefab's slot points, rotates them by m_battleDir if asked, then shifts them into world space.
 * FTEBattleCreateBoat and FTEBattleCreateMainShip fill the attack and defend slot arrays with ship
 * groups and main ships, or on later calls only refresh their HP. Targeting and skill calls treat
 * a pos below 4 as a group slot and 4 or more as a main-ship slot, and the slot arrays only exist
 * once GetBattlePosInfo has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class FVBattleField : MonoBehaviour
{
	/// <summary>
	/// Pool key of the position prefab; GetBattlePosInfo resets it to the default and then
	/// overwrites it before each spawn.
	/// </summary>
	public string m_prefabName = string.Empty;

	/// <summary>
	/// While false, FTEBattleCreateBoat spawns new groups; once true it only refreshes HP unless
	/// isStart is passed. Nothing in this class sets it.
	/// </summary>
	public bool m_hasCreateBoats;

	public bool m_hasCreateMSBoats;

	/// <summary>
	/// Group slot positions, in world space once GetBattlePosInfo has finished; the index is the
	/// boat type taken from the soldier type.
	/// </summary>
	public Vector3[] AttackPos;

	public Vector3[] DefendPos;

	/// <summary>
	/// Main-ship front positions, filled from the prefab points at index 4 and above.
	/// </summary>
	public Vector3[] AttackMFrontPos;

	public Vector3[] DefendMFrontPos;

	public Vector3[] AttackMBackPos;

	public Vector3[] DefendMBackPos;

	/// <summary>
	/// Reinforce points go through the same rotation and world offset as the group slots.
	/// </summary>
	public Vector3 atkPosReinforce;

	public Vector3 defPosReinforce;

	public Quaternion AtkRotation;

	public Quaternion DefRotation;

	/// <summary>
	/// Transforms from the position prefab used as scratch: creation writes the slot pose into them
	/// and then copies it onto the new ship.
	/// </summary>
	public Transform atkTran;

	public Transform defTran;

	private bool m_isAtkFake;

	private bool m_isDefFake;

	public GameObject AtkBoatPrimary;

	public GameObject DefBoatPrimary;

	public GameObject AtkBoatPrimaryFake;

	public GameObject DefBoatPrimaryFake;

	/// <summary>
	/// Spawned position prefab. Null means the layout is not built yet; the create methods and
	/// GetMainPos check this and build it on demand.
	/// </summary>
	public GameObject BattlePostion;

	public long battleID;

	public int errSoliderType;

	public double errBattleID;

	/// <summary>
	/// Quarter-turn count plus one: 1 gives 0 degrees and 2 gives 90 degrees. It is used only when
	/// m_isNeedSetDir is set.
	/// </summary>
	public int m_battleDir;

	public int m_towerType;

	public bool m_isTower;

	public bool m_isNeedSetDir;

	private Quaternion m_lastDir;

	/// <summary>
	/// One group per slot, indexed like AttackPos; a new group for an occupied slot replaces the
	/// old one.
	/// </summary>
	public FVShipGroupHandle[] AttackPosObj;

	public FVShipGroupHandle[] DefendPosObj;

	/// <summary>
	/// Every spawned attacker object, groups and main ships alike; target lookups treat an empty
	/// list as no target.
	/// </summary>
	public List<GameObject> AttackList;

	public List<GameObject> DefendList;

	/// <summary>
	/// Main-ship slots: pos 4 maps to slot 0 and any other pos to slot 1.
	/// </summary>
	public FVMotherShipHandle[] AttackMPosObj;

	public FVMotherShipHandle[] DefendMPosObj;

	public GameObject[] AtkHalos;

	public GameObject[] DefHalos;

	public int m_isMeInThisBattle;

	public int m_isAttackerMeInThisBattle;

	public int m_posMeInThisBattle;

	private ForDemoFakeBase m_myBase;

	private Dictionary<long, Dictionary<int, int>> troopMSPos;

	public Camera skillCamera;

	/// <summary>
	/// For defenders, the create methods fetch this again if it is still null.
	/// </summary>
	private void Start()
	{
		m_myBase = base.transform.parent.GetComponent<ForDemoFakeBase>();
	}

	private void Update()
	{
		SetSkillCameraAttr();
	}

	/// <summary>
	/// The skill camera must exist before the first Update, because Update reads it every frame.
	/// </summary>
	private void Awake()
	{
		SetBattleSkillCamera();
		troopMSPos = new Dictionary<long, Dictionary<int, int>>();
	}

	/// <summary>
	/// While enabled, the camera follows the main camera every frame but draws only the SkillBoat
	/// layer on top. CopyFrom overwrites all settings, so they are reapplied after it: depth 10
	/// renders after lower-depth cameras, and a Depth clear keeps the scene image underneath.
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

	public void SetBattleSkillCamera()
	{
		// Parented to the grandparent rather than to this object, and left disabled until
		// SetSkillCameraShow.
		GameObject skillCamObj = new GameObject("skillCam");
		skillCamObj.transform.parent = base.transform.parent.parent;
		skillCamera = skillCamObj.AddComponent<Camera>();
		skillCamera.enabled = false;
	}

	/// <summary>
	/// Spawns the ship group for one troop, or only refreshes its HP when groups already exist and
	/// isStart is false.
	/// </summary>
	public void FTEBattleCreateBoat(
		long troopID,
		int soldiertype,
		long hp,
		long maxhp,
		bool isattacker,
		bool ismonster,
		bool isStart,
		long[] disData,
		long boatCount,
		int maxLevel = 1)
	{
		// Bad HP data is fixed and logged rather than rejected. maxhp 0 becomes 1 with hp 0, and
		// an hp above maxhp is clamped, e.g. hp 120 with maxhp 100 becomes 100.
		if (maxhp == 0)
		{
			errSoliderType = soldiertype;
			errBattleID = battleID;
			Debug.LogError("Error battle troop info : maxhp = 0  battleid: " + errBattleID);
			maxhp = 1;
			if (hp != 0)
			{
				Debug.LogError("Error battle troop info : maxhp = 0 hp = " + hp);
				hp = 0;
			}
		}
		if (maxhp < hp)
		{
			Debug.LogError("Error battle troop info : maxhp < hp: maxhp = " + maxhp + " hp = " + hp);
			hp = maxhp;
		}
		// Builds the slot layout on first use, so the slot arrays indexed below exist.
		if (BattlePostion == null)
		{
			GetBattlePosInfo();
		}
		// The slot comes from the thousands digit. For example, soldiertype 23045 gives 23045 /
		// 1000 = 23, 23 % 10 = 3, and 3 - 1 = 2, so slot 2.
		int boatType = soldiertype / 1000 % 10 - 1;
		int posIndex = boatType;
		FVShipGroupHandle groupHandle = null;
		bool isReused = false;
		if (!m_hasCreateBoats || isStart)
		{
			// A troop with zero HP at spawn time gets no group at all.
			if (hp == 0)
			{
				return;
			}
			if (isattacker)
			{
				groupHandle = FVBattleConfig.getBattleBoatGroupByBoatType((UVAnimBoatType)boatType, ismonster, UVAnimUseType.Normal).GetComponent<FVShipGroupHandle>();
			}
			else
			{
				if (m_myBase == null)
				{
					m_myBase = base.transform.parent.GetComponent<ForDemoFakeBase>();
				}
				if (groupHandle == null)
				{
					groupHandle = FVBattleConfig.getBattleBoatGroupByBoatType((UVAnimBoatType)boatType, ismonster, UVAnimUseType.Normal).GetComponent<FVShipGroupHandle>();
				}
				else
				{
					isReused = true;
				}
			}
			FVShipGroupDisplay display = groupHandle.m_display;
			display.pos = posIndex;
			display.m_isMonster = ismonster;
			FVShipGroupCombatComponent combat = groupHandle.m_combat;
			if (isReused)
			{
				display.CleanAllBoat();
			}
			// Display data is set before the HP and count so that both describe the same
			// boatCount.
			display.InitDisplayData(disData, boatCount);
			combat.setHPAndCnt(hp, maxhp, 0, boatCount);
			Transform spawnTran = null;
			// The slot pose is written into the shared side transform and later copied onto the
			// group.
			if (isattacker)
			{
				spawnTran = atkTran;
				spawnTran.position = AttackPos[posIndex];
				spawnTran.rotation = AtkRotation;
				AttackList.Add(groupHandle.gameObject);
				// A slot holds one group: the previous occupant is removed from the list, its
				// boats are cleaned, it is destroyed, and its halo reference is dropped.
				if (AttackPosObj[posIndex] != null)
				{
					AttackList.Remove(AttackPosObj[posIndex].gameObject);
					AttackPosObj[posIndex].m_display.CleanAllBoat();
					Object.Destroy(AttackPosObj[posIndex].gameObject);
					AtkHalos[posIndex] = null;
					Debug.LogWarning("Create Atk boat pos is not empty");
				}
				AttackPosObj[posIndex] = groupHandle;
			}
			else
			{
				spawnTran = defTran;
				spawnTran.position = DefendPos[posIndex];
				spawnTran.rotation = DefRotation;
				DefendList.Add(groupHandle.gameObject);
				if (DefendPosObj[posIndex] != null)
				{
					DefendList.Remove(DefendPosObj[posIndex].gameObject);
					DefendPosObj[posIndex].m_display.CleanAllBoat();
					Object.Destroy(DefendPosObj[posIndex].gameObject);
					DefHalos[posIndex] = null;
					Debug.LogWarning("Create def boat pos is not empty");
				}
				DefendPosObj[posIndex] = groupHandle;
			}
			if (!isReused)
			{
				groupHandle.transform.position = spawnTran.position;
				groupHandle.transform.rotation = spawnTran.rotation;
				// Parenting under this object keeps the group with the battle scene.
				groupHandle.transform.parent = base.transform;
			}
			// The back-references let the group's combat and display code call into this field for
			// targets.
			combat.shipCreatorMap = this;
			display.SetShootBaseMap(this, isattacker, ismonster, 0);
			display.StartAttack();
			groupHandle.m_lodSG.isNeedUpdateOnce = true;
			// Forcing an LOD update gives the new group the right detail immediately rather than
			// on the next LOD pass.
			CameraUtils.Instance.ForceUpdateLod(groupHandle.m_lodSG);
		}
		else
		{
			// Refresh path: no object is created, and a slot that is still empty is ignored.
			if (isattacker)
			{
				groupHandle = AttackPosObj[posIndex];
			}
			else
			{
				groupHandle = DefendPosObj[posIndex];
			}
			if (groupHandle == null)
			{
				return;
			}
			groupHandle.m_combat.setHPAndCnt(hp, maxhp, 0, boatCount);
			groupHandle.m_display.SetShootBaseMap(this, isattacker, ismonster, 0);
		}
	}

	/// <summary>
	/// Main-ship counterpart of FTEBattleCreateBoat, with the same HP checks. The slot comes from
	/// pos instead of the soldier type, and no display data is set.
	/// </summary>
	public void FTEBattleCreateMainShip(
		long troopID,
		int msID,
		int pos,
		long hp,
		long maxhp,
		bool isattacker,
		bool ismonster,
		bool isStart)
	{
		if (maxhp == 0)
		{
			errBattleID = battleID;
			Debug.LogError("Error battle troop info : maxhp = 0  battleid: " + errBattleID);
			maxhp = 1;
			if (hp != 0)
			{
				Debug.LogError("Error battle troop info : maxhp = 0 hp = " + hp);
				hp = 0;
			}
		}
		if (maxhp < hp)
		{
			Debug.LogError("Error battle troop info : maxhp < hp: maxhp = " + maxhp + " hp = " + hp);
			hp = maxhp;
		}
		if (BattlePostion == null)
		{
			GetBattlePosInfo();
		}
		FVMotherShipHandle motherShip = null;
		bool isReused = false;
		// pos 4 maps to slot 0 and every other pos to slot 1; index 0 is passed but not read.
		int posIndex = GetMainShipPosIndexByPosAndIndex(pos, 0);
		if (!m_hasCreateMSBoats || isStart)
		{
			if (hp == 0)
			{
				return;
			}
			if (isattacker)
			{
				motherShip = FVBattleConfig.getBattleMainShip(msID, ismonster, false, false).GetComponent<FVMotherShipHandle>();
			}
			else
			{
				if (m_myBase == null)
				{
					m_myBase = base.transform.parent.GetComponent<ForDemoFakeBase>();
				}
				if (motherShip == null)
				{
					motherShip = FVBattleConfig.getBattleMainShip(msID, ismonster, false, false).GetComponent<FVMotherShipHandle>();
				}
				else
				{
					isReused = true;
				}
			}
			Transform spawnTran = null;
			if (isattacker)
			{
				spawnTran = atkTran;
				spawnTran.position = AttackMFrontPos[posIndex];
				spawnTran.rotation = AtkRotation;
				AttackList.Add(motherShip.gameObject);
				// A replaced main ship is destroyed directly, and the halo entry cleared is the
				// one at the main-ship slot index.
				if (AttackMPosObj[posIndex] != null)
				{
					AttackList.Remove(AttackMPosObj[posIndex].gameObject);
					Object.Destroy(AttackMPosObj[posIndex].gameObject);
					AtkHalos[posIndex] = null;
					Debug.LogWarning("Create Atk boat pos is not empty");
				}
				AttackMPosObj[posIndex] = motherShip;
			}
			else
			{
				spawnTran = defTran;
				spawnTran.position = DefendMFrontPos[posIndex];
				spawnTran.rotation = DefRotation;
				DefendList.Add(motherShip.gameObject);
				if (DefendMPosObj[posIndex] != null)
				{
					DefendList.Remove(DefendMPosObj[posIndex].gameObject);
					Object.Destroy(DefendMPosObj[posIndex].gameObject);
					DefHalos[posIndex] = null;
					Debug.LogWarning("Create def boat pos is not empty");
				}
				DefendMPosObj[posIndex] = motherShip;
			}
			if (!isReused)
			{
				motherShip.transform.position = spawnTran.position;
				motherShip.transform.rotation = spawnTran.rotation;
				motherShip.transform.parent = base.transform;
			}
		}
		else
		{
			if (isattacker)
			{
				motherShip = AttackMPosObj[posIndex];
			}
			else
			{
				motherShip = DefendMPosObj[posIndex];
			}
			if (motherShip == null)
			{
				return;
			}
			// The refresh path passes HP only, using the three-argument setHPAndCnt.
			motherShip.m_combat.setHPAndCnt(hp, maxhp, 0);
		}
	}

	/// <summary>
	/// Picks the prefab by the first matching parent component in this order, so a parent with both
	/// NPCPoint and MonsterPoint gets the NPC layout. A monster or elite-boss parent whose name
	/// contains EmptyCity falls through to the later checks and then the default.
	/// </summary>
	public void GetBattlePosInfo()
	{
		m_prefabName = "Base_Position_New";
		Transform parentTran = base.transform.parent;
		if (parentTran.GetComponent<NPCPoint>() != null)
		{
			m_prefabName = "Base_Position_NPC_New";
		}
		else if (parentTran.GetComponent<MonsterPoint>() != null && !parentTran.name.Contains("EmptyCity"))
		{
			m_prefabName = "Base_Position_Monster_New";
		}
		else if (parentTran.GetComponent<AllianceEliteBossPoint>() != null && !parentTran.name.Contains("EmptyCity"))
		{
			m_prefabName = "Base_Position_Monster_New";
		}
		else if (parentTran.GetComponent<ForDemoFakeBTower>() != null)
		{
			if (TutorialMgr.getInstance().IsTutorialOffLine())
			{
				m_prefabName = "Base_Position_BTowerTutorial_New";
			}
			else
			{
				m_prefabName = "Base_Position_BTower_New";
			}
		}
		else if (parentTran.GetComponent<ForDemoFakeResources>() != null)
		{
			m_prefabName = "Base_Position_Res_New";
		}
		else if (parentTran.GetComponent<AllianceBossBattlePoint>() != null)
		{
			m_prefabName = "Base_Position_AllianceBossBattle_New";
		}
		else if (parentTran.GetComponent<TreasurePoint>() != null)
		{
			m_prefabName = "Base_Position_Treasure_New";
		}
		else if (parentTran.GetComponent<GveBossPoint>() != null)
		{
			m_prefabName = "Base_Position_GveBoss";
		}
		// The prefab takes the parent's pose. The points are then read in prefab-local form,
		// rotated, and only afterwards offset to world space; rotating after the offset would
		// swing them around the wrong origin.
		BattlePostion = PoolManager.Spawn(m_prefabName, false);
		BattlePostion.transform.position = base.transform.parent.position;
		BattlePostion.transform.rotation = base.transform.parent.rotation;
		BattlePostion.transform.parent = base.transform.parent;
		SetBattlePosInfo();
		if (m_isNeedSetDir)
		{
			SetBattlePosDir();
		}
		SetBattlePosInfoWithTransform();
	}

	/// <summary>
	/// Splits the prefab points: the first four go to the group slots and the rest to main-ship
	/// front positions. For example, six attack points fill AttackPos[0..3] and
	/// AttackMFrontPos[0..1].
	/// </summary>
	public void SetBattlePosInfo()
	{
		if (BattlePostion == null)
		{
			return;
		}
		BasePointPostion pointPosition = BattlePostion.GetComponent<BasePointPostion>();
		atkPosReinforce = pointPosition.GetAtkPosReinforce();
		defPosReinforce = pointPosition.GetDefPosReinforce();
		AttackPos = new Vector3[pointPosition.GetAtkLength()];
		AttackMFrontPos = new Vector3[pointPosition.GetAtkLength()];
		Vector3[] atkPoints = pointPosition.GetAtkPos();
		DefendPos = new Vector3[pointPosition.GetDefLength()];
		// This array is sized from the defender point count, and the defender loop below indexes
		// it by DefendPos.Length.
		DefendMFrontPos = new Vector3[pointPosition.GetDefLength()];
		Vector3[] defPoints = pointPosition.GetDefPos();
		// Each side's rotation is the prefab's world rotation combined with that side's local
		// rotation.
		AtkRotation = BattlePostion.transform.rotation * pointPosition.GetAtkRotation();
		DefRotation = BattlePostion.transform.rotation * pointPosition.GetDefRotation();
		atkTran = pointPosition.GetAtkTrans();
		defTran = pointPosition.GetDefTrans();
		// The main-ship arrays are sized like the group arrays, so pos-to-slot results 0 and 1
		// need at least two entries.
		AttackPosObj = new FVShipGroupHandle[AttackPos.Length];
		AtkHalos = new GameObject[AttackPos.Length];
		DefendPosObj = new FVShipGroupHandle[DefendPos.Length];
		DefHalos = new GameObject[DefendPos.Length];
		AttackMPosObj = new FVMotherShipHandle[AttackPos.Length];
		DefendMPosObj = new FVMotherShipHandle[DefendPos.Length];
		m_lastDir = AtkRotation;
		for (int i = 0; i < atkPoints.Length; i++)
		{
			if (i < 4)
			{
				AttackPos[i] = atkPoints[i];
			}
			else
			{
				AttackMFrontPos[i - 4] = atkPoints[i];
			}
		}
		for (int j = 0; j < defPoints.Length; j++)
		{
			if (j < 4)
			{
				DefendPos[j] = defPoints[j];
			}
			else
			{
				DefendMFrontPos[j - 4] = defPoints[j];
			}
		}
	}

	/// <summary>
	/// Turns the group slots and reinforce points about the local origin by (m_battleDir - 1) * 90
	/// degrees around Y, then adds a tower offset. For example, m_battleDir 3 gives 180 degrees, so
	/// an offset of (0, 0, -2.1) becomes (0, 0, 2.1). The offline tutorial uses -0.5 whatever the
	/// tower type; a non-tower battle gets no offset.
	/// </summary>
	public void SetBattlePosDir()
	{
		if (AttackPos != null && DefendPos != null)
		{
			Quaternion dirRotation = Quaternion.Euler(new Vector3(0f, (m_battleDir - 1) * 90, 0f));
			Vector3 atkOffset = Vector3.zero;
			Vector3 defOffset = Vector3.zero;
			if (m_isTower)
			{
				if (TutorialMgr.getInstance().IsTutorialOffLine())
				{
					atkOffset = dirRotation * new Vector3(0f, 0f, -0.5f);
					defOffset = dirRotation * new Vector3(0f, 0f, -0.5f);
				}
				else if (m_towerType < 3)
				{
					atkOffset = dirRotation * new Vector3(0f, 0f, -2.1f);
					defOffset = dirRotation * new Vector3(0f, 0f, -2.1f);
				}
			}
			for (int i = 0; i < AttackPos.Length; i++)
			{
				AttackPos[i] = dirRotation * AttackPos[i];
				AttackPos[i] = AttackPos[i] + atkOffset;
			}
			atkPosReinforce = dirRotation * atkPosReinforce;
			atkPosReinforce += atkOffset;
			for (int j = 0; j < DefendPos.Length; j++)
			{
				DefendPos[j] = dirRotation * DefendPos[j];
				DefendPos[j] = DefendPos[j] + defOffset;
			}
			defPosReinforce = dirRotation * defPosReinforce;
			defPosReinforce += defOffset;
			// Pre-multiplying applies the turn in world yaw on top of the existing side rotation.
			AtkRotation = dirRotation * AtkRotation;
			DefRotation = dirRotation * DefRotation;
		}
	}

	/// <summary>
	/// Adds the prefab's world position once. Running it again without re-reading the prefab points
	/// would add the offset twice.
	/// </summary>
	private void SetBattlePosInfoWithTransform()
	{
		for (int i = 0; i < AttackPos.Length; i++)
		{
			AttackPos[i] = AttackPos[i] + BattlePostion.transform.position;
			AttackMFrontPos[i] = AttackMFrontPos[i] + BattlePostion.transform.position;
		}
		atkPosReinforce += BattlePostion.transform.position;
		for (int j = 0; j < DefendPos.Length; j++)
		{
			DefendPos[j] = DefendPos[j] + BattlePostion.transform.position;
			DefendMFrontPos[j] = DefendMFrontPos[j] + BattlePostion.transform.position;
		}
		defPosReinforce += BattlePostion.transform.position;
	}

	/// <summary>
	/// Returns the average of the first four slots of one side. For example, slots at x 0, 2, 4 and
	/// 6 give x 3. The side must have at least four slots.
	/// </summary>
	public Vector3 GetMainPos(bool isattacker)
	{
		if (BattlePostion == null)
		{
			GetBattlePosInfo();
		}
		Vector3 posSum = Vector3.zero;
		Vector3[] slotPositions = DefendPos;
		if (isattacker)
		{
			slotPositions = AttackPos;
		}
		for (int i = 0; i < 4; i++)
		{
			posSum += slotPositions[i];
		}
		return posSum / 4f;
	}

	/// <summary>
	/// Reads the battle ID from the parent base, not the battleID field here; m_myBase is set in
	/// Start.
	/// </summary>
	public long GetBattleID()
	{
		return m_myBase.battleID;
	}

	/// <summary>
	/// Only a main ship (selfPos 4 or more) gets a target added, taken from the opposing side
	/// through GetTargetPos. A group selfPos returns without changing anything.
	/// </summary>
	public void SetTarget(bool isAttack, int selfPos, int selfIndex, int targetPos, int targetIndex, float atkPer)
	{
		if (selfPos < 4)
		{
			FVShipGroupDisplay fVShipGroupDisplay = AttackPosObj[selfPos].m_display;
			if (!isAttack)
			{
				fVShipGroupDisplay = DefendPosObj[selfPos].m_display;
			}
			if (fVShipGroupDisplay != null)
			{
			}
			return;
		}
		int mainShipPosIndexByPosAndIndex = GetMainShipPosIndexByPosAndIndex(selfPos, selfIndex);
		FVMotherShipHandle fVMotherShipHandle = AttackMPosObj[mainShipPosIndexByPosAndIndex];
		if (!isAttack)
		{
			fVMotherShipHandle = DefendMPosObj[mainShipPosIndexByPosAndIndex];
		}
		if (fVMotherShipHandle != null)
		{
			int i = targetPos;
			Transform targetPos2 = GetTargetPos(i, targetIndex, isAttack);
			if (targetPos2 == null)
			{
				Debug.LogError("Error pos " + i + "  isAttacke:" + isAttack);
			}
			else
			{
				fVMotherShipHandle.m_shoot.m_targets.Add(targetPos2.position);
			}
			return;
		}
	}

	/// <summary>
	/// isAttack means the caller attacks, so the lookup uses the defender side, and the reverse. A
	/// group slot yields a random visible boat, and a main-ship slot yields the ship's own
	/// transform. An empty opposing list gives null.
	/// </summary>
	public Transform GetTargetPos(int pos, int index, bool isAttack)
	{
		Transform result = null;
		if (isAttack)
		{
			if (DefendList.Count <= 0)
			{
				return null;
			}
			if (pos < 4)
			{
				GameObject groupObj = DefendPosObj[pos].gameObject;
				if (groupObj == null)
				{
					return null;
				}
				GameObject randomVisibleBoat = groupObj.GetComponent<FVShipGroupDisplay>().GetRandomVisibleBoat();
				if (randomVisibleBoat != null)
				{
					result = randomVisibleBoat.transform;
				}
			}
			else
			{
				int mainShipPosIndex = GetMainShipPosIndexByPosAndIndex(pos, index);
				GameObject mainShipObj = DefendMPosObj[mainShipPosIndex].gameObject;
				if (mainShipObj != null)
				{
					result = mainShipObj.transform;
				}
			}
		}
		else
		{
			if (AttackList.Count <= 0)
			{
				return null;
			}
			if (pos < 4)
			{
				GameObject groupObj = AttackPosObj[pos].gameObject;
				if (groupObj == null)
				{
					return null;
				}
				GameObject randomVisibleBoat = groupObj.GetComponent<FVShipGroupDisplay>().GetRandomVisibleBoat();
				if (randomVisibleBoat != null)
				{
					result = randomVisibleBoat.transform;
				}
			}
			else
			{
				int mainShipPosIndex = GetMainShipPosIndexByPosAndIndex(pos, index);
				GameObject mainShipObj = AttackMPosObj[mainShipPosIndex].gameObject;
				if (mainShipObj != null)
				{
					result = mainShipObj.transform;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Only pos is read: pos 4 gives 0, and anything else, such as 5 or 0, gives 1.
	/// </summary>
	public int GetMainShipPosIndexByPosAndIndex(int pos, int index = 0)
	{
		if (pos == 4)
		{
			return 0;
		}
		return 1;
	}

	/// <summary>
	/// Resets the shoot targets of every filled group slot and the target lists of every main ship,
	/// on both sides.
	/// </summary>
	public void ClearBoatsShootTarget()
	{
		for (int i = 0; i < AttackPosObj.Length; i++)
		{
			if (AttackPosObj[i] != null)
			{
				AttackPosObj[i].m_display.ClearShootTarget();
			}
		}
		for (int j = 0; j < DefendPosObj.Length; j++)
		{
			if (DefendPosObj[j] != null)
			{
				DefendPosObj[j].m_display.ClearShootTarget();
			}
		}
		for (int k = 0; k < AttackMPosObj.Length; k++)
		{
			if (AttackMPosObj[k] != null)
			{
				AttackMPosObj[k].ClearTargets();
			}
		}
		for (int l = 0; l < DefendMPosObj.Length; l++)
		{
			if (DefendMPosObj[l] != null)
			{
				DefendMPosObj[l].ClearTargets();
			}
		}
	}

	/// <summary>
	/// Groups pick their shoot targets themselves, while main ships start attacking with the
	/// targets already pushed by SetTarget.
	/// </summary>
	public void SetBoatsShootTarget()
	{
		for (int i = 0; i < AttackPosObj.Length; i++)
		{
			if (AttackPosObj[i] != null)
			{
				AttackPosObj[i].m_display.SetShootTarget();
			}
		}
		for (int j = 0; j < DefendPosObj.Length; j++)
		{
			if (DefendPosObj[j] != null)
			{
				DefendPosObj[j].m_display.SetShootTarget();
			}
		}
		for (int k = 0; k < AttackMPosObj.Length; k++)
		{
			if (AttackMPosObj[k] != null)
			{
				AttackMPosObj[k].m_shoot.StartAttack();
			}
		}
		for (int l = 0; l < DefendMPosObj.Length; l++)
		{
			if (DefendMPosObj[l] != null)
			{
				DefendMPosObj[l].m_shoot.StartAttack();
			}
		}
	}

	/// <summary>
	/// Like SetTarget, but fills the skill target list and aims at a group's center object instead
	/// of a random boat. A group selfPos is rejected with a log.
	/// </summary>
	public void SetSkillData(bool isAttack, int selfPos, int selfIndex, int targetPos, int targetIndex, float delHp)
	{
		if (selfPos < 4)
		{
			Debug.LogError("Error pos in skill data");
			return;
		}
		int mainShipPosIndexByPosAndIndex = GetMainShipPosIndexByPosAndIndex(selfPos, selfIndex);
		FVMotherShipHandle fVMotherShipHandle = AttackMPosObj[mainShipPosIndexByPosAndIndex];
		if (!isAttack)
		{
			fVMotherShipHandle = DefendMPosObj[mainShipPosIndexByPosAndIndex];
		}
		if (fVMotherShipHandle == null)
		{
			return;
		}
		int i = targetPos;
		Transform centerTargetPos = GetCenterTargetPos(i, targetIndex, isAttack);
		if (centerTargetPos == null)
		{
			Debug.LogError("Error pos " + i + "  isAttacke:" + isAttack);
		}
		else
		{
			fVMotherShipHandle.m_skill.m_targets.Add(centerTargetPos.position);
		}
	}

	/// <summary>
	/// Finds the casting main ship by slot. Only an attacking ship with passive update turns on the
	/// pause and the skill camera, but a ship of either side casts skill 0.
	/// </summary>
	public void SetOtherPause(bool isAttack, int selfPos, int selfIndex)
	{
		int mainShipPosIndexByPosAndIndex = GetMainShipPosIndexByPosAndIndex(selfPos, selfIndex);
		FVMotherShipHandle fVMotherShipHandle = AttackMPosObj[mainShipPosIndexByPosAndIndex];
		if (!isAttack)
		{
			fVMotherShipHandle = DefendMPosObj[mainShipPosIndexByPosAndIndex];
		}
		if (isAttack && fVMotherShipHandle.m_isPassiveUpdate)
		{
			SetPause(mainShipPosIndexByPosAndIndex);
			SetSkillCameraShow(fVMotherShipHandle);
		}
		fVMotherShipHandle.m_skill.CastSkill(0);
	}

	/// <summary>
	/// Moving the ship onto the SkillBoat layer makes the skill camera draw it above the scene.
	/// </summary>
	public void SetSkillCameraShow(FVMotherShipHandle fixObj)
	{
		skillCamera.enabled = true;
		Common.SetObjectLayer(fixObj.gameObject, "SkillBoat");
	}

	/// <summary>
	/// selfPos here is a main-ship slot index. Every group and main ship gets pause value 2, except
	/// the attacking main ship at that slot, which gets -1.
	/// </summary>
	public void SetPause(int selfPos)
	{
		for (int i = 0; i < AttackPosObj.Length; i++)
		{
			if (AttackPosObj[i] != null)
			{
				AttackPosObj[i].SetPassiveUpdatePause(2f);
			}
		}
		for (int j = 0; j < DefendPosObj.Length; j++)
		{
			if (DefendPosObj[j] != null)
			{
				DefendPosObj[j].SetPassiveUpdatePause(2f);
			}
		}
		for (int k = 0; k < AttackMPosObj.Length; k++)
		{
			if (AttackMPosObj[k] != null && k != selfPos)
			{
				AttackMPosObj[k].SetPassiveUpdatePause(2f);
			}
			else if (AttackMPosObj[k] != null && k == selfPos)
			{
				AttackMPosObj[k].SetPassiveUpdatePause(-1f);
			}
		}
		for (int l = 0; l < DefendMPosObj.Length; l++)
		{
			if (DefendMPosObj[l] != null)
			{
				DefendMPosObj[l].SetPassiveUpdatePause(2f);
			}
		}
	}

	/// <summary>
	/// Same side rule as GetTargetPos, but a group slot yields its fixed center object instead of a
	/// random boat, and every missing target is logged.
	/// </summary>
	public Transform GetCenterTargetPos(int pos, int index, bool isAttack)
	{
		Transform result = null;
		if (isAttack)
		{
			if (DefendList.Count <= 0)
			{
				Debug.LogError("DefendList.Count <= 0");
				return null;
			}
			if (pos < 4)
			{
				FVShipGroupHandle groupHandle = DefendPosObj[pos];
				if (groupHandle == null)
				{
					Debug.LogError("groupTarget == null   0");
					return null;
				}
				Transform centerObj = groupHandle.m_display.m_centerObj;
				if (centerObj != null)
				{
					result = centerObj;
				}
				else
				{
					Debug.LogError("randomTarget == null   0");
				}
			}
			else
			{
				int mainShipPosIndex = GetMainShipPosIndexByPosAndIndex(pos, index);
				GameObject mainShipObj = DefendMPosObj[mainShipPosIndex].gameObject;
				if (mainShipObj != null)
				{
					result = mainShipObj.transform;
				}
				else
				{
					Debug.LogError("groupTarget == null   0");
				}
			}
		}
		else
		{
			if (AttackList.Count <= 0)
			{
				Debug.LogError("AttackList.Count <= 0");
				return null;
			}
			if (pos < 4)
			{
				FVShipGroupHandle groupHandle = AttackPosObj[pos];
				if (groupHandle == null)
				{
					Debug.LogError("groupTarget == null   1");
					return null;
				}
				Transform centerObj = groupHandle.m_display.m_centerObj;
				if (centerObj != null)
				{
					result = centerObj;
				}
				else
				{
					Debug.LogError("randomTarget == null   1   " + pos);
				}
			}
			else
			{
				int mainShipPosIndex = GetMainShipPosIndexByPosAndIndex(pos, index);
				GameObject mainShipObj = AttackMPosObj[mainShipPosIndex].gameObject;
				if (mainShipObj != null)
				{
					result = mainShipObj.transform;
				}
				else
				{
					Debug.LogError("groupTarget == null   0");
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Sets passive update on the objects that exist at call time, so it has effect only after
	/// creation; SetOtherPause checks this flag.
	/// </summary>
	public void SetIsChapterBattle()
	{
		for (int i = 0; i < AttackPosObj.Length; i++)
		{
			if (AttackPosObj[i] != null)
			{
				AttackPosObj[i].m_isPassiveUpdate = true;
			}
		}
		for (int j = 0; j < DefendPosObj.Length; j++)
		{
			if (DefendPosObj[j] != null)
			{
				DefendPosObj[j].m_isPassiveUpdate = true;
			}
		}
		for (int k = 0; k < AttackMPosObj.Length; k++)
		{
			if (AttackMPosObj[k] != null)
			{
				AttackMPosObj[k].m_isPassiveUpdate = true;
			}
		}
		for (int l = 0; l < DefendMPosObj.Length; l++)
		{
			if (DefendMPosObj[l] != null)
			{
				DefendMPosObj[l].m_isPassiveUpdate = true;
			}
		}
	}
}
