/*
 * Drives the world-map display of an alliance resource point. Setters push state, build and
 * removal timers, a refresh time and the resource type, and CheckUpdate turns on per-frame status
 * text only while building or removing. UpdateTime shows the building or canceling text and
 * effects, and switches itself off once neither applies. SetBuildName and SetGatherIcon compare
 * refresh times with server time to choose between writing the name and a level-of-detail refresh,
 * and to show a gather-count popup on the UI canvas. Despawn destroys the popup and build
 * animation so a reused instance starts clean.
 */
using System;
using UnityEngine;

public class AllianceResPoint : ForDemoFakeBase
{
	/// <summary>
	/// State starts at the done code, so UpdateTime has nothing to show until SetState and
	/// CheckUpdate are called.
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

	public CameraFacingBillboard txtFace;

	public CameraFacingBillboard iconFace;

	public TextMesh timeTex;

	public Color friendColor;

	public Color enemyColor;

	private bool canUpdateTime;

	private string endTextEx = string.Empty;

	private string delTextEx = string.Empty;

	public AllianceBuildInfo m_infoBar;

	public double endTime;

	public double refreshTime;

	private double delTime;

	public GameObject m_buildEffect_prefab;

	public GameObject gatherIcon;

	public bool gatherIconShow;

	public GameObject m_ObjLevelNumber;

	private int resType;

	public override GameObject buildEffect_prefab
	{
		get
		{
			return m_buildEffect_prefab;
		}
	}

	public override GameObject ObjlevelNumber
	{
		get
		{
			return m_ObjLevelNumber;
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
			if (m_building_am == null)
			{
				InitBuildAnimation("repair_alliance_building_01");
			}
			return m_building_am;
		}
	}

	private void Awake()
	{
		init();
		m_type = 15;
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

	public void SetIcon(int logoIndex)
	{
		// Positive logo indices show the union icon through WorldMapMgr. Zero or negative indices
		// leave the icon's active state unchanged and set a fixed icon painted red.
		if (logoIndex > 0)
		{
			icon.gameObject.SetActive(true);
			WorldMapMgr.SetUnionIcon(icon, logoIndex);
		}
		else
		{
			icon.SetIcon(-1, 16);
			icon.SetColor(Color.red, Color.red);
		}
	}

	public void SetIconTextPos()
	{
		// Moves the name text's parent, not the text billboard itself, and the icon billboard to
		// fixed local offsets.
		txtFace.transform.parent.localPosition = new Vector3(1.05f, 0.57f, -1.528f);
		iconFace.transform.localPosition = new Vector3(1.17f, 1.2f, -1.148f);
	}

	private void UpdateTime()
	{
		if (canUpdateTime)
		{
			double serverTimeMSec = GameUtils.ServerTimeMSec;
			string timeStr = string.Empty;
			double showEndTime = 0.0;
			bool show = false;
			bool play = false;
			// Unlike the fortress, only building and removing produce text. Building with endTime
			// 0 shows the undone text with the effect visible but still. With endTime set, the
			// text and a playing animation last until server time passes endTime. Removing works
			// the same way against delTime.
			if (state == state_building)
			{
				if (endTime == 0.0)
				{
					show = true;
					timeStr = InvokeLua.Instance.GetGameText("LC_COMMON_ALLIANCE_Build_State_Undone");
				}
				else if (serverTimeMSec <= endTime)
				{
					show = true;
					play = true;
					ShowBuildEffect(true);
					showEndTime = endTime;
					timeStr = InvokeLua.Instance.GetGameText("LC_COMMON_ALLIANCE_Build_Building");
				}
			}
			else if (state == state_removing && serverTimeMSec <= delTime)
			{
				show = true;
				play = true;
				ShowBuildEffect(true);
				showEndTime = delTime;
				timeStr = InvokeLua.Instance.GetGameText("LC_COMMON_ALLIANCE_Build_Canceling");
			}
			ShowBuildingEffect(show);
			SetBuildAnimPlay(play);
			// Once no text applies, updating stops and the status text is cleared until
			// CheckUpdate runs again.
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

	public void SetRefreshTime(double t)
	{
		refreshTime = t;
	}

	public void CheckUpdate()
	{
		ShowNeedUpdate(true);
		double serverTimeMSec = GameUtils.ServerTimeMSec;
		// Only building or removing enable updates; refresh and gather timers do not.
		if (state == state_building || state == state_removing)
		{
			canUpdateTime = true;
			timeTex.gameObject.SetActive(true);
		}
	}

	public override void OnSpawn()
	{
		txtFace.m_needUpdate = true;
		iconFace.m_needUpdate = true;
		gatherIconShow = false;
		ShowBuildEffect(false);
		if (mesh != null)
		{
			mesh.SetActive(true);
		}
		base.OnSpawn();
	}

	public override void OnDespawn()
	{
		txtFace.m_needUpdate = false;
		iconFace.m_needUpdate = false;
		gatherIconShow = false;
		ShowBuildEffect(false);
		if (gatherIcon != null)
		{
			// The field keeps the destroyed reference, which Unity's == null check treats as null,
			// so SetGatherIcon builds a new popup.
			UnityEngine.Object.Destroy(gatherIcon);
		}
		endTime = 0.0;
		delTime = 0.0;
		// The animation is destroyed and nulled rather than hidden, so the building_am getter
		// rebuilds it. This lets InitBuildAnimation choose the effect from whatever resType is set
		// by the next spawn.
		if (m_building_am != null)
		{
			UnityEngine.Object.Destroy(m_building_am.gameObject);
			m_building_am = null;
		}
		base.OnDespawn();
	}

	public void ShowBuildEffect(bool show)
	{
		Vector3 offset = Vector3.zero;
		ShowBuildEffectBase(show, offset);
	}

	public override void InitBuildAnimation(string effectName = null)
	{
		// Overrides the requested name: the cash resource type gets the second repair effect, and
		// all other types get the first.
		if (resType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Cash"))
		{
			effectName = "repair_alliance_building_02";
		}
		else
		{
			effectName = "repair_alliance_building_01";
		}
		base.InitBuildAnimation(effectName);
	}

	public override void InitBuildInfoBar()
	{
		base.InitBuildInfoBar();
	}

	public void SetResType(int resType)
	{
		this.resType = resType;
	}

	public void SetBuildName(Color color, string buildName)
	{
		// The player text is always hidden. Once refreshTime is at or before server time,
		// including the default 0, the name is not set and the bar's LodControlBase is flagged to
		// update once instead. The name is written only while a refresh is still ahead.
		double serverTimeMSec = GameUtils.ServerTimeMSec;
		GameUtils.TrySetAcitve(m_buildInfoBar.playerTxt, false);
		if (refreshTime <= serverTimeMSec)
		{
			LodControlBase component = m_buildInfoBar.GetComponent<LodControlBase>();
			component.isNeedUpdateOnce = true;
		}
		else
		{
			base.SetBuildName(color, buildName, true);
		}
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
		// Ignores unionIcon and hides whatever UnionIcon the info bar carries.
		UnionIcon component = m_buildInfoBar.unionIconBase.GetComponent<UnionIcon>();
		if (component != null)
		{
			component.SetShowIcon(false);
		}
	}

	public void ShowBuildingEffect(bool show)
	{
		building_am.SetActive(show);
	}

	public void SetSuperMineLevel(int level, string pointName)
	{
		SetLevelNumber(level, pointName);
	}

	public void SetGatherIcon(int gatherCnt, int owner, double refreshTime)
	{
		// The popup is created once from the WorldMapUI bundle, parented to the UI canvas root,
		// and placed 1.6 units above the point's position at creation time. Later calls do not
		// move it.
		if (gatherIcon == null)
		{
			UnityEngine.Object original = BundleManager.Instance.GetObject("WorldMapUI", "UIMapAllyMinePop", true);
			gatherIcon = (UnityEngine.Object.Instantiate(original) as GameObject);
			gatherIcon.transform.SetParent(UIManager.GetInstance().GetCanvasRoot().transform);
			gatherIcon.transform.position = base.gameObject.transform.position + new Vector3(0f, 1.6f, 0f);
		}
		double serverTimeMSec = GameUtils.ServerTimeMSec;
		// Uses the refreshTime argument, not the field set by SetRefreshTime. With gatherCnt 0 and
		// a refresh time already past, the popup is hidden and not updated. With gatherCnt 3 it is
		// shown and given the count, the owner and the refreshing flag.
		bool isRefreshing = refreshTime > serverTimeMSec;
		bool isMine = owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine");
		GameUtils.TrySetAcitve(gatherIcon, gatherCnt > 0 || isRefreshing);
		gatherIconShow = (gatherCnt > 0 || isRefreshing);
		if (gatherCnt > 0 || isRefreshing)
		{
			UIMapAllyMinePop component = gatherIcon.GetComponent<UIMapAllyMinePop>();
			if (component != null)
			{
				component.SetGatherCnt(gatherCnt, owner, isRefreshing);
			}
		}
	}
}
