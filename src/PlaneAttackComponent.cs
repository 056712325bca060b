/*
 * Drives a pooled attack plane through a per-frame state machine. It turns toward its target and
 * fires through UVPlaneShootTorpedos, then turns back toward its owner and flies on until the
 * owner is behind it, then despawns. An alternative FlyAround state instead circles beside the
 * owner a random number of turns. SetState runs the chosen state's setup before storing m_state.
 * Update runs the state step first and then UpdateAnim, which picks one of eight direction sprites
 * from the resulting yaw. Each despawn path first removes the transform from the shared
 * LodAllShootObj list.
 */
using UnityEngine;

public class PlaneAttackComponent : MonoBehaviour {
	public GameObject m_target;	//攻击目标
	public GameObject m_parent; //飞机的拥有者
	public int m_dirCount;		//飞的方向总数
	public int m_state;			//飞机的当前状态

	private Transform myTransform;		//自身变换属性
	public float m_rotateSpeed;			//转动速度
	public float m_speed;				//飞行速度
	public float m_t;					//变换角度计数
	public float m_tCount;				//转向时间限制
	public MapBattleBoatUVAnim m_plane; //飞机UV动画

	/// <summary>
	/// Upper bound of each of the eight 45-degree yaw sectors, i*45+22.5; static, so it is filled
	/// once by the first Awake and shared by all planes.
	/// </summary>
	public static float[] s_8dirRotTop; //方向切换顺序角度数组

	public static float[] s_8dirRotDown; //方向切换顺序角度数组

	/// <summary>
	/// Negated sector centre, used as the local yaw given to the sprite's parent.
	/// </summary>
	public static float[] s_8dirRotAngle; //方向切换顺序角度数组

	public float m_radius;				//转动半径
	public float m_roatateSpeed;		//围绕原地播放速度
	public float m_angle;				//累计角度
	public float m_angleCount;			//总角度
	public bool m_isCW;					//是否是顺时针

	void SetParamTest()
	{
	}
	
	void Awake()
	{
		myTransform = transform;
		m_plane = GetComponentInChildren<MapBattleBoatUVAnim>();
		// Only the first instance builds the static tables; later Awakes find them non-null.
		if(s_8dirRotTop == null)
		{
			s_8dirRotTop = new float[8];
			s_8dirRotDown = new float[8];
			s_8dirRotAngle = new float[8];
			float angle = 0;
			for(int i = 0;i < 8;i++)
			{
				angle = i * 45;
				s_8dirRotTop[i] = angle + 22.5f;
				// Lower bounds are wrapped into [0,360) to match eulerAngles.y, so sector 0 runs
				// from 337.5 to 22.5 and must be tested with OR in UpdateAnim.
				s_8dirRotDown[i] = GetAngle(angle - 22.5f);
				s_8dirRotAngle[i] = -angle;
				
			}
		}
	}
	
	float GetAngle(float angle)
	{
		if(angle < 0)
		{
			return 360 + angle;
		}
		return angle;
	}

	/// <summary>
	/// Wraps 8..12 back to 0..4; UpdateAnim asks for i+5, so sector 3 maps to sprite 0.
	/// </summary>
	int GetUVIndex(int index)
	{
		if(index >= 8)
		{
			return index - 8;
		}
		return index;
	}

	// Update is called once per frame
	void Update () {

		// Order matters: the animation reads the yaw that this frame's movement has just set.
		UpdateByState();
		UpdateAnim();
	}

	/* 初始化面朝目标飞行状态 */
	private void InitFaceTargetMove()
	{
		// The turn time scales with the owner-to-target distance: at distance 10 and speed 0.5,
		// m_tCount falls between 14 and 16 seconds; without both objects a fixed 1.5 to 2.5
		// seconds is used.
		m_speed = UnityEngine.Random.Range(0.4f,0.5f);
		if(m_target == null || m_parent == null)
		{
			m_tCount = UnityEngine.Random.Range(1.5f,2.5f);
		}
		else
		{
			Vector3 deltaDis = m_target.transform.position - m_parent.transform.position;
			float magnitude = deltaDis.magnitude;
			m_tCount = UnityEngine.Random.Range(0.7f * magnitude / m_speed,0.8f * magnitude / m_speed);
		}
		m_t = 0;
	}

	/* 初始化面朝航母飞行状态 */
	private void InitFaceParentMove()
	{
		// Same scheme for the return turn but shorter: distance 10 at speed 0.5 gives 10 to 12
		// seconds, still measured from owner to target.
		m_speed = UnityEngine.Random.Range(0.5f,0.6f);
		if(m_target == null || m_parent == null)
		{
			m_tCount = UnityEngine.Random.Range(0.4f,0.5f);
		}
		else
		{
			Vector3 deltaDis = m_target.transform.position - m_parent.transform.position;
			float magnitude = deltaDis.magnitude;
			m_tCount = UnityEngine.Random.Range(0.5f * magnitude / m_speed,0.6f * magnitude / m_speed);
		}
		m_t = 0;
	}

	//铺天盖地攻击型控制飞机
	private void UpdateByState(){
		// FlyAround is checked first because it needs only an active owner, not a target.
		if(m_state == (int)PlaneAttackState.FlyAround){
			if(m_parent == null || m_parent.activeSelf == false){
				UVShootPlane.allPlanes.GetComponent<LodAllShootObj>().m_allShootObj.Remove(this.transform);
				PoolManager.Despawn(gameObject);
			}else{
				UpdateFlyAround ();
			}
			return;
		}
		// Every other state needs both ends; losing either sends the plane back to the pool at
		// once.
		if(m_target == null || m_parent == null)
		{
			UVShootPlane.allPlanes.GetComponent<LodAllShootObj>().m_allShootObj.Remove(this.transform);
			PoolManager.Despawn(gameObject);
		}
		else{
			switch(m_state)
			{
				case (int)PlaneAttackState.FaceToTarget:
					UpdateFaceTargetMove();
					break;
				case (int)PlaneAttackState.MoveToTarget:
					UpdateMoveToTarget();
					break;
				case (int)PlaneAttackState.FlyToParent:
					UpdateFaceParentMove();
					break;
				case (int)PlaneAttackState.MoveToParent:
					UpdateMoveToParent();
					break;
				default:
					break;
			}
		}
	}

	public void SetState(int state)
	{
		switch(state)
		{
			case (int)PlaneAttackState.FaceToTarget:
				InitFaceTargetMove();
				break;
			case (int)PlaneAttackState.FlyToParent:
				InitFaceParentMove();
				break;
			case (int)PlaneAttackState.FlyAround:
				InitFlyAround();
				break;
			default:
				break;
		}
		m_state = state;
	}

	//铺天盖地攻击型新增状态
	private void InitFlyAround(){
		// Radius is 0.4 to 0.8 and speed 35 to 50 degrees per second; the integer Range(0,2)
		// yields 0 or 1 for an even split of direction, and Range(1,3) yields 1 or 2 circles, so
		// m_angleCount is 360 or 720.
		m_radius = UnityEngine.Random.Range(0.4f,0.8f);
		m_roatateSpeed = UnityEngine.Random.Range(35f,50f);
		m_angle = 0;
		m_isCW = UnityEngine.Random.Range(0,2) == 0 ? true : false;
		m_angleCount = 360 * UnityEngine.Random.Range(1,3);
	}

	private void UpdateFlyAround(){
		float deltaAngle = m_roatateSpeed * Time.deltaTime;
		Transform parent = m_parent.transform;
		// The plane is despawned instead of taking the step that would pass the total, e.g. 720
		// degrees at 40 per second ends after about 18 seconds.
		if(m_angle + deltaAngle > m_angleCount){
			UVShootPlane.allPlanes.GetComponent<LodAllShootObj>().m_allShootObj.Remove(this.transform);
			PoolManager.Despawn(gameObject);
			return;
		}else{
			m_angle += deltaAngle;
		}

		Vector3 rotateCenter = Vector3.zero;
		if(m_isCW){
			//根据圆心转动
			rotateCenter = parent.position + parent.right * m_radius;
			transform.RotateAround(rotateCenter, Vector3.up, deltaAngle);
			// Pointing the right axis at the centre, or away from it, keeps the nose along the
			// circle's tangent.
			transform.right = rotateCenter - transform.position;
		}else{
			rotateCenter = parent.position - parent.right * m_radius;
			transform.RotateAround(rotateCenter, Vector3.up, -deltaAngle);
			transform.right = transform.position - rotateCenter;
		}
	}

	/// <summary>
	/// 更新面朝目标的飞行状态.
	/// </summary>
	private void UpdateFaceTargetMove(){
		/* 转方向 */
		m_t += Time.deltaTime;

		// The angle stays 0 when the plane is exactly on the target, so no direction is derived
		// from a zero vector.
		Vector3 deltaDis = m_target.transform.position - myTransform.position;
		float angle = 0;
		if(deltaDis != Vector3.zero) {
			angle = GameUtils.CalcRotateAngleBetween(myTransform.forward, m_target.transform.position - myTransform.position);
		}
		int dirPara = 1;
		if(angle > 0)
			dirPara = -1;

		// Once the turn time is over, the remaining angle is applied in full, the torpedo
		// component is enabled and fired at the target through ShootTargetByAnim, and the plane
		// switches to returning.
		if(m_t >= m_tCount)
		{
			myTransform.Rotate(new Vector3(0, angle, 0));

			myTransform.position = myTransform.position + myTransform.forward * m_speed * Time.deltaTime;

			GetComponent<UVPlaneShootTorpedos>().m_enable = true;
			GetComponent<UVPlaneShootTorpedos>().m_isPlaneShell = true;
			GetComponent<UVPlaneShootTorpedos>().ShootTargetByAnim(m_target);
			SetState((int)PlaneAttackState.FlyToParent);	//转向后飞行
		}
		else
		{
			// Before that, each frame turns by m_t/m_tCount of the angle measured this frame, so
			// the turn starts gently and tightens; at m_t = m_tCount/2, half of what is left is
			// applied.
			myTransform.Rotate(new Vector3(0, (m_t/m_tCount)*angle, 0));

			myTransform.position = myTransform.position + myTransform.forward * m_speed * Time.deltaTime;

		}
	}

	/// <summary>
	/// 更新朝向目标的飞行.
	/// </summary>
	private void UpdateMoveToTarget(){
		myTransform.position = myTransform.position + myTransform.forward * m_speed * Time.deltaTime;
		Vector3 deltaDis = m_target.transform.position - myTransform.position;
		float angle = 0;
		if(deltaDis != Vector3.zero) {
			angle = GameUtils.CalcRotateAngleBetween(myTransform.forward, m_target.transform.position - myTransform.position);
		}
		// More than 90 degrees off the nose means the target is now behind, so the plane heads
		// back.
		if(Mathf.Abs(angle) > 90)
		{
			SetState((int)PlaneAttackState.FlyToParent);
		}
	}

	/// <summary>
	/// 更新面朝航母的飞行状态.
	/// </summary>
	private void UpdateFaceParentMove(){
		/* 转方向 */
		m_t += Time.deltaTime;
		
		Vector3 deltaDis = m_parent.transform.position - myTransform.position;
		float angle = 0;
		if(deltaDis != Vector3.zero) {
			angle = GameUtils.CalcRotateAngleBetween(myTransform.forward, m_parent.transform.position - myTransform.position);
		}
		int dirPara = 1;
		if(angle > 0)
			dirPara = -1;
		
		if(m_t >= m_tCount)
		{
			myTransform.Rotate(new Vector3(0, angle, 0));
			
			myTransform.position = myTransform.position + myTransform.forward * m_speed * Time.deltaTime;

			SetState((int)PlaneAttackState.MoveToParent);
		}
		else
		{
			myTransform.Rotate(new Vector3(0, (m_t/m_tCount)*angle, 0));
			
			myTransform.position = myTransform.position + myTransform.forward * m_speed * Time.deltaTime;
			
		}
	}

	/// <summary>
	/// 更新朝向航母的飞行.
	/// </summary>
	private void UpdateMoveToParent(){
		myTransform.position = myTransform.position + myTransform.forward * m_speed * Time.deltaTime;
		Vector3 deltaDis = m_parent.transform.position - myTransform.position;
		float angle = 0;
		if(deltaDis != Vector3.zero) {
			angle = GameUtils.CalcRotateAngleBetween(myTransform.forward, m_parent.transform.position - myTransform.position);
		}
		
		// The owner falling behind ends the sortie: its hasShootPlane flag is cleared, then the
		// plane leaves the shared list and the pool.
		if(Mathf.Abs(angle) > 90)
		{
			m_parent.GetComponent<UVShootPlane>().hasShootPlane = false;
			UVShootPlane.allPlanes.GetComponent<LodAllShootObj>().m_allShootObj.Remove(this.transform);
			PoolManager.Despawn(gameObject);
		}
	}

	//更新动画播放
	private void UpdateAnim()
	{
		// Sectors are tested in order; a yaw of 100 falls in sector 2 (67.5 to 112.5], shows
		// sprite GetUVIndex(7) = 7 and gives realAngle -90, while a yaw of 350 falls in sector 0,
		// sprite 5, realAngle 0.
		float cuttentAngle = myTransform.eulerAngles.y;//当前的y坐标欧拉角是这么个效果
		float realAngle = 0;
		for(int i = 0;i < 8;i ++)
		{
			if(i == 0)
			{
				if(cuttentAngle > s_8dirRotDown[i] || cuttentAngle <= s_8dirRotTop[i])
				{
					m_plane.SetAnimByIndex(GetUVIndex(i + 5), false, false);
					realAngle = s_8dirRotAngle[i];
					break;
				}
			}
			else if(cuttentAngle > s_8dirRotDown[i] && cuttentAngle <= s_8dirRotTop[i])
			{

				m_plane.SetAnimByIndex(GetUVIndex(i + 5), false, false);
				realAngle = s_8dirRotAngle[i];
				break;
			}
		}

		// The sprite's parent is counter-rotated by the matched sector centre; realAngle stays 0
		// if no sector matched.
		m_plane.transform.parent.localRotation = Quaternion.Euler(new Vector3(0,realAngle,0));
	}
}
