/// <summary>
/// Holds one monster point's nine fields over CPointBase, and routes keyed TryGet and TrySet calls
/// to CPointMonsterWrapper. Copy refreshes the base fields, then these nine when the source is a
/// CPointMonster.
/// </summary>
public class CPointMonster : CPointBase
{
	public int level;

	public int strategySide;

	public int isElite;

	public int isInMission;

	public string TipType;

	public string TipArgs;

	public double TipTime;

	/// <summary>
	/// Copy assigns this array by reference, so source and copy share one array.
	/// </summary>
	public int[] displayArray;

	public int scoutState;

	public CPointMonster()
	{
	}

	public static CPointMonster New()
	{
		return new CPointMonster();
	}

	/// <summary>
	/// CPointAllianceEliteBoss declares these same nine fields but is not a CPointMonster, so
	/// copying one into the other moves only the base fields.
	/// </summary>
	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointMonster cPointMonster = point as CPointMonster;
		if (cPointMonster != null)
		{
			this.level = cPointMonster.level;
			this.strategySide = cPointMonster.strategySide;
			this.isElite = cPointMonster.isElite;
			this.isInMission = cPointMonster.isInMission;
			this.TipType = cPointMonster.TipType;
			this.TipArgs = cPointMonster.TipArgs;
			this.TipTime = cPointMonster.TipTime;
			this.displayArray = cPointMonster.displayArray;
			this.scoutState = cPointMonster.scoutState;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointMonsterWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointMonsterWrapper._TrySet<T>(this, key, val);
	}
}
