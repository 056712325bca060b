/*
 * Bobs an icon vertically on a looping curve while a shake is active. StartShake records the world
 * start position and sets m_t to 0; each frame the height offset is m_moveFactor times the curve
 * at m_t / m_shakeTime, and m_t wraps to 0 after m_shakeTime, so the motion repeats until
 * StopShake sets m_t to -1 and restores the local position saved in Awake or InitPosition.
 */
using UnityEngine;

//移动
public class BattleIconShake : MonoBehaviour
{
	public	Vector3					m_initPos;
	Vector3 						initPosition;
	public	float					m_moveFactor;
	public	float					m_shakeTime;
	public	AnimationCurve	m_shakeYAnim = new AnimationCurve(new Keyframe(0, 0,0,0), new Keyframe(1, 1,0,0));
	public	float					m_t;
	public	Transform				mytransform;

	// Use this for initialization
	void Awake()
	{
		m_t	=	-1f;
		mytransform = transform;
		initPosition = transform.localPosition;
	}

	public void StartShake()
	{
		m_initPos = mytransform.position;
		m_t = 0;
	}

	public void StopShake()
	{
		m_t = -1;
		mytransform.localPosition = initPosition;
	}
	
	// Update is called once per frame
	void Update()
	{
		UpdateHurtShake();
	}

	void UpdateHurtShake()
	{
		if (m_t < 0)
			return;

		m_t += Time.deltaTime;
		if (m_t > m_shakeTime)
		{
			m_t = 0;
			return;
		}

		float t = m_t / m_shakeTime;

		float yOffset = m_moveFactor * m_shakeYAnim.Evaluate(t);
		mytransform.position = GameUtils.GetVector3AssinHeight( m_initPos, m_initPos.y + yOffset);
	}

	public void InitPosition(Vector3 p)
	{
		transform.position = p;
		initPosition = transform.localPosition;
	}
}
