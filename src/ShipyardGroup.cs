/*
 * Animates one group of ships leaving a shipyard. The ships are built hidden, revealed after a
 * delay, play a show and then a fall animation, and then travel through optional waypoints to an
 * end position, firing a callback on arrival. Update runs a small state machine in the order
 * create wait, move wait, moving; SetReadyShip or SetStartMoving set its flags and AnimCallBack
 * advances them. InitShip must run first, since every later step indexes m_ships and the per-ship
 * offsets in shipPointPos by the same index. A static counter shared by all groups decides when
 * the marching sound plays.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShipyardGroup : MonoBehaviour
{
    /// <summary>
    /// Held in a list, so reading an entry yields a copy; changes still reach the game objects
    /// because both fields are references.
    /// </summary>
    public struct SShipyardShip
    {
        public GameObject	ship;
        public UVMoveComponent uvMove;
    }


    public float m_startTime;
    
	public int m_assetID;
    public int m_logicCount;
	public int m_showCount;
	public float m_speedMul;

    public float m_shipYardHeight = 0.07f;
    MapEditor.IslandSlotDir m_dir = MapEditor.IslandSlotDir.D270;

	public bool isMoving;
    public bool isPlayAnimation;
    public ESendTroopAnim AnimationName;

    public bool isReadyToMoving;
    public bool isReadyToCreate;
    public int readyCount;

	private int m_segIndex;		//移动分段下标

	private Vector3		m_endPos;
    private Transform	m_startPos;
	private ShipyardMovingTarget.OnPosCallback m_callback;
	private Vector3[]	m_passByPoints;

	public List<SShipyardShip> m_ships;						
    private Transform[]  shipPoint;
    private Vector3[] shipPointPos;

	private ShipyardMovingTarget m_MovingScript;
	private ShipyardMovingTarget MovingScript{
		get{
			if(m_MovingScript == null)
			{
				m_MovingScript = gameObject.AddComponent<ShipyardMovingTarget>();
			}
			return m_MovingScript;
		}
	}
	
	private SPosRotaScale[] prsSlot = null;


    /// <summary>
    /// Builds the ship group under this transform, keeps each non-null ship with its mover, and
    /// hides them all until SetCount reveals some. moveSpeedMin is set just below moveSpeedMax so
    /// the movers run at a nearly fixed speed. Counts are reset, including the shared
    /// fallShipCount.
    /// </summary>
    public void InitShip()
    {
        m_ships = new List<SShipyardShip>();
        UVAnimBoatType boatType = GameUtils.GetBoatType(m_assetID);
        GameObject group = UVAnimConfig.getBattleBoatGroupByBoatType(boatType, false, UVAnimUseType.ShipyardMove);
        group.transform.parent = transform;
        group.transform.localPosition = Vector3.zero;
        group.transform.localEulerAngles = Vector3.zero;
        ShipGroupZoom groupZoom = group.GetComponent<ShipGroupZoom>();        
        shipPoint = groupZoom.m_shipPos;
        shipPointPos = groupZoom.m_shipLocalPos;
        groupZoom.SetShipWorldPos();
        groupZoom.m_boatLevel = GameUtils.GetBoatLevel(m_assetID);
        groupZoom.CreateBoats(1);
        foreach (GameObject ship in groupZoom.m_ships)
        {
            if (ship != null)
            {
                SShipyardShip shipSt = new SShipyardShip();
                shipSt.ship = ship;
                shipSt.uvMove = ship.GetComponent<UVMoveComponent>();           
                shipSt.uvMove.localMove = true;
                shipSt.uvMove.playAtt = false;
                shipSt.uvMove.enableRotate = false;
                shipSt.uvMove.moveSpeedMin = shipSt.uvMove.moveSpeedMax-0.01f;
                m_ships.Add(shipSt);
            }       
        }
        for (int i=0;i< m_ships.Count;i++)
        {
            GameUtils.TrySetAcitve(m_ships[i].ship, false);
        }
        m_logicCount = 0;
        m_showCount = 0;
        fallShipCount = 0;
    }

	/// <summary>
	/// On re-enable, restarts each ship's animation component and replays the show or fall
	/// animation that was in progress, so the callback chain continues.
	/// </summary>
	void OnEnable()
	{
        if (m_ships != null)
        {
            for (int i = 0; i < m_ships.Count; i++)
            {
                SendTroopAnimation anim = m_ships[i].ship.GetComponent<SendTroopAnimation>();
                anim.EnableAnima(true);
                if (isPlayAnimation && AnimationName != ESendTroopAnim.Null)
                {
                    anim.PlayAnim(AnimationName, new SendTroopAnimation.AnimCallBack(AnimCallBack));
                    isPlayAnimation = true;
                }            
            }
        }      
	}

	void Update()
	{
		if(isMoving)
		{
			// Only the first m_showCount ships are checked, so hidden ships are not waited on, and
			// the scan stops at the first ship still moving. With m_showCount at 0, the group
			// counts as arrived at once.
			bool bArrive = true;
			for ( int i = 0 ; i < m_showCount ; ++i )
			{
				if ( bArrive )
				{
					SShipyardShip ss = m_ships[i];
					bArrive = bArrive && !ss.uvMove.IsMoving;
				}
				else
				{
					break;
				}
			}

			if (bArrive)
			{
				// m_segIndex steps past the waypoint just reached, and once it equals the array
				// length the goal becomes m_endPos. With two waypoints the route is p0, then p1,
				// then m_endPos, then StopMove. Every ship, shown or not, gets the new goal plus
				// its own offset.
				if(m_passByPoints != null && m_segIndex < m_passByPoints.Length)
				{
					m_segIndex ++;
					Vector3 goalPos = m_endPos;
					if(m_segIndex < m_passByPoints.Length)
					{
						goalPos = m_passByPoints[m_segIndex];
					}
					for (int i = 0 ; i < m_ships.Count ; ++i )
					{
						var shipAct = m_ships[i];
						shipAct.uvMove.GoTarget(null,(goalPos+shipPointPos[i]),false);
					}
				}
				else
				{
					// StopMove leaves isMoving set, so the callback is called again on each later
					// Update until SetStopMoving clears it.
					StopMove();
				}  
			}
		}
        else if (isReadyToMoving)
        {
            // In the SetReadyShip path, m_startTime is already below zero from the create wait, so
            // this branch fires on the first Update after the fall animation ends.
            m_startTime -= Time.deltaTime;
            if (m_startTime < 0)
            {
                isReadyToMoving = false;

                Vector3 goalPos = m_endPos;
                if (m_passByPoints != null && m_passByPoints.Length > 0 )
                {                   
                    goalPos = m_passByPoints[m_segIndex];                   
                }
       
                for (int i = 0; i < m_ships.Count; ++i)
                {
                    SShipyardShip shipAct_i = m_ships[i];
                    // Speeds are multiplied in place, so each departure scales them again from
                    // their current values.
                    shipAct_i.uvMove.moveSpeedMax *= m_speedMul;
                    shipAct_i.uvMove.moveSpeedMin *= m_speedMul;
                    shipAct_i.uvMove.moveAcc *= m_speedMul;
                    shipAct_i.uvMove.SetPos(m_startPos.localPosition + shipPointPos[i]);
                    shipAct_i.uvMove.GoTarget(null, goalPos + shipPointPos[i], false);
                }
                // Each SetReadyShip adds its ship count to this shared counter, while each
                // departing group removes only one. The sound plays only when the counter reaches
                // zero.
                fallShipCount--;
                fallShipCount = Mathf.Max(fallShipCount,0);
                if(fallShipCount == 0)
                    SoundManager.Play2DSound("sfx_map_marching", false, false, 1.0f);
                isMoving = true;
            }
        }
        else if (isReadyToCreate)
        {
            m_startTime -= Time.deltaTime;
            if (m_startTime < 0)
            {
                // Reveals ceil(sqrt(readyCount)) ships and places each one two yard heights above
                // its slot at the start point before the show animation.
                SetCount(readyCount);
                isReadyToCreate = false;

                for (int i = 0; i < m_ships.Count; ++i)
                {
                    SShipyardShip shipAct_i = m_ships[i];                 
                    shipAct_i.uvMove.SetPos(m_startPos.localPosition + shipPointPos[i] + new Vector3(0, m_shipYardHeight*2, 0));

                    SendTroopAnimation anim = m_ships[i].ship.GetComponent<SendTroopAnimation>();
                    anim.EnableAnima(true);
                    anim.PlayAnim(ESendTroopAnim.ShipyardShow, new SendTroopAnimation.AnimCallBack(AnimCallBack));
                    isPlayAnimation = true;
                    AnimationName = ESendTroopAnim.ShipyardShow;
                }
            }
        }
	}


    /// <summary>
    /// Chains the show animation into the fall animation, and when the fall ends the group is armed
    /// to depart. It is called once per ship, so each ship's callback repeats these steps.
    /// </summary>
    public void AnimCallBack(SendTroopAnimation sender,ESendTroopAnim sta)
    {
        isPlayAnimation = false;
        AnimationName = ESendTroopAnim.Null;
        if (sta == ESendTroopAnim.ShipyardShow)
        {
            sender.PlayAnim(ESendTroopAnim.ShipyardFall, new SendTroopAnimation.AnimCallBack(AnimCallBack));
            isPlayAnimation = true;
            AnimationName = ESendTroopAnim.ShipyardFall;
        }
        else if (sta == ESendTroopAnim.ShipyardFall)
        {
            isReadyToMoving = true;
        }
    }

	public int CalShowCount(int count)
	{
		// Ten logical units give ceil(sqrt(10)) = 4 ships and zero gives none; the result never
		// exceeds the number of ships built.
		int showCount = Mathf.CeilToInt (Mathf.Sqrt (count));
		showCount = Mathf.Clamp (showCount, 0, m_ships.Count);
		return showCount;
	}

	public void SetCount(int count)		
	{
		// Returns early when the logical count or the resulting visible count is unchanged, so
		// repeated calls do little work.
		if(count == m_logicCount) 
		{
			return;
		}     
		m_logicCount = count;

		int showCount = CalShowCount (m_logicCount);
		if(showCount == m_showCount)
		{
			return;
		}
		m_showCount = showCount;

		// The first showCount ships are activated and made visible; the rest are deactivated.
		for(int i = 0 ; i < m_ships.Count ; ++i)
		{
			if(i < m_showCount)
			{
				var ship = m_ships[i];
				GameUtils.TrySetAcitve(ship.ship,true);
                var ship1 = m_ships[i];
                Common.SetObjectVisible(ship1.ship.transform, true);
			}
            else
            {
                GameUtils.TrySetAcitve(m_ships[i].ship, false);
            }
		}
			
	}

    static int fallShipCount = 0;
    /// <summary>
    /// Arms the create wait: ships appear after startTime seconds, then animate and depart from
    /// startPos along passByPoints. All phase flags are reset, so a group reused mid-sequence
    /// starts over.
    /// </summary>
    public void SetReadyShip(int count, Transform startPos, Vector3 endLocalPos, Vector3[] passByPoints, float speedMul, ShipyardMovingTarget.OnPosCallback callback, float startTime)
    {
        readyCount = count;
        isReadyToMoving = false;
        isReadyToCreate = true;
        isMoving = false;
        isPlayAnimation = false;
        AnimationName = ESendTroopAnim.Null;
        m_startPos = startPos;
        m_endPos = endLocalPos;
        m_passByPoints = passByPoints;
        m_callback = callback;
        m_segIndex = 0;
        m_startTime = startTime;
        m_speedMul = speedMul;
        fallShipCount += readyCount;
    }

	/// <summary>
	/// Skips the reveal and animation phases and sends every ship from startPos straight away,
	/// toward the first waypoint or, when there are none, toward endLocalPos.
	/// </summary>
	public void SetStartMoving(Transform startPos, Vector3 endLocalPos, Vector3[] passByPoints, float speedMul, ShipyardMovingTarget.OnPosCallback callback, float startTime)
	{
		m_endPos = endLocalPos;
		m_passByPoints = passByPoints;
		m_callback = callback;
		m_segIndex = 0;

        Vector3 goalPos = endLocalPos;
        if (m_passByPoints != null && m_passByPoints.Length > 0 )
        {          
            goalPos = m_passByPoints[m_segIndex];         
        }
        
        for (int i = 0; i < m_ships.Count; ++i)
        {
            SShipyardShip shipAct_i = m_ships[i];
            shipAct_i.uvMove.moveSpeedMax *= speedMul;
            shipAct_i.uvMove.moveSpeedMin *= speedMul;
            shipAct_i.uvMove.moveAcc *= speedMul;
            shipAct_i.uvMove.SetPos(startPos.localPosition + shipPointPos[i]);          
            m_ships[i].uvMove.GoTarget(null, goalPos + shipPointPos[i], false);
        }

		isMoving = true;
	}

	public void SetStopMoving()		
	{
		isMoving = false;
        isReadyToMoving = false;
	}

	private void StopMove()	
    { 
		if(m_callback != null)
			m_callback(this);
	}

	/// <summary>
	/// Points the camera at the first ship's mover, keeping the camera's current distance.
	/// </summary>
	public void SetCameraFollowShip()
	{
		if(m_ships.Count > 0)
		{
			Transform follow = m_ships[0].uvMove.transform;
			CameraUtils.Instance.CameraFollow(0, follow, CameraUtils.Instance.CameraCtr.curCameraDis, 0.2f);
		}
	}
};
