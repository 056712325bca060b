/*
 * Connects Lua scripts to the Unity side of a chapter map and holds several chapter-map
 * components. BattleChapterSceneUtils and BattleChapterUtils are Lua-callable static classes. Most
 * of their methods hand their arguments to BattleChapterSceneMgr, BattleChapterMiniMapMgr,
 * MSChapterMgr or BattleChapterMgr, and a few look up an object, project it to a 2D viewport
 * point, and send that point back to Lua as two invariant-culture floats joined by '\x01'.
 * BattleChapterShips moves a ship group leg by leg along a list of position keys, drawing troop
 * lines and calling Lua functions at tile changes and at the path's end. CameraCloud keeps one
 * static instance and renders the Cloud and UI layers through a second camera that copies the main
 * one each frame, and it owns the rain and lightning particles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XLua;
using XLuaStruct;

namespace LuaBattleChapterSceneUtils
{
	/// <summary>
	/// Lua entry points for the chapter scene. SetMiniMapData and the island, scroll and monster
	/// lookups do their own work; the other methods call a singleton manager with the same
	/// arguments.
	/// </summary>
	[LuaCallCSharp(XLua.GenFlag.No)]
	public static class BattleChapterSceneUtils
	{
		public static void SetChapterSceneInfo(int initPos, int[] pos, int[] pointType, bool[] pointFinish, int[] modelID, int[] pointGroup, bool[] pointLock)
		{
			Singleton<BattleChapterSceneMgr>.Instance.SetChapterScene(initPos, pos, pointType, pointFinish, modelID, pointGroup, pointLock);
		}

		public static void RefreshPoint(int pos, int pointType, bool isFinish, int modelID, int pointGroup, bool isLock)
		{
			Singleton<BattleChapterSceneMgr>.Instance.RefreshPoint(pos, pointType, isFinish, modelID, pointGroup, isLock);
		}

		public static void SetChapterType(int type)
		{
			Singleton<BattleChapterSceneMgr>.Instance.m_chapterType = type;
		}

		public static void SetCameraLimit(float width, float height)
		{
			Singleton<BattleChapterSceneMgr>.Instance.SetCameraLimit(width, height);
		}

		public static void ExitChapter()
		{
			Singleton<BattleChapterSceneMgr>.Instance.ExitChapter();
		}

		public static void DestroyChapter()
		{
			// Both chapter managers are torn down, MSChapterMgr before the scene manager.
			MSChapterMgr.DestroyChapter();
			Singleton<BattleChapterSceneMgr>.Instance.DestroyChapter();
		}

		public static void IncreaseMapLimit()
		{
			Singleton<BattleChapterSceneMgr>.Instance.IncreaseMapLimit();
		}

		public static void ResetMapLimit()
		{
			Singleton<BattleChapterSceneMgr>.Instance.ResetMapLimit();
		}

		public static void SetIsChapterArea(bool isAble)
		{
			Singleton<BattleChapterSceneMgr>.Instance.SetIsChapterArea(isAble);
		}

		public static void SetIsChapterScroll(bool isAble)
		{
			Singleton<BattleChapterSceneMgr>.Instance.SetIsChapterScroll(isAble);
		}

		public static void SetCoverInfos(CoverData[] datas)
		{
			Singleton<BattleChapterSceneMgr>.Instance.SetCoverInfo(datas);
		}


		/// <summary>
		/// When Lua omits gridSize, it defaults to 1.
		/// </summary>
		public static void InitMapCloud(int centerPosKey, int width, int height, MapCloudGrid[] gridData, int gridSize = 1)
		{
			Singleton<BattleChapterSceneMgr>.Instance.InitMapCloud(centerPosKey, width, height, gridData, gridSize);

		}


		public static void SetMapCloudMask(MapCloudGrid[] gridData)
		{
			Singleton<BattleChapterSceneMgr>.Instance.SetMapCloudMask(gridData);
		}


		public static void OpenSingleCoverInfos(CoverData data)
		{
			Singleton<BattleChapterSceneMgr>.Instance.OpenSingleCoverInfos(data);
		}

		public static void SetIsChapterBattle(bool isAble)
		{
			Singleton<BattleChapterSceneMgr>.Instance.SetIsChapterBattle(isAble);
		}

		public static void MoveToTargetPos(int[] posKeys, int[] showPosKeys, bool needDealy)
		{
			Singleton<BattleChapterSceneMgr>.Instance.MoveToTargetPos(posKeys, showPosKeys, needDealy);
		}

		public static void SetChapterTroopInfo(int[] mainShips, bool[] isMaxStar, MainShipEquData[] equDatas)
		{
			Singleton<BattleChapterSceneMgr>.Instance.SetChapterTroopInfo(mainShips, isMaxStar, equDatas);
		}

		public static void SetChapterCurTroopPos(int pos)
		{
			Singleton<BattleChapterSceneMgr>.Instance.UpdateCurTroopPos(pos);
		}

		public static void OpenMiniMap()
		{
			Singleton<BattleChapterMiniMapMgr>.Instance.OpenMiniMap();
		}

		public static void CloseMiniMap()
		{
			Singleton<BattleChapterMiniMapMgr>.Instance.CloseMiniMap();
		}

		public static void SetMiniMapSize(int width, int height)
		{
			Singleton<BattleChapterMiniMapMgr>.Instance.Set(width, height);
		}

		/// <summary>
		/// Flips the row order of a row-major index and keeps the column. Example: width 4, height
		/// 3, index 1 gives row 1, column 2, newRow 2, realIndex 2*4+2-1 = 9, so the top row maps
		/// to the bottom one. Width is an integer divisor, so a zero width throws
		/// DivideByZeroException.
		/// </summary>
		public static void SetMiniMapData(int index, int chapterEvent, int state = 1, bool visible = true)
		{
			int width = Singleton<BattleChapterMiniMapMgr>.Instance.Width;
			int height = Singleton<BattleChapterMiniMapMgr>.Instance.Height;
			int row = index / width + 1;
			int column = index % width + 1;
			int newRow = height - row;
			int newColumn = column;
			int realIndex = newRow * width + newColumn - 1;
			Singleton<BattleChapterMiniMapMgr>.Instance.SetData(realIndex, chapterEvent, state, visible);
		}
		public static void RefreshMiniMap()
		{
			Singleton<BattleChapterMiniMapMgr>.Instance.RefreshMiniMap();
		}

		/// <summary>
		/// Searches the area's items for the first one whose id matches and reports its viewport
		/// position to Lua. Nothing is sent if the area object, its MSChapterArea or a matching
		/// item is absent.
		/// </summary>
		public static void GetIslandPos(int islandID, bool isFTE = false, bool isClick = false)
		{
			GameObject obj = MSChapterMgr.GetAreaObj();
			if (obj != null)
			{
				MSChapterArea area = obj.GetComponent<MSChapterArea>();
				if (area != null)
				{
					MSChapterItem[] items = area.areas;
					for (int i = 0; i < items.Length; i++)
					{
						if (items[i].id == islandID)
						{
							Vector3 pos = items[i].gameObject.transform.position;
							Vector3 screenPos = Camera.main.WorldToScreenPoint(pos);
							Vector3 viewPos = GameUtils.ScreenTo2DFlashViewportPoint(screenPos);
							float viewPosX = viewPos.x;
							float viewPosY = viewPos.y;
							// A click sends SetChapterAreaClickPos. Otherwise
							// SetChapterAreaViewPos is sent, with a third field "1" appended only
							// when isFTE is false.
							if (isClick)
							{
								LuaMessageMgr.SendMessage("SetChapterAreaClickPos", viewPosX.ToString(System.Globalization.CultureInfo.InvariantCulture) + '\x01' + viewPosY.ToString(System.Globalization.CultureInfo.InvariantCulture));
							}
							else
							{
								if (isFTE)
								{
									LuaMessageMgr.SendMessage("SetChapterAreaViewPos", viewPosX.ToString(System.Globalization.CultureInfo.InvariantCulture) + '\x01' + viewPosY.ToString(System.Globalization.CultureInfo.InvariantCulture));
								}
								else
								{
									LuaMessageMgr.SendMessage("SetChapterAreaViewPos", viewPosX.ToString(System.Globalization.CultureInfo.InvariantCulture) + '\x01' + viewPosY.ToString(System.Globalization.CultureInfo.InvariantCulture) + '\x01' + "1");
								}
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Stands in for a tap on an island by handing MSChapterMgr.ClickItem the item, the
		/// viewport point (0 to 1, not the Flash viewport) and the world centre of its BoxCollider.
		/// The matched item must carry a BoxCollider because col is used unchecked.
		/// </summary>
		public static void FTE_clickIsland(int islandID)
		{
			GameObject obj = MSChapterMgr.GetAreaObj();
			if (obj != null)
			{
				MSChapterArea area = obj.GetComponent<MSChapterArea>();
				if (area != null)
				{
					MSChapterItem[] items = area.areas;
					for (int i = 0; i < items.Length; i++)
					{
						if (items[i].id == islandID)
						{
							BoxCollider col = items[i].gameObject.GetComponent<BoxCollider>();
							Vector3 pos = col.bounds.center;
							Vector3 screenPos = Camera.main.WorldToViewportPoint(pos);
							MSChapterMgr.ClickItem(items[i], screenPos, pos);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// islandID and index are 1-based, so islandID 1 reads objs[0]. Values outside 1..Length
		/// throw before any null check can help.
		/// </summary>
		public static void FTE_GetChapterScrollPos(int islandID, int index)
		{
			GameObject[] objs = MSChapterMgr.GetScrollObjs();
			if (objs != null && objs[islandID - 1] != null)
			{
				MSChapterScroll scroll = objs[islandID - 1].GetComponent<MSChapterScroll>();
				if (scroll != null)
				{
					MSChapterItemScroll[] items = scroll.items;
					if (items[index - 1] != null)
					{
						Vector3 pos = items[index - 1].gameObject.transform.position;
						Vector3 screenPos = Camera.main.WorldToScreenPoint(pos);
						Vector3 viewPos = GameUtils.ScreenTo2DFlashViewportPoint(screenPos);
						float viewPosX = viewPos.x;
						float viewPosY = viewPos.y;
						LuaMessageMgr.SendMessage("SetChapterScrollViewPos", viewPosX.ToString(System.Globalization.CultureInfo.InvariantCulture) + '\x01' + viewPosY.ToString(System.Globalization.CultureInfo.InvariantCulture));
					}
				}
			}
		}

		/// <summary>
		/// Same 1-based indexing as FTE_GetChapterScrollPos, and the item needs a BoxCollider.
		/// </summary>
		public static void FTE_clickScroll(int islandID, int scrollID)
		{
			GameObject[] objs = MSChapterMgr.GetScrollObjs();
			if (objs != null && objs[islandID - 1] != null)
			{
				MSChapterScroll scroll = objs[islandID - 1].GetComponent<MSChapterScroll>();
				if (scroll != null)
				{
					MSChapterItemScroll[] items = scroll.items;
					if (items[scrollID - 1] != null)
					{
						BoxCollider col = items[scrollID - 1].gameObject.GetComponent<BoxCollider>();
						Vector3 pos = col.bounds.center;
						Vector3 screenPos = Camera.main.WorldToViewportPoint(pos);
						MSChapterMgr.ClickItem(items[scrollID - 1], screenPos, pos);
					}
				}
			}
		}

		/// <summary>
		/// Looks the point up by its position key in the manager's point table. A missing key sends
		/// nothing.
		/// </summary>
		public static void FTE_GetMonsterPos(int pointPos)
		{
			GameObject point;
			Dictionary<int, GameObject> points = Singleton<BattleChapterSceneMgr>.Instance.m_points;
			if (points.TryGetValue(pointPos, out point))
			{
				Vector3 pos = point.transform.position;
				Vector3 screenPos = Camera.main.WorldToScreenPoint(pos);
				Vector3 viewPos = GameUtils.ScreenTo2DFlashViewportPoint(screenPos);
				float viewPosX = viewPos.x;
				float viewPosY = viewPos.y;
				LuaMessageMgr.SendMessage("SetChapterMonsterViewPos", viewPosX.ToString(System.Globalization.CultureInfo.InvariantCulture) + '\x01' + viewPosY.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		public static void SetChapterGroup(ChapterGroup group)
		{
			Singleton<BattleChapterSceneMgr>.Instance.SetChapterGroup(group);
		}

		public static void SetAttackMonsterState(bool isAlive, int pointPos)
		{
			Singleton<BattleChapterSceneMgr>.Instance.SetAttackMonsterState(isAlive, pointPos);
		}

		public static void OpenBox(int pos)
		{
			Singleton<BattleChapterSceneMgr>.Instance.OpenBox(pos);
		}

		public static void SetShipPos(int pos)
		{
			Singleton<BattleChapterSceneMgr>.Instance.SetShipPos(pos);
		}

		public static void EventFinishShow(int pos, int buffState)
		{
			Singleton<BattleChapterSceneMgr>.Instance.EventFinishShow(pos, buffState);
		}

		public static void SetChapterPointState(int pos, bool pointState)
		{
			Singleton<BattleChapterSceneMgr>.Instance.SetChapterPointState(pos, pointState);
		}

		public static void FocusChapterShip()
		{
			Singleton<BattleChapterSceneMgr>.Instance.FocusChapterShip();
		}
	}
}

/// <summary>
/// Moves the chapter troop, one GameObject carrying up to two main ship models parented under
/// shipPos1 and shipPos2, one leg per position key.
/// </summary>
public class BattleChapterShips : MonoBehaviour
{
	private GameObject m_mainShip1;

	private GameObject m_mainShip2;

	public Transform shipPos1;

	public Transform shipPos2;

	private int srcPosKey;

	private int targetPosKey;

	/// <summary>
	/// Index into targetPoses of the key the current leg is heading to.
	/// </summary>
	private int curTargetIndex;

	private int[] targetPoses;

	private Transform m_mainShip1Tran;

	private Transform m_mainShip2Tran;

	/// <summary>
	/// When two ships are shown, ship 1's anchor moves by +deltaPos and ship 2's by -deltaPos.
	/// </summary>
	public Vector3 deltaPos;

	private bool updatePos;

	/// <summary>
	/// Seconds spent on the current leg, used as the Lerp numerator.
	/// </summary>
	private float movingTime;

	private Vector3 src = Vector3.zero;

	private Vector3 target = Vector3.zero;

	/// <summary>
	/// World position of the path's last key. Distance checks use this, not the current leg's
	/// target.
	/// </summary>
	private Vector3 finalTarget = Vector3.zero;

	/// <summary>
	/// Duration of the current leg, recomputed in CheckSrcAndTarget.
	/// </summary>
	private float moveTime = 1f;

	/// <summary>
	/// Leg duration is tile count divided by speed, so speed must be positive. At zero the float
	/// division yields Infinity and the leg never ends.
	/// </summary>
	public float speed;

	private int[] shipIDs;

	/// <summary>
	/// Fires RefreshCloud once per path when the troop first comes within range of the final
	/// target.
	/// </summary>
	private bool refresh;

	private TroopLine[] tls = new TroopLine[0];

	private bool m_needDelay;

	private float m_delayTime;

	/// <summary>
	/// Pause in seconds near the final target when needDelay is set.
	/// </summary>
	private float totalDelayTime = 0.5f;

	/// <summary>
	/// Map key last reported to RefreshNebCloud.
	/// </summary>
	private int curPosKey;

	private void Start()
	{
	}

	private void Update()
	{
		UpdateAutoMove();
	}

	/// <summary>
	/// Runs each frame while updatePos is set. The Lerp parameter is read before this frame's
	/// deltaTime is added, and Lerp clamps it to 0..1.
	/// </summary>
	private void UpdateAutoMove()
	{
		if (!updatePos)
		{
			return;
		}
		Vector3 localPos = Vector3.Lerp(src, target, movingTime / moveTime);
		movingTime += Time.deltaTime;
		// Manhattan distance on the x/z plane. Under 1 unit counts as arriving at the end of the
		// path.
		float distance = Mathf.Abs(finalTarget.x - localPos.x) + Mathf.Abs(finalTarget.z - localPos.z);
		if (refresh && distance < 1f)
		{
			LuaRefreshCloud refreshCloud = LuaMessageWrapper.Instance.GetLuaFunction<LuaRefreshCloud>(LuaMessageID.RefreshCloud);
			if (refreshCloud != null)
			{
				refreshCloud();
			}
			this.refresh = false;
		}
		if (m_needDelay && distance < 1f)
		{
			m_delayTime += Time.deltaTime;
			if (m_delayTime < totalDelayTime)
			{
				// Cancels the increment made above so the Lerp parameter freezes. After
				// m_delayTime reaches 0.5 s, the flag clears and motion resumes the next frame.
				movingTime -= Time.deltaTime;
				return;
			}
			m_delayTime = 0f;
			m_needDelay = false;
		}
		base.gameObject.transform.position = localPos;
		Vector2 curPos = WorldMapConfig.PosToCoordinate(localPos.x, localPos.z);
		int posKey = WorldMapConfig.GetMapKey((int)curPos.x, (int)curPos.y);
		// RefreshNebCloud is called only when the troop enters a different tile, not every frame.
		if (posKey != curPosKey)
		{
			curPosKey = posKey;
			LuaRefreshNebCloud refreshNeb = LuaMessageWrapper.Instance.GetLuaFunction<LuaRefreshNebCloud>(LuaMessageID.RefreshNebCloud);
			if (refreshNeb != null)
			{
				refreshNeb(posKey);
			}
		}
		// The leg ends by snapping to the exact target and advancing to the next key. isMoving
		// goes false here and back to true if CheckSrcAndTarget starts another leg.
		if (movingTime > moveTime)
		{
			Singleton<BattleChapterSceneMgr>.Instance.isMoving = false;
			base.gameObject.transform.position = target;
			srcPosKey = targetPosKey;
			curTargetIndex++;
			CheckSrcAndTarget();
		}
	}

	public void SetSrcPos(int posKey)
	{
		srcPosKey = posKey;
		base.gameObject.transform.position = GetRealPos(srcPosKey);
	}

	/// <summary>
	/// RemoveMainShip runs first so the anchor offsets restart from zero and do not pile up over
	/// repeated calls. When a ship has an FVMotherShipHandle, equDatas needs an entry at the same
	/// index.
	/// </summary>
	public void SetMainShips(int[] mainShipIDs, bool[] isMaxStar, MainShipEquData[] equDatas)
	{
		RemoveMainShip();
		shipIDs = mainShipIDs;
		if (mainShipIDs.Length > 0 && isMaxStar.Length > 0)
		{
			m_mainShip1 = FVBattleConfig.getBattleMainShip(mainShipIDs[0], false, false, isMaxStar[0]);
			m_mainShip1Tran = m_mainShip1.transform;
			m_mainShip1Tran.parent = shipPos1;
			m_mainShip1Tran.localPosition = Vector3.zero;

			FVMotherShipHandle mainShipHandle = m_mainShip1.GetComponent<FVMotherShipHandle>();

			if (mainShipHandle != null)
			{
				mainShipHandle.CreatShipWeapon(equDatas[0]);
			}
		}

		if (mainShipIDs.Length > 1 && isMaxStar.Length > 1)
		{
			m_mainShip2 = FVBattleConfig.getBattleMainShip(mainShipIDs[1], false, false, isMaxStar[1]);
			m_mainShip2Tran = m_mainShip2.transform;
			m_mainShip2Tran.parent = shipPos2;
			m_mainShip2Tran.localPosition = Vector3.zero;

			shipPos1.localPosition = shipPos1.localPosition + deltaPos * 1.0f;
			shipPos2.localPosition = shipPos2.localPosition + deltaPos * -1.0f;

			FVMotherShipHandle mainShipHandle = m_mainShip2.GetComponent<FVMotherShipHandle>();

			if (mainShipHandle != null)
			{
				mainShipHandle.CreatShipWeapon(equDatas[1]);
			}
		}
	}

	/// <summary>
	/// posKeys includes the starting key at index 0, so a one-key path fires MoveEnd at once
	/// without moving. Legs start from the transform's current position, not from the decoded
	/// posKeys[0].
	/// </summary>
	public void MoveToTargetPos(int[] posKeys, int[] showPosKeys, bool needDelay)
	{
		if (posKeys.Length == 1)
		{
			LuaBattleChapterMainShipMoveEnd moveEnd = LuaMessageWrapper.Instance.GetLuaFunction<LuaBattleChapterMainShipMoveEnd>(LuaMessageID.BattleChapterMainShipMoveEnd);
			if (moveEnd != null)
			{
				moveEnd();
			}
			return;
		}
		m_needDelay = needDelay;
		m_delayTime = 0f;
		refresh = true;
		DestroyTroopLine();
		// n display keys produce n-1 segments, one troop line per consecutive pair.
		tls = new TroopLine[showPosKeys.Length - 1];
		for (int i = 0; i < showPosKeys.Length - 1; i++)
		{
			int srcK = showPosKeys[i];
			int targK = showPosKeys[i + 1];
			// Keys decode as x = key/10000 and y = key%10000, so 120034 is (12, 34). The integer
			// division happens before the float cast, so Floor changes nothing for non-negative
			// keys.
			int srcX = (int)Mathf.Floor((float)(srcK / 10000));
			int srcY = srcK % 10000;
			int targX = (int)Mathf.Floor((float)(targK / 10000));
			int targY = targK % 10000;
			Vector2 srcCoordi = new Vector2((float)srcX, (float)srcY);
			Vector2 targCooridi = new Vector2((float)targX, (float)targY);
			Vector2 srcPos = WorldMapConfig.CoordinateToPos(srcCoordi);
			Vector2 targPos = WorldMapConfig.CoordinateToPos(targCooridi);
			tls[i] = Singleton<TroopLineMgr>.Instance.CreateTroopLine(2, new Vector3(srcPos.x, 0f, srcPos.y), new Vector3(targPos.x, 0f, targPos.y), 0f, 0f);
		}
		targetPoses = posKeys;
		curTargetIndex = 1;
		// The ships are put into their moving state before the first leg begins.
		SetShipIdle(true);
		CheckSrcAndTarget();
	}

	public void DestroyTroopLine()
	{
		for (int i = 0; i < tls.Length; i++)
		{
			Singleton<TroopLineMgr>.Instance.DestroyTroopLine(tls[i]);
		}
		tls = new TroopLine[0];
	}

	/// <summary>
	/// Either ends the path, once the index passes the last key, or sets up the next leg's start
	/// point, target and duration.
	/// </summary>
	private void CheckSrcAndTarget()
	{
		if (curTargetIndex == targetPoses.Length)
		{
			updatePos = false;
			SetShipIdle(false);
			refresh = false;
			// MoveEnd is called after the ships go idle and before the troop lines are destroyed.
			LuaBattleChapterMainShipMoveEnd moveEnd = LuaMessageWrapper.Instance.GetLuaFunction<LuaBattleChapterMainShipMoveEnd>(LuaMessageID.BattleChapterMainShipMoveEnd);
			if (moveEnd != null)
			{
				moveEnd();
			}
			Singleton<BattleChapterSceneMgr>.Instance.isMoving = false;
			DestroyTroopLine();
			return;
		}
		targetPosKey = targetPoses[curTargetIndex];
		src = base.gameObject.transform.position;
		target = GetRealPos(targetPosKey);
		finalTarget = GetRealPos(targetPoses[targetPoses.Length - 1]);
		Vector2 curPos = WorldMapConfig.PosToCoordinate(src.x, src.z);
		// curPosKey is reset to the start tile so UpdateAutoMove does not report the tile the
		// troop is already on.
		curPosKey = WorldMapConfig.GetMapKey((int)curPos.x, (int)curPos.y);
		movingTime = 0f;
		// Takes the difference of the two keys modulo 1000, splits it with DecMapKey, and divides
		// the larger part by speed. A larger part of 3 at speed 2 gives 1.5 seconds.
		int dirNum = Mathf.Abs(targetPosKey % 1000 - targetPoses[curTargetIndex - 1] % 1000);
		int dirOne;
		int dirTwo;
		WorldMapConfig.DecMapKey(dirNum, out dirOne, out dirTwo);
		int maxNum = Mathf.Max(dirOne, dirTwo);
		moveTime = (float)(maxNum) / speed;
		Singleton<BattleChapterSceneMgr>.Instance.isMoving = true;
		updatePos = true;
		MainShipLookAt(target);
	}

	/// <summary>
	/// Switches FVMotherShipIdle on each spawned ship. Each ship model must carry that component.
	/// </summary>
	private void SetShipIdle(bool isAble)
	{
		if (m_mainShip1Tran != null)
		{
			((Component)m_mainShip1Tran).GetComponent<FVMotherShipIdle>().SetMove(isAble);
		}
		if (m_mainShip2Tran != null)
		{
			((Component)m_mainShip2Tran).GetComponent<FVMotherShipIdle>().SetMove(isAble);
		}
	}

	/// <summary>
	/// Decodes a position key into tile coordinates and places the map's 2D position on the x/z
	/// plane at height 0.
	/// </summary>
	private Vector3 GetRealPos(int posKey)
	{
		int posX = (int)Mathf.Floor((float)(posKey / 10000));
		int posY = posKey % 10000;
		Vector2 localPos = WorldMapConfig.CoordinateToPos(posX, posY);
		return new Vector3(localPos.x, 0f, localPos.y);
	}

	/// <summary>
	/// The parent turns to face the target, and the models' local rotation resets so they point
	/// along the parent.
	/// </summary>
	private void MainShipLookAt(Vector3 pos)
	{
		base.gameObject.transform.LookAt(pos);
		if (m_mainShip1Tran != null)
		{
			m_mainShip1Tran.localRotation = Quaternion.identity;
		}
		if (m_mainShip2Tran != null)
		{
			m_mainShip2Tran.localRotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// Zeroes both anchors and returns any spawned models to the pool. With no ships spawned, only
	/// the anchors and transform references are cleared.
	/// </summary>
	public void RemoveMainShip()
	{
		shipPos1.localPosition = Vector3.zero;
		shipPos2.localPosition = Vector3.zero;
		m_mainShip1Tran = null;
		m_mainShip2Tran = null;

		if (m_mainShip1 != null)
		{
			PoolManager.Despawn(m_mainShip1);
			m_mainShip1 = null;
		}
		if (m_mainShip2 != null)
		{
			PoolManager.Despawn(m_mainShip2);
			m_mainShip2 = null;
		}
	}
}

/// <summary>
/// Scene component that gives BattleChapterMgr access to its camera controller, map and selection
/// marker.
/// </summary>
public class BattleChapterStage : MonoBehaviour
{
	public BattleChapterCameraCtrl cameraCtrl;

	public BattleChapterMap map;

	public Transform select;

	public Transform GetCameraTrans()
	{
		return this.cameraCtrl.trans;
	}

	public void SetBattleChapterMapData(LuaBattleChapterUtils.ChapterData data)
	{
		map.SetMapData(data);
	}

	public void MoveMainShipToStage(int index)
	{
		map.MoveToTarget(index);
	}

	public void StartMoveCamera()
	{
		cameraCtrl.StartAutoMove();
	}

	public void StopMoveCamera()
	{
		cameraCtrl.StopAutoMove();
	}

	public void SetCameraMoveParam(float time, Vector3 start, Vector3 end)
	{
		cameraCtrl.SetMoveParam(time, start, end);
	}

	public void SetCameraLimit(Vector3 limitDown, Vector3 limitUp)
	{
		cameraCtrl.SetCameraLimit(limitDown, limitUp);
	}

	public bool IsMainShipMoving()
	{
		return map.IsMainShipMoving();
	}

	public void OnSelectItem(Vector3 pos)
	{
		GameUtils.TrySetAcitve(select.gameObject, true);
		this.select.position = pos;
	}

	public void OnUnselectItem()
	{
		GameUtils.TrySetAcitve(select.gameObject, false);
	}

	public void UpdateSeaDepth()
	{
	}

	/// <summary>
	/// Projects through the controller's camera rather than Camera.main and sends the result to Lua
	/// in the same two-float format.
	/// </summary>
	public void GetChapterItemView(int index)
	{
		Vector3 pos = map.GetChapterItemPos(index);
		Vector3 screenPos = cameraCtrl.camera.WorldToScreenPoint(pos);
		Vector3 viewPos = GameUtils.ScreenTo2DFlashViewportPoint(screenPos);
		float viewPosX = viewPos.x;
		float viewPosY = viewPos.y;
		LuaMessageMgr.SendMessage("SetChapterItemViewPos", viewPosX.ToString(System.Globalization.CultureInfo.InvariantCulture) + '\x01' + viewPosY.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}

	public void ClickChapterItem(int index)
	{
		// Unity's bool conversion is false for null or destroyed objects, so nothing happens if
		// either reference is gone.
		if (map && cameraCtrl)
		{
			GameObject obj = map.GetChapterItem(index);
			cameraCtrl.ClickChapterItem(obj);
		}
	}
}

/// <summary>
/// Shows stars[0] when locked and stars[1] otherwise, so stars needs at least two entries.
/// </summary>
public class BattleChapterStar : MonoBehaviour
{
	public GameObject[] stars;

	public bool isLock;

	public void SetStarState(bool b)
	{
		isLock = b;
		if (isLock)
		{
			GameUtils.TrySetAcitve(stars[0], true);
			GameUtils.TrySetAcitve(stars[1], false);
		}
		else
		{
			GameUtils.TrySetAcitve(stars[0], false);
			GameUtils.TrySetAcitve(stars[1], true);
		}
	}
}

namespace LuaBattleChapterUtils
{
	/// <summary>
	/// Lua entry points for the chapter stage, each calling the static BattleChapterMgr with the
	/// same arguments.
	/// </summary>
	[LuaCallCSharp(XLua.GenFlag.No)]
	public static class BattleChapterUtils
	{
		public static void StartLoadStage()
		{
			BattleChapterMgr.StartLoadStage();
		}

		public static void DestroyStage()
		{
			BattleChapterMgr.DestroyStage();
		}

		public static void SetShowBattleChapter(bool isShow)
		{
			BattleChapterMgr.SetShowBattleChapter(isShow);
		}

		public static void SetChapterData(ChapterData data)
		{
			BattleChapterMgr.SetChapterData(data);
		}

		public static void StartZoomInBattle()
		{
			BattleChapterMgr.StartZoomInBattle();
		}

		public static void StartZoomOutBattle()
		{
			BattleChapterMgr.StartZoomOutBattle();
		}

		public static void MoveMainShipToStage(int index)
		{
			BattleChapterMgr.MoveMainShipToStage(index);
		}

		public static void OnUnselectItem()
		{
			BattleChapterMgr.OnUnselectItem();
		}

		public static void SetShowChapterTip(bool isAlbe, string key1, string key2, string args, double dbID)
		{
			BattleChapterMgr.SetShowChapterTip(isAlbe, key1, key2, args, dbID);
		}

		public static void MoveStageToBattle()
		{
			BattleChapterMgr.MoveStageToBattle();
		}

		public static void GetChapterItemView(int index)
		{
			BattleChapterMgr.GetChapterItemView(index);
		}

		public static void ClickChapterItem(int index)
		{
			BattleChapterMgr.ClickChapterItem(index);
		}
	}
}

/// <summary>
/// Destroys its own GameObject 3 seconds after Awake. If the object is deactivated before then,
/// Unity stops the coroutine and the destroy never runs.
/// </summary>
public class BoomChallenge : MonoBehaviour
{
	public BoomChallenge()
	{
	}


	private void Awake()
	{
		DestroyDelay();
	}


	public void DestroyDelay()
	{
		StartCoroutine(this.DestroySelf(3f));
	}


	private IEnumerator DestroySelf(float delay)
	{
		yield return new WaitForSeconds(delay);
		UnityEngine.Object.Destroy(this.gameObject);
		yield break;
	}
}

public class CameraCloud : MonoBehaviour
{
	/// <summary>
	/// Reads false when the cloud camera is missing. The setter writes enabled only when the value
	/// changes.
	/// </summary>
	public bool isOn
	{
		get
		{
			return cloudCam && cloudCam.enabled;
		}
		set
		{
			if (cloudCam && cloudCam.enabled != value)
			{
				cloudCam.enabled = value;
			}
		}
	}

	/// <summary>
	/// A newer instance destroys the previous instance's whole GameObject. DestroyImmediate is used
	/// outside play mode, where Destroy is not allowed. mainCam is the camera on this same
	/// GameObject, and the cloud camera lives on a new root object.
	/// </summary>
	private void Awake()
	{
		if (_instance)
		{
			if (Application.isPlaying)
			{
				Destroy(_instance.gameObject);
			}
			else
			{
				DestroyImmediate(_instance.gameObject);
			}
		}
		_instance = this;

		mainCam = camera;

		GameObject obj = new GameObject("cloudCam");
		cloudCam = obj.AddComponent<Camera>();

		WeatherMgr.RainFallControl = this;
	}

	/// <summary>
	/// Needs Awake to have created cloudCam. Both flash effects ride on the cloud camera and start
	/// stopped, and PlayRainFlash needs them in place.
	/// </summary>
	public void AddFlashToCamera()
	{
		rainFlashParticle = UnityEngine.Object.Instantiate(this.rainFlashParticlePrefab) as GameObject;
		rainFlashParticle.transform.parent = cloudCam.transform;
		rainFlashParticle.transform.localPosition = Vector3.zero;
		rainFlashParticle.transform.localRotation = Quaternion.identity;
		rainFlashControl = rainFlashParticle.particleSystem;
		rainFlashControl.Stop();

		rainFlash3Particle = UnityEngine.Object.Instantiate(this.rainFlash3ParticlePrefab) as GameObject;
		rainFlash3Particle.transform.parent = cloudCam.transform;
		rainFlash3Particle.transform.localPosition = Vector3.zero;
		rainFlash3Particle.transform.localRotation = Quaternion.identity;
		rainFlash3Control = rainFlash3Particle.particleSystem;
		rainFlash3Control.Stop();
	}

	public void PlayRainFlash()
	{
		rainFlashControl.Stop();
		rainFlash3Control.Stop();

		// The integer Range excludes its upper bound, so each flash variant has an even chance.
		if(UnityEngine.Random.Range(0,2) == 0)
			rainFlashControl.Play();
		else
			rainFlash3Control.Play();

		SoundManager.PlayRandom2DSound("sfx_amb_thunder", false, 3);
	}

	/// <summary>
	/// The emitter comes from the prefab's first child. The rain stays hidden until SetRainFallNum
	/// gets a positive value, and that method needs this one called first.
	/// </summary>
	public void AddRainFallToCamera()
	{
		rainParticle = UnityEngine.Object.Instantiate(this.rainParticlePrefab) as GameObject;
		rainParticle.transform.parent = cloudCam.transform;
		rainParticle.transform.localPosition = Vector3.zero;
		rainParticle.transform.localRotation = Quaternion.identity;
		m_rainFallControl = rainParticle.transform.GetChild(0).particleSystem;
		rainParticle.SetActive(false);
	}

	/// <summary>
	/// num is used as the emission rate. Going from 0 to 50 activates the rain at rate 50, 50 to 80
	/// only changes the rate, and 80 to 0 hides it. Negative or unchanged values are ignored.
	/// </summary>
	public void SetRainFallNum(int num)
	{
		if(num == m_rainFallNum || num < 0)
			return;

		if(num==0)
		{
			rainParticle.SetActive(false);
			m_rainFallNum = 0;
		}
		else
		{
			if(m_rainFallNum == 0)
				rainParticle.SetActive(true);
			m_rainFallNum = num;
			m_rainFallControl.emissionRate = num;
		}
	}

	/// <summary>
	/// Clears the static only if it still points here. An older instance destroyed by a newer Awake
	/// is destroyed at the end of the frame, so it must not wipe the newer reference.
	/// </summary>
	private void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	/// <summary>
	/// Unity calls this only on a GameObject with a Camera. CopyFrom overwrites every setting, so
	/// the overrides follow it: depth-only clear and depth 10 draw the clouds over the main image.
	/// </summary>
	void OnPreRender()
	{
		if(isOn)
		{
			cloudCam.CopyFrom(mainCam);
			cloudCam.clearFlags = CameraClearFlags.Depth;
			cloudCam.nearClipPlane = 3f;
			cloudCam.depth = 10;
			// << binds tighter than |, so the mask contains exactly the Cloud and UI layer bits.
			cloudCam.cullingMask = 1 << LayerMask.NameToLayer("Cloud") | 1 << LayerMask.NameToLayer("UI");
		}
	}

	public static CameraCloud Instance
	{
		get
		{
			return _instance;
		}
	}

	private Camera mainCam;

	private Camera cloudCam;

	public GameObject rainParticlePrefab;

	private GameObject rainParticle;

	private int m_rainFallNum;
	private ParticleSystem m_rainFallControl;

	public GameObject rainFlashParticlePrefab;

	private GameObject rainFlashParticle;
	private ParticleSystem rainFlashControl;

	public GameObject rainFlash3ParticlePrefab;

	private GameObject rainFlash3Particle;
	private ParticleSystem rainFlash3Control;

	private static CameraCloud _instance;
}
