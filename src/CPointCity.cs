/// <summary>
/// Holds a city point's fields, the most of any type here, on top of the CPointBase fields, and
/// routes keyed TryGet and TrySet calls to CPointCityWrapper. Copy refreshes the base fields from
/// any source. It then copies every field declared here when the source is a CPointCity.
/// </summary>
public class CPointCity : CPointBase
{
	public string unionSubName;

	public int islandType;

	public int slotId;

	public int level;

	public int strategySide;

	public string cityStatus;

	public int defenceLv;

	public int cityPrefab;

	/// <summary>
	/// This is an int here, while the alliance point types keep unionIcon as a string.
	/// </summary>
	public int unionIcon;

	public string simpleBuildingInfo;

	public string playerIcon;

	public int needBurnState;

	public int scoutState;

	public int cityLev;

	public int hasPet;

	public int allPetUnlock;

	public int habitatFTEClose;

	public int islandPos;

	public int flagId;

	public string titleIcon;

	public string militaryIcon;

	public int mainShipID;

	/// <summary>
	/// Copy assigns this value as it is; whether the two points then share one object depends on
	/// whether MainShipEquData is a class or a struct.
	/// </summary>
	public MainShipEquData equipData;

	public bool isMaxStar;

	public int skinIndex;

	public int unionSide;

	public int portalIndex;

	public int ZVZRelation;

	/// <summary>
	/// Copy shares this array by reference, so a change to an element on one point shows on the
	/// other.
	/// </summary>
	public double[] hallowmasExpression;

	public CPointCity()
	{
	}

	public static CPointCity New()
	{
		return new CPointCity();
	}

	/// <summary>
	/// Copy(null) leaves everything as it was: base.Copy skips null, and the as cast yields null.
	/// </summary>
	public override void Copy(CPointBase point)
	{
		base.Copy(point);
		CPointCity cPointCity = point as CPointCity;
		if (cPointCity != null)
		{
			this.unionSubName = cPointCity.unionSubName;
			this.islandType = cPointCity.islandType;
			this.slotId = cPointCity.slotId;
			this.level = cPointCity.level;
			this.strategySide = cPointCity.strategySide;
			this.cityStatus = cPointCity.cityStatus;
			this.defenceLv = cPointCity.defenceLv;
			this.cityPrefab = cPointCity.cityPrefab;
			this.unionIcon = cPointCity.unionIcon;
			this.simpleBuildingInfo = cPointCity.simpleBuildingInfo;
			this.playerIcon = cPointCity.playerIcon;
			this.needBurnState = cPointCity.needBurnState;
			this.scoutState = cPointCity.scoutState;
			this.cityLev = cPointCity.cityLev;
			this.hasPet = cPointCity.hasPet;
			this.allPetUnlock = cPointCity.allPetUnlock;
			this.habitatFTEClose = cPointCity.habitatFTEClose;
			this.islandPos = cPointCity.islandPos;
			this.flagId = cPointCity.flagId;
			this.titleIcon = cPointCity.titleIcon;
			this.militaryIcon = cPointCity.militaryIcon;
			this.mainShipID = cPointCity.mainShipID;
			this.equipData = cPointCity.equipData;
			this.isMaxStar = cPointCity.isMaxStar;
			this.skinIndex = cPointCity.skinIndex;
			this.unionSide = cPointCity.unionSide;
			this.portalIndex = cPointCity.portalIndex;
			this.ZVZRelation = cPointCity.ZVZRelation;
			this.hallowmasExpression = cPointCity.hallowmasExpression;
		}
	}

	public override bool TryGet<T>(string key, out T val)
	{
		return CPointCityWrapper._TryGet<T>(this, key, out val);
	}

	public override bool TrySet<T>(string key, T val)
	{
		return CPointCityWrapper._TrySet<T>(this, key, val);
	}
}
