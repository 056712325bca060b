/// <summary>
/// Adds five fields to CPointBase. Copy takes them only from another CPointNPCDepotB, after the
/// base fields, and keyed access goes through CPointNPCDepotBWrapper.
/// </summary>
public class CPointNPCDepotB : CPointBase
{
	public string point;

	public string prefab;

	public int level;

	public int rotateY;

	public double[] extraArgs;

	public CPointNPCDepotB()
	{
	}

	public static CPointNPCDepotB New()
	{
		return new CPointNPCDepotB();
	}

	/// <summary>
	/// CPointResourceMonster has the same five fields but is a separate type, so copying between
	/// the two moves only the base fields.
	/// </summary>
	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointNPCDepotB cPointNPCDepotB = point as CPointNPCDepotB;
		if (cPointNPCDepotB != null)
		{
			this.point = cPointNPCDepotB.point;
			this.prefab = cPointNPCDepotB.prefab;
			this.level = cPointNPCDepotB.level;
			this.rotateY = cPointNPCDepotB.rotateY;
			this.extraArgs = cPointNPCDepotB.extraArgs;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointNPCDepotBWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointNPCDepotBWrapper._TrySet<T>(this, key, val);
	}
}
