/// <summary>
/// Adds five fields to the CPointBase ones. Copy fills them from another CPointBossDare after the
/// base fields, and keyed access goes to CPointBossDareWrapper.
/// </summary>
public class CPointBossDare : CPointBase
{
	public string point;

	public string prefab;

	public int level;

	public int state;

	/// <summary>
	/// This is a long, while several other point types keep endTime as a double.
	/// </summary>
	public long endTime;

	public CPointBossDare()
	{
	}

	public static CPointBossDare New()
	{
		return new CPointBossDare();
	}

	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointBossDare cPointBossDare = point as CPointBossDare;
		if (cPointBossDare != null)
		{
			this.point = cPointBossDare.point;
			this.prefab = cPointBossDare.prefab;
			this.level = cPointBossDare.level;
			this.endTime = cPointBossDare.endTime;
			this.state = cPointBossDare.state;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointBossDareWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointBossDareWrapper._TrySet<T>(this, key, val);
	}
}
