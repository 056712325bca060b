/// <summary>
/// Holds one map point's fortress fields alongside the CPointBase fields, and delegates keyed
/// access to CPointAllianceFortressWrapper. Copy takes the base fields from any source, but takes
/// the fields declared here only from another CPointAllianceFortress.
/// </summary>
public class CPointAllianceFortress : CPointBase
{
	public string point;

	public string prefab;

	public int level;

	public string unionName;

	public string unionIcon;

	public double endTime;

	public double delTime;

	public double nextTime;

	public int state;

	public double percentPro;

	public bool isBurn;

	public CPointAllianceFortress()
	{
	}

	public static CPointAllianceFortress New()
	{
		return new CPointAllianceFortress();
	}

	/// <summary>
	/// A source of another point type is accepted: the as cast yields null, so only the base fields
	/// change.
	/// </summary>
	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointAllianceFortress cPointAllianceFortress = point as CPointAllianceFortress;
		if (cPointAllianceFortress != null)
		{
			this.point = cPointAllianceFortress.point;
			this.prefab = cPointAllianceFortress.prefab;
			this.level = cPointAllianceFortress.level;
			this.unionName = cPointAllianceFortress.unionName;
			this.unionIcon = cPointAllianceFortress.unionIcon;
			this.endTime = cPointAllianceFortress.endTime;
			this.delTime = cPointAllianceFortress.delTime;
			this.nextTime = cPointAllianceFortress.nextTime;
			this.state = cPointAllianceFortress.state;
			this.percentPro = cPointAllianceFortress.percentPro;
			this.isBurn = cPointAllianceFortress.isBurn;
			this.name = cPointAllianceFortress.name;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointAllianceFortressWrapper._TryGet<T>(this, key, out val);
	}

	/// <summary>
	/// Overridden so that a TrySet made through a CPointBase reference reaches
	/// CPointAllianceFortressWrapper.
	/// </summary>
	public override bool TrySet<T>(string key, T val)
	{
		return CPointAllianceFortressWrapper._TrySet<T>(this, key, val);
	}
}
