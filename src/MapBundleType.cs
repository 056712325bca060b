/// <summary>
/// The bundle loaders of the 3D map by what they load, as BundleManager numbers them.
/// </summary>
public enum MapBundleType
{
    TerrainMesh = BundleManager.k_MapData,
}
