/*
 * Drives the shipyard's visuals: ships that travel from start points into per-type formations
 * (ShipyardMatrix), a merchant ship and a merchant board placed at fixed points, and the soldier
 * root turned to match the island slot direction. SoldierProduced creates one ShipyardGroup per
 * produced unit, staggers its departure after the ships already pending, and queues it by type.
 * When a group arrives, OnSoldierPrepared removes it, reports it to Lua, adds its count to the
 * formation and refreshes the display. Formation counts are cleared with ResetMatrix, filled with
 * SetMatrix or AddMatrix, and shown with SetMatrixDisplay.
 */
using UnityEngine;
using System.Collections;
using MapEditor;
using System.Collections.Generic;

public class ShipyardControl : MonoBehaviour
{

    public MapEditor.IslandSlotDir dir = MapEditor.IslandSlotDir.D270;
    /// <summary>
    /// There is one queue per soldier type, indexed by GetAssetIndex, holding groups that are still
    /// travelling, oldest first.
    /// </summary>
    private Queue<ShipyardGroup>[] m_preparingArray;
    public Transform soldierRoot;
    public Transform[] startPoint;
    public float delayTime = 1f;
    public Transform merchantShipPoint;
    public Transform merchantShipLeavePoint;
    public Transform merchantBoardPoint;
    public Transform merchantBoard;
    public MerchantMove merchantShipMove;
    public ShipyardMatrix[] matrixTroop;

    private bool isPRSInit;
    private SPosRotaScale prs;
    private SPosRotaScale prsRoot;
    public GameObject bigObject;
    public float speed;
    private bool isInFTETrainSoldier;

    void Awake()
    {
        // The length comes from a Lua constant, so it must exceed every index that GetAssetIndex
        // can return for assets used here.
        m_preparingArray = new Queue<ShipyardGroup>[InvokeLua.Instance.GetLuaConst("SA_Asset.SoldierTypeCount")];
        for (int i = 0; i < m_preparingArray.Length; i++)
        {
            m_preparingArray[i] = new Queue<ShipyardGroup>();
        }
    }

    public void SetDir(MapEditor.IslandSlotDir dir)
    {
        this.dir = dir;

        // prsRoot is captured only on the first call, so each later SetDir rotates from the
        // original local position instead of compounding earlier rotations.
        if (!isPRSInit)
        {
            prsRoot = new SPosRotaScale(soldierRoot.transform);
            isPRSInit = true;
        }

        // The root's original local position is rotated around the local origin by the direction's
        // angle, and its rotation is set to the same angle.
        soldierRoot.transform.localPosition = GameUtils.RotatePointAroundPivot(prsRoot.localPosition, Vector3.zero, GetSoldierAngle(this.dir));
        soldierRoot.transform.localEulerAngles = GetSoldierAngle(dir);
        bigObject.transform.localPosition = soldierRoot.transform.localPosition;
        bigObject.transform.localEulerAngles = soldierRoot.transform.localEulerAngles;
    }

    public int GetAssetIndex(int assetID)
    {
        // Takes the last three digits of the main asset ID minus one. For example, main ID 2003
        // gives 3 - 1 = 2.
        return GameUtils.GetAssetMain(assetID) % 1000 - 1;
    }
    
    public int GetAssetMainIndex(int assetIDMain)
    {
        // Takes the last two digits minus one. For example, 205 gives 5 - 1 = 4.
        return assetIDMain % 100 - 1;
    }

    public void SetMatrix(int assetID, int count)
    {
        if (count == 0)
        {
            return;
        }
        int index = GetAssetIndex(assetID);

        //  小船和大船用不同的索引表示
        int level = GameUtils.GetBoatLevel(assetID);
        matrixTroop[index].SetLevelCount(level, count);
        // The total passed to SetCount includes the logic count already accumulated by AddMatrix.
        matrixTroop[index].SetCount(count + matrixTroop[index].m_logicCount);
    }

    public void AddMatrix(int assetID, int count)
    {
        if (count == 0)
        {
            return;
        }
        int index = GetAssetIndex(assetID);
        // Unlike SetMatrix, which uses GameUtils.GetBoatLevel, the level here is the full asset
        // ID's last two digits, because the +1 undoes the -1.
        int level = GetAssetMainIndex(assetID) + 1;
        matrixTroop[index].AddLevelCount(level, count);
        matrixTroop[index].AddLogicCount(count);
    }

    public void ResetMatrix()
    {
        for (int i = 0; i < matrixTroop.Length; ++i)
        {
            matrixTroop[i].InitLevelCount();
            matrixTroop[i].InitLogicCount();
        }
    }
    
    public void SetMatrixDisplay()
    {
        for (int i = 0; i < matrixTroop.Length; ++i)
        {
            matrixTroop[i].SetMatrixDisplayByLevelCount();
        }
    }
    
    /// <summary>
    /// Runs the same per-formation call as SetMatrixDisplay.
    /// </summary>
    public void SetMatrixDisplayScout()
    {
        for (int i = 0; i < matrixTroop.Length; ++i)
        {
            matrixTroop[i].SetMatrixDisplayByLevelCount();
        }
    }

    public void CheckCreateMerchantShip()
    {
        if (merchantShipMove != null)
        {
            //船坞前摆着商船
            return;
        }

        // No merchant ship is created while the tutorial is in offline mode.
        if (TutorialMgr.getInstance().IsTutorialOffLine())
        {
            return;
        }

        GameObject obj = WorldMapMgr.getInstance().GetNewNPCObject("BusinessShip", "MerchantShip", "NPCMovingPoint");

        NPCPoint point = obj.GetComponent<NPCPoint>();
        point.mesh.collider.enabled = true;

        TipPos tipPos = obj.AddComponent<TipPos>();
        tipPos.enabled = false;

        MerchantMove move = obj.AddComponent<MerchantMove>();
        move.Init(3, merchantShipPoint, merchantShipLeavePoint, tipPos);

        // The root collider is disabled while the mesh collider enabled above stays on.
        obj.collider.enabled = false;
        obj.transform.parent = merchantShipPoint.transform;

        merchantShipMove = move;

        // Move state 3 is the only difference from CheckStayMerchantShip, which passes 1.
        merchantShipMove.SetMoveState(3);
    }

    public void CheckStayMerchantShip()
    {
        if (merchantShipMove != null)
        {
            //船坞前摆着商船
            return;
        }

        if (TutorialMgr.getInstance().IsTutorialOffLine())
        {
            return;
        }

        GameObject obj = WorldMapMgr.getInstance().GetNewNPCObject("BusinessShip", "MerchantShip", "NPCMovingPoint");

        NPCPoint point = obj.GetComponent<NPCPoint>();
        point.mesh.collider.enabled = true;

        TipPos tipPos = obj.AddComponent<TipPos>();
        tipPos.enabled = false;

        MerchantMove move = obj.AddComponent<MerchantMove>();
        move.Init(3, merchantShipPoint, merchantShipLeavePoint, tipPos);

        obj.collider.enabled = false;
        obj.transform.parent = merchantShipPoint.transform;

        merchantShipMove = move;

        merchantShipMove.SetMoveState(1);
    }

    public void CheckDestroyMerchantShip()
    {
        if (merchantShipMove == null)
        {
            return;
        }

        // The ship gets state 2 while this shipyard is active in the hierarchy and state 4
        // otherwise. merchantShipMove is not cleared here, so both create methods keep returning
        // early while it is non-null.
        if (gameObject.activeInHierarchy)
        {
            merchantShipMove.SetMoveState(2);
        }
        else
        {
            merchantShipMove.SetMoveState(4);
        }
    }

    public void CheckCreateMerchantBoard()
    {
        if (merchantBoard != null)
        {
            return;
        }

        if (TutorialMgr.getInstance().IsTutorialOffLine())
        {
            return;
        }
        var obj = WorldMapMgr.getInstance().GetNewNPCObject("MerchantBoard", "MerchantShip", "NPCMovingPoint");

        var point = obj.GetComponent<NPCPoint>();
        point.mesh.collider.enabled = true;

        var tipPos = obj.AddComponent<TipPos>();
        tipPos.enabled = true;
        tipPos.Reset();
        tipPos.Init(true, "Mission", "0", "New", 0, 0, 0, null, 0, false, false);
        
        // The map UI is parented to the canvas root and targets this shipyard's transform, not the
        // board's.
        var ui_MapObj = (GameObject)Instantiate(SeaMapConfig.GetInstance().uiMap);
        tipPos.ui_MapUI = ui_MapObj.transform;
        tipPos.ui_MapUI.SetParent(UIManager.GetInstance().GetCanvasRoot().transform);
        tipPos.ui_MapUI.GetComponent<UIMap>().uiType = UIType.tipPos;
        
        tipPos.ui_MapUI.GetComponent<UIMap>().targetTransform = this.transform;

        obj.collider.enabled = false;

        // Position and rotation are copied before parenting, so the board's world pose matches
        // merchantBoardPoint.
        obj.transform.rotation = merchantBoardPoint.rotation;
        obj.transform.position = merchantBoardPoint.position;
        obj.transform.parent = merchantBoardPoint.transform;

        merchantBoard = obj.transform;
    }

    public void CheckDestroyMerchantBoard()
    {
        if (merchantBoard == null)
        {
            return;
        }

        var tipPos = merchantBoard.GetComponent<TipPos>();
        // The map UI lives under the canvas, not under the board, so it must be destroyed
        // separately before the board goes.
        tipPos.DestroyMapUI();

        var fake = merchantBoard.GetComponent<ForDemoFakeBase>();
        if (fake != null)
        {
            fake.battleID = 0;
            fake.OnDespawn();
            fake.c_pos.Set(-1, -1);
        }
        
        Destroy(merchantBoard.gameObject);
        merchantBoard = null;
    }
    
    /// <summary>
    /// Server time in ms at which the most recently queued departure window ends; later batches
    /// wait for it.
    /// </summary>
    private double lastProduceTime = 0;
    public void SoldierProduced(int assetID, int count, bool isCreate = true)
    {
        double waitTime = 0;
        double gameTime = GameUtils.ServerTimeMSec;
        // Seconds left until that window ends, clamped to 0. For example, with delayTime 1 and
        // count 3 and nothing pending, ships leave after 0, 1 and 2 s, and lastProduceTime becomes
        // now + 4000 ms. A batch arriving 1 s later then waits 3 s before its first ship leaves.
        waitTime = (lastProduceTime - gameTime) / 1000;
        if (waitTime < 0)
        {
            waitTime = 0;
        }
        int shipMaxCount = InvokeLua.Instance.GetLuaConst("SA_ShipYard.ShipMaxShow");
        int index = GetAssetIndex(assetID);
        for (int i = 0; i < count; i++)
        {
            GameObject soldier = new GameObject();
            soldier.name = "Repairing" + GameUtils.GetAssetMain(assetID);
            soldier.transform.parent = soldierRoot.transform;
            soldier.transform.localPosition = Vector3.zero;
            soldier.transform.localEulerAngles = Vector3.zero;
            ShipyardGroup m = soldier.AddComponent<ShipyardGroup>();
            m.m_assetID = assetID;
            m.InitShip();
            m.SetReadyShip(1, startPoint[index],
                                    matrixTroop[index].GetEndPos(),
                                    matrixTroop[index].GetPath(),
                                    speed,
                                   (ShipyardMovingTarget.OnPosCallback)OnSoldierPrepared,
                                    (float)waitTime + delayTime * i);

            lastProduceTime = GameUtils.ServerTimeMSec + (delayTime * i + 2f + (float)waitTime) * 1000;
            // When creating and the queue is already at the Lua maximum, the oldest group is
            // dropped first, so the queue never exceeds that maximum. With isCreate false, no cap
            // is applied.
            if (isCreate && m_preparingArray[index].Count >= shipMaxCount)
            {
                //     去除掉一个水面队伍
                ShipyardGroup tmp = m_preparingArray[index].Dequeue();

                // Unity's bool conversion skips a group whose object was already destroyed.
                if (tmp)
                {
                    tmp.SetStopMoving();
                    Destroy(tmp.gameObject);
                }
            }

            m_preparingArray[index].Enqueue(m);
        }
    }

    public void OnSoldierPrepared(UnityEngine.Object sendTroopGroup)
    {
        ShipyardGroup callBackGroup = (ShipyardGroup)sendTroopGroup;

        int assetID = callBackGroup.m_assetID;
        int count = callBackGroup.m_logicCount;
        int index = GetAssetIndex(assetID);

        RemoveTroopGroup(index, callBackGroup);
        // The payload is the asset ID and the group's logic count, separated by char 1.
        LuaMessageMgr.SendMessage("CS_OnShipyardSoldierPrepair", string.Format("{0}{1}{2}{3}", string.Empty, assetID, (char)1, count));
        AddMatrix(assetID, count);
        SetMatrixDisplay();
    }

    private void RemoveTroopGroup(int index, ShipyardGroup sendTroopGroup)
    {
        sendTroopGroup.SetStopMoving();
        // Dequeue removes the oldest queued group, so arrivals are expected in the order they were
        // produced.
        m_preparingArray[index].Dequeue();
        Destroy(sendTroopGroup.gameObject);

        // The flag set by FTECameraFollowShip makes only the first arrival after it report the
        // tutorial step done.
        if (isInFTETrainSoldier)
        {
            isInFTETrainSoldier = false;
            LuaMessageMgr.SendMessage("CSFTESetStepOK", string.Empty);
        }
    }

	 public void CreateBoats()
	 {
		// Null formation arrays and null entries are skipped.
		if(matrixTroop != null)
		{
			for(int i =0;i<matrixTroop.Length;++i)
			{
				ShipyardMatrix m = matrixTroop[i];
				if( m != null )
				{
					m.CreateBoats();
				}
			}
		}
	}

	public void DestroyBoats()
	 {
		if(matrixTroop != null)
		{
			for(int i =0;i<matrixTroop.Length;++i)
			{
				ShipyardMatrix m = matrixTroop[i];
				if( m != null )
				{
					m.DestroyBoats();
				}
			}
		}
	}

    public void Clear()
    {

    }

    public static Vector3 GetSoldierAngle(MapEditor.IslandSlotDir dir)
    {
        // D90 and any unlisted direction both give zero rotation; the others turn about Y by 270,
        // 180 or 90 degrees.
        switch (dir)
        {
            case MapEditor.IslandSlotDir.D90:
                {
                    return new Vector3(0, 0, 0);
                }
            case MapEditor.IslandSlotDir.D180:
                {
                    return new Vector3(0, 270f, 0);
                }
            case MapEditor.IslandSlotDir.D270:
                {
                    return new Vector3(0, 180, 0);
                }
            case MapEditor.IslandSlotDir.D360:
                {
                    return new Vector3(0, 90f, 0);
                }
            default:
                return new Vector3(0, 0, 0);
        }
    }

    public IEnumerator FTECameraFollowShip(int assetID)
    {
        // Two end-of-frame waits pass before the flag is set and the queue is read. The camera
        // then follows the oldest queued group, and if the queue is empty only the flag is set.
        yield return YieldHelper.waitForEndOfFrame;
        yield return YieldHelper.waitForEndOfFrame;

        isInFTETrainSoldier = true;
        int index = GetAssetIndex(assetID);
        Queue<ShipyardGroup> sp = m_preparingArray[index];
        if(sp.Count > 0)
        {
            ShipyardGroup ss = sp.Peek();
            ss.SetCameraFollowShip();
        }
    }
}
