/*
 * Flies a pooled missile on an arc from its launch point to the target's ground position, then
 * plays a hit or near-miss effect. Init fixes the flight when the missile is launched. It takes a
 * level heading toward the impact point, with a horizontal speed that grows at m_hAcc and a
 * vertical speed that m_vAcc brings back to the launch height at m_lifetime. Update, or SelfUpdate
 * when the mother shooter updates passively, advances m_t, moves the missile and pitches it along
 * its path. At m_lifetime it calls ProcessEnd, which hides the mesh, plays the effect and starts a
 * two-second delayed death.
 */
using UnityEngine;
using System;

public class FVDestroyerMissile : FVNormalShipShootObjBase
{
	private GameObject miss_particle;
	private GameObject hit_particle;
	private GameObject follow_particle;
	public GameObject miss_p_prefab;
	public GameObject hit_p_prefab;
	public GameObject follow_p_prefab;
	
	private Transform m_target;
	
	private Vector3 m_impactPoint;
	
	private Vector3 m_targetPosition;
	
	private float m_speed;
	
	private float m_lifetime;
	
	private float m_t;

	private bool isForceMiss;
	
	private float m_vSpeed;
	
	float startY;
	
	public float m_vAcc;
	
	public float m_hAcc;
	
	Vector3 flyforward;
	
	float m_lastFrameSpeed;

	bool hasPlayMissP = false;
	
	private GameObject m_missileMesh;
	
	/// <summary>
	/// Taken from the mother shooter, so the whole group switches together between Update and
	/// SelfUpdate.
	/// </summary>
	public bool isPassiveUpdate
	{
		get
		{
			return m_mother.isPassiveUpdate;
		}
	}
	
	public override void OnSpawn(object sender, EventArgs e){
		base.OnSpawn(sender,e);
		m_t = 0;
		hasPlayMissP = false;
		GameUtils.SetVisible(m_missileMesh,true);
		StopAllParticle();
	}

	public override void OnDespawn(object sender, EventArgs e){
		if(hasPlayMissP)
		{
			hasPlayMissP = false;
		}
	}

	void Awake ()
	{
		Init();
		
		// The child named "UVShell" is the visible body; it is hidden on impact and shown again on
		// spawn and on Init.
		m_missileMesh = cacheTrans.FindChild("UVShell").gameObject;
	}
	
	public override void InitAllParticle()
	{
		miss_particle = Instantiate(miss_p_prefab) as GameObject;
		miss_particle.particleSystem.Stop();
		miss_particle.transform.parent = cacheTrans;
		// With m_hideHit set, hit_particle is never created, so every later use is guarded by the
		// same flag.
		if(!m_hideHit)
		{
			hit_particle = Instantiate(hit_p_prefab) as GameObject;
			hit_particle.particleSystem.Stop();
			hit_particle.transform.parent = cacheTrans;
		}
		if(!CustomResManager.optmizeFightFX)
		{
			follow_particle = Instantiate(follow_p_prefab) as GameObject;
			follow_particle.transform.parent = cacheTrans;
			follow_particle.particleSystem.Stop();
		}
	}
	
	public void StopAllParticle()
	{
		miss_particle.particleSystem.Stop();
		
		if(hit_particle != null)
			hit_particle.particleSystem.Stop();
			
		if(follow_particle)
			follow_particle.particleSystem.Stop();
	}

	void Update ()
	{
		if(isPassiveUpdate)
			return;
			
		if(m_isDead)
		{
			UpdateDelayDead();
			return;
		}
		
		CheckTarget();
		
		m_t += Time.deltaTime;
		// Clamping m_t makes the last frame land exactly at startY, because the vertical arc
		// returns to its start height at m_lifetime.
		if(m_t >= m_lifetime)
			m_t = m_lifetime;
		//现在的方案是水平运动跟垂直运动分开,水平是一个标准的初速度，加速度运动
		//垂直运动是一个标准的竖直上抛运动
		
		//更新x,z已到i达下一帧预计位置
		float speed_this = m_lastFrameSpeed +Time.deltaTime*m_hAcc/2;
		// The missile moves by the previous frame's speed, and the speed then rises by a full
		// deltaTime times m_hAcc in two halves. speed_this is the mid-frame value used for the
		// pitch.
		cacheTrans.Translate(flyforward*m_lastFrameSpeed*Time.deltaTime,Space.World);
		m_lastFrameSpeed = speed_this + Time.deltaTime*m_hAcc/2;
		//处理y轴运动
		float curY = startY + m_vSpeed*m_t+m_t*m_t*m_vAcc/2;
		// The pitch is the angle of the velocity, atan of vertical speed over horizontal speed. It
		// is negated because a positive X Euler angle tilts the nose down.
		float angle = Mathf.Atan((m_vSpeed + m_t*m_vAcc)/speed_this)*Mathf.Rad2Deg;
		
		cacheTrans.position = new Vector3(cacheTrans.position.x,curY,cacheTrans.position.z);
		
		Vector3 e = new Vector3(-angle, cacheTrans.rotation.eulerAngles.y, cacheTrans.rotation.eulerAngles.z);
		Quaternion pointRotation = Quaternion.Euler(e);
        cacheTrans.rotation = pointRotation;
		if(m_t >= m_lifetime)
			ProcessEnd();
	}
	
	public override void SelfUpdate()
	{
		if(m_isDead)
		{
			UpdateDelayDead();
			return;
		}
		
		CheckTarget();
		
		m_t += Time.deltaTime;
		if(m_t >= m_lifetime)
			m_t = m_lifetime;
		//现在的方案是水平运动跟垂直运动分开,水平是一个标准的初速度，加速度运动
		//垂直运动是一个标准的竖直上抛运动
		
		//更新x,z已到i达下一帧预计位置
		float speed_this = m_lastFrameSpeed +Time.deltaTime*m_hAcc/2;
		cacheTrans.Translate(flyforward*m_lastFrameSpeed*Time.deltaTime,Space.World);
		m_lastFrameSpeed = speed_this + Time.deltaTime*m_hAcc/2;
		//处理y轴运动
		float curY = startY + m_vSpeed*m_t+m_t*m_t*m_vAcc/2;
		float angle = Mathf.Atan((m_vSpeed + m_t*m_vAcc)/speed_this)*Mathf.Rad2Deg;
		
		cacheTrans.position = new Vector3(cacheTrans.position.x,curY,cacheTrans.position.z);
		
		Vector3 e = new Vector3(-angle, cacheTrans.rotation.eulerAngles.y, cacheTrans.rotation.eulerAngles.z);
		Quaternion pointRotation = Quaternion.Euler(e);
        cacheTrans.rotation = pointRotation;
		if(m_t >= m_lifetime)
			ProcessEnd();
	}
	
	void SetStartRotate()
	{
		float angle = Mathf.Atan(m_vSpeed/m_speed)*Mathf.Rad2Deg;
		Vector3 e = new Vector3(-angle, cacheTrans.rotation.eulerAngles.y, cacheTrans.rotation.eulerAngles.z);
		Quaternion pointRotation = Quaternion.Euler(e);
        cacheTrans.rotation = pointRotation;
	}
	
	void CheckTarget()
	{
		// Records that the target has gone; the impact point and heading fixed in Init are not
		// changed.
		if(isForceMiss)
			return;
		
		if(m_target==null)
			isForceMiss = true;
	}
	
	void ProcessEnd()
	{
		m_isDead = true;
		GameUtils.SetVisible(m_missileMesh,false);
		if(follow_particle)
			follow_particle.particleSystem.Stop();
		if(m_target!=null)
		{
			// With a target, about 70% of impacts play the hit effect. The rest play a near miss,
			// which shakes the target.
			if(UnityEngine.Random.Range(0.0f,1.0f)>0.3f)
			{
				if(!m_hideHit)
				{
					hit_particle.transform.position = m_target.position;
					hit_particle.particleSystem.Play();
					SoundManager.PlayRandom2DSound("sfx_bat_hit_by_destroyer", false, 4,transform.position);
				}
			}
			else
			{
				float k1 = 0.02f;
				float k2 = 0.05f;
				Vector3 k = Vector2.zero;
				float abs_x = UnityEngine.Random.Range(-1f,1f);
				// Each offset axis has a size from 0.02 to 0.05 and a random sign. For example,
				// abs_x 0.5 gives 0.035, and abs_x -0.5 gives -0.035.
				if(abs_x>0)
					k.x =  k1+(k2-k1)*abs_x;
				else
					k.x = -k1+(k2-k1)*abs_x;
				
				float abs_y = UnityEngine.Random.Range(-1f,1f);
				if(abs_y>0)
					k.y =  k1+(k2-k1)*abs_y;
				else
					k.y = -k1+(k2-k1)*abs_y;
				miss_particle.transform.position = m_target.position+k;
				miss_particle.particleSystem.Play();
				SoundManager.PlayRandom2DSound("sfx_bat_hit_miss_big", false, 6,transform.position);
				UVHurtAnim scrip = m_target.GetComponent<UVHurtAnim>();
				if(scrip!=null)
				{
					scrip.StartHurtShake();
				}
			}
		}
		else
		{
			if(!m_hideHit)
			{
				hit_particle.transform.position = m_targetPosition;
				hit_particle.particleSystem.Play();
				SoundManager.PlayRandom2DSound("sfx_bat_hit_by_destroyer", false, 4,transform.position);
			}
		}
		// The missile is kept for two seconds after impact while UpdateDelayDead runs, so its
		// particles can finish.
		m_deadDelay = 2;
	}

	
	public void Init(Vector3 startPos, Transform target, Vector3 targetPos, float speed)
	{
		// With no target and a zero position, the missile only removes itself from the mother's
		// buffer and is never set up to fly.
		if(target == null && targetPos == Vector3.zero)
		{
			m_mother.RemoveShootObjBuff(this);
			return;
		}
		
		m_targetPosition = targetPos;
		//炮弹的垂直初速度
		m_vSpeed = 0.15f+UnityEngine.Random.Range(-0.01f,0.01f);
		transform.position = startPos;
		m_target = target;
		m_speed = speed;
		
		if(m_target != null)
		{
			m_impactPoint = GameUtils.GetVector3NoHeight(m_target.position);
		}
		else
			m_impactPoint = m_targetPosition;
		
		// The impact point is taken at launch height, so LookAt gives a level heading and
		// flyforward stays horizontal.
		m_targetPosition = GameUtils.GetVector3AssinHeight(m_impactPoint, transform.position.y);
		startY = startPos.y;
		transform.LookAt(m_targetPosition);
		
		// This uses v_end² = v0² + 2ad. With m_speed 1, m_hAcc 1.5 and distance 4, speed_end = √13
		// ≈ 3.606, and the lifetime is (3.606 − 1)/1.5 ≈ 1.74 s.
		float speed_end = Mathf.Sqrt(2*m_hAcc*((m_targetPosition-startPos).magnitude)+m_speed*m_speed);
		//飞行时间
		m_lifetime = (speed_end-m_speed)/m_hAcc;
		//炮弹的垂直加速度
		m_vAcc = -(2*m_vSpeed/(m_lifetime));
		
		flyforward = transform.forward.normalized;
		//上一帧速度，比如第二帧的速度，才能更新出第三帧的速度
		m_lastFrameSpeed = m_speed;
		isForceMiss = false;
		GameUtils.SetVisible(m_missileMesh,true);
		if(follow_particle)
			follow_particle.particleSystem.Play();
			
		SetStartRotate();
	}
}
