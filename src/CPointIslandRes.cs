/// <summary>
/// Keeps eight fields of one point over the CPointBase ones, and sends keyed TryGet and TrySet
/// calls to CPointIslandResWrapper. Copy copies the base fields from any source, then these eight
/// when the source is a CPointIslandRes.
/// </summary>
public class CPointIslandRes : CPointBase
{
	public int stype;

	public int si;

	public string group;

	public string prefab;

	public string viewKey;

	public int mapIslandID;

	public int assertID;

	public string objName;

	public CPointIslandRes()
	{
	}

	public static CPointIslandRes New()
	{
		return new CPointIslandRes();
	}

	/// <summary>
	/// Copy(null) changes nothing, because base.Copy checks for null and the as cast yields null.
	/// </summary>
	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointIslandRes cPointIslandRes = point as CPointIslandRes;
		if (cPointIslandRes != null)
		{
			this.stype = cPointIslandRes.stype;
			this.si = cPointIslandRes.si;
			this.group = cPointIslandRes.group;
			this.prefab = cPointIslandRes.prefab;
			this.viewKey = cPointIslandRes.viewKey;
			this.mapIslandID = cPointIslandRes.mapIslandID;
			this.assertID = cPointIslandRes.assertID;
			this.objName = cPointIslandRes.objName;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointIslandResWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointIslandResWrapper._TrySet<T>(this, key, val);
	}
}
