/*
 * Shakes the object around the position saved by StartShake for shakeTime seconds, then puts it
 * back there.
 */
using UnityEngine;

public class ShakeCameraTest : MonoBehaviour {

	private Vector3 mCurPos;
	private float shakeTimeTest = 0;
	private float radio = 0.05f;
	private int aa = 1;
	public TrackInfoTest m_track;
	// Use this for initialization
	void Start () {
		shakeTimeTest = 0;
		radio = 0.05f;
		aa = 1;
	}
	
	// Update is called once per frame
	void Update () {
		if(shakeTimeTest > 0)
			ShakeCamera_Curve();
	}
	
	void ShakeCamera_Time()
	{
		if(shakeTimeTest > 0)
		{
			float randomX = Random.Range(-1.0f, 1.0f);
			transform.position = mCurPos + Random.insideUnitSphere * radio;
			shakeTimeTest -= Time.deltaTime;
		}
		else
		{
			shakeTimeTest = 0;
			transform.position = mCurPos;
		}
	}

	void ShakeCamera_Curve()
	{
		if(shakeTimeTest > 0)
		{
			// The remaining time is divided by 0.2 before sampling the track, e.g. 0.1 s left
			// gives 0.5; the offset's sign flips every frame.
			Vector3 dis = m_track.Evaluate(shakeTimeTest/0.2f);
			transform.position = mCurPos + dis * radio * 2 * (float)aa;
			aa = -aa;
			shakeTimeTest -= Time.deltaTime;
			if(shakeTimeTest <= 0)
			{
				shakeTimeTest = 0;
				transform.position = mCurPos;
			}
		}
		else
		{
			shakeTimeTest = 0;
			transform.position = mCurPos;
		}
	}

	public void StartShake(int newaa, float shakeTime, float newRadio)
	{
		// A call during a running shake is ignored, so the saved rest position is not overwritten.
		if(shakeTimeTest <= 0)
		{
			mCurPos = transform.position;
			radio = newRadio;
			shakeTimeTest = shakeTime;
			aa = newaa;
		}
	}
}
