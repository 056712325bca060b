/*
 * Picks one of 8 or 16 sprite frames on a MapBattleBoatUVAnim from the object's world yaw, and
 * turns the plane's parent against that yaw. Awake fills shared static sector tables once: sector
 * i is centred at i*45 (or i*22.5) degrees and spans half a sector on each side. Its lower bound
 * is wrapped into [0, 360). UpdateAnim runs every frame from Update.
 */
using UnityEngine;

public class FVShipWeaponDirComponent : MonoBehaviour
{
	public MapBattleBoatUVAnim m_plane;

	public static float[] s_8dirRotTop;

	public static float[] s_8dirRotDown;

	public static float[] s_8dirRotAngle;

	public static float[] s_16dirRotTop;

	public static float[] s_16dirRotDown;

	public static float[] s_16dirRotAngle;

	public bool m_is16dir;

	public bool m_isInterPolation;

	private void Awake()
	{
		if (!m_plane)
		{
			m_plane = GetComponentInChildren<MapBattleBoatUVAnim>();
		}
		if (s_8dirRotTop == null)
		{
			s_8dirRotTop = new float[8];
			s_8dirRotDown = new float[8];
			s_8dirRotAngle = new float[8];
			float centerAngle = 0f;
			for (int i = 0; i < 8; i++)
			{
				// For example, i = 0 gives top 22.5, down 337.5 and angle 0; i = 1 gives top 67.5,
				// down 22.5 and angle -45.
				centerAngle = i * 45;
				s_8dirRotTop[i] = centerAngle + 22.5f;
				s_8dirRotDown[i] = GetAngle(centerAngle - 22.5f);
				s_8dirRotAngle[i] = 0f - centerAngle;
			}
		}
		if (s_16dirRotTop == null)
		{
			s_16dirRotTop = new float[16];
			s_16dirRotDown = new float[16];
			s_16dirRotAngle = new float[16];
			float centerAngle = 0f;
			for (int j = 0; j < 16; j++)
			{
				centerAngle = j * 22.5f;
				s_16dirRotTop[j] = centerAngle + 11.25f;
				s_16dirRotDown[j] = GetAngle(centerAngle - 11.25f);
				s_16dirRotAngle[j] = 0f - centerAngle;
			}
		}
	}

	/// <summary>
	/// Adds one turn only, which is enough here because inputs are never below -22.5.
	/// </summary>
	private float GetAngle(float angle)
	{
		if (angle < 0f)
		{
			return 360f + angle;
		}
		return angle;
	}

	/// <summary>
	/// Wraps by one cycle only. UpdateAnim offsets the sector by 10 (16 directions) or 5 (8
	/// directions), so in 8-direction mode sector 4 becomes 9, which maps to frame 1.
	/// </summary>
	private int GetUVIndex(int index)
	{
		if (m_is16dir)
		{
			if (index >= 16)
			{
				return index - 16;
			}
		}
		else if (index >= 8)
		{
			return index - 8;
		}
		return index;
	}

	private void Update()
	{
		UpdateAnim();
	}

	public void UpdateAnim()
	{
		float yaw = base.transform.eulerAngles.y;
		float sectorAngle = 0f;
		if (m_is16dir)
		{
			for (int i = 0; i < 16; i++)
			{
				// Sector 0 straddles 0 degrees and its lower bound is above its upper bound, so it
				// matches yaw above 337.5 or at most 22.5. Other sectors match when down < yaw <=
				// top.
				if (i == 0)
				{
					if (yaw <= s_16dirRotDown[i] && yaw > s_16dirRotTop[i])
					{
						continue;
					}
				}
				else if (yaw <= s_16dirRotDown[i] || yaw > s_16dirRotTop[i])
				{
					continue;
				}
				m_plane.SetAnimByIndex(GetUVIndex(i + 10));
				sectorAngle = s_16dirRotAngle[i];
				break;
			}
		}
		else
		{
			for (int j = 0; j < 8; j++)
			{
				if (j == 0)
				{
					if (yaw <= s_8dirRotDown[j] && yaw > s_8dirRotTop[j])
					{
						continue;
					}
				}
				else if (yaw <= s_8dirRotDown[j] || yaw > s_8dirRotTop[j])
				{
					continue;
				}
				m_plane.SetAnimByIndex(GetUVIndex(j + 5));
				sectorAngle = s_8dirRotAngle[j];
				break;
			}
		}
		// With interpolation the parent snaps to the sector's centre angle; without it, it turns
		// by exactly -yaw.
		if (m_isInterPolation)
		{
			m_plane.transform.parent.localRotation = Quaternion.Euler(new Vector3(0f, sectorAngle, 0f));
		}
		else
		{
			m_plane.transform.parent.localRotation = Quaternion.Euler(new Vector3(0f, 0f - yaw, 0f));
		}
	}
}
