/*
 * Drives the world-map display of an alliance fortress. External code pushes state, timers, the
 * burn flag and the repair percentage through the setters, then calls CheckUpdate, which turns on
 * per-frame status text when a timed or damaged condition holds. Update calls UpdateTime each
 * frame. UpdateTime picks one text by priority (burning, building, removing, repairing, damaged),
 * toggles the build, building and burning effects to match, and switches itself off once no text
 * applies. Burning effects are built lazily by the property getters and returned to the pool when
 * hidden, and timers are zeroed on despawn.
 */
using UnityEngine;

public class AllianceFortressPoint : ForDemoFakeBase
{
	/// <summary>
	/// State codes are read from Lua constants at construction. state starts at the done code, so
	/// until SetState is called only the repair and damage branches of UpdateTime can apply.
	/// </summary>
	private int state_building = InvokeLua.Instance.GetLuaConst("SA_UnionBuild.BuildState_Building");

	private int state_done = InvokeLua.Instance.GetLuaConst("SA_UnionBuild.BuildState_Done");

	private int state_removing = InvokeLua.Instance.GetLuaConst("SA_UnionBuild.BuildState_Removing");

	private int state = InvokeLua.Instance.GetLuaConst("SA_UnionBuild.BuildState_Done");

	public int level;

	public Texture2D friendlyFlag;

	public GameObject txt;

	public int strategySide;

	public UnionIcon icon;

	public TextMesh timeTex;

	public Color friendColor;

	public Color enemyColor;

	private bool canUpdateTime;

	private string endTextEx = string.Empty;

	private string delTextEx = string.Empty;

	private string recoveryTextEx = string.Empty;

	public double endTime;

	public GameObject m_buildEffect_prefab;

	private double delTime;

	private double recoveryTime;

	private double percentPro;

	private bool isBurn;

	public AllianceBuildInfo m_infoBar;

	public override GameObject buildEffect_prefab
	{
		get
		{
			return m_buildEffect_prefab;
		}
	}

	public AllianceBuildInfo buildInfoBar
	{
		get
		{
			return m_buildInfoBar;
		}
		set
		{
			m_buildInfoBar = value;
		}
	}

	public GameObject building_am
	{
		get
		{
			// The effect is created on first access. The InitBuildAnimation override below
			// substitutes its own effect name, so the name passed here does not decide which
			// effect is built.
			if (m_building_am == null)
			{
				InitBuildAnimation("repair_alliance_building_01");
			}
			return m_building_am;
		}
	}

	public GameObject burning_am_big
	{
		get
		{
			// The effect is built on first read, as is burning_am_small below. The
			// Show...BurningEffect methods null the backing field after returning the object to
			// the pool, so the next show rebuilds it.
			if (m_burning_am_big == null)
			{
				InitBigBurnAnimation();
			}
			return m_burning_am_big;
		}
		set
		{
			m_burning_am_big = value;
		}
	}

	public GameObject burning_am_small
	{
		get
		{
			if (m_burning_am_small == null)
			{
				InitSmallBurnAnimation();
			}
			return m_burning_am_small;
		}
		set
		{
			m_burning_am_small = value;
		}
	}

	private void Awake()
	{
		init();
		m_type = 12;
	}

	private void Update()
	{
		UpdateTime();
	}

	private void UpdateMonsterFlag()
	{
		if (WorldMapMgr.getInstance().needResume && !needResume)
		{
			needResume = true;
			IsFlagShow = false;
		}
		else if (!WorldMapMgr.getInstance().needResume && needResume)
		{
			needResume = false;
		}
		BattleObjCreator.CameraState cameraState = BattleObjCreator.CameraState.Normal;
		if (WorldMapMgr.getInstance().headquater != null)
		{
			cameraState = WorldMapMgr.getInstance().headquater.m_cameraState;
		}
		if (WorldMapMgr.getInstance().hideObjectForBattle || cameraState == BattleObjCreator.CameraState.NearToNormal)
		{
			HideAllIconWar();
			return;
		}
		bool showEnemyIcon = false;
		bool showThirdIcon = false;
		if (strategySide == InvokeLua.Instance.GetLuaConst("SA_Proto.STRATEGY_SIDE_ATTACKER"))
		{
			showEnemyIcon = true;
		}
		else if (strategySide == InvokeLua.Instance.GetLuaConst("SA_Proto.STRATEGY_SIDE_THRID"))
		{
			showThirdIcon = true;
		}
		if (showEnemyIcon)
		{
			ShowIconWarEnemy("Monster");
		}
		else if (showThirdIcon)
		{
			ShowIconWarThird();
		}
		else if (IsFlagShow)
		{
			HideIconWar();
		}
	}

	public override void SendMessageToFlash()
	{
	}

	public override void HideText()
	{
		if (txt != null)
		{
			txt.SetActive(false);
		}
	}

	public override void ShowText()
	{
		if (txt != null)
		{
			txt.SetActive(true);
		}
	}

	/// <summary>
	/// Branches are exclusive and ordered: burning wins over any state, then building, then
	/// removing, and only other states reach the repair and damage checks. For example, building
	/// with endTime 0 shows the undone text with the building effect visible but not playing. Once
	/// endTime is set and server time passes it, no branch sets text, so the tail below turns
	/// updating off.
	/// </summary>
	private void UpdateTime()
	{
		if (canUpdateTime)
		{
			double serverTimeMSec = GameUtils.ServerTimeMSec;
			double showEndTime = 0.0;
			string timeStr = string.Empty;
			bool show = false;
			bool play = false;
			bool showBurning = false;
			if (isBurn)
			{
				showBurning = true;
				timeStr = InvokeLua.Instance.GetGameText("LC_COMMON_ALLIANCE_Build_State_OnFire");
			}
			else if (state == state_building)
			{
				if (endTime == 0.0)
				{
					show = true;
					ShowBuildEffect(false);
					timeStr = InvokeLua.Instance.GetGameText("LC_COMMON_ALLIANCE_Build_State_Undone");
				}
				else if (serverTimeMSec <= endTime)
				{
					show = true;
					play = true;
					ShowBuildEffect(true);
					showEndTime = endTime;
					timeStr = InvokeLua.Instance.GetGameText("LC_COMMON_ALLIANCE_Build_Building");
					// Only the owner's own fortress gets the remaining time appended to the
					// building text.
					if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine"))
					{
						timeStr += GameUtils.GetLeftTime(endTime);
					}
				}
			}
			else if (state == state_removing)
			{
				if (serverTimeMSec <= delTime)
				{
					show = true;
					play = true;
					ShowBuildEffect(true);
					showEndTime = delTime;
					timeStr = InvokeLua.Instance.GetGameText("LC_COMMON_ALLIANCE_Build_Canceling");
				}
			}
			else if (serverTimeMSec <= recoveryTime)
			{
				showEndTime = recoveryTime;
				timeStr = InvokeLua.Instance.GetGameText("LC_COMMON_ALLIANCE_Build_State_Repairing");
				ShowBuildEffect(true);
			}
			else if (recoveryTime == 0.0 && percentPro < 1.0)
			{
				timeStr = InvokeLua.Instance.GetGameText("LC_COMMON_ALLIANCE_Build_Damaged");
				ShowBuildEffect(false);
			}
			ShowBuildingEffect(show);
			ShowBigBurningEffect(showBurning);
			ShowSmallBurningEffect(showBurning);
			SetBuildAnimPlay(play);
			// No branch matched: the effect and text are hidden and canUpdateTime is cleared, so
			// nothing updates again until CheckUpdate re-enables it.
			if (string.Empty == timeStr)
			{
				ShowBuildEffect(false);
				canUpdateTime = false;
				SetBuildStateName(string.Empty);
				timeTex.gameObject.SetActive(false);
				return;
			}
			SetBuildStateName(timeStr);
		}
	}

	/// <summary>
	/// Call this after the setters. The condition mirrors the UpdateTime branches, except that the
	/// repair case needs recoveryTime strictly later than now, while UpdateTime also accepts
	/// equality.
	/// </summary>
	public void CheckUpdate()
	{
		ShowNeedUpdate(true);
		double serverTimeMSec = GameUtils.ServerTimeMSec;
		if (isBurn || state == state_building || state == state_removing || recoveryTime > serverTimeMSec || (recoveryTime == 0.0 && percentPro < 1.0))
		{
			canUpdateTime = true;
			timeTex.gameObject.SetActive(true);
		}
	}

	public void SetState(int s)
	{
		state = s;
	}

	public void SetEndTime(double t)
	{
		endTime = t;
	}

	public void SetDelTime(double t)
	{
		delTime = t;
	}

	public void SetRecoveryTime(double t)
	{
		recoveryTime = t;
	}

	public void SetIsBurn(bool isB)
	{
		isBurn = isB;
	}

	public void SetPercentPro(double t)
	{
		percentPro = t;
	}

	public void ShowBuildingEffect(bool show)
	{
		building_am.SetActive(show);
	}

	public void ShowBuildEffect(bool show)
	{
		// Raises the build effect one unit above the point; AllianceResPoint uses no offset.
		Vector3 offset = new Vector3(0f, 1f, 0f);
		ShowBuildEffectBase(show, offset);
	}

	public override void OnSpawn()
	{
		ShowBuildEffect(false);
		if (mesh != null)
		{
			mesh.SetActive(true);
		}
		base.OnSpawn();
	}

	public override void OnDespawn()
	{
		ShowBuildEffect(false);
		// Timers are zeroed so a respawned instance does not show old countdowns. state, isBurn
		// and canUpdateTime are left as they are.
		endTime = 0.0;
		delTime = 0.0;
		recoveryTime = 0.0;
		percentPro = 0.0;
		base.OnDespawn();
	}

	public override void InitBuildAnimation(string effectName = null)
	{
		// Ignores effectName and always requests the second repair effect.
		base.InitBuildAnimation("repair_alliance_building_02");
	}

	public override void InitBuildInfoBar()
	{
		base.InitBuildInfoBar();
	}

	public void ShowBigBurningEffect(bool show)
	{
		// Showing goes through the getter, which builds the effect if needed. Hiding returns the
		// effect to PoolManager and drops the reference rather than just deactivating it.
		if (show)
		{
			burning_am_big.SetActive(show);
		}
		else if (m_burning_am_big != null)
		{
			PoolManager.Despawn(m_burning_am_big);
			m_burning_am_big = null;
		}
	}

	public void ShowSmallBurningEffect(bool show)
	{
		if (show)
		{
			burning_am_small.SetActive(show);
		}
		else if (m_burning_am_small != null)
		{
			PoolManager.Despawn(m_burning_am_small);
			m_burning_am_small = null;
		}
	}

	public virtual void SetBuildName(Color color, string buildName)
	{
		base.SetBuildName(color, buildName, true);
	}

	public virtual void SetBuildStateColor(Color color)
	{
		base.SetBuildStateColor(color);
	}

	public virtual void SetBuildStateName(string name)
	{
		base.SetBuildStateName(name);
	}

	public virtual void SetBuildUnionIcon(string unionIcon)
	{
		base.SetBuildUnionIcon(unionIcon);
	}
}
