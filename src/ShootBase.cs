/*
 * Base for weapons that spread a per-target damage pool over a timed series of shots. Callers fill
 * the pool with addDamage. A subclass's StartShootRound then calls initStartShoot, CalcDamageCount
 * and InitShoot, and its Update calls SelectTarget and CalcDamageShoot for each scheduled shot.
 * ShootTarget in the subclass counts shots. ProcessLeftDamage applies any damage the shots did not
 * carry directly to the targets, once per round.
 */
using UnityEngine;
using System.Collections.Generic;

//因为Y轴破坏，现在一次shoot开始后，伤害需要合并在一起进行计算，Y轴破坏的时候再分别加到特定单位上
//注意伤害必须在Ｙ轴破坏之前释放完，伤害的添加请在ShootRound开始后来进行，不要在后面添加
public class ShootBase : MonoBehaviour{
	
	#region init value
	public bool isAttacker;
	
	public BattleObjCreator shipCreator;
	
	public int m_Level;
	public float m_speed;
	protected AimComponent m_aim;
	#endregion init value
	
	protected int shootCount;
	protected int m_shootNum;
	//看用多少发子弹/导弹来发送伤害
	protected int shootCountWithDamage;
	protected int m_shootNumWithDamage;
	
	protected List<int> targetIndexs;
	protected List<int> targetDamage;
	protected int shootCountWithDamageMin;
	protected int m_targetIndex;
	protected int m_shootIndex;
	protected int damageCount;//子弹总数
	protected int m_damageNow;
	protected int m_damagePerShoot;
	protected float m_t;
	protected float shootTime;
	protected Transform m_target;
	protected float m_waitTBeforeFirst;
	
	private bool hasProcessLeftDamage = false;
	public void resetDamage()
	{
		targetIndexs.Clear();
		targetDamage.Clear();
	}
	/// <summary>
	/// 只表面一共会造成多少伤害，
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="damage">Damage.</param>
	public void addDamage(int index,int damage)
	{
		Debug.Log("adddamage index :"+index+" damage:"+damage);
		int findIndex = targetIndexs.IndexOf(index);
		if(findIndex < 0)
		{
			targetIndexs.Add(index);
			targetDamage.Add(damage);
		}else{
			targetDamage[findIndex] += damage;
		}
	}
	
	public void CalcDamageCount() {
		damageCount = 0;
		for(int i = 0;i<targetDamage.Count;i++)
		{
			damageCount += targetDamage[i];
		}
		shootCountWithDamageMin = 1;
		
	}
	protected void Awake () {
		targetIndexs = new List<int>();
		targetDamage = new List<int>();
		m_aim = GetComponent<AimComponent>();
	}
	
    public void ShootRandomTarget() {
		
	}

	public virtual void StartShootRound()
	{
		
	}
	
	/// <summary>
	/// 实际ShootTarget Manualy
	/// </summary>
	public virtual void ShootTarget(Transform target,int damage,bool isShootDamage){
	}

	public virtual void ShootTargetByAnim(int shootindex)
	{
		
	}
	public void initStartShoot()
	{
		m_t = 0;
		m_shootNum = 0;
		m_shootNumWithDamage = 0;
		m_damageNow = 0;
		m_targetIndex = 0;
		m_shootIndex = 0;
		// The wait before the first shot is 0, 0.2, 0.4 or 0.6 seconds, because the integer Range
		// excludes 4.
		m_waitTBeforeFirst = UnityEngine.Random.Range(0,4)*0.2f;
		hasProcessLeftDamage = false;
	}
	/// <summary>
	/// The number of damaging shots is the floor of count × hitrate, for example 15 × 0.4 = 6.
	/// </summary>
	public void InitShoot(float shoottime,int shootcount,float hitrate) {
		shootTime = shoottime;
		shootCount = shootcount;
		shootCountWithDamage = (int)(shootCount * hitrate);
		CheckShootCount();
		CalcDamagePerShoot();
	}


	/// <summary>
	/// 若CalcConfig改的不合理，伤害会变的合理，当随便改写shotime、ShootCount、ShootWithDamageCount
	/// </summary>
	public void CheckShootCount() {
		// At least one shot carries damage whenever there is damage to deliver. With no damage, no
		// shot does, which also keeps CalcDamagePerShoot from dividing by zero.
		if(shootCountWithDamage <= 0)
			shootCountWithDamage = 1;
		if(shootCountWithDamage < shootCountWithDamageMin)
			shootCountWithDamage = shootCountWithDamageMin;
		if(damageCount <= 0)
		{	
			shootCountWithDamage = 0;
		}
	}
	public void CalcDamagePerShoot() {
		if(damageCount <= 0)
		{
			m_damagePerShoot =0;
			return;
		}
		// Integer division, for example 100 / 6 = 16. The remaining 4 stays in targetDamage and is
		// applied by ProcessLeftDamage. The result is at least 1 when damage is smaller than the
		// shot count.
		m_damagePerShoot = damageCount/shootCountWithDamage;
		if(m_damagePerShoot <= 0)
		{
			m_damagePerShoot = 1;
		}
	}
	
	public void SelectTarget() {
		if(targetIndexs.Count <= 0)
		{
			m_target = null;
			return;
		}
		// Targets the first entry that still has damage, falling back to the last index when all
		// are spent.
		m_targetIndex = targetIndexs[targetIndexs.Count-1];
		for(int i = 0;i<targetIndexs.Count;i++)
		{
			if(targetDamage[i] > 0)
			{
				m_targetIndex = targetIndexs[i];
				m_shootIndex = i;
				break;
			}
		}

		if(isAttacker)
		{
			m_target = shipCreator.DefendPosObj[m_targetIndex];
		}else{
			m_target = shipCreator.AttackPosObj[m_targetIndex];
		}
	}
	/// <summary>
	/// Applies whatever each target still has pending and zeroes it. The flag, reset in
	/// initStartShoot, keeps repeated per-frame calls from applying it twice.
	/// </summary>
	public void ProcessLeftDamage()
	{
		if(hasProcessLeftDamage == true)
			return;
		Transform targetq;
		for(int i = 0;i<targetIndexs.Count;i++)
		{
			if(isAttacker)
			{
				targetq = shipCreator.DefendPosObj[targetIndexs[i]];
			}else{
				targetq = shipCreator.AttackPosObj[targetIndexs[i]];
			}
			if(targetq != null)
			{
				targetq.GetComponent<CombatComponent>().addHp(-targetDamage[i],true);
			}
			targetDamage[i] =  0;
		}
		hasProcessLeftDamage = true;
	}
	public void CalcDamageShoot()
	{
		int damge = m_damagePerShoot;
		int shootleft = shootCount - m_shootNum;
		int shootWithDamageLeft = shootCountWithDamage - m_shootNumWithDamage;
		//表示伤害已经发送玩，剩下的伤害为特例
		if(shootWithDamageLeft > shootleft)
		{
			Debug.LogError("Wrong Target Num");
		}
		if(shootWithDamageLeft == 0)
		{
			ShootTarget(m_target,0,false);
			return;
		}
		//shootleft一共剩下几次机会（x）700和100，剩下100次
		//needShootWithDamage需要这几次机会（y）
		//m_damagePerShoot 伤害值（z）
		//m_damageNow 发送当前的的伤害方向剩下的伤害
		float probility = shootWithDamageLeft*1.0f/shootleft;
		float random = UnityEngine.Random.value;
		if(random <= probility)
		{
			if(damge >= targetDamage[m_shootIndex])
			{
				damge = targetDamage[m_shootIndex];
				targetDamage[m_shootIndex] = 0;
			}else{
				targetDamage[m_shootIndex] -= damge;
			}
			m_damageNow += damge;
			ShootTarget(m_target,damge,true);
		}else{
			ShootTarget(m_target,0,false);
		}
	}
	public bool isAllShootDamageFinish()
	{
		return shootCountWithDamage == m_shootNumWithDamage;
	}
}
