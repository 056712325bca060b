/*
 * Updates a world boss view from its data. On destroy, it uses the view's boss type to decide
 * whether to remove the object or keep its mesh visible for a leaving or death state.
 */
using UnityEngine;


public class PointWorldBoss
{
    public static void UpdatePoint(CPointBase info, GameObject obj)
    {
        CPointWorldBoss bossInfo = info as CPointWorldBoss;
        WorldBossPoint bossPoint = obj.GetComponent<WorldBossPoint>();
        if (bossPoint != null)
        {
            bossPoint.SetPointData(bossInfo);
            bossPoint.SetState();
            bossPoint.battleID = bossInfo.battleID;
        }
    }
    
	public static void DestroyPoint(CPointBase info, GameObject obj)
	{
		CPointWorldBoss bossInfo = info as CPointWorldBoss;
		WorldBossPoint bossPoint = obj.GetComponent<WorldBossPoint>();
		
		// Type 1 is removed at once. Type 3 shows the disappear state while HP is left and the
		// dead state when none is. Type 2 is removed unless IsEnergizing, in which case it is
		// shown dead. Other values do nothing.
		int bossType = bossPoint.GetBossType();
		if(1 == bossType)
		{
			WorldMapMgr.getInstance().DestroyPoint(obj);
		}
		else if(3 == bossType)
		{
			long curHP = bossInfo.GetCurHP();
			if(curHP > 0)
			{
				SetPointMeshShow(bossPoint);
                bossPoint.SetDisappearState();
			}
			else
			{
				SetPointMeshShow(bossPoint);

                //播放死亡动画
                bossPoint.SetDeadState();
			}
		}
		else if(2 == bossType)
		{
			if(!bossPoint.IsEnergizing())
			{
				WorldMapMgr.getInstance().DestroyPoint(obj);
			}
			else
			{
				SetPointMeshShow(bossPoint);
                //播放死亡动画效果
                bossPoint.SetDeadState();
			}
		}
	}
	
	/// <summary>
	/// Reactivates the mesh if it was hidden, so the state change that follows is visible.
	/// </summary>
	public static void SetPointMeshShow(ForDemoFakeBase point)
	{
		GameObject mesh = point.mesh;
		if(!mesh.activeSelf)
		{
			mesh.SetActive(true);
		}
	}
}
