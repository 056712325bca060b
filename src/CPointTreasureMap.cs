/// <summary>
/// Adds seven fields to CPointBase. Copy takes them only from another CPointTreasureMap, after the
/// base fields, and keyed TryGet and TrySet calls go to CPointTreasureMapWrapper.
/// </summary>
public class CPointTreasureMap : CPointBase
{
	public string point;

	public string prefab;

	public string objName;

	public int isInMission;

	public string TipType;

	public string TipArgs;

	public double TipTime;

	public CPointTreasureMap()
	{
	}

	public static CPointTreasureMap New()
	{
		return new CPointTreasureMap();
	}

	/// <summary>
	/// CPointTreasure also has point, prefab and objName but is a separate type, so a source of
	/// that type moves only the base fields here.
	/// </summary>
	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointTreasureMap cPointTreasureMap = point as CPointTreasureMap;
		if (cPointTreasureMap != null)
		{
			this.point = cPointTreasureMap.point;
			this.prefab = cPointTreasureMap.prefab;
			this.objName = cPointTreasureMap.objName;
			this.isInMission = cPointTreasureMap.isInMission;
			this.TipType = cPointTreasureMap.TipType;
			this.TipArgs = cPointTreasureMap.TipArgs;
			this.TipTime = cPointTreasureMap.TipTime;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointTreasureMapWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointTreasureMapWrapper._TrySet<T>(this, key, val);
	}
}
