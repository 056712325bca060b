/// <summary>
/// Point kinds the older map points were told apart by (ruins, airport, base, alliance stores,
/// ...). The points of this map take their m_type from WorldMapConfig.MapPointType*, so these
/// kinds lie past that range and only E_MP_ALIEN_BOSS, the boss type a point has when it names
/// none, is met: it is the plain world boss (type 1).
/// </summary>
public enum E_MAP_POINT_TYPE
{
    E_MP_ALIEN_BOSS = 1,
    E_MP_MBASE = 101,
    E_MP_MRUINS = 102,
    E_MP_MAIRPORT = 103,
    E_MP_MUNLOCK = 104,
    E_MP_MREASOURCE = 105,
    E_MP_ASTORE_LV2 = 106,
    E_MP_ASTORE_LV5 = 107,
    E_MP_A_SOURCE_HELP = 108,
}
