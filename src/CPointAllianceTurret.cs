/// <summary>
/// Holds one turret point's fields beside the CPointBase fields, and forwards keyed access to
/// CPointAllianceTurretWrapper. Copy refreshes the base fields, then all nine fields declared here
/// if the source is a CPointAllianceTurret.
/// </summary>
public class CPointAllianceTurret : CPointBase
{
	public string point;

	public string prefab;

	public int level;

	public string unionName;

	public string unionIcon;

	public int state;

	public double endTime;

	public double delTime;

	public double nextTime;

	public CPointAllianceTurret()
	{
	}

	public static CPointAllianceTurret New()
	{
		return new CPointAllianceTurret();
	}

	/// <summary>
	/// For a source of another point type, the cast fails without an error and only the base fields
	/// are replaced.
	/// </summary>
	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointAllianceTurret cPointAllianceTurret = point as CPointAllianceTurret;
		if (cPointAllianceTurret != null)
		{
			this.point = cPointAllianceTurret.point;
			this.prefab = cPointAllianceTurret.prefab;
			this.level = cPointAllianceTurret.level;
			this.unionName = cPointAllianceTurret.unionName;
			this.unionIcon = cPointAllianceTurret.unionIcon;
			this.state = cPointAllianceTurret.state;
			this.endTime = cPointAllianceTurret.endTime;
			this.delTime = cPointAllianceTurret.delTime;
			this.nextTime = cPointAllianceTurret.nextTime;
		}
	}

	/// <summary>
	/// Overridden so that virtual dispatch from a CPointBase reference picks this type's wrapper.
	/// </summary>
	public override bool TryGet<T>(string key, out T val)
	{
		return CPointAllianceTurretWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointAllianceTurretWrapper._TrySet<T>(this, key, val);
	}
}
