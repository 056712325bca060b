/// <summary>
/// Adds four fields to CPointBase. Copy takes them only from another CPointPumpkinClown, after the
/// base fields, and keyed access goes through CPointPumpkinClownWrapper.
/// </summary>
public class CPointPumpkinClown : CPointBase
{
	public string[] allChatContents;

	public string prefab;

	public string point;

	public double[] extraArgs;

	public CPointPumpkinClown()
	{
	}

	public static CPointPumpkinClown New()
	{
		return new CPointPumpkinClown();
	}

	/// <summary>
	/// Copy assigns both arrays by reference. A CPointThanksGivingMonster source has the same four
	/// fields, but it only yields its base fields here.
	/// </summary>
	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointPumpkinClown cPointPumpkinClown = point as CPointPumpkinClown;
		if (cPointPumpkinClown != null)
		{
			this.allChatContents = cPointPumpkinClown.allChatContents;
			this.prefab = cPointPumpkinClown.prefab;
			this.point = cPointPumpkinClown.point;
			this.extraArgs = cPointPumpkinClown.extraArgs;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointPumpkinClownWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointPumpkinClownWrapper._TrySet<T>(this, key, val);
	}
}
