/// <summary>
/// Stores one map point's flag fields next to the CPointBase fields, and forwards keyed TryGet and
/// TrySet calls to CPointAllianceFlagWrapper. Copy copies the base fields and then, if the source
/// is a CPointAllianceFlag, all thirteen fields declared here.
/// </summary>
public class CPointAllianceFlag : CPointBase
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

	public double activeTime;

	public bool isActive;

	public bool isBurn;

	public CPointAllianceFlag()
	{
	}

	/// <summary>
	/// Returns a new instance with default fields: zero for numbers, false for flags and null for
	/// strings.
	/// </summary>
	public static CPointAllianceFlag New()
	{
		return new CPointAllianceFlag();
	}

	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointAllianceFlag cPointAllianceFlag = point as CPointAllianceFlag;
		if (cPointAllianceFlag != null)
		{
			this.point = cPointAllianceFlag.point;
			this.prefab = cPointAllianceFlag.prefab;
			this.level = cPointAllianceFlag.level;
			this.unionName = cPointAllianceFlag.unionName;
			this.unionIcon = cPointAllianceFlag.unionIcon;
			this.endTime = cPointAllianceFlag.endTime;
			this.delTime = cPointAllianceFlag.delTime;
			this.nextTime = cPointAllianceFlag.nextTime;
			this.state = cPointAllianceFlag.state;
			this.percentPro = cPointAllianceFlag.percentPro;
			this.isActive = cPointAllianceFlag.isActive;
			this.activeTime = cPointAllianceFlag.activeTime;
			this.isBurn = cPointAllianceFlag.isBurn;
		}
	}

	/// <summary>
	/// Overridden so that a TryGet made through a CPointBase reference reaches this type's wrapper
	/// instead of CPointBaseWrapper.
	/// </summary>
	public override bool TryGet<T>(string key, out T val)
	{
		return CPointAllianceFlagWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointAllianceFlagWrapper._TrySet<T>(this, key, val);
	}
}
