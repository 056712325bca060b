/*
 * Defines shared game-wide value types: enums that name states, animation clips and effects for
 * chapter maps, LOD levels, NPCs and pets, along with small data structs and delegate types. The
 * System.Xml import supplies the XmlReader taken by the database factory delegate.
 */
using System.Xml;

public enum AvatarShape
{
	Circle = 0,
	Rectangle = 1,
}

/// <summary>
/// Holds one mini-map node's type, state and visibility; as a struct it is copied on assignment, so
/// changing a copy leaves the stored node unchanged.
/// </summary>
public struct BattleChapterMiniMapNode
{
	public int type;
	public int state;
	public bool visible;
}

public enum BlockStyle
{
	one = 1,
	two = 2,
	three = 3,
	/// <summary>
	/// max is one past the last style, so the real styles run from one to three, and
	/// default(BlockStyle), which is 0, has no name.
	/// </summary>
	max = 4,
}

public enum BossType
{
	Small = 1,
	Big = 2,
	Spider = 3,
}

public enum ChapterEvent
{
	None = 0,
	Monster = 1,
	EliteMonster = 2,
	Trade = 3,
	AtkShipTrade = 4,
	Mysterious = 5,
	Goddess = 6,
	Repair = 7,
	Intensify = 8,
	Island = 9,
	Box = 10,
	Boss = 11,
	Portal = 12,
	Block = 13,
	MyShip = 14,
}

public enum ChapterGroup
{
	None = 0,
	Volcano = 1,
	iceberg = 2,
	Jungle = 3,
}

public enum ChapterMonsterState
{
	Null = 0,
	Idle = 1,
	Attack = 2,
	Die = 3,
}

public delegate DatabaseEntry DatabaseEntryFactoryDelegate(XmlReader reader);

public enum ECameraCullState
{
	Default = 0,
	MiniMap = 1,
	SendTroop = 2,
}

/// <summary>
/// Map comes before City here, while in ELodState City is 0, so casting between the two by value
/// swaps those names.
/// </summary>
public enum ECityDetailLevel
{
	None = 0,
	Map = 1,
	City = 2,
}

public enum EEnterMode
{
	Set = 0,
	Add = 1,
}

public enum EIslandLodType
{
	P5 = 0,
	P8 = 1,
	P12 = 2,
	P20 = 3,
}

public enum ELodState
{
	City = 0,
	Map = 1,
	MiniMap = 2,
}

public enum EMenuState
{
	/// <summary>
	/// City, Map and MiniMap share the values 0 to 2 with ELodState, so a cast between the two
	/// keeps those names; Battle and Scout have no ELodState match.
	/// </summary>
	City = 0,
	Map = 1,
	MiniMap = 2,
	Battle = 3,
	Scout = 4,
}

public enum ENPCDepotBAnim
{
	Null = 0,
	Idle = 1,
	Idle1 = 2,
	Idle2 = 3,
	Idle_to_fire = 4,
	Fire = 5,
	Dead = 6,
}

public enum ENPCDepotBEffect
{
	Fire = 0,
	DeadBoom = 1,
}

public enum ENPCDepotBState
{
	Null = 0,
	Idle = 1,
	Fire = 2,
	Death = 3,
}

public enum EOctopusAnim
{
	Null = 0,
	Angry = 1,
	Angry_to_idle = 2,
	Attack = 3,
	Die = 4,
	Idle = 5,
	Idle_to_angry = 6,
	Idle_of_attack = 7,
}

public enum EOctopusEffect
{
	Wave = 0,
	Angry = 1,
	Die = 2,
	Attack = 3,
}

public enum EOctopusState
{
	Null = 0,
	Angry = 1,
	Attack = 2,
	Die = 3,
	Idle = 4,
}

public enum EPetAnim
{
	None = 0,
	Idle = 1,
	Move = 2,
	Rotate = 3,
	RotateLarge = 4,
	/// <summary>
	/// RotateF is an alias with the same value 4 as RotateLarge, so the two compare equal and
	/// ToString on that value may give either name.
	/// </summary>
	RotateF = RotateLarge,
	Hungry = 5,
	MoveOut = 6,
	MoveIn = 7,
	MoveSlow = 8,
	TakeOff = 9,
	Fly = 10,
	Land = 11,
	Glide = 12,
	FlyToGlide = 13,
	GlideToFly = 14,
}

public enum ERelicCenterAnim
{
	Null = 0,
	Lock = 1,
	Lock_to_open = 2,
	Open = 3,
	Open_to_lock = 4,
}

public enum ERelicCenterEffect
{
	BallLight = 0,
	DeadBoom = 1,
	Wave = 2,
	Angry = 3,
	Die = 4,
	Attack = 5,
}

public enum ERelicCenterState
{
	Null = 0,
	Lock = 1,
	Open = 2,
}

public enum ERelicNPCAnim
{
	Null = 0,
	Sleeping = 1,
	Sleeping_to_awake = 2,
	Awake_idle = 3,
	Awake_idle_to_attack = 4,
	Attack = 5,
	Attack_to_awake_idle = 6,
	Dead = 7,
	Death = 8,
}

public enum ERelicNPCEffect
{
	BallLight = 0,
	DeadBoom = 1,
	Wave = 2,
	Angry = 3,
	Die = 4,
	Attack = 5,
	Level = 6,
	Exp = 7,
	LevelUp = 8,
}

public enum ERelicNPCState
{
	Null = 0,
	Sleep = 1,
	Wake_wait = 2,
	Wake = 3,
	Attack = 4,
	Death = 5,
}

public enum EScreenAspect
{
	is16X9 = 0,
	is4X3 = 1,
	is2X1 = 2,
}

public enum ESendTroopAnim
{
	Fall = 0,
	Fall2 = 1,
	Shake = 2,
	ShipyardFall = 3,
	ShipyardShow = 4,
	Null = 5,
}

public enum ESendTroopEffect
{
	Wave = 0,
}

public enum EShake
{
	All = 0,
	Tail = 1,
}

internal struct EffectScale
{
	public float startSize;
	public float startSpeed;
}

public enum EquRace
{
	Human = 1,
	Garbage = 2,
	Emma = 3,
}

public enum EquSelfBuffs
{
	equShield = 0,
	addOverLoadRound = 1,
}

/// <summary>
/// Values 2, 3 and 5 are skipped, so casting them gives unnamed values for which Enum.IsDefined
/// returns false.
/// </summary>
public enum EquTargetBuffs
{
	silence = 0,
	burn = 1,
	BE_EQU_LOCK_ATTACK = 4,
	BE_EQU_ADDHP = 6,
	equDizziness = 7,
}

public delegate void HeroDelegate();

public struct LodDefine
{
	public int lod;
	public float minHeight;
	public float maxHeight;
	public ELodState lodState;
}

public struct LodLayer
{
	public int index;
	public float minLod;
	public float maxLod;
}
