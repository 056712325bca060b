/// <summary>
/// Keeps six fields of one point beside the CPointBase ones. Copy refreshes the base fields, then
/// these six when the source is a CPointEmptyCity, and keyed access goes through
/// CPointEmptyCityWrapper.
/// </summary>
public class CPointEmptyCity : CPointBase
{
	public int state;

	public string point;

	public string prefab;

	public int stype;

	public int si;

	public int holeNpcID;

	public CPointEmptyCity()
	{
	}

	public static CPointEmptyCity New()
	{
		return new CPointEmptyCity();
	}

	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointEmptyCity cPointEmptyCity = point as CPointEmptyCity;
		if (cPointEmptyCity != null)
		{
			this.state = cPointEmptyCity.state;
			this.point = cPointEmptyCity.point;
			this.prefab = cPointEmptyCity.prefab;
			this.stype = cPointEmptyCity.stype;
			this.si = cPointEmptyCity.si;
			this.holeNpcID = cPointEmptyCity.holeNpcID;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointEmptyCityWrapper._TryGet<T>(this, key, out val);
	}

	/// <summary>
	/// Overridden so that a TrySet made through a CPointBase reference reaches this type's wrapper.
	/// </summary>
	public override bool TrySet<T>(string key, T val)
	{
		return CPointEmptyCityWrapper._TrySet<T>(this, key, val);
	}
}
