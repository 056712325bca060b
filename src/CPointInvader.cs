/// <summary>
/// Adds four fields to CPointBase. Copy takes them only from another CPointInvader, after the base
/// fields, and keyed access goes through CPointInvaderWrapper.
/// </summary>
public class CPointInvader : CPointBase
{
	public string point;

	public string prefab;

	public int size;

	/// <summary>
	/// Copy shares this array by reference with the source point instead of duplicating it.
	/// </summary>
	public double[] extraArgs;

	public CPointInvader()
	{
	}

	public static CPointInvader New()
	{
		return new CPointInvader();
	}

	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointInvader cPointInvader = point as CPointInvader;
		if (cPointInvader != null)
		{
			this.point = cPointInvader.point;
			this.prefab = cPointInvader.prefab;
			this.size = cPointInvader.size;
			this.extraArgs = cPointInvader.extraArgs;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointInvaderWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointInvaderWrapper._TrySet<T>(this, key, val);
	}
}
