/// <summary>
/// Keeps one resource point's fields on top of CPointBase, and routes keyed TryGet and TrySet calls
/// through CPointAllianceResWrapper. Copy first refreshes the base fields. It then copies all
/// eleven fields declared here when the source is also a CPointAllianceRes.
/// </summary>
public class CPointAllianceRes : CPointBase
{
	public string point;

	public string prefab;

	public int level;

	public string unionIcon;

	public string unionName;

	public int state;

	public double endTime;

	public double delTime;

	public int resType;

	public double refreshTime;

	public int gatherCnt;

	public CPointAllianceRes()
	{
	}

	/// <summary>
	/// The new instance starts at default values, 0 for numbers and null for strings, until Copy or
	/// direct assignment fills it.
	/// </summary>
	public static CPointAllianceRes New()
	{
		return new CPointAllianceRes();
	}

	/// <summary>
	/// A null source leaves the object untouched, because base.Copy checks for null and the cast
	/// result is null.
	/// </summary>
	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointAllianceRes cPointAllianceRes = point as CPointAllianceRes;
		if (cPointAllianceRes != null)
		{
			this.point = cPointAllianceRes.point;
			this.prefab = cPointAllianceRes.prefab;
			this.level = cPointAllianceRes.level;
			this.unionIcon = cPointAllianceRes.unionIcon;
			this.unionName = cPointAllianceRes.unionName;
			this.state = cPointAllianceRes.state;
			this.endTime = cPointAllianceRes.endTime;
			this.delTime = cPointAllianceRes.delTime;
			this.resType = cPointAllianceRes.resType;
			this.refreshTime = cPointAllianceRes.refreshTime;
			this.gatherCnt = cPointAllianceRes.gatherCnt;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointAllianceResWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointAllianceResWrapper._TrySet<T>(this, key, val);
	}
}
