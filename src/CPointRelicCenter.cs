/// <summary>
/// Holds ten fields of one point over the CPointBase ones, and sends keyed access to
/// CPointRelicCenterWrapper. Copy refreshes the base fields from any source, then these ten when
/// the source is a CPointRelicCenter.
/// </summary>
public class CPointRelicCenter : CPointBase
{
	public string unionSubName;

	public string point;

	public string prefab;

	public int relicType;

	public string unionIcon;

	/// <summary>
	/// Copy shares this array, and extraArgs as well, by reference with the source, so a change to
	/// an element on one point shows on the other.
	/// </summary>
	public int[] relicBStates;

	public int relicState;

	public double endTime;

	public string stateText;

	public double[] extraArgs;

	public CPointRelicCenter()
	{
	}

	public static CPointRelicCenter New()
	{
		return new CPointRelicCenter();
	}

	/// <summary>
	/// Copy(null) changes nothing, since base.Copy skips null and the cast yields null.
	/// </summary>
	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointRelicCenter cPointRelicCenter = point as CPointRelicCenter;
		if (cPointRelicCenter != null)
		{
			this.unionSubName = cPointRelicCenter.unionSubName;
			this.point = cPointRelicCenter.point;
			this.prefab = cPointRelicCenter.prefab;
			this.relicType = cPointRelicCenter.relicType;
			this.unionIcon = cPointRelicCenter.unionIcon;
			this.relicBStates = cPointRelicCenter.relicBStates;
			this.relicState = cPointRelicCenter.relicState;
			this.endTime = cPointRelicCenter.endTime;
			this.stateText = cPointRelicCenter.stateText;
			this.extraArgs = cPointRelicCenter.extraArgs;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointRelicCenterWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointRelicCenterWrapper._TrySet<T>(this, key, val);
	}
}
