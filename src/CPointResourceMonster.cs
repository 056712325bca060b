/// <summary>
/// Adds five fields to CPointBase. Copy fills them only from another CPointResourceMonster, after
/// the base fields, and keyed access goes through CPointResourceMonsterWrapper.
/// </summary>
public class CPointResourceMonster : CPointBase
{
	public string point;

	public string prefab;

	public int level;

	public int rotateY;

	/// <summary>
	/// Copy assigns this array by reference, so both points share it.
	/// </summary>
	public double[] extraArgs;

	public CPointResourceMonster()
	{
	}

	public static CPointResourceMonster New()
	{
		return new CPointResourceMonster();
	}

	/// <summary>
	/// A null source, or one of a different type, leaves these five fields unchanged.
	/// </summary>
	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointResourceMonster cPointResourceMonster = point as CPointResourceMonster;
		if (cPointResourceMonster != null)
		{
			this.point = cPointResourceMonster.point;
			this.prefab = cPointResourceMonster.prefab;
			this.level = cPointResourceMonster.level;
			this.rotateY = cPointResourceMonster.rotateY;
			this.extraArgs = cPointResourceMonster.extraArgs;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointResourceMonsterWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointResourceMonsterWrapper._TrySet<T>(this, key, val);
	}
}
