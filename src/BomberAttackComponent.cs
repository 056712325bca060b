/*
 * Flies a bomber group in a straight line over a target and drops pooled bombs as it passes.
 * InitBomber fixes a path from the cast point through the target. Each frame, UpdatePosition moves
 * the group and UpdateThrowBomb spawns at most one bomb, cycling through m_group's bombers. Bombs
 * are parented under one shared AllBombs object and registered with m_mother, which is also asked
 * to remove this bomber once the flight ends.
 */
using UnityEngine;

public class BomberAttackComponent : FVMotherShipShootObjBase
{
	public Vector3 m_castPosition;
	public Vector3 m_targetPosition;
	
	public Vector3 m_startPosition;
	public Vector3 m_endPosition;
	
	public BomberGroup m_group;
	
	private int bombIndex;
	
	private bool hasPlayDrop;

	private static Transform allBombs;
	
	Transform bombParent
	{
		get {
			if (allBombs == null) {
				allBombs = new GameObject("AllBombs").transform;
				allBombs.transform.parent = ContainerMgr.Instance.FightFX;
			}
			return allBombs;
		}
	}

	public GameObject debugBomb;

	public int throwCount;
	public int throwTimes;
	public int m_showTimes;
	
	void Awake()
	{
		cacheTrans = transform;
		// Flight time in seconds used by UpdatePosition.
		tCount = 2;
		m_showTimes = 0;
	}

	public void InitBomber(Vector3 castPosition, Vector3 targetPosition)
	{
		this.m_castPosition = GameUtils.GetVector3AssinHeight(castPosition, 0.5f);
		this.m_targetPosition = GameUtils.GetVector3AssinHeight(targetPosition, 0.5f);

		float magnitude = (m_targetPosition - m_castPosition).magnitude;
		m_startPosition = m_castPosition;
		// The end lies 2.3 times the cast-to-target offset out, so the flight overshoots the
		// target. Example: cast (0,0.5,0) and target (10,0.5,0) give end (23,0.5,0).
		m_endPosition = m_castPosition + 2.3f*(m_targetPosition - m_castPosition);
		m_t = 0;

		cacheTrans.position = m_startPosition;
		cacheTrans.LookAt(m_endPosition);
		
		m_group.UpdateDir();

		hasPlayDrop = false;

		SoundManager.Play2DSound("sfx_skill_bombing_casting", false, false, 1);
		SoundManager.Play2DSound("sfx_skill_bombing_bomber_flyby", false, false, 1);

		throwCount = 0;
		// throwCount caps the bombs at 40; throwTimes counts drop passes, up to three.
		throwTimes = 1;


		if(m_mother != null)
		{

			Common.SetObjectLayer(gameObject,LayerMask.LayerToName(m_mother.gameObject.layer));
		}

	}
	
	public void UpdatePosition()
	{
		m_t += Time.deltaTime;
		float t = m_t/tCount;
		// Past t 1 the flight is over and this object is removed through m_mother.
		if (t > 1.0f)
		{
			m_mother.RemoveShootObjBuff(this);
			return;
		}

		cacheTrans.position = Vector3.Lerp(m_startPosition, m_endPosition, t);
	}

	public void UpdateThrowBomb()
	{
		float dis = PredictBombPosDis();
		
		// Bombs fall only while the point k_bombpred ahead is within 0.1 of the target. Once a
		// pass has dropped and that point moves off, the target is pushed 0.55*k_bombpred further
		// along the heading, for at most two extra passes.
		if(dis > 0.1f || throwCount >= 40)
		{
			if(hasPlayDrop && throwTimes < 3)
			{
				throwTimes += 1;
				m_targetPosition += cacheTrans.forward * BattleConfig.k_bombpred * 0.55f;
				hasPlayDrop = false;
			}
			return;
		}

		if(!hasPlayDrop)
		{
			SoundManager.Play2DSound("sfx_skill_bombing_bomber_drop", false, false, 1);
			hasPlayDrop = true;
		}

		bool isCritical = true;
		Transform bomberTrans = m_group.m_bombers[bombIndex];
		// A missing bomber skips the frame without counting a bomb.
		if (bomberTrans == null)
		{
			return;
		}

		throwCount += 1;
		GameObject bomb = PoolManager.Spawn("ThrowBomb", false);

		if(m_mother!=null)
		{

			Common.SetObjectLayer(bomb, LayerMask.LayerToName(m_mother.gameObject.layer));
		}

		var bombCtrl = bomb.GetComponent<ThrowBomb>();
		bombCtrl.m_mother = m_mother;

		m_mother.AddToShootObjBuff(bombCtrl);

		// Only the first m_showTimes bombs carry the damage data and m_showNum.
		if(m_showTimes > 0)
		{
			
			bombCtrl.m_delHp = m_delHp;
			bombCtrl.m_groupIndex = m_groupIndex;
			bombCtrl.m_tTroop = m_tTroop;
			bombCtrl.m_showNum = 1;
			
			m_showTimes --;
		}

		bomb.transform.parent = bombParent;
		bomb.transform.localScale = transform.localScale * 4.8f;
		bomb.GetComponent<ThrowBomb>().Init(bomberTrans.position, cacheTrans.forward, isCritical);
		
		bombIndex ++;
		if(bombIndex >= m_group.m_bombers.Length)
		{
			bombIndex = 0;
		}

	}

	public float PredictBombPosDis()
	{
		Vector3 predPos = cacheTrans.position + cacheTrans.forward * BattleConfig.k_bombpred;
		return (m_targetPosition - predPos).magnitude;
	}
	
	void Update()
	{
		
		// With isPassiveUpdate set, Update does nothing, and the same two steps run only when
		// SelfUpdate is called.
		if(isPassiveUpdate)
			return;
		
		UpdatePosition();
		UpdateThrowBomb();
	}

	public override void SelfUpdate()
	{
			UpdatePosition();
			UpdateThrowBomb();
	}
}
