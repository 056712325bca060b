/*
 * Launches aircraft from shootPoint instead of projectiles. With a target, the first attack sends
 * out two planes set to face it and marks hasShootPlane; after that, attack animations spawn
 * nothing and the idle loop just re-arms a 2.5 to 5 second wait. With no target, one plane is sent
 * to fly around and the animation is stopped. Every plane goes under a shared container, is
 * registered in its LodAllShootObj list and is scaled by LodAllShootObj.scaleNow.
 */
using UnityEngine;

public class UVShootPlane : UVShootBase
{
	public Transform shootPoint;
	
	public static Transform allPlanes;

    //飞机的特殊属性
    public bool hasShootPlane = false;

    Transform planeParent
	{
	    get
	    {
            if (allPlanes == null)
		    {
                // The container gets an always-updating LodAllShootObj, which the launch code
                // below looks up to register each plane.
                allPlanes = new GameObject("AllAircraftPlane").transform;
                allPlanes.transform.parent = ContainerMgr.Instance.FightFX;

                LodAllShootObj lod_all_shoot = allPlanes.gameObject.AddComponent<LodAllShootObj>();
                lod_all_shoot.m_alwaysUpdateLod = true;
		    }

		    return allPlanes;
	    }
	}

	public override void ShootTargetByAnim(GameObject target)
	{
        if (!m_enable)
            return;

		//selected target
		if (target == null)
		{
            SelectTarget();
		}else{
			m_target = target.transform;
		}

        
        //飞机不需要找目标
        if (m_target == null)
        {
            //寻找不到目标
			GameObject plane_missile = UVAnimConfig.getBattleBoatObjByBoatType(UVAnimBoatType.aircraftPlane,isMonster,1);

            plane_missile.transform.parent = planeParent.transform;
            plane_missile.transform.position = shootPoint.position;
            plane_missile.transform.rotation = shootPoint.rotation;
            plane_missile.GetComponent<PlaneAttackComponent>().m_parent = this.gameObject;

            //2013.11.2
            //这样做取巧了，实际上飞机轰炸不在天空中飞，但直接命中敌方，必须进入内部会乱飞，所以直接等待10秒销毁question
            plane_missile.GetComponent<PlaneAttackComponent>().SetState((int)PlaneAttackState.FlyAround);

            //加入层级管理
            planeParent.GetComponent<LodAllShootObj>().m_allShootObj.Add(plane_missile.transform);
            plane_missile.transform.localScale = Vector3.one * LodAllShootObj.scaleNow;

            m_anim.PlayStop(false);

            return;
        }

        if (!hasShootPlane)
        {
            hasShootPlane = true;

            // Both planes get the same target and this boat as m_parent.
            for (int i = 0; i < 2; i++)
            {
				GameObject plane_missile = UVAnimConfig.getBattleBoatObjByBoatType(UVAnimBoatType.aircraftPlane,isMonster,1);

                plane_missile.GetComponent<PlaneAttackComponent>().m_target = m_target.gameObject;
                plane_missile.GetComponent<PlaneAttackComponent>().m_parent = this.gameObject;
                plane_missile.GetComponent<PlaneAttackComponent>().SetState((int)PlaneAttackState.FaceToTarget);

                plane_missile.transform.parent = planeParent.transform;

                plane_missile.transform.position = shootPoint.position;
                plane_missile.transform.rotation = shootPoint.rotation;
                plane_missile.transform.localScale = Vector3.one * LodAllShootObj.scaleNow;
                //加入层级管理
                planeParent.GetComponent<LodAllShootObj>().m_allShootObj.Add(plane_missile.transform);
            }
        }
	}
	void Start()
	{
	
	}
	protected  void Awake()
	{
        base.Awake();
	}
	
	void InitParticle()
	{
	}

	void Update(){
		if (m_anim.isPlayAttack && m_anim.m_isPlayEnd) {
	      m_anim.PlayStop(false);
          //发射两颗导弹后，需要等待更多的时间
          m_idleWaitTime = Random.Range(2.5f, 5f);
		}
	
		UpdateWaitIdle ();
	}

	void UpdateWaitIdle(){

		if (m_idleWaitTime > 0) {
			m_idleWaitTime = m_idleWaitTime - Time.deltaTime;
			if (m_idleWaitTime <= 0) {
				
				//选择目标
                m_idleWaitTime = -1;
                // Target selection still runs every cycle, even after the planes are out.
                SelectTarget();


                //如果没出现过，则进行首次发射
                if (!hasShootPlane)
                {
                    //开始攻击
                    m_anim.PlayAttack();
                }
                else
                {
                    //否则重新进入idle状态
                    m_idleWaitTime = UnityEngine.Random.Range(2.5f, 5f);
                    
                }
				
				return;
			}
		}
		
	}
	
}
