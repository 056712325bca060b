/*
 * Drives three timed effects on a battle unit: an animated shield, a particle shield and a skill
 * particle with a lifetime. Both shields share needUpdateShield and m_shieldTime, and m_animTime
 * tells them apart. StartNewShield1 sets m_animTime to 1.5 so UpdateNewShield counts down, while
 * OpenShield sets it to -1 so UpdateNewShield ignores the timer. Update ticks the animated shield
 * and the skill every frame. A group skill is moved either to the averaged primary positions or to
 * the unit at a given position, and it destroys its whole object when its lifetime runs out.
 */
using UnityEngine;

public class SkillComponent: MonoBehaviour {
	
	float m_lifeTime;
	Transform m_skillParticle;
	int m_skillType;
	BattleObjCreator shipCreator;
	
	/// <summary>
	/// Set by InitSkill and cleared once UpdateSkill has removed the skill effect, so the expiry
	/// branch runs only once.
	/// </summary>
	bool  needUpdateSkill=false;
	
	//for Shield
	public Transform m_Shield=null;
	public Transform m_ShieldAttacked;
	public Transform m_ShieldDamage;
	/// <summary>
	/// Remaining shield seconds, counted down by UpdateNewShield or UpdateShield depending on which
	/// shield was started last.
	/// </summary>
	float m_shieldTime=0;
	
	
	private float m_animTime;
	public bool needUpdateShield=false;

	CombatComponent m_combat;
	MonsterChangeMat m_monsterCM;
	
	public Transform m_shieldPoint1;
	public GameObject m_shieldAnim1;
	private GameObject m_shieldAnimObj1;
	
	
	public GameObject m_p_shieldParticle;
	private GameObject m_shieldParticle;
	
	// Use this for initialization
	void Awake () {
		// EndNewShield uses both components without null checks. The animated shield object is
		// built only when m_shieldPoint1 is assigned; otherwise StartNewShield1 does nothing.
		m_combat = GetComponent<CombatComponent>();
		m_monsterCM = GetComponent<MonsterChangeMat>();
		m_animTime=-1;
		needUpdateShield=false;
		
		if(m_shieldAnimObj1==null)
		{
			if(m_shieldPoint1!=null)
			{
				m_shieldAnimObj1 = GameObject.Instantiate(m_shieldAnim1, m_shieldPoint1.position, m_shieldPoint1.rotation) as GameObject;
				m_shieldAnimObj1.transform.localScale = m_shieldPoint1.transform.localScale;
				m_shieldAnimObj1.transform.parent = m_shieldPoint1;
			}
			
		}
	}
	
	public void StartNewShield1(float time){
		// Without the animated shield object from Awake nothing starts, and the timer is left
		// untouched.
		if(m_shieldAnimObj1==null)
		{
			return;
		}
		
		m_shieldTime = time;
		// A positive m_animTime marks the animated shield as the one driving the shared timer.
		m_animTime=1.5f;
		m_shieldAnimObj1.GetComponent<Animator>().Play("BattleAppear");
		needUpdateShield=true;
		// The ground particle is created once, in a stopped state, and reused by later calls.
		if(m_shieldParticle == null)
		{
			m_shieldParticle = GameObject.Instantiate(m_p_shieldParticle, 
			                                          GameUtils.GetVector3AssinHeight(transform.position,0.05f), 
			                                          transform.rotation) as GameObject;
			m_shieldParticle.transform.parent = transform;
			m_shieldParticle.particleSystem.Stop();
		}
	}
	
	public void StopNewShield1()
	{
		// The guard keeps a shield that already timed out or was stopped from replaying the
		// disappear animation.
		if(needUpdateShield)
		{
			needUpdateShield=false;
			m_shieldAnimObj1.GetComponent<Animator>().Play("BattleDisappear");
		}
	}
	
	public void UpdateNewShield()
	{
		// Returns while a particle shield from OpenShield is running, because m_animTime is then
		// -1. For example, StartNewShield1(3) at 60 fps shows the shield for about 180 frames
		// before BattleDisappear plays.
		if(!needUpdateShield || m_animTime<0)
		{
			return;
		}
		
		m_shieldTime-=Time.deltaTime;
		
		if(m_shieldTime<=0)
		{
			needUpdateShield=false;
			m_shieldAnimObj1.GetComponent<Animator>().Play("BattleDisappear");
			return;
		}
	}
	
	public void EndNewShield()
	{
		// m_shieldParticle must already exist, so this needs an earlier StartNewShield1 call that
		// got past its null check.
		if(m_combat.isMonster())
		{
			m_monsterCM.ChangeToMonsterMat();
		}
		else
		{
			m_monsterCM.ChangeToDefaultMat();
		}
		
		m_shieldParticle.particleSystem.Stop();
		
	}
	
	// Update is called once per frame
	void Update () {
		// The animated shield and the skill timer are ticked here; UpdateShield must be called
		// from elsewhere to run.
		UpdateNewShield();
		UpdateSkill();
	}
	
	public void InitShield(GameObject shield,GameObject shieldattacker,GameObject shielddamage)
	{
		// Runs only on the first call; later calls keep the existing effects and leave the shield
		// state alone.
		if(m_Shield==null)
		{
			m_Shield = ((GameObject)GameObject.Instantiate(shield,transform.position,transform.rotation)).transform;
			m_ShieldAttacked = ((GameObject)GameObject.Instantiate(shieldattacker,transform.position,transform.rotation)).transform;
			m_ShieldDamage = ((GameObject)GameObject.Instantiate(shielddamage,transform.position,transform.rotation)).transform;
			m_Shield.position = transform.position;
			m_ShieldAttacked.position = transform.position;
			m_ShieldDamage.position = transform.position;
			Debug.Log(m_Shield.eulerAngles);
			m_Shield.parent = transform;
			m_ShieldAttacked.parent = transform;
			m_ShieldDamage.parent = transform;
			m_Shield.GetComponent<ParticleSystem>().Stop();
			m_ShieldAttacked.GetComponent<ParticleSystem>().Stop();
			m_ShieldDamage.GetComponent<ParticleSystem>().Stop();
			// The three effects start stopped, and the shared shield state stays cleared until
			// OpenShield is called.
			needUpdateShield=false;
			m_shieldTime=0;
		}
	}
	
	public void UpdateShield()
	{
		if(!needUpdateShield)
		{
			return;
		}
		// Keeps the effects on the unit each frame. Zero time is checked before the countdown, so
		// the break effect fires on the first call after m_shieldTime has dropped to zero or
		// below.
		m_Shield.position = transform.position;
		m_ShieldAttacked.position = transform.position;
		m_ShieldDamage.position = transform.position;
		if(m_shieldTime<=0)
		{
			SetShieldDamage();
			return;
		}
		m_shieldTime-=Time.deltaTime;
	}
	
	public void SetShieldDamage()
	{
		// The guard keeps the break effect from playing more than once per shield.
		if(!needUpdateShield)return;
		m_Shield.GetComponent<ParticleSystem>().Stop();
		m_ShieldAttacked.GetComponent<ParticleSystem>().Stop();
		m_ShieldDamage.GetComponent<ParticleSystem>().Play();
		needUpdateShield=false;
		m_shieldTime=0;
	}
	
	public void ShieldAttacked()
	{
		// Only m_Shield is checked, so the hit effect plays only after InitShield has run.
		if(m_Shield)m_ShieldAttacked.GetComponent<ParticleSystem>().Play();
	}
	
	public void OpenShield(float time){
		// Setting -1 stops UpdateNewShield from also counting down the shared m_shieldTime.
		// InitShield must have run first, or the particle lookups throw on null.
		m_animTime = -1;
		needUpdateShield = true;
		m_shieldTime = time;
		m_Shield.GetComponent<ParticleSystem>().Play();
		m_ShieldAttacked.GetComponent<ParticleSystem>().Stop();
		m_ShieldDamage.GetComponent<ParticleSystem>().Stop();
	}
	
	
	//for Skill 
	public void InitSkill(int  skilltype,float lifetime,GameObject skillparticleprefab,BattleObjCreator boc){
		needUpdateSkill=true;
		m_skillType = skilltype;
		
		m_lifeTime = lifetime;
		m_skillParticle =  ((GameObject)GameObject.Instantiate(skillparticleprefab)).transform;
		shipCreator = boc;
		// A single-target skill follows the CombatComponent's hurt point. Any other type follows
		// this object, which InitSkillGroup then moves.
		if(skilltype == SkillConfig.skillTypeSingle){
			m_skillParticle.position = GetComponent<CombatComponent>().m_hurtPoint.transform.position;
			m_skillParticle.parent = GetComponent<CombatComponent>().m_hurtPoint.transform;
		}
		else{
			m_skillParticle.parent = transform;
		}
	}
	
	public void InitSkillGroup(int  skilltype,float lifetime,GameObject skillparticleprefab,BattleObjCreator boc,bool isattacker , int pos )
	{
		Debug.Log(pos);
		// InitSkill must run first because both positioning helpers read shipCreator, which it
		// sets.
		InitSkill(skilltype,lifetime,skillparticleprefab,boc);
		if(BattleConfig.isPosPrimary(pos))
		{
			InitPrimaryGroupSkill(isattacker);
		}
		else
		{
			InitGroupSkillPos(isattacker,pos);
		}
	}
		
	void InitGroupSkillPos(bool isattacker , int pos )
	{
		
		
		if(isattacker)
		{
			// Takes the first unit whose m_posIndex equals pos. If none matches, the position is
			// left unchanged.
			for(int i =0;i<shipCreator.AttackList.Count;i++)
			{
				if(shipCreator.AttackList[i].GetComponent<CombatComponent>().m_posIndex == pos)
				{
					transform.position = shipCreator.AttackList[i].transform.position;
					break;
				}
			}
			
		}
		else
		{
			for(int i =0;i<shipCreator.DefendList.Count;i++)
			{
				if(shipCreator.DefendList[i].GetComponent<CombatComponent>().m_posIndex == pos)
				{
					transform.position = shipCreator.DefendList[i].transform.position;
					break;
				}
			}
		}
		
		
	}
	
	void InitPrimaryGroupSkill(bool isattacker)
	{
		Vector3 SkillGroupPos=Vector3.zero;
		bool isInited=false;
		if(isattacker)
		{
			for(int i =0;i<shipCreator.AttackList.Count;i++)
			{
				// Each match is averaged with the running result, so later units weigh more. For
				// example, x values 0, 4 and 8 give (0+4)/2=2, then (2+8)/2=5, not the mean of 4.
				if(BattleConfig.isPosPrimary(shipCreator.AttackList[i].GetComponent<CombatComponent>().m_posIndex))
				{
					if(isInited)
					{
						SkillGroupPos = (SkillGroupPos+GameUtils.GetVector3NoHeight(shipCreator.AttackList[i].transform.position))/2;
					}
					else
					{
						SkillGroupPos = GameUtils.GetVector3NoHeight(shipCreator.AttackList[i].transform.position);
						isInited=true;
					}
				}
			}
		}
		else
		{
			for(int i =0;i<shipCreator.DefendList.Count;i++)
			{
				if(BattleConfig.isPosPrimary(shipCreator.DefendList[i].GetComponent<CombatComponent>().m_posIndex))
				{
					if(isInited)
					{
						SkillGroupPos = (SkillGroupPos+GameUtils.GetVector3NoHeight(shipCreator.DefendList[i].transform.position))/2;
					}
					else
					{
						SkillGroupPos = GameUtils.GetVector3NoHeight(shipCreator.DefendList[i].transform.position);
						isInited=true;
					}
				}
			}
		}
		// If no primary unit is found, the error is logged and the object still moves to
		// Vector3.zero.
		if(!isInited)
		{
			Debug.LogError("mistake in set skill pos");
		}
		transform.position = SkillGroupPos;
	}
	
	
	void UpdateSkill(){
		if(!needUpdateSkill){return;}
		if(m_lifeTime<=0){
			// For a single skill only the particle is removed, since this object carries the
			// CombatComponent. A group skill's object is removed entirely.
			if(m_skillType == SkillConfig.skillTypeSingle){
				Destroy(m_skillParticle.gameObject);
			}
			else{
				Destroy(gameObject);
			}
			needUpdateSkill = false;
			m_lifeTime = 0;
			
			return;
		}
		// The subtraction comes after the check, so expiry is seen on the frame after the time
		// reaches zero.
		m_lifeTime-=Time.deltaTime;
		
	}
	
	
	
}
