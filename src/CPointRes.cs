/// <summary>
/// Holds one resource point's twelve fields over CPointBase, and forwards keyed TryGet and TrySet
/// calls to CPointResWrapper. Copy refreshes the base fields, then these twelve when the source is
/// a CPointRes.
/// </summary>
public class CPointRes : CPointBase
{
	public int level;

	public int resType;

	public int strategySide;

	public string playerIcon;

	public int isGarrison;

	public int isBooty;

	public double protectEndTime;

	public int isInMission;

	public string TipType;

	public string TipArgs;

	public double TipTime;

	public int scoutState;

	public CPointRes()
	{
	}

	/// <summary>
	/// New leaves every field at its default: 0 for numbers, or null for strings.
	/// </summary>
	public static CPointRes New()
	{
		return new CPointRes();
	}

	/// <summary>
	/// CPointAllianceRes is a separate type, not a subtype of this one, so copying one into the
	/// other moves only the base fields.
	/// </summary>
	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointRes cPointRes = point as CPointRes;
		if (cPointRes != null)
		{
			this.level = cPointRes.level;
			this.resType = cPointRes.resType;
			this.strategySide = cPointRes.strategySide;
			this.playerIcon = cPointRes.playerIcon;
			this.isGarrison = cPointRes.isGarrison;
			this.isBooty = cPointRes.isBooty;
			this.protectEndTime = cPointRes.protectEndTime;
			this.isInMission = cPointRes.isInMission;
			this.TipType = cPointRes.TipType;
			this.TipArgs = cPointRes.TipArgs;
			this.TipTime = cPointRes.TipTime;
			this.scoutState = cPointRes.scoutState;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointResWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointResWrapper._TrySet<T>(this, key, val);
	}
}
