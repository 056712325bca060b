/// <summary>
/// Adds two string fields to CPointBase. Copy fills them only from another CPointPetTrade, after
/// the base fields, and keyed access goes to CPointPetTradeWrapper.
/// </summary>
public class CPointPetTrade : CPointBase
{
	public string point;

	public string prefab;

	public CPointPetTrade()
	{
	}

	public static CPointPetTrade New()
	{
		return new CPointPetTrade();
	}

	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointPetTrade cPointPetTrade = point as CPointPetTrade;
		if (cPointPetTrade != null)
		{
			this.point = cPointPetTrade.point;
			this.prefab = cPointPetTrade.prefab;
		}
	}

	/// <summary>
	/// Overridden so that virtual dispatch from a CPointBase reference reaches this type's wrapper.
	/// </summary>
	public override bool TryGet<T>(string key, out T val)
	{
		return CPointPetTradeWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointPetTradeWrapper._TrySet<T>(this, key, val);
	}
}
