using UnityEngine;

/// <summary>
/// 相机抖动
/// </summary>

public class ShakeCamera : MonoBehaviour {

	/// <summary>
	/// Each round has four swings, so 12 swings in total with the default of 3.
	/// </summary>
	public int shakeTime = 3;			//抖动轮数，总次数为4*shakeTime
	public float shakeAngle = 0.04f;	//控制偏转角度
	public int sideframes = 1;			//每帧偏移量的除数

	public bool needShake = false;		//是否需要抖动
	public float shakeNow = 0;			//记录本次抖动已偏移的大小
	public float m_shakeangle;			//当前要偏移的方向和大小
	public Quaternion startRotate;		//记录起始转动角度

	private int m_shaketimesCount;		//本次抖动总次数
	private int m_shaketimesNow;		//本次抖动已抖动的次数

	// Use this for initialization
	void Start () {
		shakeTime = 3;
		shakeAngle = 0.04f;
		sideframes = 1;
		needShake = false;
		// Fixed at Start from shakeTime; later changes to shakeTime have no effect.
		m_shaketimesCount = shakeTime * 4;
	}
	
	// Update is called once per frame
	void Update () {
		UpdateShake();
	}

	/// <summary>
	/// 抖动更新
	/// </summary>
	void UpdateShake()
	{
		if(!needShake)	//不抖动返回
			return;
		
		// The offset per frame is the accumulated shakeNow, so every four swings take the camera
		// out and back to its start.
		shakeNow += m_shakeangle / sideframes;

		transform.position = transform.position + transform.right * shakeNow;	//根据当前时间段偏移，记录总偏移

		if(Mathf.Abs(shakeNow - m_shakeangle) <= 0.0001f || Mathf.Abs(shakeNow) <= 0.0001f)	//误差
		{
			m_shaketimesNow ++;
			// After the fourth swing the amplitude is halved.
			if(m_shaketimesNow == 4){	//这么大力度抖4下后变小
				m_shakeangle /= 2;
			}
		}

		// Ends after m_shaketimesCount swings.
		if(m_shaketimesNow == m_shaketimesCount){	//抖动结束
			needShake = false;
			return;
		}

		if(Mathf.Abs(shakeNow - m_shakeangle) <= 0.0001f)
		{
			m_shakeangle = -m_shakeangle;
		}
	}

	/// <summary>
	/// 开始抖动
	/// </summary>
	public void StartShake()
	{
		m_shakeangle = shakeAngle;
		m_shaketimesNow = 0;
		shakeNow = 0;
		needShake = true;
		startRotate = transform.rotation;
	}
}
