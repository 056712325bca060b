/// <summary>
/// Adds three string fields to CPointBase. Copy fills them only from another CPointTreasure, after
/// the base fields, and keyed access goes to CPointTreasureWrapper.
/// </summary>
public class CPointTreasure : CPointBase
{
	public string point;

	public string prefab;

	public string objName;

	public CPointTreasure()
	{
	}

	public static CPointTreasure New()
	{
		return new CPointTreasure();
	}

	/// <summary>
	/// Copy(null) leaves this object as it was, since base.Copy skips null and the cast yields
	/// null.
	/// </summary>
	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointTreasure cPointTreasure = point as CPointTreasure;
		if (cPointTreasure != null)
		{
			this.point = cPointTreasure.point;
			this.prefab = cPointTreasure.prefab;
			this.objName = cPointTreasure.objName;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointTreasureWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointTreasureWrapper._TrySet<T>(this, key, val);
	}
}
