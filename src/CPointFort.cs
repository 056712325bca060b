/// <summary>
/// Holds one fort point's seven fields over the CPointBase ones, and sends keyed TryGet and TrySet
/// calls to CPointFortWrapper. Copy copies the base fields first, then these seven only from
/// another CPointFort.
/// </summary>
public class CPointFort : CPointBase
{
	public int strategySide;

	public int fortState;

	public int scoutState;

	public int slotType;

	public int slotID;

	public int needBurnState;

	public double shieldEndTime;

	public CPointFort()
	{
	}

	public static CPointFort New()
	{
		return new CPointFort();
	}

	/// <summary>
	/// With a source of another type, the as cast gives null and only the base fields change.
	/// </summary>
	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointFort cPointFort = point as CPointFort;
		if (cPointFort != null)
		{
			this.strategySide = cPointFort.strategySide;
			this.fortState = cPointFort.fortState;
			this.scoutState = cPointFort.scoutState;
			this.slotType = cPointFort.slotType;
			this.slotID = cPointFort.slotID;
			this.needBurnState = cPointFort.needBurnState;
			this.shieldEndTime = cPointFort.shieldEndTime;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointFortWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointFortWrapper._TrySet<T>(this, key, val);
	}
}
