/// <summary>
/// Keeps nine fields of one point beside CPointBase, and routes keyed TryGet and TrySet calls to
/// CPointRelicNPCWrapper. Copy takes the base fields from any source, and these nine only from
/// another CPointRelicNPC.
/// </summary>
public class CPointRelicNPC : CPointBase
{
	public string point;

	public string prefab;

	public int mPos;

	public int relicType;

	public int relicBIndex;

	public int relicState;

	public double endTime;

	public string stateText;

	/// <summary>
	/// Copy assigns this array by reference, so source and copy share one array.
	/// </summary>
	public double[] extraArgs;

	public CPointRelicNPC()
	{
	}

	public static CPointRelicNPC New()
	{
		return new CPointRelicNPC();
	}

	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointRelicNPC cPointRelicNPC = point as CPointRelicNPC;
		if (cPointRelicNPC != null)
		{
			this.point = cPointRelicNPC.point;
			this.prefab = cPointRelicNPC.prefab;
			this.mPos = cPointRelicNPC.mPos;
			this.relicType = cPointRelicNPC.relicType;
			this.relicBIndex = cPointRelicNPC.relicBIndex;
			this.relicState = cPointRelicNPC.relicState;
			this.endTime = cPointRelicNPC.endTime;
			this.stateText = cPointRelicNPC.stateText;
			this.extraArgs = cPointRelicNPC.extraArgs;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointRelicNPCWrapper._TryGet<T>(this, key, out val);
	}

	/// <summary>
	/// Overridden so that a TrySet made through a CPointBase reference reaches
	/// CPointRelicNPCWrapper.
	/// </summary>
	public override bool TrySet<T>(string key, T val)
	{
		return CPointRelicNPCWrapper._TrySet<T>(this, key, val);
	}
}
