/// <summary>
/// Holds one map point's boss fields alongside the CPointBase fields, and forwards keyed TryGet and
/// TrySet calls to CPointAllianceEliteBossWrapper. Copy refreshes the base fields first. It then
/// takes every field declared here, but only when the source is a CPointAllianceEliteBoss. Any
/// other source leaves these fields unchanged.
/// </summary>
public class CPointAllianceEliteBoss : CPointBase
{
	public int level;

	public int strategySide;

	public int isElite;

	public int isInMission;

	public string TipType;

	public string TipArgs;

	public double TipTime;

	/// <summary>
	/// Copy assigns this array by reference, so both points then share one array.
	/// </summary>
	public int[] displayArray;

	public int scoutState;

	public string playerIcon;

	/// <summary>
	/// Like displayArray, Copy shares this array by reference with the source rather than
	/// duplicating it.
	/// </summary>
	public double[] extraArgs;

	public CPointAllianceEliteBoss()
	{
	}

	public static CPointAllianceEliteBoss New()
	{
		return new CPointAllianceEliteBoss();
	}

	/// <summary>
	/// Copy(null) changes nothing: base.Copy skips a null source, and the as cast then yields null.
	/// </summary>
	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointAllianceEliteBoss cPointAllianceEliteBoss = point as CPointAllianceEliteBoss;
		if (cPointAllianceEliteBoss != null)
		{
			this.level = cPointAllianceEliteBoss.level;
			this.strategySide = cPointAllianceEliteBoss.strategySide;
			this.isElite = cPointAllianceEliteBoss.isElite;
			this.isInMission = cPointAllianceEliteBoss.isInMission;
			this.TipType = cPointAllianceEliteBoss.TipType;
			this.TipArgs = cPointAllianceEliteBoss.TipArgs;
			this.TipTime = cPointAllianceEliteBoss.TipTime;
			this.displayArray = cPointAllianceEliteBoss.displayArray;
			this.scoutState = cPointAllianceEliteBoss.scoutState;
			this.playerIcon = cPointAllianceEliteBoss.playerIcon;
			this.extraArgs = cPointAllianceEliteBoss.extraArgs;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointAllianceEliteBossWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointAllianceEliteBossWrapper._TrySet<T>(this, key, val);
	}
}
