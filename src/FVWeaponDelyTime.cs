/*
 * Counts down a one-shot delay. StartFvDelay arms it with a duration and an optional callback, and
 * each Update adds frame time until that duration is reached, then disarms and calls the callback
 * once.
 */
using UnityEngine;

public class FVWeaponDelyTime : MonoBehaviour {

	public delegate void DelyEndCallback();

	public DelyEndCallback m_delyEndCallback;
	public float m_delayTime = 1.0f;
	public bool m_isDelying = false;
	private float m_cTime;

	void Awake() {
		m_isDelying = false;
		m_cTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		UpdateDely();
	
	}
	
	void UpdateDely() {
		if (m_isDelying == false) {
			return;
		}
		m_cTime += Time.deltaTime;
		// Because the test is >=, a zero delay fires on the first frame after arming.
		if (m_cTime >= m_delayTime) {
			m_cTime = 0;
			m_isDelying = false;
			if (m_delyEndCallback != null) {
				m_delyEndCallback();
			}
		}
	}

	/// <summary>
	/// 开把延迟
	/// 记得写回调函数放在外面
	/// </summary>
	/// <param name="delyTime">Dely time.</param>
	public void StartFvDelay(float delyTime, DelyEndCallback endCallback = null) {
		m_delayTime = delyTime;
		m_isDelying = true;
		m_delyEndCallback = endCallback;
	}
}
