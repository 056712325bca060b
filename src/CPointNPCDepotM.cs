/// <summary>
/// Adds four fields to CPointBase. Copy takes them only from another CPointNPCDepotM after
/// refreshing the base fields, and keyed TryGet and TrySet calls go to CPointNPCDepotMWrapper.
/// </summary>
public class CPointNPCDepotM : CPointBase
{
	public string point;

	public string prefab;

	public string stateText;

	/// <summary>
	/// After Copy, this array is shared by reference with the source, not duplicated.
	/// </summary>
	public double[] extraArgs;

	public CPointNPCDepotM()
	{
	}

	public static CPointNPCDepotM New()
	{
		return new CPointNPCDepotM();
	}

	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointNPCDepotM cPointNPCDepotM = point as CPointNPCDepotM;
		if (cPointNPCDepotM != null)
		{
			this.point = cPointNPCDepotM.point;
			this.prefab = cPointNPCDepotM.prefab;
			this.stateText = cPointNPCDepotM.stateText;
			this.extraArgs = cPointNPCDepotM.extraArgs;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointNPCDepotMWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointNPCDepotMWrapper._TrySet<T>(this, key, val);
	}
}
