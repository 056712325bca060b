/*
 * Moves the object from startPoint to endPoint over time seconds, looping, once the 1 key toggles
 * movement on. X advances at a constant speed. Z first swings out the opposite way and back during
 * the first 30% of the time, then runs linearly to the end point.
 */
using UnityEngine;

public class RetreatComponent : MonoBehaviour {
	public Transform startPoint;
	public Transform endPoint;
	public float time = 10;
	private float xSpeed;
	private float xDis;
	private float zDis;
	private float m_t;
	private Vector3 startPos;
	private float circleratio = 0.3f;
	private float p1_startSpeed;
	private float p1_acc;
	private bool canmove = false;
	// Use this for initialization
	void Start () {
		circleratio = 0.3f;
		time = 10;
		m_t = 0;
		startPos = startPoint.position;
		xDis = endPoint.position.x - startPoint.position.x;
		zDis = endPoint.position.z - startPoint.position.z;
		xSpeed = xDis / time;
		CalcZSpeedAndAcc();
		canmove = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown("1"))
			canmove = !canmove;
		if(!canmove)
			return;
		if(m_t > time)
		{
			m_t = 0;
			return;
		}

		UpdateBoatPos(m_t);

		m_t += Time.deltaTime;
	}

	void UpdateBoatPos(float time_now)
	{
		float firstPartTime = time * circleratio;
		float secondPartTime = time - firstPartTime;

		Vector3 nowXPos = new Vector3(xSpeed * time_now, 0, 0);

		Vector3 nowPosDis = Vector3.zero;
		if(time_now > firstPartTime)
		{
			//第二段处理
			float deltaTime = time_now - firstPartTime;
			nowPosDis = new Vector3(0, 0, zDis * deltaTime / secondPartTime);
		}
		else
		{
			//第一段处理
			float deltaZDis = p1_startSpeed * time_now + p1_acc * time_now * time_now / 2;
			float deltaZSubSpeed = p1_startSpeed + time_now * p1_acc;
			nowPosDis = new Vector3(0, 0, deltaZDis);

			UpdateBoatFace(xSpeed, deltaZSubSpeed);
		}

		transform.position = startPos + nowXPos + nowPosDis;

	}

	void CalcZSpeedAndAcc()
	{
		// With xSpeed = xDis/time, this gives a start z speed of -zDis/7 for time 10; e.g. zDis =
		// 14 gives -2 and acceleration 4/3, so z bottoms at -1.5 after 1.5 s and returns to 0 at 3
		// s with speed +2, matching the second part's 14/7.
		p1_startSpeed = (-xSpeed) * zDis / (xDis * (1-circleratio));
		p1_acc = -2 * p1_startSpeed / (time*circleratio);
	}

	void UpdateBoatFace(float xspeed, float zspeed)
	{
		// Heading from the velocity direction, either way along x.
		float angle = Mathf.Atan2(zspeed, xspeed) * Mathf.Rad2Deg;	//炮台方向和z轴正方向顺逆时针转角度，角度制
		angle -= 90;
		Vector3 euler = new Vector3(0,-angle,0);
		Quaternion targetRotate = Quaternion.Euler(euler);
		transform.rotation = targetRotate;
	}
}
