/// <summary>
/// Base of the map point types here. It carries the fields every point shares, an Update that does
/// nothing at this level, and virtual Copy, TryGet and TrySet, which the types here override. Their
/// Copy methods call this one first, so these fields are refreshed whatever the concrete type of
/// the source is.
/// </summary>
public class CPointBase
{
	public string pointType;

	public int tileKey;

	public int pos;

	public long playerID;

	public string name;

	public long unionID;

	public string unionFlag;

	public int owner;

	public long battleID;

	public string gameObjectName;

	public string gameObjectPrefName;

	public CPointBase()
	{
	}

	public static CPointBase New()
	{
		return new CPointBase();
	}

	public virtual void Update()
	{
	}

	public virtual void Copy(CPointBase point)
	{
		// A null source is ignored, and every field keeps its current value.
		if (point != null)
		{
			this.pointType = point.pointType;
			this.tileKey = point.tileKey;
			this.pos = point.pos;
			this.playerID = point.playerID;
			this.name = point.name;
			this.unionID = point.unionID;
			this.unionFlag = point.unionFlag;
			this.owner = point.owner;
			this.battleID = point.battleID;
			this.gameObjectName = point.gameObjectName;
			this.gameObjectPrefName = point.gameObjectPrefName;
		}
	}

	public virtual bool TryGet<T>(string key, out T val)
	{
		return CPointBaseWrapper._TryGet<T>(this, key, out val);
	}

	public virtual bool TrySet<T>(string key, T val)
	{
		return CPointBaseWrapper._TrySet<T>(this, key, val);
	}
}
