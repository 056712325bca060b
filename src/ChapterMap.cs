/*
 * TargetTroop keeps the camera following a troop that is looked up by target position and ID.
 * CameraConfig holds integer codes for map and in-city camera modes. Set resets the frame counter,
 * so it must run before each follow. UpdateMovingToTroop is then called repeatedly, and
 * EndMovingToTroop hands focus to the world map.
 */
using UnityEngine;

public class TargetTroop
{
	private long m_popTroopID;
	private int m_frame;
	private Vector2 m_popTroopTargetPos = new Vector2();
	private Vector2 m_curPos = new Vector2();

	public void Set(Vector2 targetPos, long troopID, Vector2 curPos)
	{
		m_popTroopTargetPos = targetPos;
		m_popTroopID = troopID;
		m_curPos = curPos;
		m_frame = 0;

	}
	
	public void UpdateMovingToTroop(ref Vector3 cameraDesPos)
	{
		m_frame++;
		long id = 0;
		Troop popTroop = WorldMapMgr.getInstance().GetTroop(m_popTroopTargetPos, m_popTroopID, ref id);
		
		if (popTroop != null)
		{
			Vector3 troopPos = popTroop.gameObject.transform.position;
			cameraDesPos = CameraUtils.Instance.RecalTargetPos(new Vector2(troopPos.x, troopPos.z));
		}
		else
		{
			// After more than 240 updates without finding the troop, zooming and camera movement
			// are stopped.
			if (m_frame > 240)
			{
				CameraUtils.Instance.CameraCtr.m_isZooming = false;
				CameraUtils.Instance.CameraCtr.StopMove(false);
			}
		}
	}
	
	public void EndMovingToTroop()
	{
		WorldMapMgr.getInstance().ProcessFocusOnTroop(m_popTroopTargetPos, m_popTroopID);
	}
}

public class CameraConfig
{
	public class MapType
	{
		public const int k_Battle = 0;
		public const int k_Low = 1;
		public const int k_Normal = 2;
		public const int k_High = 3;
		public const int k_City = 4;
	}
	
	public class InCityType
	{
		public const int k_Low = 0;
		public const int k_Normal = 1;
		public const int k_High = 2;
	}
	
	public class InCityTransDir
	{
		public const int k_Up = 1;
		public const int k_Down = -1;
	}
}
