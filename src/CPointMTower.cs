/// <summary>
/// Holds one tower point's twelve fields beside the CPointBase ones, and forwards keyed access to
/// CPointMTowerWrapper. Copy takes the base fields from any source, and these twelve only from
/// another CPointMTower.
/// </summary>
public class CPointMTower : CPointBase
{
	public string point;

	public string prefab;

	public string unionIcon;

	public string objName;

	public int checkPoint;

	public int holeNpcID;

	public string towerName;

	public double occTime;

	public double endTime;

	public double recoveryTime;

	public int battleAtkCnt;

	/// <summary>
	/// Copy assigns this array by reference, so both points then read and write one shared array.
	/// </summary>
	public double[] extraArgs;

	public CPointMTower()
	{
	}

	public static CPointMTower New()
	{
		return new CPointMTower();
	}

	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointMTower cPointMTower = point as CPointMTower;
		if (cPointMTower != null)
		{
			this.point = cPointMTower.point;
			this.prefab = cPointMTower.prefab;
			this.unionIcon = cPointMTower.unionIcon;
			this.objName = cPointMTower.objName;
			this.checkPoint = cPointMTower.checkPoint;
			this.holeNpcID = cPointMTower.holeNpcID;
			this.towerName = cPointMTower.towerName;
			this.occTime = cPointMTower.occTime;
			this.endTime = cPointMTower.endTime;
			this.recoveryTime = cPointMTower.recoveryTime;
			this.battleAtkCnt = cPointMTower.battleAtkCnt;
			this.extraArgs = cPointMTower.extraArgs;
		}
	}

	/// <summary>
	/// Overridden so that a TryGet made through a CPointBase reference reaches CPointMTowerWrapper.
	/// </summary>
	public override bool TryGet<T>(string key, out T val)
	{
		return CPointMTowerWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointMTowerWrapper._TrySet<T>(this, key, val);
	}
}
