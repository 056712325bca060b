using UnityEngine;

/// <summary>
/// 炮弹抛物线飞行配置和控制
/// </summary>
public class ParabolaBullet : MonoBehaviour {
	private Transform m_target;	//打击的目标
	private Vector3 m_impactPoint;	//实际打击点，比目标稍微偏移一点
	public float m_speed;			//抛物线水平方向的速度
	private float m_vSpeed;		//抛物线垂直方向上的速度
	public float m_vAcc;			//抛物线垂直方向上的加速度
	public float m_hAcc;			//抛物线水平上的加速度
	private float m_lifetime;		//抛物线的完整飞行时间
	public float m_t;				//飞行时间
	private Transform mytransform;
	private Vector3 flyforward;		//飞行方向

	public bool isEnable;

	// Use this for initialization
	void Start () {
		m_t = 0;
	}

	// Update is called once per frame
	void Update () {
		if(!isEnable){
			return;
		}

		if(!m_target.GetComponent<CombatComponent>().isAlive()){	//如果目标死亡，销毁物体
			GameObject.Destroy(gameObject);
		}

		m_t += Time.deltaTime;

		// Horizontal speed grows linearly with elapsed time, so distance per frame is speed times
		// deltaTime.
		float deltadis = m_t * m_hAcc;	//此帧水平飞行距离
		mytransform.Translate(flyforward * deltadis * Time.deltaTime, Space.World);	//移动物体

		// Height is computed absolutely from m_t rather than accumulated, so Y is set directly and
		// starts from zero, not from the launch height.
		float deltaY = m_vSpeed * m_t + m_t * m_t * m_vAcc / 2; //当前的飞行高度

		// Pitch follows the tangent of the arc; Mathf.Rad2Deg converts radians to degrees.
		float angle = Mathf.Atan((m_vSpeed + (m_t) * m_vAcc) / m_speed) * Mathf.Rad2Deg;		//抛物线切线角度，角度制，相对XZ平面
		mytransform.position = new Vector3(mytransform.position.x,deltaY,mytransform.position.z);
		Vector3 euler = new Vector3(-angle,mytransform.rotation.eulerAngles.y,mytransform.rotation.eulerAngles.z);

		Quaternion rot = Quaternion.Euler(euler);
		mytransform.rotation = rot;

		// On landing the bullet is hidden at once but only destroyed a second later.
		if(m_t >= m_lifetime){	//抛物线完成
			Vector2 randomVec2 = Random.insideUnitCircle;
			float randomValue = Random.value;
			m_impactPoint = GameUtils.GetVector3NoHeight(m_target.position);
			m_impactPoint.Set(m_impactPoint.x + (randomVec2.x/5), m_impactPoint.y, m_impactPoint.z + (randomVec2.y/5));
			isEnable = false;
			GameObject.Destroy(gameObject,1);
			GameUtils.SetVisible(gameObject,false);
		}
	}

	/// <summary>
	/// 抛物线初始化
	/// </summary>
	/// <param name="speed">Speed.</param>
	public void Init(Vector3 startPos, Transform target, float speed){
		m_vSpeed = 2f;
		m_hAcc = 0.5f;
		this.transform.position = startPos;
		this.transform.LookAt(target.position);	//初始角度，水平方向
		m_target = target;
		m_speed = speed;
		mytransform = transform;

		// Solves d = hAcc * t^2 / 2 for t, so the bullet covers the start-to-target distance.
		// Example: distance 4, hAcc 0.5 gives sqrt(16) = 4 seconds.
		m_lifetime = Mathf.Sqrt(((target.position - startPos).magnitude)*2f/m_hAcc);
		// Chosen so vertical speed goes from +m_vSpeed to -m_vSpeed over the lifetime, making
		// height return to zero at m_t == m_lifetime.
		m_vAcc = - (2 * m_vSpeed / m_lifetime);

		isEnable = true;

		flyforward = transform.forward;
	}
}
