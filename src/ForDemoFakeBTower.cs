/*
 * Represents a B tower map point whose shield bubble follows the shield end time of a linked M
 * tower. UpdateMTowerShieldEndTime copies that time, then UpdateShiedState takes or returns a
 * pooled shield depending on whether server time is still before it. UpdateMonsterFlag picks a war
 * icon from the viewer's strategy side. The remaining methods handle mesh visibility on spawn, the
 * reset on despawn and click handling through the collider.
 */
using UnityEngine;

public class ForDemoFakeBTower : ForDemoFakeBase 
{
	public GameObject			mTower;
	public double				shieldEndTime;
	private GameObject 			shield;
	public int					level;
	public Texture2D			friendlyFlag;			//友军标志
	public GameObject 			txt;
	public int 					strategySide;			//视角方的立场 1 我方 2 敌方 3 第三方
	public double				bTowerEndTime;			// 死亡时间
	public int					beToPos = -1;
	public int					checkPoint = -1;		//检测周围10米范围是否超出B弹塔放置范围

    void Awake()
    {
        init();
        m_type = WorldMapConfig.MapPointTypeBTower;
    }
    
	// Update is called once per frame
	void Update () 
	{
        if (IsSpawned)
        {
        }
    }

	void UpdateMTowerShieldEndTime()
	{
		if (mTower != null)
		{
			double t = mTower.GetComponent<ForDemoFakeMTower>().shieldEndTime;
			// A zero value from the M tower is not copied, so a known end time is kept until a new
			// non-zero one arrives.
			if (t != 0 && t != shieldEndTime)
			{
				shieldEndTime = t;
			}
			
			UpdateShiedState();
		}
	}
	
	void UpdateShiedState()
	{
		double curTime = GameUtils.ServerTimeMSec;
		// A zero or past end time turns the shield off.
		if (shieldEndTime > 0 && curTime < shieldEndTime)
		{
			SetShield(true);
		}
		else
		{
			SetShield(false);
		}
	}
    
	void SetShield(bool isOn)
	{
		if (isOn)
		{
			// The null checks keep at most one shield. It is taken from the pool once, parented to
			// this point and placed at its position. Turning it off returns it to the pool and
			// clears the reference.
			if (shield == null)
			{
				shield = PoolManager.Spawn("Shield",false);
				shield.transform.parent = transform.transform;

				shield.transform.position = this.transform.position;
			}
		}
		else
		{
			if (shield != null)
			{
				PoolManager.Despawn(shield);
				shield = null;
			}
		}
	}
    
	void UpdateMonsterFlag()
	{
		#region 战斗表现参量 resume标志
		if(WorldMapMgr.getInstance().needResume == true && this.needResume == false)
		{
            needResume = true;
			this.IsFlagShow = false;
		}
		else
			if(WorldMapMgr.getInstance().needResume == false && this.needResume == true)
				this.needResume = false;

        #endregion

        #region	摄像机状态决定现实
        BattleObjCreator.CameraState nCameraState = BattleObjCreator.CameraState.Normal;

        if (WorldMapMgr.getInstance().headquater != null)
            nCameraState = WorldMapMgr.getInstance().headquater.m_cameraState;

        // Same rule as the turret point: during battle hiding or the NearToNormal camera, all war
        // icons are hidden and side selection is skipped.
        if (WorldMapMgr.getInstance().hideObjectForBattle || nCameraState == BattleObjCreator.CameraState.NearToNormal)	//Nop
        {
            HideAllIconWar();
            return;
        }
        #endregion

		#region 与服务器对话决定显示
		
		bool bNeedEnemyIcon = false;
		bool bNeedThirdIcon = false;
		
		if(strategySide == InvokeLua.Instance.GetLuaConst("SA_Proto.STRATEGY_SIDE_ATTACKER"))
		{
			bNeedEnemyIcon 		= true;
		}
		else
		{
			if(strategySide == InvokeLua.Instance.GetLuaConst("SA_Proto.STRATEGY_SIDE_THRID"))
			{
				bNeedThirdIcon 		= true;
			}		
		}

		#endregion
		
		if(bNeedEnemyIcon == true)
		{
				ShowIconWarEnemy("Monster");
		}
		else
		{
			if(bNeedThirdIcon == true)
			{
					ShowIconWarThird();
			}
			else
			{
				if(this.IsFlagShow == true)
					HideIconWar();
			}
		}
	}

    public override void OnSpawn()
    {
        if (mesh != null)
        {
            mesh.SetActive(true);
        }

        base.OnSpawn();
    }

    /// <summary>
    /// 资源点释放
    /// </summary>
    override public void OnDespawn()
    {
        // Only the shield end time is reset here before the base despawn logic runs.
        shieldEndTime = 0;
        if (mesh != null)
        {
        }

        base.OnDespawn();
    }

	public void SetColliderEnable(bool canClick)
	{
		// The collider is looked up on baseTrans; if there is none, the call does nothing.
		BoxCollider boxCollider = baseTrans.GetComponent<BoxCollider>();
		if(boxCollider != null)
		{
			boxCollider.enabled = canClick;
		}
	}
}
