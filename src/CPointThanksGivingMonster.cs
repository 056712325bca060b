/// <summary>
/// Adds four fields to CPointBase. Copy takes them only from another CPointThanksGivingMonster,
/// after the base fields, and keyed access goes to CPointThanksGivingMonsterWrapper.
/// </summary>
public class CPointThanksGivingMonster : CPointBase
{
	/// <summary>
	/// Copy assigns this array, like extraArgs, by reference, so source and copy share the same
	/// arrays.
	/// </summary>
	public string[] allChatContents;

	public string prefab;

	public string point;

	public double[] extraArgs;

	public CPointThanksGivingMonster()
	{
	}

	public static CPointThanksGivingMonster New()
	{
		return new CPointThanksGivingMonster();
	}

	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointThanksGivingMonster cPointThanksGivingMonster = point as CPointThanksGivingMonster;
		if (cPointThanksGivingMonster != null)
		{
			this.allChatContents = cPointThanksGivingMonster.allChatContents;
			this.prefab = cPointThanksGivingMonster.prefab;
			this.point = cPointThanksGivingMonster.point;
			this.extraArgs = cPointThanksGivingMonster.extraArgs;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointThanksGivingMonsterWrapper._TryGet<T>(this, key, out val);
	}

	/// <summary>
	/// Overridden so that a TrySet made through a CPointBase reference reaches this type's wrapper.
	/// </summary>
	public override bool TrySet<T>(string key, T val)
	{
		return CPointThanksGivingMonsterWrapper._TrySet<T>(this, key, val);
	}
}
