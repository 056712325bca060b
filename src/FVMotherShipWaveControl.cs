/*
 * Runs one laser shot through a timed life for its mother-ship shooter and, when flagged as a
 * skill, spreads a damage total over half-second ticks. Init aims and stretches the beam, and
 * InitSkillInfo loads the tick data. Each frame UpdateLaser advances the lifetime while
 * UpdateSkillHpInfo fires ticks. Unity's Update drives both unless isPassiveUpdate is set, in
 * which case the owner drives them through SelfUpdate. The pool's spawn event clears the timer and
 * skill fields, so both init calls must follow each spawn.
 */
using UnityEngine;



public class FVMotherShipWaveControl : FVMotherShipShootObjBase
{
	public float m_tCount;
	public float m_disapT;
	public float m_scale;		// 大小
	public float m_dis;	// 方向 和 大小
	public bool needDisap;	// 是不是需要消失了

	public ParticleSystem m_pControl;
	public Vector3 m_startTrans;
	public GameObject m_disapParticle;
	public bool isFromUp;
	public FVMotherShipHandle m_selfShip;	// 这个技能来自于哪个飞船

	public int skillTime;	// 技能被激活的次数
	public float m_interval;	// 生效间隔

	public float m_add;
	public GameObject m_laserExplodeObj;	// 爆炸时的特效
	GameObject m_specialLaserExplodeObj;		// 特殊的激光爆炸特效
	
	void Awake()
	{
		cacheTrans = transform;

		m_interval = 0f;
		isSkill = true;

        var pi = GetComponent<PoolObject>();
		pi.Spawned += OnSpawn;
		pi.Despawned += OnDespawn;
	}

	public void OnSpawn(object sender, System.EventArgs e){
		m_t = 0;

		ResetSkillInfo();

		needDisap = false;
	}

	public void OnDespawn(object sender, System.EventArgs e){
	}
	
	// 这个貌似在线Spawn时 要调用  有重置属性的作用
	public void Init(Vector3 target, Vector3 startTrans, FVMotherShipShootBase mother)
	{
		m_startTrans = startTrans;
		cacheTrans.LookAt(target);

		// Beam length is half the distance to the target, negated and scaled by 7 for the particle
		// renderer: a target 10 units away gives m_scale 5 and m_dis -35.
		m_scale = (target - cacheTrans.position).magnitude / 2f;
		m_dis = -7f * m_scale;


		if (m_pControl != null)
		{
			((ParticleSystemRenderer)m_pControl.renderer).lengthScale = m_dis;	// 材质的长度（要短一些）
		}

		m_mother = mother;
	}

	// 初始化 技能的点涂相关
	// 如果能点到troop的话，troopGroup
	// 每次点的掉血量
	public void InitSkillInfo(FVTroopGroupHandle troop, long delHp, int groupIndex, FVMotherShipHandle selfShip=null, float add=0){
		if(isSkill){
			// One tick per whole half second of active time, with the damage split evenly:
			// m_tCount 2 and delHp 1000 give 4 ticks of 250. The first tick waits a random 0 to
			// 0.2 seconds.
			skillTime = (int)Mathf.Floor(m_tCount / 0.5f);
			m_tTroop = troop;
			m_delHp = delHp / skillTime;
			m_groupIndex = groupIndex;
			m_selfShip = selfShip;
			m_interval = UnityEngine.Random.Range(0f, 0.2f);
			m_add = add;
		}
	}

	public void ResetSkillInfo(){
		if(isSkill){
			m_tTroop = null;
			m_selfShip = null;
			m_delHp = 0;
			m_groupIndex = 0;
			skillTime = 0;
			m_interval = 0;
			m_add = 0;
		}
	}

	// 重置自己的缩放的。 主要用于具体的激光的对象是从对象池中刚刚拿的。需要确保对象的scale为1. 不然  如  pooldata  prefab上的绑定的prefab设置了比例就会出问题
	// 这个貌似在线Spawn时 要调用  有重置属性的作用
	public void ResetScale(Vector3 startTrans, FVMotherShipShootBase mother){
		m_startTrans = startTrans;
		
		cacheTrans.localScale = Vector3.one;
		
		m_mother = mother;
	}

	public void UpdateLaser()
	{	
		// 中间时间
		m_t += Time.deltaTime;

		
		// Both phases share m_t. The active phase lasts m_tCount, then m_t restarts and the fade
		// phase lasts m_disapT; ticks stop once fading begins.
		if(!needDisap){
			if (m_t > m_tCount)
			{
				needDisap = true;
				m_t = 0; // 需要清空时间
			}
		}else{
			// 后一半时间集中消失
			if (m_t > m_disapT)
			{
				// 没有消耗槽线
				m_mother.RemoveShootObjBuff(this);

				// 技能相关的掉血显示
				if(skillTime > 0 && isSkill){
					// If ticks were left unfired, only one more tick of m_delHp is shown here, not
					// one per remaining tick.
					m_tTroop.ShowSkillHpInfo(m_groupIndex, m_delHp, 1);
					if(m_selfShip != null){
						m_selfShip.SetAddHp((long)Mathf.Ceil(m_delHp * m_add)); 
					}
				}

				ResetSkillInfo();
				
				// 消失的特效
				if (m_disapParticle != null)
				{
					var p = Instantiate(m_disapParticle) as GameObject;
					p.transform.position = cacheTrans.position;
					p.particleSystem.Simulate(0.1f);
					p.particleSystem.Play();
					Destroy(p, 1f);
				}
			}
			return;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(isPassiveUpdate){
			return;
		}
		UpdateLaser();

		if(isSkill){
			UpdateSkillHpInfo();
		}
	}

	// 主动update
	public override void SelfUpdate(){
		UpdateLaser();
		
		if(isSkill){
			UpdateSkillHpInfo();
		}
	}
	
	void UpdateSkillHpInfo(){
		if(needDisap){
			return;
		}

		// 技能相关的掉血显示
		if(skillTime > 0){
			// After each tick the next one waits 0.5 seconds. The self ship heals by m_delHp times
			// m_add, rounded up: 250 and 0.1 give 25.
			m_interval -= Time.deltaTime;
			if(m_interval < 0){
				skillTime--;

				m_tTroop.ShowSkillHpInfo(m_groupIndex, m_delHp, 1);
				if(m_selfShip != null){
					m_selfShip.SetAddHp((long)Mathf.Ceil(m_delHp * m_add));
				}
				
				m_interval = 0.5f;
				
				if(isNeedCheckBuff && m_tTroop != null && m_buffID > 0) {
					m_tTroop.CheckShipGroupBuffsShow(m_buffID);
					// Setting m_buffID to -1 makes the buff check run on the first tick only.
					m_buffID = -1;
				}
			}
		}
	}
}
