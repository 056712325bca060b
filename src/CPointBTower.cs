/// <summary>
/// Keeps one tower point's fields on top of CPointBase, and passes keyed TryGet and TrySet calls to
/// CPointBTowerWrapper. Copy takes the base fields from any source, and the nine fields here only
/// from another CPointBTower.
/// </summary>
public class CPointBTower : CPointBase
{
	public string point;

	public string prefab;

	public string viewKey;

	public string objName;

	public int beToPos;

	/// <summary>
	/// This is a string, unlike the numeric endTime of the other point types, so it must be parsed
	/// before any numeric comparison.
	/// </summary>
	public string endTime;

	public int scoutState;

	public int checkPoint;

	public int holeNpcID;

	public CPointBTower()
	{
	}

	public static CPointBTower New()
	{
		return new CPointBTower();
	}

	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointBTower cPointBTower = point as CPointBTower;
		if (cPointBTower != null)
		{
			this.point = cPointBTower.point;
			this.prefab = cPointBTower.prefab;
			this.viewKey = cPointBTower.viewKey;
			this.objName = cPointBTower.objName;
			this.beToPos = cPointBTower.beToPos;
			this.endTime = cPointBTower.endTime;
			this.scoutState = cPointBTower.scoutState;
			this.checkPoint = cPointBTower.checkPoint;
			this.holeNpcID = cPointBTower.holeNpcID;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointBTowerWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointBTowerWrapper._TrySet<T>(this, key, val);
	}
}
