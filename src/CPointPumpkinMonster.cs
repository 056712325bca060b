/// <summary>
/// Adds three fields to CPointBase. Copy takes them only from another CPointPumpkinMonster, after
/// the base fields, and keyed TryGet and TrySet calls go to CPointPumpkinMonsterWrapper.
/// </summary>
public class CPointPumpkinMonster : CPointBase
{
	/// <summary>
	/// Copy assigns this array by reference, so both points share one array.
	/// </summary>
	public string[] allChatContents;

	public string prefab;

	public string point;

	public CPointPumpkinMonster()
	{
	}

	public static CPointPumpkinMonster New()
	{
		return new CPointPumpkinMonster();
	}

	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointPumpkinMonster cPointPumpkinMonster = point as CPointPumpkinMonster;
		if (cPointPumpkinMonster != null)
		{
			this.allChatContents = cPointPumpkinMonster.allChatContents;
			this.prefab = cPointPumpkinMonster.prefab;
			this.point = cPointPumpkinMonster.point;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointPumpkinMonsterWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointPumpkinMonsterWrapper._TrySet<T>(this, key, val);
	}
}
