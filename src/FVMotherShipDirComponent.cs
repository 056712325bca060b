/*
 * Snaps a ship's yaw to one of 8 or 16 sprite directions and turns the sprite plane, shadow and
 * shot origins to match that snap. Awake builds the sector tables once, in static arrays shared by
 * every instance. UpdateAnim runs each frame and finds the sector that contains the current Y
 * rotation. It then picks the matching animation frame and works out the angle left over between
 * the real yaw and the sector centre.
 */
using UnityEngine;

public class FVMotherShipDirComponent : MonoBehaviour {
	public MapBattleBoatUVAnim m_plane;

    //8方向的判断
	public static float[] s_8dirRotTop;
	public static float[] s_8dirRotDown;
	public static float[] s_8dirRotAngle;
	
	public Transform m_shadow;
	public Transform m_shootStartParent;

    //16方向的判断
    public static float[] s_16dirRotTop;
    public static float[] s_16dirRotDown;
    public static float[] s_16dirRotAngle;

    public bool m_is16dir;

	//是否为插值,即不考虑真正的FOV
	public bool m_isInterPolation;

	private void Awake()
	{
		if( m_plane == null )
		{
			m_plane = GetComponentInChildren<MapBattleBoatUVAnim>();
		}

		if( s_8dirRotTop == null )
		{
			s_8dirRotTop = new float[8];
			s_8dirRotDown = new float[8];
			s_8dirRotAngle = new float[8];
			
			// Sector i is centred on 45·i degrees and spans half a step on either side. Lower
			// bounds are wrapped into 0 to 360, so sector 0 runs from 337.5 to 22.5.
			float angle = 0f;
			for( int i = 0; i < 8; i ++ )
			{
				angle = 45 * i;
				
				s_8dirRotTop[i] = angle + 22.5f;
				s_8dirRotDown[i] = GetAngle(angle - 22.5f);
				
				s_8dirRotAngle[i] = -angle; 
			}	
		}

        // Same layout with 22.5-degree steps, so sector 0 covers 348.75 to 11.25.
        if (s_16dirRotTop == null)
        {
            s_16dirRotTop = new float[16];
            s_16dirRotDown = new float[16];
            s_16dirRotAngle = new float[16];

            float angle = 0f;
            for (int i = 0; i < 16; i++)
            {
                angle = 22.5f * i;

                s_16dirRotTop[i] = angle + 11.25f;
                s_16dirRotDown[i] = GetAngle(angle - 11.25f);

                s_16dirRotAngle[i] = -angle;
            }
        }
	}

	private float GetAngle(float angle)
	{
		if( angle < 0 )
		{
			return 360f + angle;
		}
		return angle;
	}

    /// <summary>
    /// 在8方向的图集下，如果取得的动画序列大于八，那么就要缩小到0到8
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private int GetUVIndex(int index)
    {
        // Wraps an index past the direction count back by one full turn. Inputs are at most 12 in
        // 8-direction mode and 25 in 16-direction mode, so one subtraction is enough.
        if (m_is16dir)
        {
            if (index >= 16)
            {
                return index - 16;
            }
        }
        else
        {
            if (index >= 8)
            {
                return index - 8;
            }
        }
        return index;
    }

	private void Update()
	{
		UpdateAnim();
	}
	
	public void UpdateAnim()
	{
		float curRot = transform.eulerAngles.y;
		
		float rot = 0;
		
        if (m_is16dir)
        {
            for (int i = 0; i < 16; i++)
            {
                // Sector 0 straddles 0 degrees, so it matches when the yaw is above its wrapped
                // lower bound or at most its upper bound. Every other sector needs both
                // conditions.
                if (i == 0)
                {
                    //特殊判断
                    if (curRot > s_16dirRotDown[i] || curRot <= s_16dirRotTop[i])
                    {
                        m_plane.SetAnimByIndex(GetUVIndex(i + 10), false);
                        rot = s_16dirRotAngle[i];
                        break;
                    }
                }
                else
                {
                    if (curRot > s_16dirRotDown[i] && curRot <= s_16dirRotTop[i])
                    {
                        m_plane.SetAnimByIndex(GetUVIndex(i + 10), false);
                        rot = s_16dirRotAngle[i];
                        break;
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < 8; i++)
            {
                if (i == 0)
                {
                    //特殊判断
                    if (curRot > s_8dirRotDown[i] || curRot <= s_8dirRotTop[i])
                    {
                        // Frames in the sheet are offset from sector order: sector i uses frame (i
                        // + 5) mod 8 here and (i + 10) mod 16 in 16-direction mode. Example: yaw
                        // 100 falls in sector 2 (67.5 to 112.5), giving frame 7 and rot -90.
                        m_plane.SetAnimByIndex(GetUVIndex(i + 5), false);
                        rot = s_8dirRotAngle[i];
                        break;
                    }
                }
                else
                {
                    if (curRot > s_8dirRotDown[i] && curRot <= s_8dirRotTop[i])
                    {
                        m_plane.SetAnimByIndex(GetUVIndex(i + 5), false);
                        rot = s_8dirRotAngle[i];
                        break;
                    }
                }
            }
        }
		
		// dir is the yaw left after snapping, e.g. 10 for a yaw of 100 in sector 2.
		float dir = curRot + rot;
		if( m_isInterPolation )
		{
			// Interpolation mode sets only the plane's parent, to minus the sector centre; the
			// shadow and shot-origin parent keep their current rotation.
			m_plane.transform.parent.localRotation = Quaternion.Euler(new Vector3(0, rot, 0));
		}
		else
		{
			// Otherwise the plane's parent gets the negated full yaw. The shot-origin parent is
			// turned by the negated leftover angle, and the shadow by that angle plus 90 degrees,
			// negated.
			m_plane.transform.parent.localRotation = Quaternion.Euler(new Vector3(0, -curRot, 0));
			
			m_shadow.localRotation = Quaternion.Euler(new Vector3(0, -(dir + 90), 0));
			m_shootStartParent.localRotation = Quaternion.Euler(new Vector3(0, -dir, 0));
		}
	}
}
