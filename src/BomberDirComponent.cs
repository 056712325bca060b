/*
 * Picks one of eight sprite directions for a bomber from its world yaw and counter-rotates the
 * sprite's parent to match.
 */
using UnityEngine;

public class BomberDirComponent : MonoBehaviour {

	public MapBattleBoatUVAnim m_plane;

	public static float[] s_8dirRotTop;
	public static float[] s_8dirRotDown;
	public static float[] s_8dirRotAngle;
	void Awake()
	{
		m_plane = GetComponentInChildren<MapBattleBoatUVAnim>();

		// The static tables are built once, by the first instance. Sector i spans (45i-22.5,
		// 45i+22.5] degrees, and sector 0 wraps across 360, from 337.5 to 22.5.
		if(s_8dirRotTop == null)
		{
			s_8dirRotTop = new float[8];
			s_8dirRotDown = new float[8];
			s_8dirRotAngle = new float[8];
			
			float angle = 0;
			for(int i = 0 ;i < 8; i ++)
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
			return 360 + angle;
		return angle;
	}

	int GetUVIndex(int index)
	{
		if(index >= 8)
			return index - 8;
		return index;
	}
	
	public void UpdateAnim()
	{
		float angle = transform.eulerAngles.y;

		int i;
		float planeRot = 0;
		// Sector i shows UV index (i+5) mod 8. Example: yaw 100 falls in sector 2, so index 7 is
		// shown and the parent is turned -90 degrees.
		for(i = 0; i < 8; i ++)
		{
			if(i == 0)
			{
				if(angle > s_8dirRotDown[i] || angle <= s_8dirRotTop[i])
				{
					m_plane.SetAnimByIndex(GetUVIndex(i + 5), false, false);

					planeRot = s_8dirRotAngle[i];

					break;
				}
			}
			else
			{
				if(angle > s_8dirRotDown[i] && angle <= s_8dirRotTop[i])
				{
					m_plane.SetAnimByIndex(GetUVIndex(i + 5), false, false);

					planeRot = s_8dirRotAngle[i];

					break;
				}
			}
		}

		m_plane.transform.parent.localRotation = Quaternion.Euler(new Vector3(0, planeRot, 0));
	}
}
