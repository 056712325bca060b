/// <summary>
/// Adds three fields to CPointBase. Copy fills them only from another CPointGveBoss, after the base
/// fields, and keyed access goes to CPointGveBossWrapper.
/// </summary>
public class CPointGveBoss : CPointBase
{
	public string point;

	public string prefab;

	public int level;

	public CPointGveBoss()
	{
	}

	/// <summary>
	/// Returns an instance with level at 0 and both strings null.
	/// </summary>
	public static CPointGveBoss New()
	{
		return new CPointGveBoss();
	}

	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointGveBoss cPointGveBoss = point as CPointGveBoss;
		if (cPointGveBoss != null)
		{
			this.point = cPointGveBoss.point;
			this.prefab = cPointGveBoss.prefab;
			this.level = cPointGveBoss.level;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointGveBossWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointGveBossWrapper._TrySet<T>(this, key, val);
	}
}
