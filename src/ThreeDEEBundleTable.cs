/// <summary>
/// The 3D scene's loader slots of BundleManager by what they load; TerrainMesh is the map data
/// (k_MapData).
/// </summary>
public enum ThreeDEEBundleTable
{
    TerrainMesh = BundleManager.k_MapData,
}
