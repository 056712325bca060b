/*
 * Animates up to two enemy shots, kept in slots 0 and 1, from muzzle transforms toward a target
 * point. CheckIsAttack starts an attack through BeginAttack when slot 0 is idle; BeginAttack
 * creates missing bullet objects with InitGameObjectData and marks slots as attacking, and Update
 * advances each attacking slot every frame. For modelType 3 or 5 both slots follow a randomly
 * chosen track and show the explosion on arrival; other types use slot 0 only and move shootPrefab
 * itself. DestroyFire ends a slot, and with cleanup it also hides the effects.
 */
using UnityEngine;

public class InvaderBattle : MonoBehaviour 
{
	public int modelType = 3;
	public GameObject shootPrefab;
	// 炮筒处的发射子弹的位置
	public Transform[] shoot;
	
	private Vector3 targetPos;
	/// <summary>
	/// Seconds the shootPrefab line stays visible for types other than 3 and 5; the slot itself
	/// ends after tCountReal.
	/// </summary>
	private float lineDuration = .5f;
	// 每个保卫建筑物 单个子弹飞的耗时
	public float tCountReal = 0.0f;
	private float[] m_t = new float[2];
	// 怪物飞行轨迹数据
	private TrackInfo[] m_track;
	private Vector3[] startPos = new Vector3[2];
	private Transform[] cacheTrans;
	// 怪物子弹发射模型
	private GameObject[] m_shootObj;
	// 怪物的子弹发射爆炸特效
	public GameObject EnemyBoomEffect;
	// 炮塔发射出子弹的特效
	public GameObject[] ShootEffect;
	// 轨迹子弹模型面向目标
	public bool m_avoidFaceToTarget;
	
	// 当前类型的子弹已发射
	private bool[] isAttacking = new bool[2];
	// 是否显示攻击子弹和打击到建筑物后的爆炸特效 0代表较粗的子弹 1代表较细的子弹
	private bool[] show = new bool[2];
	private float Rad2Deg = 57.295776f;
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		if(isAttacking[0])
		{
			UpdateShootObjPos(0);
		}
		
		if(isAttacking[1])
		{
			UpdateShootObjPos(1);
		}
	}
	
	public void DestroyAndReset()
	{
		DestroyFire(0, true);
		DestroyFire(1, true);
	}

    public void CheckIsAttack()
    {
        // Only slot 0 is checked: for types 3 and 5 a slot 1 shot still in flight keeps its
        // object, because BeginAttack recreates only null slots.
        if (!isAttacking[0])
            BeginAttack();
    }
	
	private void DestroyFire(int type, bool cleanup)
	{
		if(m_shootObj != null && m_shootObj[type] != null)
		{
			// 记得每次走完轨迹时将怪物的发射过去的子弹销毁
			GameObject.Destroy(m_shootObj[type]);
			m_shootObj[type] = null;
			isAttacking[type] = false;
		}
		
		if(cleanup && show[type])
		{
			GameUtils.TrySetAcitve(EnemyBoomEffect, false);
			GameUtils.TrySetAcitve(ShootEffect[type], false);
			GameUtils.TrySetAcitve(shootPrefab, false);
			// 表示已对当前type类型的子弹已完全销毁
			show[type] = false;
		}
	}
	
	private void InitGameObjectData(int type)
	{
		m_shootObj[type] = GameObject.Instantiate(shootPrefab) as GameObject;
		m_shootObj[type].transform.parent = gameObject.transform;
		m_shootObj[type].transform.localPosition = Vector3.zero;
		
		// 类型 需缓存的物体位置
		cacheTrans[type] = m_shootObj[type].transform;
		
		GameUtils.TrySetAcitve(m_shootObj[type], true);
		
		// 设置发射炮筒处的特效
		GameUtils.TrySetAcitve(ShootEffect[type], false);
    	// The muzzle effect is switched off, moved and switched on again, so it is re-enabled at
    	// shoot[type] for each shot.
    	ShootEffect[type].transform.position = shoot[type].position;
    	GameUtils.TrySetAcitve(ShootEffect[type], true);
			
		// 激活攻击
		m_t[type] = 0.0f;
		isAttacking[type] = true;
		
		// 存储发射子弹的位置
		startPos[type] = shoot[type].position;
		// Random.Range with integer bounds excludes the upper one, so the track name ends in a
		// digit from 1 to 6.
		if(modelType == 3 || modelType == 5)
		{
			// 设置怪物type类型的飞行轨迹类型
			m_track[type] = TrackMgr.GetTrack("monster_jj_03_0" + UnityEngine.Random.Range(1, 7));
		}
		else
		{
			// 炮塔黄色子弹打击到建筑物后的爆炸特效 这里不需要和怪物的轨迹类型绑定(不需要和 monster_jj_03_0)
			GameUtils.TrySetAcitve(EnemyBoomEffect, false);
			EnemyBoomEffect.transform.position = targetPos;
			GameUtils.TrySetAcitve(EnemyBoomEffect, true);
			
			// 每次发射时都要吧激光敌过去的收起
			GameUtils.TrySetAcitve(m_shootObj[type], false);
			// 炮塔特效的缓存物体替代原先怪物发射的子弹物体
			cacheTrans[type] = shootPrefab.transform;
			GameUtils.TrySetAcitve(shootPrefab, true);
		}
	}
	// 2d子弹类型 两点一线
	private void DrawLine(Vector3 fromPos, Vector3 toPos, int type)
	{
		float dist = Vector3.Distance (fromPos, toPos);
		
		Vector3 middlePos = Vector3.Lerp(fromPos, toPos, .5f);
		
		float dir = TanAngle(fromPos, toPos);
		
		cacheTrans[type].localPosition = middlePos;
		cacheTrans[type].localRotation = Quaternion.AngleAxis(dir - 90, Vector3.forward);
	}
	
	private float TanAngle(Vector3 from ,  Vector3 to)
	{
		float lx = to.x - from.x ;
		float ly = to.y - from.y ;
		
		float dir = Mathf.Atan2(ly, lx);
		
		float tanDir = dir * Rad2Deg;
		
		return tanDir;
	}
	// 怪物发起攻击
	private void BeginAttack()
	{
		// Arrays are allocated on the first attack only; at the end the target is set from slot
		// 0's saved muzzle position plus a fixed offset, e.g. a start of (1, 0, 2) gives (0.95, 0,
		// 4.51).
		if (m_track == null) {
			m_track = new TrackInfo[2];
		}
		
		if (cacheTrans == null) {
			cacheTrans = new Transform[2];
		}
		
		if (m_shootObj == null) {
			m_shootObj = new GameObject[2];
		}
		
		if(modelType == 3 || modelType == 5)
		{
			// 怪物穿戴 有两种类型子弹时
			if(m_shootObj[0] == null) {
				InitGameObjectData(0);
			}
			if(m_shootObj[1] == null) {
				InitGameObjectData(1);
			}
			
			show[0] = true;
			show[1] = true;
		}
		else
		{
			// 炮塔发射时
			if(m_shootObj[0] == null) {
				InitGameObjectData(0);
			}
			
			show[0] = true;
			show[1] = false;
		}
		// 子弹已发射后 子弹目标的位置
		targetPos = startPos[0] + new Vector3(-0.05f, 0.0f, 2.51f);
	}
	
	private void UpdateShootObjPos(int type)
	{
		if(modelType == 3 || modelType == 5)
		{
			UpdateShootObjPosTypeOne(type);
			
		}
		else
		{
			UpdateShootObjPosTypeTwo(type);
		}
	}
	// 怪物的子弹更新过程
	private void UpdateShootObjPosTypeOne(int type)
	{
		// 缓存发射出子弹物体的位置
		Vector3 orgPos = cacheTrans[type].position;
		// 计算走完怪物子弹飞行轨迹的耗时
		m_t[type] += Time.deltaTime;
		
		// 根据怪物子弹飞行轨迹动画 计算怪物子弹发射出去的位置
		Vector3 targetScreenPos = m_track[type].Evaluate(m_t[type] / tCountReal, startPos[type], targetPos);
		
		// 获取发射炮筒到目标位置的实际坐标
		cacheTrans[type].position = targetScreenPos;
		
		// The track is evaluated at m_t / tCountReal, so with tCountReal 0.8 a shot 0.2 s old is a
		// quarter of the way; once past the end the shot object is destroyed, the slot freed
		// without hiding effects, and the explosion re-enabled at the target.
		if(m_t[type] > tCountReal)
		{
			DestroyFire(type, false);
			m_t[type] = 0.0f;
			GameUtils.TrySetAcitve(EnemyBoomEffect, false);
			EnemyBoomEffect.transform.position = targetPos;
			GameUtils.TrySetAcitve(EnemyBoomEffect, true);
		}
		else
		{
			// 子弹发射出去的方向和子弹需要经过的轨迹
			Vector3 newLookPos = targetScreenPos - orgPos;
			// 实际设置发射出子弹到的指定位置
			cacheTrans[type].position = targetScreenPos;
			
			// orgPos was read before the move, so newLookPos is this frame's displacement; a zero
			// vector gives no direction to look along.
			if(newLookPos != Vector3.zero && !m_avoidFaceToTarget)
			{
				// 面向目标轨迹
				cacheTrans[type].rotation = Quaternion.LookRotation(newLookPos);
			}
		}
	}
	
	private void UpdateShootObjPosTypeTwo(int type)
	{

		m_t[type] += Time.deltaTime;
		
		// Example with tCountReal 2: the line hides after 0.5 s and the slot is freed after 2 s,
		// which lets CheckIsAttack fire again.
		if(m_t[type] > lineDuration)
		{
			GameUtils.TrySetAcitve(shootPrefab, false);
		}
		
		if(m_t[type] > tCountReal)
		{
			DestroyFire(type, false);
			m_t[type] = 0.0f;
		}
	}
}
