/// <summary>
/// Keeps eleven fields of one point beside the CPointBase ones, and passes keyed access to
/// CPointNPCWrapper. Copy copies the base fields from any source, and these eleven only from
/// another CPointNPC.
/// </summary>
public class CPointNPC : CPointBase
{
	public string point;

	public string prefab;

	public int isInMission;

	public string TipType;

	public string TipArgs;

	public double TipTime;

	public int npcEffect;

	public string patrol;

	public string extParams;

	public string objName;

	public string playerIcon;

	public CPointNPC()
	{
	}

	public static CPointNPC New()
	{
		return new CPointNPC();
	}

	/// <summary>
	/// Copy(null) does nothing: base.Copy skips null, and the cast result is null.
	/// </summary>
	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointNPC cPointNPC = point as CPointNPC;
		if (cPointNPC != null)
		{
			this.point = cPointNPC.point;
			this.prefab = cPointNPC.prefab;
			this.isInMission = cPointNPC.isInMission;
			this.TipType = cPointNPC.TipType;
			this.TipArgs = cPointNPC.TipArgs;
			this.TipTime = cPointNPC.TipTime;
			this.npcEffect = cPointNPC.npcEffect;
			this.patrol = cPointNPC.patrol;
			this.extParams = cPointNPC.extParams;
			this.objName = cPointNPC.objName;
			this.playerIcon = cPointNPC.playerIcon;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointNPCWrapper._TryGet<T>(this, key, out val);
	}

	/// <summary>
	/// Overridden so that a TrySet made through a CPointBase reference reaches CPointNPCWrapper.
	/// </summary>
	public override bool TrySet<T>(string key, T val)
	{
		return CPointNPCWrapper._TrySet<T>(this, key, val);
	}
}
