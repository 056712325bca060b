/*
 * Shows a plane with one of eight direction sprites chosen from its yaw, using sectors built the
 * same way as in PlaneAttackComponent. Update only refreshes the sprite, while state 1 turns the
 * plane toward m_target over half a second. myTransform is not set in Awake, so it must be
 * assigned before the first Update.
 */
using UnityEngine;

public class PlaneRotationComponent : MonoBehaviour {
	public GameObject m_target;	//攻击目标
	public GameObject m_parent; //飞机的拥有者
	public int m_state;			//飞机的当前状态

	public Transform myTransform;		//自身变换属性
	public float m_speed;				//飞行速度
	public float m_t;					//变换角度计数
	public float m_tCount;				//转向时间限制
	public MapBattleBoatUVAnim m_plane; //飞机UV动画

	/// <summary>
	/// Static, filled once by the first Awake and shared by every instance of this class.
	/// </summary>
	public static float[] s_8dirRotTop; //方向切换顺序角度数组
	public static float[] s_8dirRotDown; //方向切换顺序角度数组
	public static float[] s_8dirRotAngle; //方向切换顺序角度数组

	public Vector3 m_forward = Vector3.zero;
	
	/// <summary>
	/// -1 is a sentinel that forces the first lookup; eulerAngles.y lies in [0,360), so it never
	/// equals -1.
	/// </summary>
	private float m_angleY = -1;

	void SetParamTest()
	{
	}
	
	void Awake()
	{
		m_forward = Vector3.zero;
		m_plane = GetComponentInChildren<MapBattleBoatUVAnim>();
		m_angleY = -1;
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

	int GetUVIndex(int index)
	{
		if(index >= 8)
		{
			return index - 8;
		}
		return index;
	}

	/* 初始化面朝目标飞行状态 */
	private void InitFaceTargetMove()
	{

		m_tCount = 0.5f;
		m_t = 0;
	}

	/* 更新飞行状态 */
	private void UpdateByState()
	{
		switch(m_state){
		case 1:
			UpdateFaceTarget();
			break;
		default:
			break;
		}
	}

	public void SetState(int state)
	{
		switch(state){
		case 1:
			InitFaceTargetMove();
			break;
		default:
			break;
		}
		m_state = state;
	}
	
	/// <summary>
	/// 更新面朝目标的方向.
	/// </summary>
	private void UpdateFaceTarget(){
		/* 转方向 */
		m_t += Time.deltaTime;
		
		Vector3 deltaDis = m_target.transform.position - myTransform.position;
		float angle = 0;
		// Turns to face the target's position.
		if(deltaDis.normalized != myTransform.forward) {
			angle = GameUtils.CalcRotateAngleBetween(myTransform.forward, deltaDis);
		}
		
		if(m_t >= m_tCount)
		{
			myTransform.Rotate(new Vector3(0, angle, 0));
		}
		else
		{
			// Each frame turns by m_t/0.5 of the remaining angle, and from 0.5 seconds on the
			// whole remaining angle is applied.
			myTransform.Rotate(new Vector3(0, (m_t/m_tCount)*angle, 0));
		}
	}
	
	void Update () {

		UpdateAnim();
	}

	public void UpdateAnim()
	{
		float cuttentAngle = myTransform.eulerAngles.y;//当前的y坐标欧拉角是这么个效果
		
		// The sector search and SetAnimByIndex are skipped while the yaw is unchanged since the
		// last call.
		if(m_angleY == -1 || cuttentAngle != m_angleY)
		{
			m_angleY = cuttentAngle;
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
			
			m_plane.transform.parent.localRotation = Quaternion.Euler(new Vector3(0,realAngle,0));
		}
	}
}
