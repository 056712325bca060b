/// <summary>
/// The 3D scene's loader slots of BundleManager by what they load; TerrainMesh is the map data
/// (k_MapData).
/// </summary>
public enum ThreeDEEBundleTable
{
    Config = BundleManager.k_Config,
    Public = BundleManager.k_Public,
    Map = BundleManager.k_Map,
    TerrainMesh = BundleManager.k_MapData,
    Sound = BundleManager.k_Sound,
    Pet = BundleManager.k_Pet,
}
