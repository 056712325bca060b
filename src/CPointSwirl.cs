/// <summary>
/// Adds three fields to CPointBase. Copy takes them only from another CPointSwirl, after the base
/// fields, and keyed access goes to CPointSwirlWrapper.
/// </summary>
public class CPointSwirl : CPointBase
{
	public string point;

	public string prefab;

	public int type;

	public CPointSwirl()
	{
	}

	public static CPointSwirl New()
	{
		return new CPointSwirl();
	}

	/// <summary>
	/// A source of any other point type changes only the base fields.
	/// </summary>
	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointSwirl cPointSwirl = point as CPointSwirl;
		if (cPointSwirl != null)
		{
			this.point = cPointSwirl.point;
			this.prefab = cPointSwirl.prefab;
			this.type = cPointSwirl.type;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointSwirlWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointSwirlWrapper._TrySet<T>(this, key, val);
	}
}
