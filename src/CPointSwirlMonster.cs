/// <summary>
/// Adds four fields to CPointBase. Copy takes them only from another CPointSwirlMonster, after the
/// base fields, and keyed TryGet and TrySet calls go through CPointSwirlMonsterWrapper.
/// </summary>
public class CPointSwirlMonster : CPointBase
{
	public string point;

	public string prefab;

	public int level;

	public int rotateY;

	public CPointSwirlMonster()
	{
	}

	public static CPointSwirlMonster New()
	{
		return new CPointSwirlMonster();
	}

	/// <summary>
	/// CPointResourceMonster also has point, prefab, level and rotateY, yet a source of that type
	/// moves only the base fields.
	/// </summary>
	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointSwirlMonster cPointSwirlMonster = point as CPointSwirlMonster;
		if (cPointSwirlMonster != null)
		{
			this.point = cPointSwirlMonster.point;
			this.prefab = cPointSwirlMonster.prefab;
			this.level = cPointSwirlMonster.level;
			this.rotateY = cPointSwirlMonster.rotateY;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointSwirlMonsterWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointSwirlMonsterWrapper._TrySet<T>(this, key, val);
	}
}
