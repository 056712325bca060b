/// <summary>
/// Adds two string fields to CPointBase. Copy fills them only from another
/// CPointNPCAttackCityTower, after the base fields, and keyed TryGet and TrySet calls go to
/// CPointNPCAttackCityTowerWrapper.
/// </summary>
public class CPointNPCAttackCityTower : CPointBase
{
	public string point;

	public string prefab;

	public CPointNPCAttackCityTower()
	{
	}

	public static CPointNPCAttackCityTower New()
	{
		return new CPointNPCAttackCityTower();
	}

	/// <summary>
	/// A source of any other point type changes only the base fields.
	/// </summary>
	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointNPCAttackCityTower cPointNPCAttackCityTower = point as CPointNPCAttackCityTower;
		if (cPointNPCAttackCityTower != null)
		{
			this.point = cPointNPCAttackCityTower.point;
			this.prefab = cPointNPCAttackCityTower.prefab;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointNPCAttackCityTowerWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointNPCAttackCityTowerWrapper._TrySet<T>(this, key, val);
	}
}
